namespace Microsoft.Office.Interop.Outlook
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Outlook's Explorer interface: the main Outlook window showing one folder.
    /// </summary>
    [ComImport, Guid("00063003-0000-0000-C000-000000000046")]
    public interface _Explorer
    {
        Microsoft.Office.Core.CommandBars CommandBars { [DispId(8448)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// Setting it switches the explorer to that folder; BeforeFolderSwitch and FolderSwitch are raised.
        /// </summary>
        MAPIFolder CurrentFolder
        {
            [DispId(8449)] [return: MarshalAs(UnmanagedType.Interface)] get;
            [DispId(8449)] [param: In, MarshalAs(UnmanagedType.Interface)] set;
        }
        Selection Selection { [DispId(8457)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    /// <summary>
    /// The events of the Explorer that the add-in handles.
    /// </summary>
    public interface ExplorerEvents_10_Event
    {
        event ExplorerEvents_10_SelectionChangeEventHandler SelectionChange;
        /// <summary>
        /// Raised before the current folder changes; a handler that sets Cancel keeps the old folder.
        /// </summary>
        event ExplorerEvents_10_BeforeFolderSwitchEventHandler BeforeFolderSwitch;
        event ExplorerEvents_10_FolderSwitchEventHandler FolderSwitch;
    }

    /// <summary>
    /// NewFolder is the MAPIFolder about to be shown. Cancel is by reference.
    /// </summary>
    public delegate void ExplorerEvents_10_BeforeFolderSwitchEventHandler([MarshalAs(UnmanagedType.IDispatch), In] object NewFolder, [In, Out] ref bool Cancel);

    [ComImport, Guid("00063003-0000-0000-C000-000000000046")]
    public interface Explorer : _Explorer, ExplorerEvents_10_Event
    {
    }
}
