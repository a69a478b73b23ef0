namespace Microsoft.Office.Core {
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Defines a command bar control. Returned by the Item and Add properties of the CommandBarControls collection.
    /// </summary>
    [ComImport]
    [Guid("000C0308-0000-0000-C000-000000000046")]
    public interface CommandBarControl : _IMsoOleAccDispObj, IAccessible {
        
        /// <summary>
        /// Deletes this command bar control.
        /// </summary>
        [DispId(1610874887)]
        void Delete([In, Optional, MarshalAs (UnmanagedType.Struct)] object Temporary);
    }
    
    /// <summary>
    /// Represents a collection of CommandBarControl controls.
    /// </summary>
    [ComImport]
    [Guid("000C0306-0000-0000-C000-000000000046")]
    [DefaultMemberAttribute("Item")]
    public interface CommandBarControls : _IMsoDispObj, IEnumerable {
        
        /// <summary>
        /// Creates a new control in a command bar. Returns a CommandBarControl object.
        /// </summary>
        [DispId(1610809344)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CommandBarControl Add(
                    [In, Optional, MarshalAs (UnmanagedType.Struct)] object Type, 
                    [In, Optional, MarshalAs (UnmanagedType.Struct)] object Id, 
                    [In, Optional, MarshalAs (UnmanagedType.Struct)] object Parameter, 
                    [In, Optional, MarshalAs (UnmanagedType.Struct)] object Before, 
                    [In, Optional, MarshalAs (UnmanagedType.Struct)] object Temporary);
    }
    
    /// <summary>
    /// Defines a command bar popup menu control. Returned by the Item method of the CommandBarControls collection.
    /// </summary>
    [ComImport]
    [Guid("000C030A-0000-0000-C000-000000000046")]
    public interface CommandBarPopup : CommandBarControl, _IMsoOleAccDispObj, IAccessible {
        
        /// <summary>
        /// Gets the caption for the specified command bar control.
        /// </summary>
        string Caption {
            // Get and put share one DispId and are told apart by the dispatch call type, so both
            // accessors must carry the same ID.
            [DispId(1610874883)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            // A null string crosses as a null BSTR.
            [DispId(1610874883)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Deletes this command bar control.
        /// </summary>
        [DispId(1610874887)]
        void Delete([In, Optional, MarshalAs (UnmanagedType.Struct)] object Temporary);
        
        /// <summary>
        /// Gets or sets a value indicating whether the specified command bar control is enabled.
        /// </summary>
        bool Enabled {
            // bool is marshalled as a COM VARIANT_BOOL.
            [DispId(1610874890)]
            get;
            [DispId(1610874890)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Gets or sets a string value that can be associated with a command bar control.
        /// </summary>
        string Tag {
            // Tag is free text kept with the control and read back unchanged. The host does not
            // interpret it.
            [DispId(1610874915)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1610874915)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether the specified command bar control is visible.
        /// </summary>
        bool Visible {
            // Get and put must keep the same DispId, as with Caption and Enabled.
            [DispId(1610874921)]
            get;
            [DispId(1610874921)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Gets a CommandBarControls object that represents the collection of command bar controls on a popup.
        /// </summary>
        CommandBarControls Controls {
            // Holds the popup's child controls. In Add, an omitted optional argument is sent as
            // missing, so the host applies its own default.
            [DispId(1610940417)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
    
    /// <summary>
    /// Specifies the size of buttons.
    /// </summary>
    public enum RibbonControlSize {
        
        /// <summary>
        /// Regular size button.
        /// </summary>
        RibbonControlSizeRegular = 0,
        
        /// <summary>
        /// Large size button.
        /// </summary>
        RibbonControlSizeLarge = 1,
    }
}
