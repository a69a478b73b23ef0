namespace Microsoft.Office.Interop.Outlook
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Represents a meeting request or response in a mail folder.
    /// </summary>
    [ComImport, Guid("00063062-0000-0000-C000-000000000046")]
    public interface MeetingItem
    {
        /// <summary>
        /// For a stored item it is the containing MAPIFolder.
        /// </summary>
        object Parent { [DispId(61441)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        string ConversationTopic { [DispId(112)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        bool UnRead { [DispId(61468)] get; [DispId(61468)] [param: In] set; }
        [DispId(61492)] [return: MarshalAs(UnmanagedType.IDispatch)]
        object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
        DateTime ReceivedTime { [DispId(3590)] get; }
        /// <summary>
        /// Each recipient's Type is an OlMeetingRecipientType value.
        /// </summary>
        Recipients Recipients { [DispId(63508)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        string SenderName { [DispId(3098)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        string SenderEmailAddress { [DispId(3103)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        string SenderEmailType { [DispId(3102)] [return: MarshalAs(UnmanagedType.BStr)] get; }
    }
}
