/*
 * Declares the members of Outlook's NameSpace COM interface that the add-in calls. They cover the
 * current user, the top-level folders, recipients, default folders, items and stores looked up by
 * ID, the Exchange connection mode, the store collection and categories. Each member carries the
 * DispId, the dispatch ID under which Outlook exposes it.
 */
namespace Microsoft.Office.Interop.Outlook
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Outlook's NameSpace interface. The GUID ties it to Outlook's own, so it must
    /// not change.
    /// </summary>
    [ComImport, Guid("00063002-0000-0000-C000-000000000046")]
    public interface _NameSpace
    {
        Recipient CurrentUser { [DispId(8449)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        Folders Folders { [DispId(8451)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(8458)] [return: MarshalAs(UnmanagedType.Interface)]
        Recipient CreateRecipient([MarshalAs(UnmanagedType.BStr), In] string RecipientName);
        [DispId(8459)] [return: MarshalAs(UnmanagedType.Interface)]
        MAPIFolder GetDefaultFolder([In] OlDefaultFolders FolderType);
        /// <summary>
        /// The result is marshalled as IDispatch into object because the item's type is not fixed,
        /// so callers cast it to the type they expect. EntryIDStore is passed as a VARIANT and may
        /// be left out.
        /// </summary>
        [DispId(8457)] [return: MarshalAs(UnmanagedType.IDispatch)]
        object GetItemFromID([MarshalAs(UnmanagedType.BStr), In] string EntryIDItem, [Optional, MarshalAs(UnmanagedType.Struct), In] object EntryIDStore);
        OlExchangeConnectionMode ExchangeConnectionMode { [DispId(64193)] get; }
        Stores Stores { [DispId(64216)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(64262)] [return: MarshalAs(UnmanagedType.Interface)]
        Store GetStoreFromID([MarshalAs(UnmanagedType.BStr), In] string ID);
        Categories Categories { [DispId(64421)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
