/*
 * Declares the part of Outlook's Store COM interface used here: a store's display name, its ID,
 * its Exchange store type, its file path and its root folder.
 */
namespace Microsoft.Office.Interop.Outlook
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Outlook's Store interface. Its GUID and DispIds must match Outlook's own.
    /// </summary>
    [ComImport, Guid("000630C7-0000-0000-C000-000000000046")]
    public interface _Store
    {
        string DisplayName { [DispId(12289)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// This string is what _NameSpace.GetStoreFromID takes to find the same store again.
        /// </summary>
        string StoreID { [DispId(12552)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        OlExchangeStoreType ExchangeStoreType { [DispId(64218)] get; }
        string FilePath { [DispId(64221)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(64219)] [return: MarshalAs(UnmanagedType.Interface)]
        MAPIFolder GetRootFolder();
    }
}
