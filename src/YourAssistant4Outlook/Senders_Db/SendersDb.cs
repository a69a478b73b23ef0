using System;
using System.Collections.Generic;
using Microsoft.Win32;
using Microsoft.Office.Interop.Outlook;

namespace YourAssistant4Outlook.Senders_Db
{
    /// <summary>
    /// The senders database: the sender profiles, the domain profiles and the message stores,
    /// kept under the Database registry key.
    /// </summary>
    public class SendersDb
    {
        #region members

        // Sender profiles by name
        private SenderProfiles m_senders;
        // Domain profiles
        private DomainProfiles m_domains;
        // Message stores
        private MessageStores m_messageStores;

        // Exchange addresses already resolved to SMTP addresses
        private Dictionary<string, string> m_smtpAddresses;

        #endregion members

        #region properties

        /// <summary>
        /// Get the list of message stores.
        /// </summary>
        public MessageStores MessageStores
        {
            // The collections are replaced by Reload, so references obtained before a reload keep
            // the old data.
            get { return m_messageStores; }
        }

        /// <summary>
        /// Get the sender profiles, keyed by the name they had when they were loaded, added or
        /// saved. Deleted profiles stay in the collection, marked not Valid, until the next save.
        /// </summary>
        public SenderProfiles Senders
        {
            get { return m_senders; }
        }

        public DomainProfiles Domains
        {
            get { return m_domains; }
        }

        #endregion properties

        #region public methods

        /// <summary>
        /// Constructor.
        /// </summary>
        public SendersDb()
        {
            // create the senders, domains and stores collections
            m_senders = new SenderProfiles();
            m_domains = new DomainProfiles();
            m_messageStores = new MessageStores();

            m_smtpAddresses = new Dictionary<string, string>();
        }

        /// <summary>
        /// Load the message stores, the domains and the senders.
        /// </summary>
        public void Load()
        {
            m_messageStores.Load();
            m_domains.Load();
            m_senders.Load();
        }

        /// <summary>
        /// Save the database. The registry then holds the valid entities only: the keys of the
        /// others are removed, and so are the keys of former names, which the entities do not
        /// always remove themselves. The entities that are not Valid are then dropped from the
        /// collections, so that they match what a Load would read.
        /// </summary>
        public void Save()
        {
            RegistryKey databaseKey = null;

            // message stores
            List<string> names = new List<string>();
            foreach (MessageStoreInfo store in m_messageStores)
            {
                if (store.Valid)
                    names.Add(store.Id.ToString());
            }
            DeleteOtherKeys("MessageStores", names);
            foreach (MessageStoreInfo store in m_messageStores)
            {
                if (store.Valid)
                    store.Save();
            }
            m_messageStores.RemoveAll(store => !store.Valid);

            // domains: a renamed domain leaves the key of its old name
            names.Clear();
            foreach (DomainProfile domain in m_domains)
            {
                if (domain.Valid)
                    names.Add(domain.Name);
            }
            DeleteOtherKeys("Domains", names);
            foreach (DomainProfile domain in m_domains)
            {
                if (domain.Valid)
                    domain.Save();
            }
            m_domains.RemoveAll(domain => !domain.Valid);

            // senders: a profile renamed while saved removes the key of its former name at its
            // next save, and that may be a key that another profile has just written.
            // Every sender key is therefore removed first, and the profiles whose key went missing
            // are written again at the end.
            List<SenderProfile> senders = new List<SenderProfile>();
            foreach (SenderProfile sender in m_senders.Values)
            {
                if (sender.Valid)
                    senders.Add(sender);
            }
            // A profile without a name would be written into the Senders key itself, so it is
            // not written.
            List<SenderProfile> named = senders.FindAll(sender => !String.IsNullOrEmpty(sender.Name));
            names.Clear();
            DeleteOtherKeys("Senders", names);
            if (RegConfig.OpenDatabaseKey(out databaseKey, "Senders", true))
            {
                foreach (SenderProfile sender in named)
                {
                    sender.Save();
                }
                foreach (SenderProfile sender in named)
                {
                    RegistryKey senderKey = databaseKey.OpenSubKey(sender.Name);
                    if (senderKey != null)
                    {
                        senderKey.Close();
                    }
                    else
                    {
                        senderKey = databaseKey.CreateSubKey(sender.Name);
                        senderKey.SetValue("domain", sender.Domain);
                        sender.Emails.Save(ref senderKey);
                        sender.MsgStores.Save(ref senderKey);
                        senderKey.Close();
                    }
                }
                databaseKey.Close();
            }

            // keep the valid senders only, each under its current name
            m_senders.Clear();
            foreach (SenderProfile sender in senders)
            {
                m_senders.Add(sender.Name, sender);
            }
        }

        /// <summary>
        /// Reload the database, discarding every change made since the last save.
        /// </summary>
        public void Reload()
        {
            // Loading into the old collections would add every entity a second time.
            m_senders = new SenderProfiles();
            m_domains = new DomainProfiles();
            m_messageStores = new MessageStores();

            Load();
        }

        /// <summary>
        /// Find a valid sender by its name, ignoring case: the registry keeps a single key for
        /// names that differ only in case (and may give the name back in another case). A renamed
        /// profile stays under its old key until the next save, so the profiles are searched by
        /// their Name rather than by key.
        /// </summary>
        public bool GetSenderProfileByName(string name, out SenderProfile senderProfile)
        {
            senderProfile = null;
            foreach (SenderProfile sender in m_senders.Values)
            {
                if ((sender.Valid == true) && String.Equals(sender.Name, name, StringComparison.OrdinalIgnoreCase))
                    senderProfile = sender;
            }
            return senderProfile != null;
        }

        /// <summary>
        /// Find the valid sender that has this e-mail address, in any case.
        /// </summary>
        public bool GetSenderProfileByAddress(string emailAddress, out SenderProfile senderProfile)
        {
            senderProfile = null;
            // The address index of SenderProfiles does not follow later changes of the addresses,
            // so the profiles are searched.
            foreach (SenderProfile sender in m_senders.Values)
            {
                if ((sender.Valid == true) && sender.HasEmail(emailAddress))
                    senderProfile = sender;
            }
            return senderProfile != null;
        }

        /// <summary>
        /// Find a valid domain by its name, ignoring case.
        /// </summary>
        public bool GetDomainByName(string name, out DomainProfile domainProfile)
        {
            domainProfile = null;
            foreach (DomainProfile domain in m_domains)
            {
                if ((domain.Valid == true) && String.Equals(domain.Name, name, StringComparison.OrdinalIgnoreCase))
                    domainProfile = domain;
            }
            return domainProfile != null;
        }

        /// <summary>
        /// Find the valid domain that owns the domain part of an address (the text after '@'):
        /// one of its e-mail patterns is that domain, or else its name is.
        /// </summary>
        public bool GetDomainByAddress(string domainAddress, out DomainProfile domainProfile)
        {
            domainProfile = null;
            foreach (DomainProfile domain in m_domains)
            {
                if ((domain.Valid == true) && domain.HasEmail(domainAddress))
                    domainProfile = domain;
            }
            if (domainProfile == null)
            {
                GetDomainByName(domainAddress, out domainProfile);
            }
            return domainProfile != null;
        }

        /// <summary>
        /// Collect the valid domains the address belongs to. Returns false and a null list when
        /// there is none.
        /// </summary>
        public bool GetDomainsForEmailAddress(string emailAddress, out DomainProfiles domains)
        {
            domains = null;
            foreach (DomainProfile domain in m_domains)
            {
                if ((domain.Valid == true) && domain.IsDomainAddress(emailAddress))
                {
                    if (domains == null) domains = new DomainProfiles();

                    domains.Add(domain);
                }
            }
            return domains != null;
        }

        /// <summary>
        /// Get the SMTP address of a sender. An Exchange ("EX") address is resolved through the
        /// Exchange user it belongs to; any other address is returned as it is. Returns null when
        /// the Exchange address cannot be resolved.
        /// </summary>
        public string GetEmailSmtpAddress(string emailAddress, string addressType = "EX")
        {
            if (addressType != "EX")
                return emailAddress;

            string smtpAddress = null;
            if (emailAddress == null)
                return smtpAddress;

            // The analyzer calls this for every mail, from its worker thread.
            if (m_smtpAddresses.TryGetValue(emailAddress, out smtpAddress))
                return smtpAddress;

            try
            {
                Recipient recipient = Globals.ThisAddIn.Application.Session.CreateRecipient(emailAddress);
                AddressEntry addressEntry = recipient != null ? recipient.AddressEntry : null;
                ExchangeUser exchangeUser = addressEntry != null ? addressEntry.GetExchangeUser() : null;
                if (exchangeUser != null)
                    smtpAddress = exchangeUser.PrimarySmtpAddress;
            }
            catch (System.Exception)
            {
                smtpAddress = null;
            }

            if (smtpAddress != null && smtpAddress.Length > 0)
                m_smtpAddresses[emailAddress] = smtpAddress;
            else
                smtpAddress = null;

            return smtpAddress;
        }

        /// <summary>
        /// Find a valid message store by its id.
        /// </summary>
        public bool GetMessageStore(uint storeId, out MessageStoreInfo storeInfo)
        {
            storeInfo = null;
            foreach (MessageStoreInfo store in m_messageStores)
            {
                if ((store.Valid == true) && (store.Id == storeId))
                    storeInfo = store;
            }
            return storeInfo != null;
        }

        /// <summary>
        /// Collect the valid message stores of a type into a new list, which is empty, not null,
        /// when there is none.
        /// </summary>
        public bool GetMessageStores(SortMessageStoreType storeType, out MessageStores stores)
        {
            stores = new MessageStores();
            foreach (MessageStoreInfo store in m_messageStores)
            {
                if ((store.Valid == true) && IsOfType(store, storeType))
                    stores.Add(store);
            }
            return stores.Count > 0;
        }

        /// <summary>
        /// True when a valid store with this id is in the database and is of the type; any store
        /// is of the type mstAny.
        /// </summary>
        public bool IsStoreOfType(uint storeId, SortMessageStoreType storeType)
        {
            MessageStoreInfo store;
            return GetMessageStore(storeId, out store) && IsOfType(store, storeType);
        }

        /// <summary>
        /// True when any of the stores of a profile is of the type.
        /// </summary>
        public bool HasStoreOfType(SortMessageStores stores, SortMessageStoreType storeType)
        {
            bool found = false;
            foreach (SortMessageStore store in stores)
            {
                found |= IsStoreOfType(store.Id, storeType);
            }
            return found;
        }

        /// <summary>
        /// Add a new domain in the collection but do not save. Fails when a valid domain already
        /// has the name.
        /// </summary>
        public bool AddDomain(DomainProfile domainProfile)
        {
            DomainProfile domain;
            if (GetDomainByName(domainProfile.Name, out domain) || m_domains.Contains(domainProfile))
                return false;

            m_domains.Add(domainProfile);
            return true;
        }

        /// <summary>
        /// Add a message store in the collection but do not save. A store that is already in the
        /// database under another id is not added again: the given object takes that id. A store
        /// whose id belongs to another store gets a new id.
        /// </summary>
        public bool AddMessgeStore(MessageStoreInfo storeInfo)
        {
            if (m_messageStores.Contains(storeInfo))
                return false;

            foreach (MessageStoreInfo store in m_messageStores)
            {
                if ((store.Valid == true) && (store.MapiID == storeInfo.MapiID))
                {
                    storeInfo.Id = store.Id;
                    return true;
                }
            }

            MessageStoreInfo storeSameId;
            if (GetMessageStore(storeInfo.Id, out storeSameId))
                storeInfo.Id = m_messageStores.GenerateId();

            m_messageStores.Add(storeInfo);
            return true;
        }

        /// <summary>
        /// Add a new sender profile in the collection but do not save. Only a new profile is
        /// accepted, and only when no valid profile has its name or one of its addresses.
        /// </summary>
        public bool AddSenderProfile(SenderProfile senderProfile)
        {
            SenderProfile sender;

            if (senderProfile.Status != DbEntityStatus.esNew || m_senders.ContainsValue(senderProfile))
                return false;
            if (GetSenderProfileByName(senderProfile.Name, out sender))
                return false;
            foreach (string emailAddress in senderProfile.Emails)
            {
                if (GetSenderProfileByAddress(emailAddress, out sender))
                    return false;
            }

            // The profiles are added to the dictionary directly: the address index of
            // SenderProfiles is never cleaned, so its AddSenderProfile would refuse or throw on
            // the addresses of removed profiles.
            FreeSenderKey(senderProfile.Name);
            m_senders.Add(senderProfile.Name, senderProfile);
            return true;
        }

        /// <summary>
        /// Add the store to the sender's stores if it is not there yet. Always returns true.
        /// </summary>
        public bool AssignMessageStoreToSender(uint storeId, ref SenderProfile senderProfile)
        {
            if (!senderProfile.IsSortMessageStore(storeId))
            {
                senderProfile.MsgStores.Add(new SortMessageStore(storeId));
                senderProfile.SetModified();
            }
            return true;
        }

        /// <summary>
        /// Rename a domain, new or not yet in the collection as well, and move its senders to the
        /// new name. The key of the old name is removed at the next save.
        /// </summary>
        public bool RenameDomain(ref DomainProfile domainProfile, string newName)
        {
            string oldName = domainProfile.Name;

            domainProfile.Rename(newName);

            if (oldName.Length > 0)
            {
                foreach (SenderProfile sender in m_senders.Values)
                {
                    if ((sender.Valid == true) && String.Equals(sender.Domain, oldName, StringComparison.OrdinalIgnoreCase))
                        sender.ChangeDomain(ref domainProfile);
                }
            }
            return true;
        }

        /// <summary>
        /// Get the names of the valid senders of a domain; returns their number.
        /// </summary>
        public int GetDomainSenders(ref DomainProfile domainProfile, out List<string> senderNames)
        {
            senderNames = new List<string>();
            foreach (SenderProfile sender in m_senders.Values)
            {
                if ((sender.Valid == true) && String.Equals(sender.Domain, domainProfile.Name, StringComparison.OrdinalIgnoreCase))
                    senderNames.Add(sender.Name);
            }
            return senderNames.Count;
        }

        /// <summary>
        /// Get the names of the valid domains that use a message store; the list is never null.
        /// </summary>
        public bool GetDomainsForMessageStore(uint storeId, out List<string> domainNames)
        {
            SortMessageStore store;
            domainNames = new List<string>();
            foreach (DomainProfile domain in m_domains)
            {
                if ((domain.Valid == true) && domain.GetSortMessageStore(storeId, out store))
                    domainNames.Add(domain.Name);
            }
            return domainNames.Count > 0;
        }

        /// <summary>
        /// Get the names of the valid senders that use a message store; the list is never null.
        /// </summary>
        public bool GetSendersForMessageStore(uint storeId, out List<string> senderNames)
        {
            senderNames = new List<string>();
            foreach (SenderProfile sender in m_senders.Values)
            {
                if ((sender.Valid == true) && sender.IsSortMessageStore(storeId))
                    senderNames.Add(sender.Name);
            }
            return senderNames.Count > 0;
        }

        #endregion

        #region private methods

        private static bool IsOfType(MessageStoreInfo store, SortMessageStoreType storeType)
        {
            return (storeType == SortMessageStoreType.mstAny) ||
                   (storeType == SortMessageStoreType.mstSorting && store.IsSorting) ||
                   (storeType == SortMessageStoreType.mstArchiving && store.IsArchiving);
        }

        /// <summary>
        /// Make the key free for a new sender: an invalid profile under it is dropped (the next
        /// save removes the registry keys of all invalid profiles), and a valid profile renamed
        /// since it was added moves to its current name.
        /// </summary>
        private void FreeSenderKey(string key)
        {
            SenderProfile sender;
            if (m_senders.TryGetValue(key, out sender))
            {
                m_senders.Remove(key);
                if (sender.Valid)
                {
                    FreeSenderKey(sender.Name);
                    m_senders.Add(sender.Name, sender);
                }
            }
        }

        /// <summary>
        /// Remove the subkeys of an entity key whose names, ignoring case as the registry does,
        /// are not in the list.
        /// </summary>
        private static void DeleteOtherKeys(string entity, List<string> names)
        {
            RegistryKey databaseKey = null;
            if (RegConfig.OpenDatabaseKey(out databaseKey, entity, true))
            {
                foreach (string key in databaseKey.GetSubKeyNames())
                {
                    if (!names.Exists(name => String.Equals(name, key, StringComparison.OrdinalIgnoreCase)))
                        databaseKey.DeleteSubKeyTree(key);
                }
                databaseKey.Close();
            }
        }

        #endregion
    }
}
