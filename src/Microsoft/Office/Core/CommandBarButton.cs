namespace Microsoft.Office.Core
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Defines a command bar button. Returned by CommandBarControls.Add with msoControlButton.
    /// </summary>
    [ComImport]
    [Guid("000C030E-0000-0000-C000-000000000046")]
    public interface _CommandBarButton : CommandBarControl, _IMsoOleAccDispObj, IAccessible
    {
        /// <summary>
        /// Gets or sets whether a separator is drawn before the button.
        /// </summary>
        bool BeginGroup {
            [DispId(1610874880)]
            get;
            [DispId(1610874880)]
            [param: In()]
            set;
        }

        string Caption {
            [DispId(1610874883)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1610874883)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [DispId(1610874887)]
        void Delete([In, Optional, MarshalAs(UnmanagedType.Struct)] object Temporary);

        bool Enabled {
            [DispId(1610874890)]
            get;
            [DispId(1610874890)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Free text kept with the button for the click handler; the host does not interpret it.
        /// </summary>
        string Parameter {
            [DispId(1610874902)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1610874902)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        string Tag {
            [DispId(1610874915)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1610874915)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        string TooltipText {
            [DispId(1610874917)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1610874917)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        bool Visible {
            [DispId(1610874921)]
            get;
            [DispId(1610874921)]
            [param: In()]
            set;
        }

        MsoButtonStyle Style {
            [DispId(1610940426)]
            get;
            [DispId(1610940426)]
            [param: In()]
            set;
        }

        /// <summary>
        /// The button's icon; null leaves the button without one.
        /// </summary>
        stdole.IPictureDisp Picture {
            [DispId(1610940430)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [DispId(1610940430)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }
    }

    /// <summary>
    /// The button with its Click event, as the add-in casts it.
    /// </summary>
    [ComImport]
    [Guid("000C030E-0000-0000-C000-000000000046")]
    public interface CommandBarButton : _CommandBarButton, _CommandBarButtonEvents_Event
    {
    }
}
