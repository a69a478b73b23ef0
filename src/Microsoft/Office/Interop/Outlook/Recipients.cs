namespace Microsoft.Office.Interop.Outlook {
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Represents an Address Entry of a recipients.
    /// </summary>
    [ComImport]
    [Guid("0006304B-0000-0000-C000-000000000046")]
    public interface AddressEntry {
        
        /// <summary>
        /// Get or sets The email address for the object.
        /// </summary>
        string Address {
            // Recipient.Address also uses 12291. A DispId only has meaning within its own
            // interface.
            [DispId(12291)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(12291)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Get or sets the address type for the recipient.
        /// </summary>
        string Type {
            // Holds the address type string, for example "SMTP", or "EX" for an Exchange entry.
            // For "EX", Address is not an SMTP address.
            [DispId(12290)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(12290)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }
        
        /// <summary>
        /// Gets the corresponding ExchangeUser object for an Exchange Server address entry based on the address recipient of the message.
        /// </summary>
        [DispId(64241)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ExchangeUser GetExchangeUser();
    }
    
    /// <summary>
    /// Specifies the types of Microsoft Exchange stores.
    /// </summary>
    public enum OlExchangeStoreType {
        
        /// <summary>
        /// The primary Exchange mailbox.
        /// </summary>
        olPrimaryExchangeMailbox = 0,
        
        /// <summary>
        /// An Exchange mailbox other than the primary.
        /// </summary>
        olExchangeMailbox = 1,
        
        /// <summary>
        /// An Exchange public folder.
        /// </summary>
        olExchangePublicFolder = 2,
        
        /// <summary>
        /// Not an Exchange mailbox.
        /// </summary>
        olNotExchange = 3,
        
        /// <summary>
        /// An additional Exchange mailbox.
        /// </summary>
        olAdditionalExchangeMailbox = 4,
    }
    
    /// <summary>
    /// Represents a single message recipient. Returned by the Add method of the Recipients collection.
    /// </summary>
    [ComImport]
    [Guid("00063045-0000-0000-C000-000000000046")]
    public interface Recipient {
        
        /// <summary>
        /// Returns the email address for the object.
        /// </summary>
        string Address {
            // Get-only here; changing the address goes through AddressEntry.
            [DispId(12291)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// Gets or sets the AddressEntry object associated with this recipient.
        /// </summary>
        AddressEntry AddressEntry {
            // May return null when the recipient has not been resolved.
            [DispId(121)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
            [DispId(121)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.Interface)]
            set;
        }
        
        /// <summary>
        /// Indicates the type of this recipient. Can be one of OlMailRecipientType constants.
        /// </summary>
        int Type {
            // Holds an OlMailRecipientType value as an int, for example 1 for To, 2 for CC and 3
            // for BCC.
            [DispId(3093)]
            get;
            [DispId(3093)]
            [param: In()]
            set;
        }
    }
    
    /// <summary>
    /// Represents a collection of Recipient objects.
    /// </summary>
    [ComImport]
    [DefaultMemberAttribute("Item")]
    [Guid("0006303B-0000-0000-C000-000000000046")]
    public interface Recipients : IEnumerable {
        
        /// <summary>
        /// Returns a new Recipient object whose properties are initialized with the specified display name. Returns a Recipient object.
        /// </summary>
        [DispId(111)]
        [return: MarshalAs(UnmanagedType.Interface)]
        Recipient Add([In, MarshalAs(UnmanagedType.BStr)] string Name);
    }
}
