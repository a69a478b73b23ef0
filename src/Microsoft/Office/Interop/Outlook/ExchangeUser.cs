namespace Microsoft.Office.Interop.Outlook
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Exchange directory entry behind an "EX" address entry.
    /// </summary>
    [ComImport, Guid("000630B3-0000-0000-C000-000000000046")]
    public interface ExchangeUser
    {
        string PrimarySmtpAddress { [DispId(64495)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
}
