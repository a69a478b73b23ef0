/*
 * Declares the mail item COM interface by GUID; every member comes from _MailItem.
 */
namespace Microsoft.Office.Interop.Outlook
{
    using System.Runtime.InteropServices;

    [ComImport, Guid("00063034-0000-0000-C000-000000000046")]
    public interface MailItem : _MailItem
    {
    }
}
