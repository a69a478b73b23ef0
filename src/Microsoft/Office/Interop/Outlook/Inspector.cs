namespace Microsoft.Office.Interop.Outlook
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Outlook's Inspector interface: the window that shows one item.
    /// </summary>
    [ComImport, Guid("00063005-0000-0000-C000-000000000046")]
    public interface Inspector
    {
        /// <summary>
        /// The item shown, as IDispatch; cast it to MailItem, MeetingItem and so on.
        /// </summary>
        object CurrentItem { [DispId(8450)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }
}
