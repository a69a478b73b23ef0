// Stand-in for Outlook's Application and its MAPI NameSpace over the mailbox: it owns the one explorer
// window, opens inspectors, creates new mail and raises NewMailEx when incoming mail is delivered.
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Outlook;

namespace OutlookStandIn.Outlook
{
    public class OutlookApplication : Application
    {
        private Mailbox m_mailbox;
        private OutlookNameSpace m_nameSpace;
        private ExplorerWindow m_explorer;
        private List<InspectorWindow> m_inspectors = new List<InspectorWindow>();

        public event ApplicationEvents_11_NewMailExEventHandler NewMailEx;

        /// <summary>
        /// Creates the application and its explorer window (not shown yet) on the calling thread,
        /// which must be the UI thread.
        /// </summary>
        public OutlookApplication(Mailbox mailbox)
        {
            m_mailbox = mailbox;
            m_mailbox.Application = this;
            m_nameSpace = new OutlookNameSpace(mailbox);
            m_explorer = new ExplorerWindow(this);
        }

        /// <summary>
        /// The add-in's assembly, where inspectors look for ribbon classes; set when the add-in loads.
        /// </summary>
        public System.Reflection.Assembly AddInAssembly { get; set; }

        public Mailbox Mailbox
        {
            get
            {
                return m_mailbox;
            }
        }

        public ExplorerWindow Explorer
        {
            get
            {
                return m_explorer;
            }
        }

        public List<InspectorWindow> Inspectors
        {
            get
            {
                return m_inspectors;
            }
        }

        public NameSpace GetNamespace(string Type)
        {
            return m_nameSpace;
        }

        public NameSpace Session
        {
            get
            {
                return m_nameSpace;
            }
        }

        public Explorer ActiveExplorer()
        {
            return m_explorer;
        }

        public object CreateItem(OlItemType ItemType)
        {
            if (ItemType != OlItemType.olMailItem)
            {
                throw new NotSupportedException(ItemType.ToString());
            }
            return m_mailbox.CreateMailItem();
        }

        /// <summary>
        /// Opens an inspector window on an item and shows it.
        /// </summary>
        public InspectorWindow Display(OutlookItem item)
        {
            InspectorWindow inspector = new InspectorWindow(this, item);
            m_inspectors.Add(inspector);
            inspector.FormClosed += delegate
            {
                m_inspectors.Remove(inspector);
            };
            inspector.Show();
            return inspector;
        }

        /// <summary>
        /// Delivers the incoming items of the mailbox file into the Inbox and raises NewMailEx once for
        /// each, with its entry id, as Outlook does.
        /// </summary>
        public List<OutlookItem> DeliverIncoming()
        {
            List<OutlookItem> delivered = m_mailbox.DeliverIncoming();
            foreach (OutlookItem item in delivered)
            {
                if (NewMailEx != null)
                {
                    NewMailEx(item.EntryID);
                }
            }
            return delivered;
        }
    }

    public class OutlookNameSpace : NameSpace
    {
        private Mailbox m_mailbox;

        internal OutlookNameSpace(Mailbox mailbox)
        {
            m_mailbox = mailbox;
        }

        public Recipient CurrentUser
        {
            get
            {
                return m_mailbox.CurrentUser;
            }
        }

        /// <summary>
        /// The root folders of all stores.
        /// </summary>
        public Folders Folders
        {
            get
            {
                return new OutlookRootFolders(m_mailbox);
            }
        }

        public Recipient CreateRecipient(string RecipientName)
        {
            return m_mailbox.CreateRecipient(RecipientName);
        }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType)
        {
            return m_mailbox.GetDefaultFolder(FolderType);
        }

        public object GetItemFromID(string EntryIDItem, object EntryIDStore)
        {
            return m_mailbox.GetItemFromID(EntryIDItem);
        }

        public OlExchangeConnectionMode ExchangeConnectionMode
        {
            get
            {
                return m_mailbox.ExchangeConnectionMode;
            }
        }

        public Stores Stores
        {
            get
            {
                return new OutlookStores(m_mailbox.Stores);
            }
        }

        /// <summary>
        /// Returns null for an unknown id (Outlook throws; the add-in expects null).
        /// </summary>
        public Store GetStoreFromID(string ID)
        {
            return m_mailbox.GetStoreFromID(ID);
        }

        public Categories Categories
        {
            get
            {
                return new OutlookCategories(m_mailbox.Categories);
            }
        }
    }

    /// <summary>
    /// NameSpace.Folders: the root folder of each store.
    /// </summary>
    public class OutlookRootFolders : Folders
    {
        private Mailbox m_mailbox;

        internal OutlookRootFolders(Mailbox mailbox)
        {
            m_mailbox = mailbox;
        }

        public int Count
        {
            get
            {
                return m_mailbox.Stores.Count;
            }
        }

        public MAPIFolder this[object Index]
        {
            get
            {
                return new OutlookStores(m_mailbox.Stores)[Index].GetRootFolder();
            }
        }

        public MAPIFolder Add(string Name, object Type)
        {
            throw new NotSupportedException();
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            List<MAPIFolder> roots = new List<MAPIFolder>();
            foreach (OutlookStore store in m_mailbox.Stores)
            {
                roots.Add(store.Root);
            }
            return roots.GetEnumerator();
        }
    }
}
