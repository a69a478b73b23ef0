namespace Microsoft.Office.Interop.Outlook
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Outlook's Application interface. Only the members the add-in calls are declared.
    /// </summary>
    [ComImport, Guid("00063001-0000-0000-C000-000000000046")]
    public interface _Application
    {
        /// <summary>
        /// Type is "MAPI", the only namespace Outlook knows.
        /// </summary>
        [DispId(272)] [return: MarshalAs(UnmanagedType.Interface)]
        NameSpace GetNamespace([MarshalAs(UnmanagedType.BStr), In] string Type);
        NameSpace Session { [DispId(61451)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(273)] [return: MarshalAs(UnmanagedType.Interface)]
        Explorer ActiveExplorer();
        /// <summary>
        /// Returns a new item of the given type, not yet saved in any folder.
        /// </summary>
        [DispId(266)] [return: MarshalAs(UnmanagedType.IDispatch)]
        object CreateItem([In] OlItemType ItemType);
    }

    /// <summary>
    /// The events of the Application that the add-in handles.
    /// </summary>
    public interface ApplicationEvents_11_Event
    {
        /// <summary>
        /// Raised once for each batch of new items; the entry ids are separated by commas.
        /// </summary>
        event ApplicationEvents_11_NewMailExEventHandler NewMailEx;
    }

    /// <summary>
    /// EntryIDCollection holds the entry ids of the items that arrived, separated by commas.
    /// </summary>
    public delegate void ApplicationEvents_11_NewMailExEventHandler([MarshalAs(UnmanagedType.BStr), In] string EntryIDCollection);

    [ComImport, Guid("00063001-0000-0000-C000-000000000046")]
    public interface Application : _Application, ApplicationEvents_11_Event
    {
    }
}
