namespace Microsoft.Office.Interop.Outlook {
    using System;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Represents the e-mail message.
    /// </summary>
    [ComImport]
    [Guid("00063034-0000-0000-C000-000000000046")]
    public interface _MailItem {
        
        /// <summary>
        /// Returns the parent object of the item.
        /// </summary>
        object Parent {
            // Returned as IDispatch. For a stored item it is usually the containing MAPIFolder and
            // must be cast.
            [DispId(61441)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
        
        /// <summary>
        /// Indicates the plain-text body of the Microsoft Outlook item.
        /// </summary>
        string Body {
            [DispId(37120)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(37120)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Gets or sets a string representing the categories assigned to the current Outlook item.
        /// </summary>
        string Categories {
            // Holds all names in one string, separated by the list separator, commonly giving
            // "Red, Blue". A name array must be joined before assigning it here.
            [DispId(36865)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(36865)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Returns a String indicating the subject of the conversation to which a Conversation item belongs.
        /// </summary>
        string ConversationTopic {
            // Read-only; it follows the subject but without prefixes such as "RE:".
            [DispId(112)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Gets or sets a string that represents the message class of the current item.
        /// </summary>
        string MessageClass {
            // Starts with "IPM.Note" for ordinary mail. Check it before treating the item as a
            // message.
            [DispId(26)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(26)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Get or sets the subject of the item.
        /// </summary>
        string Subject {
            [DispId(55)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(55)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Gets or sets a value indicating whether a Mail or Post item has been read.
        /// </summary>
        bool UnRead {
            // Writing false marks the item as read.
            [DispId(61468)]
            get;
            [DispId(61468)]
            [param: In()]
            set;
        }
        
        /// <summary>
        /// Displays the item in a new inspector.
        /// </summary>
        [DispId(61606)]
        void Display([In, Optional, MarshalAs(UnmanagedType.Struct)] object Modal);
        
        /// <summary>
        /// Moves the item to a specified folder.
        /// </summary>
        [DispId(61492)]
        [return: MarshalAs(UnmanagedType.IDispatch)]
        object Move([In, MarshalAs(UnmanagedType.Interface)] MAPIFolder DestFldr);
        
        /// <summary>
        /// Returns the date and time at which the item was received.
        /// </summary>
        DateTime ReceivedTime {
            // Given in local time, not UTC.
            [DispId(3590)]
            get;
        }
        
        /// <summary>
        /// Returns a Recipients collection that represents all recipients for the Outlook item. Not applicable to Contact, 
        /// Document, Journal, Note or Post items.
        /// </summary>
        Recipients Recipients {
            // Holds all To, CC and BCC recipients. Each Recipient.Type tells them apart.
            [DispId(63508)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Returns a String that represents the display name for the sender of the Outlook item. Read-only.
        /// </summary>
        string SenderName {
            [DispId(3098)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Sends the specified Outlook item.
        /// </summary>
        [DispId(61557)]
        void Send();

        /// <summary>
        /// Returns a String representing the e-mail address of the sender of the item.
        /// </summary>
        string SenderEmailAddress {
            // For Exchange senders this is not an SMTP address, so check SenderEmailType first.
            [DispId(3103)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Returns a String representing the sender’s email Type of the Outlook item.
        /// </summary>
        string SenderEmailType {
            // Commonly "SMTP" or "EX", the latter marking an Exchange sender.
            [DispId(3102)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Gets or sets the due date of the item when it is marked as a task.
        /// </summary>
        DateTime TaskDueDate {
            // Meaningful only while IsMarkedAsTask is true.
            [DispId(33029)]
            get;
            [DispId(33029)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Gets or sets the completion date of the item when it is marked as a task.
        /// </summary>
        DateTime TaskCompletedDate {
            // Meaningful only once the task is complete.
            [DispId(33039)]
            get;
            [DispId(33039)]
            [param: In()]
            set;
        }

        /// <summary>
        /// Returns a value indicating whether the item is marked as a task.
        /// </summary>
        bool IsMarkedAsTask {
            // Read-only here; TaskDueDate and TaskCompletedDate depend on it.
            [DispId(64522)]
            get;
        }
    }
}
