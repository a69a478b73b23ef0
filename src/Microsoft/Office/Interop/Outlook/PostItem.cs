/*
 * Declares a COM interface for posts with only a topic, a read flag, a received time and a move
 * call, each bound to a fixed dispatch ID.
 */
namespace Microsoft.Office.Interop.Outlook
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Represents a post in a public folder.
    /// </summary>
    [ComImport, Guid("00063024-0000-0000-C000-000000000046")]
    public interface PostItem
    {
        string ConversationTopic { [DispId(112)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        /// <summary>
        /// The getter and setter share dispatch ID 61468, so both reach the same property.
        /// </summary>
        bool UnRead { [DispId(61468)] get; [DispId(61468)] [param: In] set; }
        /// <summary>
        /// The destination is passed as an interface pointer, and the result comes back as an
        /// IDispatch object.
        /// </summary>
        [DispId(61492)] [return: MarshalAs(UnmanagedType.IDispatch)]
        object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
        DateTime ReceivedTime { [DispId(3590)] get; }
    }
}
