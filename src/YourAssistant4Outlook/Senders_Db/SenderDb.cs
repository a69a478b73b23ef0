/*
 * Defines store folder kinds, message store kinds, entity statuses and entity types. In each enum
 * the zero member is the unknown or any value, so a field left at its default reads as that
 * member.
 */
namespace YourAssistant4Outlook.Senders_Db
{
    public enum StoreFolderType
    {
        mftUnknown = 0,
        mftInbox = 1,
        mftOutbox = 2,
        mftSent = 3,
        mftDeleted = 4,
        mftCalendar = 5,
        mftContacts = 6,
        mftJournal = 7,
        mftNotes = 8,
        mftTasks = 9,
        mftSpecial = 10,
        mftMail = 11,
        mftDrafts = 12,
        mftCustom = 13
    }

    public enum SortMessageStoreType
    {
        mstAny = 0,
        mstSorting = 1,
        mstArchiving = 2
    }

    public enum DbEntityStatus
    {
        esUnknown = 0,
        /// <summary>
        /// esNew through esCancelled take the values 1 to 5 implicitly, so inserting a member
        /// shifts every value after it.
        /// </summary>
        esNew,
        esSaved,
        esModified,
        esDeleted,
        esCancelled
    }

    public enum DbEntityType
    {
        etUnknown = 0,
        etSender = 1,
        etDomain = 2,
        etMessageStore = 3
    }
}
