namespace Microsoft.Office.Interop.Outlook {
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Represents a folder within a Microsoft Outlook mail store, such as the personal folders (.pst) file or an Exchange server mailbox. Used in conjunction with the MAPIFolder class.
    /// </summary>
    [ComImport]
    [Guid("00063006-0000-0000-C000-000000000046")]
    public interface MAPIFolder {
        
        /// <summary>
        /// Returns a String that indicates the unique identifier of the folder object.
        /// </summary>
        string EntryID {
            // An opaque string, compared as-is. Together with StoreID it locates the folder.
            [DispId(61470)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Returns a Folders collection that that is an object container of the current Outlook folder.
        /// </summary>
        Folders Folders {
            // Holds direct subfolders only; reaching deeper folders needs recursion.
            [DispId(8451)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Returns an Items collection that represents all of the items contained in this folder.
        /// </summary>
        Items Items {
            // Covers items in this folder only, not in its subfolders.
            [DispId(12544)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        /// <summary>
        /// Get or sets a String indicating the display name of the folder.
        /// </summary>
        string Name {
            // Assigning a value renames the folder in its store.
            [DispId(12289)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(12289)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Returns a String that indicates the unique identifier of an object. The combination of the EntryID and StoreID can be used to uniquely identify an object in a mail store.
        /// </summary>
        string StoreID {
            [DispId(12552)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Gets the path leading up to a folder.
        /// </summary>
        string FolderPath {
            // Begins with two backslashes and the store name, for example "\\Mailbox\Inbox".
            [DispId(64120)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
}
