// Stand-in for Outlook's items: mail, meeting and post items of the mailbox file, with their
// recipients. Move really moves an item between folders (from any thread); Send puts a mail into Sent
// Items; Display opens an inspector window on the item.
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Interop.Outlook;

namespace OutlookStandIn.Outlook
{
    public abstract class OutlookItem
    {
        private static readonly string[] s_prefixes = { "RE:", "FW:", "FWD:", "AW:", "WG:" };

        private Mailbox m_mailbox;
        private string m_entryId;
        private bool m_unRead;
        private OutlookRecipients m_recipients = new OutlookRecipients();
        internal OutlookFolder m_folder;

        protected OutlookItem(Mailbox mailbox, string entryId)
        {
            m_mailbox = mailbox;
            m_entryId = entryId;
            m_recipients.Mailbox = mailbox;
            TaskDueDate = Mailbox.NoDate;
            TaskCompletedDate = Mailbox.NoDate;
        }

        public Mailbox Mailbox
        {
            get
            {
                return m_mailbox;
            }
        }

        public string EntryID
        {
            get
            {
                return m_entryId;
            }
        }

        /// <summary>
        /// The folder that holds the item; null for a new item that is not saved anywhere.
        /// </summary>
        public object Parent
        {
            get
            {
                return m_folder;
            }
        }

        public OutlookFolder Folder
        {
            get
            {
                return m_folder;
            }
        }

        public string Subject { get; set; }

        public string Body { get; set; }

        public string Categories { get; set; }

        public string MessageClass { get; set; }

        public string SenderName { get; set; }

        public string SenderEmailAddress { get; set; }

        public string SenderEmailType { get; set; }

        public DateTime ReceivedTime { get; set; }

        public DateTime TaskDueDate { get; set; }

        public DateTime TaskCompletedDate { get; set; }

        public bool IsMarkedAsTask { get; set; }

        public bool UnRead
        {
            get
            {
                return m_unRead;
            }
            set
            {
                m_unRead = value;
                if (m_folder != null)
                {
                    m_mailbox.OnItemsChanged(m_folder);
                }
            }
        }

        /// <summary>
        /// The subject without its reply and forward prefixes.
        /// </summary>
        public string ConversationTopic
        {
            // The topic is worked out from the subject here, and the prefixes are dropped again
            // and again in any letter case. For example, "Re: FW: Budget" loses "Re:" and then
            // "FW:" and gives "Budget". Outlook reads ConversationTopic from a property stored on
            // the item instead of working it out from the subject.
            get
            {
                string topic = Subject != null ? Subject.Trim() : "";
                bool found = true;
                while (found)
                {
                    found = false;
                    foreach (string prefix in s_prefixes)
                    {
                        if (topic.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                        {
                            topic = topic.Substring(prefix.Length).TrimStart();
                            found = true;
                        }
                    }
                }
                return topic;
            }
        }

        public Recipients Recipients
        {
            get
            {
                return m_recipients;
            }
        }

        internal OutlookRecipients RecipientList
        {
            get
            {
                return m_recipients;
            }
        }

        /// <summary>
        /// Returns this same object, which keeps its EntryID. In Outlook, Move returns the moved
        /// item as a separate object, and that item's EntryID can change, for instance when it
        /// lands in another store.
        /// </summary>
        public object Move(MAPIFolder DestFldr)
        {
            m_mailbox.MoveItem(this, (OutlookFolder)DestFldr);
            return this;
        }

        /// <summary>
        /// Modal is ignored, so the window never opens modally here; in Outlook, Display(true)
        /// shows the inspector modally.
        /// </summary>
        public void Display(object Modal)
        {
            m_mailbox.Application.Display(this);
        }

        public override string ToString()
        {
            return Subject;
        }
    }

    public class OutlookMailItem : OutlookItem, MailItem
    {
        internal OutlookMailItem(Mailbox mailbox, string entryId)
            : base(mailbox, entryId)
        {
            MessageClass = "IPM.Note";
        }

        /// <summary>
        /// True while the mail is a new one that has not been sent.
        /// </summary>
        public bool IsNew { get; internal set; }

        public void Send()
        {
            Mailbox.SendMail(this);
        }
    }

    public class OutlookMeetingItem : OutlookItem, MeetingItem
    {
        internal OutlookMeetingItem(Mailbox mailbox, string entryId)
            : base(mailbox, entryId)
        {
            MessageClass = "IPM.Schedule.Meeting.Request";
        }
    }

    public class OutlookPostItem : OutlookItem, PostItem
    {
        internal OutlookPostItem(Mailbox mailbox, string entryId)
            : base(mailbox, entryId)
        {
            MessageClass = "IPM.Post";
        }
    }

    public class OutlookRecipients : Recipients
    {
        private List<OutlookRecipient> m_list = new List<OutlookRecipient>();

        internal Mailbox Mailbox { get; set; }

        /// <summary>
        /// Adds a To recipient, resolved through the address book.
        /// </summary>
        public Recipient Add(string Name)
        {
            OutlookRecipient recipient = Mailbox.CreateRecipient(Name) as OutlookRecipient;
            recipient.Type = (int)OlMailRecipientType.olTo;
            lock (m_list)
            {
                m_list.Add(recipient);
            }
            return recipient;
        }

        internal void Add(OutlookRecipient recipient)
        {
            lock (m_list)
            {
                m_list.Add(recipient);
            }
        }

        internal void Clear()
        {
            lock (m_list)
            {
                m_list.Clear();
            }
        }

        /// <summary>
        /// The addresses of the recipients of one type, separated by "; ".
        /// </summary>
        internal string ToString(int type)
        {
            List<string> names = new List<string>();
            foreach (OutlookRecipient recipient in this)
            {
                if (recipient.Type == type)
                {
                    names.Add(recipient.Name);
                }
            }
            return String.Join("; ", names.ToArray());
        }

        public IEnumerator GetEnumerator()
        {
            lock (m_list)
            {
                return new List<OutlookRecipient>(m_list).GetEnumerator();
            }
        }
    }

    public class OutlookRecipient : Recipient
    {
        public OutlookRecipient(string name, string address, AddressEntry addressEntry, int type)
        {
            Name = name;
            Address = address;
            AddressEntry = addressEntry;
            Type = type;
        }

        public string Name { get; private set; }

        public string Address { get; private set; }

        public AddressEntry AddressEntry { get; set; }

        public int Type { get; set; }
    }

    /// <summary>
    /// An address entry; an Exchange ("EX") entry found in the address book has an Exchange user.
    /// </summary>
    public class OutlookAddressEntry : AddressEntry
    {
        private string m_smtpAddress;

        public OutlookAddressEntry(string address, string type, string smtpAddress)
        {
            Address = address;
            Type = type;
            m_smtpAddress = smtpAddress;
        }

        public string Address { get; set; }

        public string Type { get; set; }

        public ExchangeUser GetExchangeUser()
        {
            if (Type != "EX" || m_smtpAddress == null)
            {
                return null;
            }
            return new OutlookExchangeUser(m_smtpAddress);
        }
    }

    public class OutlookExchangeUser : ExchangeUser
    {
        public OutlookExchangeUser(string primarySmtpAddress)
        {
            PrimarySmtpAddress = primarySmtpAddress;
        }

        public string PrimarySmtpAddress { get; private set; }
    }

    public class OutlookCategory : Category
    {
        public OutlookCategory(string name, int borderColor, int gradientTopColor, int gradientBottomColor)
        {
            Name = name;
            CategoryBorderColor = borderColor;
            CategoryGradientTopColor = gradientTopColor;
            CategoryGradientBottomColor = gradientBottomColor;
        }

        public string Name { get; set; }

        public object CategoryBorderColor { get; private set; }

        public object CategoryGradientTopColor { get; private set; }

        public object CategoryGradientBottomColor { get; private set; }
    }

    public class OutlookCategories : Categories
    {
        private List<OutlookCategory> m_list;

        internal OutlookCategories(List<OutlookCategory> list)
        {
            m_list = list;
        }

        public IEnumerator GetEnumerator()
        {
            return m_list.GetEnumerator();
        }
    }
}
