namespace Microsoft.Office.Interop.Outlook
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;

    /// <summary>
    /// A category of the master category list.
    /// </summary>
    [ComImport, Guid("000630CC-0000-0000-C000-000000000046")]
    public interface Category
    {
        string Name { [DispId(8448)] [return: MarshalAs(UnmanagedType.BStr)] get; [DispId(8448)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// The three colours are OLE colours (0x00BBGGRR) passed as ints.
        /// </summary>
        object CategoryBorderColor { [DispId(64529)] get; }
        object CategoryGradientTopColor { [DispId(64530)] get; }
        object CategoryGradientBottomColor { [DispId(64531)] get; }
    }

    /// <summary>
    /// The master category list of a namespace.
    /// </summary>
    [ComImport, Guid("000630CB-0000-0000-C000-000000000046")]
    public interface Categories : IEnumerable
    {
    }
}
