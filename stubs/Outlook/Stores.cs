// Stand-in for Outlook's message stores: a Store is one mailbox or .pst file of the mailbox file, with
// its root folder; Stores is the 1-based collection of them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Outlook;

namespace OutlookStandIn.Outlook
{
    public class OutlookStore : Store
    {
        private Mailbox m_mailbox;
        private string m_displayName;
        private string m_storeId;
        private OlExchangeStoreType m_type;
        private string m_filePath;
        private OutlookFolder m_root;

        internal OutlookStore(Mailbox mailbox, string displayName, OlExchangeStoreType type, string filePath)
        {
            m_mailbox = mailbox;
            m_displayName = displayName;
            m_type = type;
            m_filePath = filePath;
            // Stable across runs: the add-in keeps store ids in its database.
            m_storeId = Mailbox.MakeId("0000000038A1BB1005E5101AA1BB08002B2A56C20000", displayName);
            m_root = new OutlookFolder(this, null, displayName);
        }

        public Mailbox Mailbox
        {
            get
            {
                return m_mailbox;
            }
        }

        public string DisplayName
        {
            get
            {
                return m_displayName;
            }
        }

        public string StoreID
        {
            get
            {
                return m_storeId;
            }
        }

        public OlExchangeStoreType ExchangeStoreType
        {
            get
            {
                return m_type;
            }
        }

        public string FilePath
        {
            get
            {
                return m_filePath;
            }
        }

        public MAPIFolder GetRootFolder()
        {
            return m_root;
        }

        public OutlookFolder Root
        {
            get
            {
                return m_root;
            }
        }

        /// <summary>
        /// The folder at a path below the root, e.g. "Projects\Alpha", or null.
        /// </summary>
        public OutlookFolder GetFolder(string path)
        {
            OutlookFolder folder = m_root;
            // Empty segments are dropped, so an empty path, or one made only of backslashes, gives
            // the root folder itself.
            foreach (string name in path.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries))
            {
                folder = folder.GetFolder(name);
                if (folder == null)
                {
                    return null;
                }
            }
            return folder;
        }

        public override string ToString()
        {
            return m_displayName;
        }
    }

    public class OutlookStores : Stores
    {
        private List<OutlookStore> m_stores;

        internal OutlookStores(List<OutlookStore> stores)
        {
            m_stores = stores;
        }

        public int Count
        {
            get
            {
                return m_stores.Count;
            }
        }

        /// <summary>
        /// Index is 1-based, or a store's display name.
        /// </summary>
        public Store this[object Index]
        {
            get
            {
                // A name must equal a store's DisplayName exactly, case included. Any other index
                // is converted to an integer, so "2" as a string is taken as a name, not as a
                // position.
                if (Index is string)
                {
                    foreach (OutlookStore store in m_stores)
                    {
                        if (store.DisplayName == (string)Index)
                        {
                            return store;
                        }
                    }
                    throw new COMException("The attempted operation failed.  An object could not be found.");
                }
                int i = Convert.ToInt32(Index);
                if (i < 1 || i > m_stores.Count)
                {
                    throw new COMException("Array index out of bounds.");
                }
                return m_stores[i - 1];
            }
        }

        public IEnumerator GetEnumerator()
        {
            return m_stores.GetEnumerator();
        }
    }
}
