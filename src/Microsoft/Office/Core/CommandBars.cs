namespace Microsoft.Office.Core
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Base interface of every Office command bar object.
    /// </summary>
    [ComImport]
    [Guid("000C0300-0000-0000-C000-000000000046")]
    public interface _IMsoDispObj
    {
    }

    /// <summary>
    /// Base interface of the command bar objects that expose accessibility.
    /// </summary>
    [ComImport]
    [Guid("000C0301-0000-0000-C000-000000000046")]
    public interface _IMsoOleAccDispObj : _IMsoDispObj, IAccessible
    {
    }

    /// <summary>
    /// The accessibility interface of the command bar objects; none of its members is used.
    /// </summary>
    [ComImport]
    [Guid("618736E0-3C3D-11CF-810C-00AA00389B71")]
    public interface IAccessible
    {
    }

    /// <summary>
    /// The command bars of an explorer or inspector window.
    /// </summary>
    [ComImport]
    [Guid("000C0302-0000-0000-C000-000000000046")]
    public interface CommandBars : _IMsoDispObj, IEnumerable
    {
        /// <summary>
        /// Creates a new command bar. Omitted arguments are sent as missing: Position then defaults to
        /// msoBarFloating, MenuBar and Temporary to false.
        /// </summary>
        [DispId(1610809344)]
        [return: MarshalAs(UnmanagedType.Interface)]
        CommandBar Add(
                    [In, Optional, MarshalAs(UnmanagedType.Struct)] object Name,
                    [In, Optional, MarshalAs(UnmanagedType.Struct)] object Position,
                    [In, Optional, MarshalAs(UnmanagedType.Struct)] object MenuBar,
                    [In, Optional, MarshalAs(UnmanagedType.Struct)] object Temporary);

        /// <summary>
        /// Gets the menu bar of the window.
        /// </summary>
        CommandBar ActiveMenuBar {
            [DispId(1610809345)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Index is a 1-based number or the name of the bar.
        /// </summary>
        CommandBar this[[In, MarshalAs(UnmanagedType.Struct)] object Index] {
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }

    /// <summary>
    /// A toolbar or menu bar.
    /// </summary>
    [ComImport]
    [Guid("000C0304-0000-0000-C000-000000000046")]
    public interface CommandBar : _IMsoOleAccDispObj, IAccessible
    {
        /// <summary>
        /// Gets the controls of the bar.
        /// </summary>
        CommandBarControls Controls {
            [DispId(1610874883)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Deletes the bar from its collection.
        /// </summary>
        [DispId(1610874884)]
        void Delete();

        /// <summary>
        /// Gets or sets the name of the bar; CommandBars finds a bar by this name.
        /// </summary>
        string Name {
            [DispId(1610874893)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1610874893)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Gets or sets whether the bar is shown. A new bar is hidden until this is set.
        /// </summary>
        bool Visible {
            [DispId(1610874909)]
            get;
            [DispId(1610874909)]
            [param: In()]
            set;
        }
    }

    /// <summary>
    /// Specifies the type of a command bar control.
    /// </summary>
    public enum MsoControlType
    {
        msoControlButton = 1,
        msoControlPopup = 10,
    }

    /// <summary>
    /// Specifies how a command bar button shows its icon and caption.
    /// </summary>
    public enum MsoButtonStyle
    {
        msoButtonAutomatic = 0,
        msoButtonIcon = 1,
        msoButtonCaption = 2,
        msoButtonIconAndCaption = 3,
    }

    /// <summary>
    /// Specifies where a command bar is docked.
    /// </summary>
    public enum MsoBarPosition
    {
        msoBarLeft = 0,
        msoBarTop = 1,
        msoBarRight = 2,
        msoBarBottom = 3,
        msoBarFloating = 4,
        msoBarPopup = 5,
        msoBarMenuBar = 6,
    }
}
