/*
 * Declares Outlook's Stores collection: Count gives the number of stores, the indexer returns one
 * Store for an index passed as a VARIANT, and IEnumerable walks them.
 */
namespace Microsoft.Office.Interop.Outlook
{
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("000630C6-0000-0000-C000-000000000046")]
    public interface _Stores : IEnumerable
    {
        int Count { [DispId(80)] get; }
        Store this[[MarshalAs(UnmanagedType.Struct), In] object Index] { [DispId(0)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
