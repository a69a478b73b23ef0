namespace Microsoft.Office.Interop.Outlook
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The default folders of a mailbox, as passed to GetDefaultFolder.
    /// </summary>
    public enum OlDefaultFolders
    {
        olFolderDeletedItems = 3,
        olFolderOutbox = 4,
        olFolderSentMail = 5,
        olFolderInbox = 6,
        olFolderCalendar = 9,
        olFolderContacts = 10,
        olFolderJournal = 11,
        olFolderNotes = 12,
        olFolderTasks = 13,
        olFolderDrafts = 16,
    }

    /// <summary>
    /// The connection state of the Exchange account.
    /// </summary>
    public enum OlExchangeConnectionMode
    {
        olNoExchange = 0,
        olOffline = 100,
        olCachedOffline = 200,
        olDisconnected = 300,
        olCachedDisconnected = 400,
        olCachedConnectedHeaders = 500,
        olCachedConnectedDrizzle = 600,
        olCachedConnectedFull = 700,
        olOnline = 800,
    }

    /// <summary>
    /// Recipient.Type of a mail recipient.
    /// </summary>
    public enum OlMailRecipientType
    {
        olOriginator = 0,
        olTo = 1,
        olCC = 2,
        olBCC = 3,
    }

    /// <summary>
    /// Recipient.Type of a meeting attendee.
    /// </summary>
    public enum OlMeetingRecipientType
    {
        olOrganizer = 0,
        olRequired = 1,
        olOptional = 2,
        olResource = 3,
    }

    /// <summary>
    /// The item types Application.CreateItem makes.
    /// </summary>
    public enum OlItemType
    {
        olMailItem = 0,
        olAppointmentItem = 1,
        olContactItem = 2,
        olTaskItem = 3,
        olJournalItem = 4,
        olNoteItem = 5,
        olPostItem = 6,
        olDistributionListItem = 7,
    }
}
