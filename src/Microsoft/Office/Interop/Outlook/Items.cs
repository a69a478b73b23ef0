namespace Microsoft.Office.Interop.Outlook
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The items of one folder; enumerated as objects to be tested with is MailItem and so on.
    /// </summary>
    [ComImport, Guid("00063041-0000-0000-C000-000000000046")]
    public interface Items : IEnumerable
    {
        int Count { [DispId(80)] get; }
    }
}
