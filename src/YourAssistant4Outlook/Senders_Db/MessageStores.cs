/*
 * Keeps the message stores known to the add-in, each as a numbered subkey under
 * Database\MessageStores holding its name, MAPI id, store type and sorting and archiving flags.
 * MessageStoreInfo follows the same status lifecycle as the archiving jobs, and its Save deletes
 * and rewrites its own subkey. MessageStores loads and saves all entries, hands out the next free
 * id, and finds an entry for an Outlook store id by resolving both ids through the MAPI namespace.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;
using Microsoft.Office.Interop.Outlook;

namespace YourAssistant4Outlook.Senders_Db
{
    public class MessageStoreInfo
    {
        StoreFolders m_folders;
        string m_name;
        OlExchangeStoreType m_type;
        UInt32 m_id;
        string m_mapiId;
        DbEntityStatus m_status;
        /// <summary>
        /// Held only in memory; Save and Load do not store it.
        /// </summary>
        bool m_selected;
        bool m_isSorting;
        bool m_isArchiving;

        public bool Valid
        {
            get { return ((m_status != DbEntityStatus.esUnknown) && (m_status != DbEntityStatus.esCancelled) && (m_status != DbEntityStatus.esDeleted)); }
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public OlExchangeStoreType Type
        {
            get { return m_type; }
            set { m_type = value; }
        }

        public UInt32 Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public string MapiID
        {
            get { return m_mapiId; }
            set { m_mapiId = value; }
        }

        public bool IsSelected
        {
            get { return m_selected; }
            set { m_selected = value; }
        }

        public StoreFolders Folders
        {
            get { return m_folders; }
            set { m_folders = value; }
        }

        public DbEntityStatus Status
        {
            get { return (m_status); }
        }
        public bool IsSorting
        {
            get { return m_isSorting; }
            set { m_isSorting = value; }
        }

        public bool IsArchiving
        {
            get { return m_isArchiving; }
            set { m_isArchiving = value; }
        }

        public MessageStoreInfo()
        {
            m_name = "";
            m_type = OlExchangeStoreType.olNotExchange;
            m_id = 0;
            m_mapiId = "";
            m_selected = false;
            m_status = DbEntityStatus.esUnknown;
        }

        /// <summary>
        /// Unlike status, the two flags are overwritten on every call, so calling it again on a
        /// saved store changes the flags while the status stays saved.
        /// </summary>
        public void SetNew(bool isSorting, bool isArchiving)
        {
            if (m_status == DbEntityStatus.esUnknown)
                m_status = DbEntityStatus.esNew;
            m_isSorting = isSorting;
            m_isArchiving = isArchiving;
        }

        public void SetModified()
        {
            if (m_status == DbEntityStatus.esSaved)
                m_status = DbEntityStatus.esModified;
        }

        public void SetDeleted()
        {
            if (m_status == DbEntityStatus.esNew)
                m_status = DbEntityStatus.esCancelled;
            else
                m_status = DbEntityStatus.esDeleted;
        }

        /// <summary>
        /// The subkey is named by the numeric id, so a store whose id changes is written under a
        /// new subkey while the old one stays.
        /// </summary>
        public void Save()
        {
            RegistryKey rk = null;
            RegConfig.OpenDatabaseKey(out rk, "MessageStores", true);

            if (rk != null)
            {
                RegistryKey rk2 = rk.OpenSubKey(m_id.ToString());
                if (rk2 != null)
                {
                    rk2.Close();
                    rk.DeleteSubKeyTree(m_id.ToString());
                }

                if (Valid)
                {
                    rk2 = rk.CreateSubKey(m_id.ToString());
                    rk.Close();
                    rk = rk2;
                    rk.SetValue("Name", m_name, RegistryValueKind.String);
                    rk.SetValue("MapiID", m_mapiId, RegistryValueKind.String);
                    // The enum is stored as its integer value in a DWord, which Load casts back to
                    // OlExchangeStoreType.
                    rk.SetValue("Type", m_type, RegistryValueKind.DWord);
                    rk.SetValue("IsSorting", m_isSorting ? Boolean.TrueString : Boolean.FalseString, RegistryValueKind.String);
                    rk.SetValue("IsArchiving", m_isArchiving ? Boolean.TrueString : Boolean.FalseString, RegistryValueKind.String);

                    m_status = DbEntityStatus.esSaved;
                }
                rk.Close();
            }
        }

        /// <summary>
        /// The subkey name must be a number, because it becomes the id; Name, MapiID and Type are
        /// read without null checks, while the two flags default to false when absent.
        /// </summary>
        public bool Load(ref RegistryKey parentKey, string storeId)
        {
            bool bRet = false;
            RegistryKey rk;

            if ((rk = parentKey.OpenSubKey(storeId)) != null)
            {
                m_id = Convert.ToUInt32(storeId);
                m_name = rk.GetValue("Name").ToString();
                m_mapiId = rk.GetValue("MapiID").ToString();
                object value = rk.GetValue("IsSorting");
                if (value != null)
                    m_isSorting = Convert.ToBoolean(value.ToString());
                else
                    m_isSorting = false;
                value = rk.GetValue("IsArchiving");
                if (value != null)
                    m_isArchiving = Convert.ToBoolean(value.ToString());
                else
                    m_isArchiving = false;
                m_type = (OlExchangeStoreType)Convert.ToInt32(rk.GetValue("Type").ToString());
                m_status = DbEntityStatus.esSaved;
                rk.Close();
                bRet = true;
            }
            return bRet;
        }
    }

    public class MessageStores : List<MessageStoreInfo>
    {
        /// <summary>
        /// One more than the largest store id, so an empty list gives 1.
        /// </summary>
        public UInt32 GenerateId()
        {
            UInt32 storeId = 0;

            foreach (MessageStoreInfo mStore in this)
                if (mStore.Id > storeId)
                    storeId = mStore.Id;

            return storeId + 1;
        }

        public void Save()
        {
            foreach (MessageStoreInfo mStore in this)
                mStore.Save();
        }

        public void Load()
        {
            RegistryKey mainRk = null;
            // Opened for update, so the MessageStores key is created when missing.
            RegConfig.OpenDatabaseKey(out mainRk, "MessageStores", true);
            if (mainRk != null)
            {
                string[] subkeys = mainRk.GetSubKeyNames();
                foreach (string subKey in subkeys)
                {
                    MessageStoreInfo store = new MessageStoreInfo();
                    if (store.Load(ref mainRk, subKey))
                        this.Add(store);
                }
                mainRk.Close();
            }
        }

        /// <summary>
        /// Returns the first listed store whose resolved Outlook store reports the same FilePath as
        /// the store for mapiId; the ID strings themselves are never compared. The out value is
        /// null when nothing matches.
        /// </summary>
        public bool GetStoreByMapiID(string mapiId, out MessageStoreInfo storeInfo)
        { 
            NameSpace ns = Globals.ThisAddIn.Application.GetNamespace("MAPI");
            Microsoft.Office.Interop.Outlook.Store mStore = ns.GetStoreFromID(mapiId);
            storeInfo = null;
            for( int i=0; (i<this.Count) && (storeInfo == null); i++)
            {
                Microsoft.Office.Interop.Outlook.Store listedStore = ns.GetStoreFromID(this[i].MapiID);

                // The type checks fail for a null result, so entries that cannot be resolved are
                // skipped.
                if ((mStore is Microsoft.Office.Interop.Outlook.Store) &&
                    (listedStore is Microsoft.Office.Interop.Outlook.Store) &&
                    (listedStore.FilePath == mStore.FilePath))
                {
                    storeInfo = this[i];
                }
            }

            return (storeInfo != null);
        }
    }
}
