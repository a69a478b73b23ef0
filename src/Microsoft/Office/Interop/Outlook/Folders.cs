namespace Microsoft.Office.Interop.Outlook
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The direct subfolders of a folder.
    /// </summary>
    [ComImport, Guid("00063040-0000-0000-C000-000000000046")]
    public interface Folders : IEnumerable
    {
        int Count { [DispId(80)] get; }
        /// <summary>
        /// Index is a 1-based number or a folder name.
        /// </summary>
        MAPIFolder this[[MarshalAs(UnmanagedType.Struct), In] object Index] { [DispId(81)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// Creates a subfolder; Type may be omitted, the new folder then takes the parent's type.
        /// </summary>
        [DispId(95)] [return: MarshalAs(UnmanagedType.Interface)]
        MAPIFolder Add([MarshalAs(UnmanagedType.BStr), In] string Name, [Optional, MarshalAs(UnmanagedType.Struct), In] object Type);
    }
}
