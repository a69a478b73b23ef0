// Stand-in for the data behind Outlook: an in-memory mailbox read from a plain XML file (see
// SampleMailbox.xml): stores with their folders and items, the address book that maps Exchange
// addresses to SMTP, the categories, the current user and the incoming items that arrive on demand.
// Nothing is written back to the file.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using Microsoft.Office.Interop.Outlook;

namespace OutlookStandIn.Outlook
{
    public class Mailbox
    {
        /// <summary>
        /// Outlook's "no date" (1 January 4501).
        /// </summary>
        public static readonly DateTime NoDate = new DateTime(4501, 1, 1);

        private class AddressBookEntry
        {
            public string Name;
            public string Address;
            public string Smtp;
        }

        private object m_syncRoot = new object();
        private List<OutlookStore> m_stores = new List<OutlookStore>();
        private List<AddressBookEntry> m_addressBook = new List<AddressBookEntry>();
        private List<OutlookCategory> m_categories = new List<OutlookCategory>();
        private Dictionary<OlDefaultFolders, OutlookFolder> m_defaultFolders = new Dictionary<OlDefaultFolders, OutlookFolder>();
        private List<OutlookItem> m_incoming = new List<OutlookItem>();
        private OutlookStore m_defaultStore;
        private string m_currentUserAddress;
        private OlExchangeConnectionMode m_connectionMode = OlExchangeConnectionMode.olNoExchange;
        private int m_nextItemId;

        /// <summary>
        /// Raised, on the thread that made the change, when items are added to or removed from a
        /// folder or change; the arguments are the folder and the moved item, if any.
        /// </summary>
        public event Action<OutlookFolder, OutlookItem> ItemsChanged;

        /// <summary>
        /// Raised when a folder is added or renamed.
        /// </summary>
        public event Action<OutlookStore> FoldersChanged;

        public object SyncRoot
        {
            get
            {
                return m_syncRoot;
            }
        }

        public OutlookApplication Application { get; internal set; }

        public List<OutlookStore> Stores
        {
            get
            {
                return m_stores;
            }
        }

        public OutlookStore DefaultStore
        {
            get
            {
                return m_defaultStore;
            }
        }

        internal List<OutlookCategory> Categories
        {
            get
            {
                return m_categories;
            }
        }

        public OlExchangeConnectionMode ExchangeConnectionMode
        {
            get
            {
                return m_connectionMode;
            }
        }

        public Recipient CurrentUser
        {
            get
            {
                return CreateRecipient(m_currentUserAddress);
            }
        }

        /// <summary>
        /// The number of incoming items not delivered yet.
        /// </summary>
        public int IncomingCount
        {
            get
            {
                lock (m_syncRoot)
                {
                    return m_incoming.Count;
                }
            }
        }

        /// <summary>
        /// A store marked default="true" replaces whatever store was default before it, and when no
        /// store is marked, the first store in the file stays the default.
        /// </summary>
        public static Mailbox Load(string path)
        {
            Mailbox mailbox = new Mailbox();
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            XmlElement root = doc.DocumentElement;

            foreach (XmlElement element in root.SelectNodes("addressBook/entry"))
            {
                AddressBookEntry entry = new AddressBookEntry();
                entry.Name = element.GetAttribute("name");
                entry.Address = element.GetAttribute("address");
                entry.Smtp = element.GetAttribute("smtp");
                mailbox.m_addressBook.Add(entry);
            }
            foreach (XmlElement element in root.SelectNodes("categories/category"))
            {
                mailbox.m_categories.Add(new OutlookCategory(element.GetAttribute("name"),
                    ColorTranslator.ToOle(ColorTranslator.FromHtml(element.GetAttribute("border"))),
                    ColorTranslator.ToOle(ColorTranslator.FromHtml(element.GetAttribute("top"))),
                    ColorTranslator.ToOle(ColorTranslator.FromHtml(element.GetAttribute("bottom")))));
            }
            XmlElement user = (XmlElement)root.SelectSingleNode("currentUser");
            mailbox.m_currentUserAddress = user.GetAttribute("address");
            if (root.HasAttribute("connectionMode"))
            {
                mailbox.m_connectionMode = (OlExchangeConnectionMode)Enum.Parse(typeof(OlExchangeConnectionMode), root.GetAttribute("connectionMode"));
            }

            foreach (XmlElement element in root.SelectNodes("store"))
            {
                OutlookStore store = new OutlookStore(mailbox, element.GetAttribute("name"),
                    (OlExchangeStoreType)Enum.Parse(typeof(OlExchangeStoreType), element.GetAttribute("type")),
                    element.GetAttribute("filePath"));
                mailbox.m_stores.Add(store);
                if (mailbox.m_defaultStore == null || element.GetAttribute("default") == "true")
                {
                    mailbox.m_defaultStore = store;
                }
                mailbox.LoadFolders(element, store.Root);
            }
            // Incoming items are loaded into no folder. They reach the Inbox only when
            // DeliverIncoming is called.
            foreach (XmlElement element in root.SelectNodes("incoming/*"))
            {
                mailbox.m_incoming.Add(mailbox.LoadItem(element));
            }
            return mailbox;
        }

        private void LoadFolders(XmlElement parentElement, OutlookFolder parent)
        {
            foreach (XmlElement element in parentElement.SelectNodes("folder"))
            {
                OutlookFolder folder = new OutlookFolder(parent.Store, parent, element.GetAttribute("name"));
                parent.m_folders.Add(folder);
                if (element.HasAttribute("defaultFolder") && parent.Store == m_defaultStore)
                {
                    m_defaultFolders[(OlDefaultFolders)Enum.Parse(typeof(OlDefaultFolders), element.GetAttribute("defaultFolder"))] = folder;
                }
                foreach (XmlElement itemElement in element.SelectNodes("mail|meeting|post"))
                {
                    OutlookItem item = LoadItem(itemElement);
                    item.m_folder = folder;
                    folder.m_items.Add(item);
                }
                LoadFolders(element, folder);
            }
        }

        private OutlookItem LoadItem(XmlElement element)
        {
            OutlookItem item;
            string entryId = NewItemId();
            if (element.Name == "meeting")
            {
                item = new OutlookMeetingItem(this, entryId);
            }
            else if (element.Name == "post")
            {
                item = new OutlookPostItem(this, entryId);
            }
            else
            {
                item = new OutlookMailItem(this, entryId);
            }
            item.Subject = element.GetAttribute("subject");
            item.SenderName = element.GetAttribute("senderName");
            item.SenderEmailAddress = element.GetAttribute("senderEmailAddress");
            item.SenderEmailType = element.HasAttribute("senderEmailType") ? element.GetAttribute("senderEmailType") : "SMTP";
            // An item with neither a received date nor a receivedDaysAgo attribute takes the time
            // of loading.
            item.ReceivedTime = ReadDate(element, "received", DateTime.Now);
            item.UnRead = element.GetAttribute("unread") == "true";
            item.Categories = element.HasAttribute("categories") ? element.GetAttribute("categories") : null;
            item.IsMarkedAsTask = element.GetAttribute("markedAsTask") == "true";
            item.TaskDueDate = ReadDate(element, "taskDue", NoDate);
            item.TaskCompletedDate = ReadDate(element, "taskCompleted", NoDate);
            XmlNode body = element.SelectSingleNode("body");
            item.Body = body != null ? body.InnerText.Trim() : "";
            foreach (XmlElement recipientElement in element.SelectNodes("to|cc|bcc|required|optional"))
            {
                int type;
                switch (recipientElement.Name)
                {
                    case "cc":
                        type = (int)OlMailRecipientType.olCC;
                        break;
                    case "bcc":
                        type = (int)OlMailRecipientType.olBCC;
                        break;
                    case "optional":
                        type = (int)OlMeetingRecipientType.olOptional;
                        break;
                    default:
                        // olTo and olRequired are both 1.
                        type = (int)OlMailRecipientType.olTo;
                        break;
                }
                OutlookRecipient recipient = (OutlookRecipient)CreateRecipient(recipientElement.GetAttribute("address"));
                recipient.Type = type;
                item.RecipientList.Add(recipient);
            }
            return item;
        }

        /// <summary>
        /// A date is either absolute (attribute name, ISO 8601) or relative to now (name + "DaysAgo").
        /// </summary>
        private static DateTime ReadDate(XmlElement element, string name, DateTime defaultValue)
        {
            if (element.HasAttribute(name))
            {
                return DateTime.Parse(element.GetAttribute(name), CultureInfo.InvariantCulture);
            }
            if (element.HasAttribute(name + "DaysAgo"))
            {
                return DateTime.Now.AddDays(-Double.Parse(element.GetAttribute(name + "DaysAgo"), CultureInfo.InvariantCulture));
            }
            return defaultValue;
        }

        /// <summary>
        /// An id made of a fixed prefix and a hash of the text, so it is the same on every run.
        /// </summary>
        internal static string MakeId(string prefix, string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder id = new StringBuilder(prefix);
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text)))
                {
                    id.Append(b.ToString("X2"));
                }
                return id.ToString();
            }
        }

        private string NewItemId()
        {
            lock (m_syncRoot)
            {
                m_nextItemId++;
                return MakeId("00000000E5C6F1A2", "item " + m_nextItemId);
            }
        }

        /// <summary>
        /// Gives null for an unknown id, where Outlook's GetStoreFromID raises an error. Two stores
        /// with the same display name have the same StoreID, so only the first of them is ever
        /// found here.
        /// </summary>
        public OutlookStore GetStoreFromID(string id)
        {
            foreach (OutlookStore store in m_stores)
            {
                if (store.StoreID == id)
                {
                    return store;
                }
            }
            return null;
        }

        public OutlookFolder GetDefaultFolder(OlDefaultFolders folderType)
        {
            OutlookFolder folder;
            if (!m_defaultFolders.TryGetValue(folderType, out folder))
            {
                throw new COMException("The attempted operation failed.  An object could not be found.");
            }
            return folder;
        }

        /// <summary>
        /// The item with this entry id in any folder of any store, or null.
        /// </summary>
        public OutlookItem GetItemFromID(string entryId)
        {
            lock (m_syncRoot)
            {
                foreach (OutlookStore store in m_stores)
                {
                    OutlookItem item = FindItem(store.Root, entryId);
                    if (item != null)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        private OutlookItem FindItem(OutlookFolder folder, string entryId)
        {
            foreach (OutlookItem item in folder.m_items)
            {
                if (item.EntryID == entryId)
                {
                    return item;
                }
            }
            foreach (OutlookFolder subFolder in folder.m_folders)
            {
                OutlookItem item = FindItem(subFolder, entryId);
                if (item != null)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// A recipient for a name or an address. A name, SMTP or Exchange address of the address book
        /// resolves to its Exchange entry; anything else is an SMTP entry.
        /// </summary>
        public Recipient CreateRecipient(string recipientName)
        {
            foreach (AddressBookEntry entry in m_addressBook)
            {
                if (String.Compare(entry.Address, recipientName, StringComparison.OrdinalIgnoreCase) == 0 ||
                    String.Compare(entry.Name, recipientName, StringComparison.OrdinalIgnoreCase) == 0 ||
                    String.Compare(entry.Smtp, recipientName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return new OutlookRecipient(entry.Name, entry.Address, new OutlookAddressEntry(entry.Address, "EX", entry.Smtp), 1);
                }
            }
            string type = recipientName.StartsWith("/o=", StringComparison.OrdinalIgnoreCase) ? "EX" : "SMTP";
            return new OutlookRecipient(recipientName, recipientName, new OutlookAddressEntry(recipientName, type, null), 1);
        }

        public OutlookMailItem CreateMailItem()
        {
            OutlookMailItem mail = new OutlookMailItem(this, NewItemId());
            mail.IsNew = true;
            mail.ReceivedTime = NoDate;
            return mail;
        }

        /// <summary>
        /// Moves an item to another folder; callable from any thread.
        /// </summary>
        public void MoveItem(OutlookItem item, OutlookFolder destination)
        {
            OutlookFolder source;
            // The folder lists change only under the lock. The events are raised after the lock is
            // released, so handlers can call back into the mailbox from any thread without holding
            // it. The source folder is reported before the destination.
            lock (m_syncRoot)
            {
                source = item.m_folder;
                if (source != null)
                {
                    source.m_items.Remove(item);
                }
                destination.m_items.Add(item);
                item.m_folder = destination;
            }
            // An item that was in no folder, such as a new mail or an incoming item, raises
            // ItemsChanged only for the destination.
            if (source != null)
            {
                OnItemsChanged(source, item);
            }
            OnItemsChanged(destination, item);
        }

        /// <summary>
        /// Sends a mail as the current user: it is stamped with the sender and the time and put into
        /// Sent Items.
        /// </summary>
        internal void SendMail(OutlookMailItem mail)
        {
            Recipient user = CurrentUser;
            mail.SenderName = ((OutlookRecipient)user).Name;
            mail.SenderEmailAddress = user.Address;
            mail.SenderEmailType = user.AddressEntry.Type;
            mail.ReceivedTime = DateTime.Now;
            mail.IsNew = false;
            MoveItem(mail, GetDefaultFolder(OlDefaultFolders.olFolderSentMail));
        }

        /// <summary>
        /// Puts the incoming items of the mailbox file into the Inbox and returns them.
        /// </summary>
        public List<OutlookItem> DeliverIncoming()
        {
            List<OutlookItem> delivered;
            // Copying and clearing under one lock means each incoming item is delivered once, even
            // if two threads call this at the same time. A second call gives an empty list.
            lock (m_syncRoot)
            {
                delivered = new List<OutlookItem>(m_incoming);
                m_incoming.Clear();
            }
            OutlookFolder inbox = GetDefaultFolder(OlDefaultFolders.olFolderInbox);
            foreach (OutlookItem item in delivered)
            {
                // Delivery overwrites any received date read from the file and marks every item as
                // unread.
                item.ReceivedTime = DateTime.Now;
                item.UnRead = true;
                MoveItem(item, inbox);
            }
            return delivered;
        }

        internal void OnItemsChanged(OutlookFolder folder, OutlookItem item = null)
        {
            if (ItemsChanged != null)
            {
                ItemsChanged(folder, item);
            }
        }

        internal void OnFoldersChanged(OutlookStore store)
        {
            if (FoldersChanged != null)
            {
                FoldersChanged(store);
            }
        }
    }
}
