/*
 * Sender profiles kept in the registry: a profile holds a name, a domain, email addresses and
 * per-store sort folders, plus a status telling whether it is new, saved, modified, deleted or
 * cancelled. Edits move the status through SetModified and SetDeleted; Save deletes the profile's
 * key under the "Senders" database key, under its stored name, and writes it again only while the
 * profile is Valid. SenderProfiles maps names to profiles and keeps a second map from address to
 * profile name, filled by AddSenderProfile and Load, so a profile can be found by address.
 */
using System;
using System.Collections.Generic;
using Microsoft.Win32;

namespace YourAssistant4Outlook.Senders_Db
{
    public class EntityEmailAddresses : List<string>
    {
        public void Save(ref RegistryKey parentKey)
        {
            RegistryKey emailKeys = parentKey.CreateSubKey("Emails");
            // Value names run from "1" to Count; three addresses are written as "1", "2" and "3".
            for (int i = 1; i <= this.Count; i++)
            {
                string name = i.ToString();
                emailKeys.SetValue(name, this[i - 1], RegistryValueKind.String);
            }
            emailKeys.Close();
        }

        public bool Load(ref RegistryKey parentKey)
        {
            bool Result = true;

            // read the senders emali addresses
            RegistryKey emailKeys = parentKey.OpenSubKey("Emails");
            if (emailKeys != null)
            {
                // Addresses are appended in the order the registry returns value names, after
                // whatever the list already holds.
                string[] valuesNames = emailKeys.GetValueNames();
                foreach (string index in valuesNames)
                {
                    object value = emailKeys.GetValue(index);
                    this.Add(value.ToString());
                }
                emailKeys.Close();
            }
            else
            {
                // A missing "Emails" subkey leaves the list as it is and still counts as success,
                // so Load always returns true.
                Result = true;          // not critical
            }
            return Result;
        }
    }

    public class SenderProfile
    {
        #region construction
        public SenderProfile()
        {
            m_name = "";
            m_domain = "";
            m_emails = new EntityEmailAddresses();
            m_sortMsgStores = new SortMessageStores();
            m_status = DbEntityStatus.esUnknown;
            m_savedName = null;
        }
        #endregion

        #region public
        public bool Valid
        {
            get
            {
                // Profiles with status esUnknown, esCancelled or esDeleted are not valid; Save
                // removes their key and writes none.
                return m_status != DbEntityStatus.esUnknown && 
                        m_status != DbEntityStatus.esCancelled && 
                        m_status != DbEntityStatus.esDeleted;
            }
        }
        public DbEntityStatus Status
        {
            get { return m_status;  }
        }
        public string Name
        {
            get { return m_name; }
        }
        public string Domain
        {
            get { return m_domain; }
        }
        public int EmailAddrsCount
        {
            get { return m_emails.Count;  }
        }
        public int MsgStoresCount
        {
            get { return m_sortMsgStores.Count; }
        }
        public EntityEmailAddresses Emails
        {
            get { return m_emails; }
        }
        public SortMessageStores MsgStores
        {
            get { return m_sortMsgStores; }
        }
        public ulong MessagesCount
        {
            get
            {
                ulong totalMessages = 0;
                foreach (SortMessageStore store in m_sortMsgStores)
	            {
                    totalMessages += store.MessagesCount;
	            }
                return totalMessages; 
            }
        }
        
        public bool IsEmailsCompatible
        {
            get
            {
                bool bRes = false;
                if (m_emails.Count > 0)
                {
                    bRes = true;
                    for (int i = 0; i < m_emails.Count && bRes != false; i++)
                    {
                        string domain1 = m_emails[i].Substring(m_emails[i].IndexOf('@') + 1);
                        for (int j = 1; j < m_emails.Count && bRes != false; j++)
                        {
                            string domain2 = m_emails[j].Substring(m_emails[j].IndexOf('@') + 1);
                            bRes = domain1 == domain2;
                        }
                    }
                }
                return bRes;
            }
        }
        public void SetModified()
        {
            // Only a saved profile becomes modified; new, deleted and cancelled profiles keep
            // their status.
            if (m_status == DbEntityStatus.esSaved)
            {
                m_status = DbEntityStatus.esModified;
            }
        }
        public void SetDeleted()
        {
            // A profile that was never saved is cancelled rather than deleted; both make Valid
            // false.
            if (m_status == DbEntityStatus.esNew)
            {
                m_status = DbEntityStatus.esCancelled;
            }
            else
            {
                m_status = DbEntityStatus.esDeleted;
            }
        }

        /// <summary>
        /// A null name or domain keeps the current value, while addresses and sort stores are
        /// always cleared, leaving at most the one given address, lowercased.
        /// </summary>
        public void SetNew(string name, string domain, string emailAddress)
        {
            if (name != null)
            {
                m_name = name;
            }
            if (domain != null)
            {
                m_domain = domain;
            }
            m_emails.Clear();
            if (emailAddress != null)
            {
                m_emails.Add(emailAddress.ToLower());
            }
            m_sortMsgStores.Clear();
            m_status = DbEntityStatus.esNew;
        }

        public bool HasEmail(string emailAddress)
        {
            bool bRes = false;
            foreach (string item in m_emails)
            {
                // The input is lowercased before comparing; addresses added through SetNew or
                // AddEmailAddress are stored lowercased, those loaded from the registry are kept
                // as read.
                bRes |= (item == emailAddress.ToLower());
            }
            return bRes;
        }

        public bool GetSortFolder(uint storeId, string folderPath, out SortFolder sortFolder)
        {
            sortFolder = null;
            SortMessageStore store;
            if (GetSortMessageStore(storeId, out store))
            {
                // The first folder whose path matches exactly is returned.
                for (int i = 0; i < store.Folders.Count && sortFolder == null; i++)
                {
                    if (store.Folders[i].Path == folderPath)
                    {
                        sortFolder = store.Folders[i];
                    }
                }
            }
            return sortFolder != null;
        }
        public bool AddSortFolder(uint storeId, string folderPath, ulong emailsCount = 1, int priority = 0)
        {
            bool bRes = false;
            for (int i = 0; i < m_sortMsgStores.Count; i++)
            {
                if (m_sortMsgStores[i].Id == storeId)
                {
                    bool folderPathFound = false;
                    // The increment step tests folder j and the condition stops once a path
                    // matched. False is returned when no store has this id or the path already
                    // exists there.
                    for (int j = 0; j < m_sortMsgStores[i].Folders.Count && !folderPathFound; folderPathFound = (m_sortMsgStores[i].Folders[j].Path == folderPath), j++)
                    {
                    }
                    if (!folderPathFound)
                    {
                        SortFolder folder = new SortFolder();
                        folder.Path = folderPath;
                        folder.EmailsCount = emailsCount;
                        folder.Priority = priority;
                        m_sortMsgStores[i].Folders.Add(folder);
                        bRes = true;
                    }
                }
            }
            return bRes;
        }

        public bool IsSortMessageStore(uint storeId)
        {
            SortMessageStore store;
            return GetSortMessageStore(storeId, out store);

        }

        public bool GetSortMessageStore(uint storeId, out SortMessageStore sortMessageStore)
        {
            sortMessageStore = null;
            for (int i = 0; i < this.m_sortMsgStores.Count; i++)
            {
                // Should several stores share an id, the last one is returned.
                if (m_sortMsgStores[i].Id == storeId)
                {
                    sortMessageStore = m_sortMsgStores[i];
                }
            }
            return sortMessageStore != null;
        }
        public bool AddEmailAddress(string emailAddress)
        {
            bool bRes = false;

            if (!HasEmail(emailAddress.ToLower()))
            {
                Emails.Add(emailAddress.ToLower());
                bRes = true;
                SetModified();
            }

            return bRes;
        }

        /// <summary>
        /// Always returns false.
        /// </summary>
        public bool ResetDomain()
        {
            bool bRes = false;
            m_domain = "";
            SetModified();
            return bRes;
        }

        /// <summary>
        /// Always returns true.
        /// </summary>
        public bool ChangeDomain(ref DomainProfile domainProfile)
        {
            bool bRes = true;
            m_domain = domainProfile.Name;
            SetModified();
            return bRes;
        }
        public bool Rename(string name)
        {
            bool bRes = true;
            // m_savedName is the key name of the stored copy. It is taken on the first rename
            // after a save and kept through later renames; a new profile has no stored key, so
            // none is taken. Example: saved "Ann" renamed to "Bob" then "Cy" keeps "Ann", and Save
            // deletes "Ann" and writes "Cy".
            if (m_status == DbEntityStatus.esSaved || (m_status == DbEntityStatus.esModified && m_savedName == null))
            {
                m_savedName = m_name;
            }
            m_name = name;
            SetModified();
            return bRes;
        }
        
        public void Save()
        {
            RegistryKey profilesKey = null;
            RegConfig.OpenDatabaseKey(out profilesKey, "Senders", true);
            if (profilesKey != null)
            {
                // The old key is removed first, under its stored name after a rename, so that
                // values and addresses dropped since the last save are not left behind.
                RegistryKey entityKey = profilesKey.OpenSubKey(m_savedName != null ? m_savedName : this.Name);
                if (entityKey != null)
                {
                    entityKey.Close();
                    profilesKey.DeleteSubKeyTree(m_savedName != null ? m_savedName : this.Name);
                }
                if (Valid == true)
                {
                    // From here profilesKey refers to the profile's own key, which is the key
                    // closed below.
                    profilesKey = profilesKey.CreateSubKey(this.Name);
                    profilesKey.SetValue("domain", this.Domain);
                    Emails.Save(ref profilesKey);
                    MsgStores.Save(ref profilesKey);
                    m_status = DbEntityStatus.esSaved;
                    m_savedName = null;
                }
                profilesKey.Close();
            }
        }

        public bool Load(ref RegistryKey parentKey, string name)
        {
            RegistryKey entityKey;

            bool bRes = false;
            if ((entityKey = parentKey.OpenSubKey(name)) != null)
            {
                m_name = name;
                m_domain = entityKey.GetValue("domain", RegistryValueKind.String).ToString();
                m_emails.Load(ref entityKey);
                m_sortMsgStores.Load(ref entityKey);
                entityKey.Close();
                // A loaded profile starts as saved, so later edits mark it modified.
                m_status = DbEntityStatus.esSaved;
                bRes = true;
            }
            return bRes;
        }
        public void RemoveEmail(string emailAddress)
        {
            if (m_emails.Remove(emailAddress.ToLower()))
            {
                SetModified();
            }
        }
        #endregion

        #region privates
        private string m_name;
        private string m_domain;

        private EntityEmailAddresses m_emails;
        private SortMessageStores m_sortMsgStores;
        private DbEntityStatus m_status;
        private string m_savedName;

        #endregion

    }

    /// <summary>
    /// Profiles keyed by name, with m_emailsIndexer mapping each address to the name of the profile
    /// that holds it.
    /// </summary>
    public class SenderProfiles : Dictionary<string, SenderProfile>
    {
        public SenderProfiles()
        {
            m_emailsIndexer = new Dictionary<string, string>();
        }

        #region public
        public bool GetSenderProfileByName(string senderName, out SenderProfile senderProfile)
        {
            senderProfile = null;
            return (this.TryGetValue(senderName, out senderProfile));
        }

        public bool GetSenderProfileByAddress(string emailAddress, out SenderProfile senderProfile)
        {
            string profileName;
            // The address is looked up exactly as given, without lowercasing.
            if (m_emailsIndexer.TryGetValue(emailAddress, out profileName))
            {
                GetSenderProfileByName(profileName, out senderProfile);
            }
            else
            {
                senderProfile = null;
            }
            return (senderProfile != null);
        }

        public bool AddSenderProfile(SenderProfile senderProfile)
        {
            bool bRes = false;
            SenderProfile sender;
            // Only a new profile whose name is unused and none of whose addresses are indexed is
            // added; otherwise nothing changes and false is returned.
            if (!GetSenderProfileByName(senderProfile.Name, out sender) && senderProfile.Status == DbEntityStatus.esNew)
            {
                bool emailExists = false;
                for (int i = 0; i < senderProfile.EmailAddrsCount && !emailExists; i++)
                {
                    emailExists = GetSenderProfileByAddress(senderProfile.Emails[i], out sender);
                }
                if (!emailExists)
                {
                    Add(senderProfile.Name, senderProfile);
                    for (int i = 0; i < senderProfile.EmailAddrsCount; i++)
                    {
                        m_emailsIndexer.Add(senderProfile.Emails[i], senderProfile.Name);
                    }
                    bRes = true;
                }
            }
            return bRes;
        }

        public void Save()
        {
            // Every profile saves itself; deleted and cancelled ones thereby lose their registry
            // key but stay in the dictionary.
            foreach (KeyValuePair<string, SenderProfile> profiles in this)
            {
                profiles.Value.Save();
            }
        }

        /// <summary>
        /// The addresses of the profiles loaded here go into the address index too. Calling Load
        /// twice with the same names throws on the duplicate key.
        /// </summary>
        public void Load()
        {
            RegistryKey profilesKey = null;
            RegConfig.OpenDatabaseKey(out profilesKey, "Senders", true);
            if (profilesKey != null)
            {
                string[] subKeysNames = profilesKey.GetSubKeyNames();
                foreach (string name in subKeysNames)
                {
                    SenderProfile senderProfile = new SenderProfile();
                    if (senderProfile.Load(ref profilesKey, name))
                    {
                        this.Add(name, senderProfile);
                        foreach (string email in senderProfile.Emails)
                        {
                            // Assignment rather than Add, so an address found in two profiles
                            // points to the one loaded last.
                            m_emailsIndexer[email] = name;
                        }
                    }
                }
                profilesKey.Close();
            }
        }
        #endregion

        #region privates
        private Dictionary<string, string> m_emailsIndexer;
        #endregion
    }
}
