using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using Outlook = Microsoft.Office.Interop.Outlook;
using Office = Microsoft.Office.Core;
using Microsoft.Win32;
using YourAssistant4Outlook.Config;
using YourAssistant4Outlook.Senders_Db;

namespace YourAssistant4Outlook
{
    public sealed partial class ThisAddIn
    {
        public enum Status
        {
            Unknown,
            TrialPeriod,
            Expired,
            Activated
        };

        public SendersDb Db
        {
            get { return m_sendersDb; }
        }
        public Configuration Config
        {
            get { return m_config; }
        }
        public ArchivingManager ArchivingManager
        {
            get { return m_archivingManager; }
        }
        public String InstanceId
        {
            get { return m_instanceId; }
        }

        public Status AddinStatus
        {
            get { return m_status; }
        }
        public DateTime ExpiresOn
        {
            get { return m_trialPeriodExpireOn; }
        }
        public String InstanceGuid
        {
            get { return m_instanceGuid; }
        }
        public String LicencedTo
        {
            get { return m_licencedTo; }
        }
        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
            // The database and settings are written only at shutdown. Changes made in a session
            // that ends without a shutdown are lost.
            m_sendersDb.Save();
            m_config.Save();
        }

        /// <summary>
        /// Collects the folders to offer for the current selection as paths prefixed with the
        /// four-digit store id, for example store 7 and "Inbox\Clients" give "0007Inbox\Clients". A
        /// folder is offered only if every selected sender with folders has it.
        /// </summary>
        private void GetSortFoldersForSelection(out UInt32 currentStoreId, out List<String> sortFoldersPaths, out bool senderProfileExists,out UInt32 selectedCount)
        {
            SortFolders firstStoreList = new SortFolders();
            SortFolder currentFolder = new SortFolder();
            SortMessageStores storeSenderSortFolders = new SortMessageStores();
            SortMessageStore storeSenderSortFolder = null;
            MessageStoreInfo currentMessageStore = null;
            SenderProfile selectedSender = null;
            bool storeWasSet = false;
            bool offerArchivingFolders = false;
            int maxPriority = 0;
            String strSearchFolder = "";
            String currentStoreFolderPrefix = "";
            Boolean bSortFromInboxOnly = false;
            bool fromOtherFolder = false;
            UInt32 nSelectionLimit = 0;


            senderProfileExists = false;
            selectedCount = 0;
            currentStoreId = 0;
            sortFoldersPaths = new List<String>();

            Outlook.Selection currentSelection = m_explorer.Selection;
            // The limit is exclusive. With the default of 10, only selections of 1 to 9 items get
            // folder suggestions.
            if (!RegConfig.GetConfigProperty("MessageSorting", "SelectionLimit", ref nSelectionLimit))
            {
                nSelectionLimit = 10;
            }
            if (!RegConfig.GetConfigProperty("MessageSorting", "SortFromInboxOnly", ref bSortFromInboxOnly))
            {
                bSortFromInboxOnly = false;
            }
            if (currentSelection.Count > 0 && currentSelection.Count < nSelectionLimit)
            {
                if (m_explorer.CurrentFolder != null)
                {
                    // FolderPath looks like "\\Store\Inbox\Sub". Dropping the leading "\\" and
                    // everything up to the first "\" leaves "Inbox\Sub", the same form as stored
                    // sort paths. The folder already open can then be left out of the offers.
                    strSearchFolder = m_explorer.CurrentFolder.FolderPath;
                    if (strSearchFolder.Contains(@"\\"))
                        strSearchFolder = strSearchFolder.Replace(@"\\","");
                    {
                        int index = strSearchFolder.IndexOf(@"\");
                        if (index > 0)
                            strSearchFolder = strSearchFolder.Substring(index + 1);
                    }
                    if (bSortFromInboxOnly)
                    {
                        Outlook.MAPIFolder defaultInboxFolder = Application.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox);
                        // With SortFromInboxOnly set, a selection outside the default Inbox gets
                        // no suggestions and leaves m_selectedSenderProfile unchanged.
                        if (defaultInboxFolder.EntryID != m_explorer.CurrentFolder.EntryID)
                            fromOtherFolder = true;
                    }
                }

                foreach (dynamic selected in currentSelection)
                {
                    if (fromOtherFolder)
                        break;

                    if (selected is Outlook.MailItem || selected is Outlook.MeetingItem)
                    {
                        dynamic parent = null;
                        String senderName = null;
                        String emailAddress = null;
                        String emailType = null;

                        // Only mail and meeting items are counted. Other item types neither count
                        // nor add folders.
                        ++selectedCount;

                        if (selected is Outlook.MailItem)
                        {
                            Outlook.MailItem selectedMailItem = selected as Outlook.MailItem;
                            parent = selectedMailItem.Parent;
                            senderName = selectedMailItem.SenderName;
                            emailAddress = selectedMailItem.SenderEmailAddress;
                            emailType = selectedMailItem.SenderEmailType;
                        }
                        if (selected is Outlook.MeetingItem)
                        {
                            Outlook.MeetingItem selectedMeetingItem = selected as Outlook.MeetingItem;
                            parent = selectedMeetingItem.Parent;
                            senderName = selectedMeetingItem.SenderName;
                            emailAddress = selectedMeetingItem.SenderEmailAddress;
                            emailType = selectedMeetingItem.SenderEmailType;
                        }
                        // The store is taken from the first item whose parent folder maps to a
                        // known store. All later items are matched against that same store id.
                        if (currentMessageStore == null)
                        {
                            if (parent is Outlook.MAPIFolder)
                            {
                                Outlook.MAPIFolder folder = parent as Outlook.MAPIFolder;
                                if (Db.MessageStores.GetStoreByMapiID(folder.StoreID, out currentMessageStore))
                                {
                                    currentStoreId = currentMessageStore.Id;
                                    currentStoreFolderPrefix = String.Format("{0:0000}", currentMessageStore.Id);
                                }
                            }
                        }
                        if (currentMessageStore != null)
                        {
                            // A known sender is matched by display name. If the sender is not
                            // found, the sender's domains supply the folders instead.
                            if (Db.GetSenderProfileByName(senderName, out selectedSender))
                            {
                                SortMessageStore newStoreSortFolder = new SortMessageStore(currentMessageStore.Id);

                                if (selectedSender.GetSortMessageStore(currentMessageStore.Id, out storeSenderSortFolder))
                                {
                                    foreach (SortFolder sortf in storeSenderSortFolder.Folders)
                                    {
                                        if (sortf.Path != strSearchFolder)
                                        {
                                            SortFolder tempsortFolder = new SortFolder();
                                            tempsortFolder.Priority = sortf.Priority;
                                            tempsortFolder.Path = String.Format("{0}{1}", currentMessageStore.Id.ToString("0000"), sortf.Path);
                                            newStoreSortFolder.Folders.Add(tempsortFolder);
                                        }
                                    }
                                }
                                // Archiving folders come from the sender's other stores of
                                // archiving type. They keep their own store prefix, so they can be
                                // told apart from current-store entries below.
                                if (RegConfig.GetConfigProperty("MessageSorting", "OfferArchivingFolders", ref offerArchivingFolders))
                                {
                                    if (offerArchivingFolders)
                                    {
                                        foreach (SortMessageStore storeSortFolder in selectedSender.MsgStores)
                                        {
                                            if (storeSortFolder.Id != currentStoreId &&
                                                Db.IsStoreOfType(storeSortFolder.Id, SortMessageStoreType.mstArchiving))
                                            {
                                                foreach (SortFolder sortf in storeSortFolder.Folders)
                                                {
                                                    SortFolder tempsortFolder = new SortFolder();
                                                    tempsortFolder.Priority = sortf.Priority;
                                                    tempsortFolder.Path = String.Format("{0}{1}", storeSortFolder.Id.ToString("0000"), sortf.Path);
                                                    newStoreSortFolder.Folders.Add(tempsortFolder);
                                                }
                                            }
                                        }
                                    }
                                }
                                if (newStoreSortFolder.Folders.Count > 0)
                                {
                                    storeSenderSortFolders.Add(newStoreSortFolder);
                                }
                                // Set for any matched sender, even one whose folder list was empty
                                // after filtering.
                                senderProfileExists = true;
                            }
                            else
                            {
                                DomainProfiles selectedDomains = null;
                                string emailSmtp = Db.GetEmailSmtpAddress(emailAddress, emailType);
                                if (emailSmtp != null)
                                {
                                    // Several domains may match one address, and each one with
                                    // folders in this store adds its own group to the intersection
                                    // below.
                                    Db.GetDomainsForEmailAddress(emailSmtp, out selectedDomains);
                                    if (selectedDomains != null)
                                    {
                                        foreach (DomainProfile selectedDomain in selectedDomains)
                                        {
                                            if (selectedDomain.GetSortMessageStore(currentMessageStore.Id, out storeSenderSortFolder))
                                            {
                                                SortMessageStore tempStoreSenderSortFolder = new SortMessageStore(currentMessageStore.Id);
                                                foreach (SortFolder sortf in storeSenderSortFolder.Folders)
                                                {
                                                    if (sortf.Path != strSearchFolder)
                                                    {
                                                        SortFolder tempsortFolder = new SortFolder();
                                                        tempsortFolder.Priority = sortf.Priority;
                                                        tempsortFolder.Path = String.Format("{0}{1}", currentMessageStore.Id.ToString("0000"), sortf.Path);
                                                        tempStoreSenderSortFolder.Folders.Add(tempsortFolder);
                                                    }
                                                }

                                                if (tempStoreSenderSortFolder.Folders.Count > 0)
                                                {
                                                    storeSenderSortFolders.Add(tempStoreSenderSortFolder);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // The first non-empty group seeds the list. Each later group removes the seeded
                // paths it lacks, so only paths common to every group remain.
                foreach(SortMessageStore storeSortFolders in storeSenderSortFolders)
                {
                    if (storeSortFolders.Folders.Count > 0)
                    {
                        if (firstStoreList.Count == 0 && !storeWasSet)
                        {
                            foreach (SortFolder sortf in storeSortFolders.Folders)
                            {
                                firstStoreList.Add(sortf);
                                // maxPriority is the highest priority among entries from other
                                // (archive) stores.
                                if (sortf.Path.Substring(0, 4) != currentStoreFolderPrefix)
                                {
                                    if (sortf.Priority > maxPriority)
                                        maxPriority = sortf.Priority;
                                }
                            }
                            storeWasSet = true;
                        }
                        else
                        {
                            for (int index = 0; index < firstStoreList.Count; index++)
                            {
                                if (!storeSortFolders.Folders.Have(firstStoreList[index].Path))
                                {
                                    firstStoreList.RemoveAt(index);
                                    --index;
                                }
                            }
                        }
                    }
                }
                foreach (SortMessageStore storeSortFolders in storeSenderSortFolders)
                {
                    foreach (SortFolder sortf in storeSortFolders.Folders)
                    {
                        // Current-store priorities are raised by maxPriority so that they rank
                        // past every archive-store entry when sorted by priority.
                        if (sortf.Path.Substring(0, 4) == currentStoreFolderPrefix)
                        {
                            sortf.Priority += maxPriority;
                        }
                    }
                }
                if (firstStoreList.Count > 1)
                {
                    firstStoreList.Sort(SortFolder.SortFolderSortBy.sortByPriority, true);
                }
                foreach (SortFolder sortf in firstStoreList)
                {
                    sortFoldersPaths.Add(sortf.Path);
                }

                if (!fromOtherFolder)
                {
                    // A sender profile is remembered only for a single-item selection of a known
                    // sender. The later priority updates in DoMessagesSort and
                    // OnCmdSortMessageOther depend on it.
                    m_selectedSenderProfile = senderProfileExists && selectedCount == 1 ? selectedSender : null;
                }
            }
        }

        /// <summary>
        /// Loads only once. Later calls keep the database already in memory.
        /// </summary>
        public void LoadDatabase()
        {
            if (m_sendersDb == null)
            {
                m_sendersDb = new SendersDb();
                m_sendersDb.Load();
            }
        }
        public void LoadConfiguration()
        {
            if (m_config == null)
            {
                m_config = new Configuration();
                m_config.Load();
            }
        }

        /// <summary>
        /// Store ids are generated before public folders are skipped, so the ids of the stores
        /// returned may have gaps.
        /// </summary>
        public MessageStores GetStores()
        {
            MessageStores stores = new MessageStores();

            Outlook.NameSpace mapiNamespace = Application.GetNamespace("MAPI");
            Outlook.Stores outlookStores = mapiNamespace.Stores;
            
            // Outlook collections are 1-based.
            for (int i = 1; i <= outlookStores.Count; i++)
            {
                Outlook.Store outStore = (Outlook.Store)outlookStores[i];
                MessageStoreInfo newStore = new MessageStoreInfo();
                newStore.Name = outStore.DisplayName;
                newStore.Type = outStore.ExchangeStoreType;
                newStore.MapiID = outStore.StoreID;
                newStore.Id = stores.GenerateId();

                // skip public folders
                if (newStore.Type != Outlook.OlExchangeStoreType.olExchangePublicFolder)
                {
                    stores.Add(newStore);
                }
            }

            return stores;
        }

        public void GetStoreFolders(MessageStoreInfo store)
        {
            Outlook.NameSpace mapiNamespace = Application.GetNamespace("MAPI");

            if (store.Folders == null)
                store.Folders = new StoreFolders();
            store.Folders.Clear();

            for (int i = 1; i <= mapiNamespace.Stores.Count; i++)
            {
                if (mapiNamespace.Stores[i].StoreID == store.MapiID)
                {
                    Outlook.MAPIFolder rootFolder = mapiNamespace.Stores[i].GetRootFolder();
                    GetStoreFolders(store.Folders, rootFolder, 1, "");
                }
            }
        }

        /// <summary>
        /// Walks the folder tree recursively. Each path is the folder names joined by "\" without
        /// the store name, matching the sort-folder path form.
        /// </summary>
        private void GetStoreFolders(StoreFolders folders, Outlook.MAPIFolder parentFolder, int depth, String path)
        {

            Outlook.MAPIFolder defaultInboxFolder = Application.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox);
            Outlook.MAPIFolder defaultOutboxFolder = Application.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderOutbox);
            Outlook.MAPIFolder defaultDeletedItemsFolder = Application.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderDeletedItems);
            Outlook.MAPIFolder defaultSentMailFolder = Application.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderSentMail);
            Outlook.MAPIFolder defaultDraftsFolder = Application.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderDrafts);
            Outlook.MAPIFolder defaultCalendarFolder = Application.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderCalendar);
            Outlook.MAPIFolder defaultContactsFolder = Application.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderContacts);
            Outlook.MAPIFolder defaultTasksFolder = Application.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderTasks);
            Outlook.MAPIFolder defaultJournalFolder = Application.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderJournal);
            Outlook.MAPIFolder defaultNotesFolder = Application.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderNotes);
            
            foreach (Outlook.MAPIFolder currFolder in parentFolder.Folders)
            {
                StoreFolderInfo fi = new StoreFolderInfo();

                fi.Depth = depth;
                fi.Name = currFolder.Name;
                fi.FolderId = currFolder.EntryID;
                if (path.Length == 0)
                {
                    fi.Path = currFolder.Name;
                }
                else
                {
                    fi.Path = path + @"\" + currFolder.Name;
                }
                fi.m_treeNode = null;

                // A folder's type is set by comparing its EntryID with the session's default
                // folders. Folders matching none keep the type StoreFolderInfo starts with.
                if (currFolder.EntryID == defaultInboxFolder.EntryID)
                        fi.Type = StoreFolderType.mftInbox;
                else
                    if (currFolder.EntryID == defaultOutboxFolder.EntryID)
                        fi.Type = StoreFolderType.mftOutbox;
                else
                        if (currFolder.EntryID == defaultDeletedItemsFolder.EntryID)
                        fi.Type = StoreFolderType.mftDeleted;
                else
                            if (currFolder.EntryID == defaultSentMailFolder.EntryID)
                            fi.Type = StoreFolderType.mftSent;
                else
                                if (currFolder.EntryID == defaultDraftsFolder.EntryID)
                                fi.Type = StoreFolderType.mftDrafts;
                else
                                    if (currFolder.EntryID == defaultCalendarFolder.EntryID)
                                    fi.Type = StoreFolderType.mftCalendar;
                else
                                        if (currFolder.EntryID == defaultContactsFolder.EntryID)
                                        fi.Type = StoreFolderType.mftContacts;
                else
                                            if (currFolder.EntryID == defaultTasksFolder.EntryID)
                                            fi.Type = StoreFolderType.mftTasks;
                else
                                                if (currFolder.EntryID == defaultJournalFolder.EntryID)
                                                fi.Type = StoreFolderType.mftJournal;
                else
                                                    if (currFolder.EntryID == defaultNotesFolder.EntryID)
                                                    fi.Type = StoreFolderType.mftNotes;
                else
                                                        if (currFolder.EntryID == defaultDeletedItemsFolder.EntryID)
                                                        fi.Type = StoreFolderType.mftCustom;

                fi.IsSelected = false;

                folders.Add(fi);

                // A Folders list is created only for folders that have children, so leaf entries
                // have Folders == null.
                if (currFolder.Folders.Count > 0)
                {
                    fi.Folders = new StoreFolders();

                    GetStoreFolders(fi.Folders, currFolder, depth + 1,fi.Path);
                }
            }
        }

        public void AnalyzeEmails(MessageStoreInfo store, ref AnalyzerEnvornment env, System.ComponentModel.BackgroundWorker worker)
        {
            Outlook.NameSpace mapiNamespace = Application.GetNamespace("MAPI");

            for (int i = 1; i <= mapiNamespace.Stores.Count; i++)
            {
                if (mapiNamespace.Stores[i].StoreID == store.MapiID)
                {
                    // this is the store
                    WorkerProgressStruct wpStruct = new WorkerProgressStruct();
                    wpStruct.m_message = WorkerProgressMessage.setupFolders;
                    // Reports the number of selected folders first, so the progress display knows
                    // how many folder reports will follow.
                    wpStruct.m_value = store.Folders.SelectedCount;

                    worker.ReportProgress(0, wpStruct);

                    Outlook.MAPIFolder rootFolder = mapiNamespace.Stores[i].GetRootFolder();
                    AnalyzeFolderEmails(ref store, store.Folders, rootFolder, ref env, worker);
                }
            }
        }

        private void AnalyzeFolderEmails(ref MessageStoreInfo store, StoreFolders folders, Outlook.MAPIFolder storeFolder, ref AnalyzerEnvornment env, System.ComponentModel.BackgroundWorker worker)
        {
            foreach (Outlook.MAPIFolder folder in storeFolder.Folders)
            {
                // Only folders present in the stored tree are visited. Unselected folders are
                // still descended into, because their children may be selected.
                StoreFolderInfo fi = folders.GetFolderByID(folder.EntryID, false);
                if (fi != null)
                {
                    if (fi.IsSelected)
                    {
                        WorkerProgressStruct wpStruct = new WorkerProgressStruct();

                        wpStruct.m_message = WorkerProgressMessage.reportFolder;
                        wpStruct.m_name = fi.Path;
                        wpStruct.m_value = folder.Items.Count;

                        worker.ReportProgress(0, wpStruct);

                        if (folder.Items.Count > 0)
                            AnalyzeFolderEmails(folder, fi.Path, ref store, ref env, worker);

                    }
                    if (fi.Folders != null && fi.Folders.Count > 0)
                        AnalyzeFolderEmails(ref store, fi.Folders, folder, ref env, worker);
                }
            }
        }
        private void AnalyzeFolderEmails(Outlook.MAPIFolder folder, String folderPath, ref  MessageStoreInfo store, ref AnalyzerEnvornment env, System.ComponentModel.BackgroundWorker worker)
        {
            Int32 items = folder.Items.Count;
            String senderName;
            String emailAddress;
            String emailType;

            WorkerProgressStruct wpStruct = new WorkerProgressStruct();

            foreach (dynamic itemReference in folder.Items)
            {
                if (itemReference is Outlook.MailItem)
                {
                    Outlook.MailItem item = itemReference as Outlook.MailItem;

                    if (item != null)
                    {
                        String msgClass = item.MessageClass;
                        senderName = item.SenderName;
                        emailAddress = item.SenderEmailAddress;
                        emailType = item.SenderEmailType;

                        // Exchange ("EX") senders are resolved to an SMTP address. If that fails
                        // the address becomes empty and the mail is counted as skipped.
                        if (emailType == "EX")
                        {
                            String emailSmtp = Db.GetEmailSmtpAddress(emailAddress);
                            emailAddress = emailSmtp != null ? emailSmtp : "";
                        }
                        env.m_stats.m_emailsTotal++;
                        if (senderName != null && emailAddress != null && senderName.Length > 0 && emailAddress.Length > 0)
                        {
                            ProcessEntry(senderName, emailAddress, ref store, folderPath, ref env);
                        }
                        else
                            env.m_stats.m_newSendersSkipped++;
                    }
                    wpStruct.m_message = WorkerProgressMessage.reportNextEmail;
                    worker.ReportProgress(0, wpStruct);
                }
            }
        }

        /// <summary>
        /// Adds or updates the sender that mailed into folderPath. New senders get this folder at
        /// priority 1 with 0 mails counted. Known senders have the mail count of an existing folder
        /// incremented.
        /// </summary>
        private void ProcessEntry(String senderName, String emailAddress, ref  MessageStoreInfo store, String folderPath, ref AnalyzerEnvornment env)
        {
            SenderProfile selectedSender = null;
            DomainProfile desiredDomain = null;
            MessageStoreInfo dbStore = null;
            SortFolder sf = null;
            bool foundSender = false;
            bool foundStore = false;

            if (env.m_config.m_lookupByName)
            {
                foundSender = Db.GetSenderProfileByName(senderName, out selectedSender);
            }
            // When both lookups are enabled, the address lookup runs last and its result is the
            // one used.
            if (env.m_config.m_lookupByAddr)
            {
                foundSender = Db.GetSenderProfileByAddress(emailAddress, out selectedSender);
            }
            String domainName;
            // The domain is the text after '@'. If there is no '@', IndexOf gives -1 and the whole
            // address is used.
            String domainStr = emailAddress.Substring(emailAddress.IndexOf('@') + 1);
            if (Db.GetDomainByAddress(domainStr, out desiredDomain))
            {
                domainName = desiredDomain.Name;
            }
            else
            {
                domainName = null;
            }

            foundStore = Db.GetMessageStore(store.Id, out dbStore);

            if (!foundSender)
            {
                if (!env.m_config.m_canAddNew)
                    env.m_stats.m_newSendersSkipped++;
                else
                {
                    bool storeOK = true;
                    if (domainName == null)
                    {
                        desiredDomain = new DomainProfile();
                        desiredDomain.SetNew(domainStr, domainStr);
                        storeOK = Db.AddDomain(desiredDomain);
                        domainName = desiredDomain.Name;
                        env.m_stats.m_newDomainsAddedOK++;
                    }
                    if (storeOK && !foundStore)
                    {
                        // A store is created on first use. Exchange stores and non-Exchange stores
                        // get opposite flags.
                        store.SetNew(store.Type != Outlook.OlExchangeStoreType.olNotExchange, store.Type == Outlook.OlExchangeStoreType.olNotExchange);
                        storeOK = Db.AddMessgeStore(store);
                        env.m_stats.m_messageStoresAddedOK++;
                    }
                    selectedSender = new SenderProfile();
                    selectedSender.SetNew(senderName, domainName, emailAddress);

                    if (storeOK && !selectedSender.IsSortMessageStore(store.Id))
                    {
                        storeOK = Db.AssignMessageStoreToSender(store.Id, ref selectedSender);
                    }
                    if (storeOK)
                    {
                        storeOK = selectedSender.AddSortFolder(store.Id, folderPath, 1, 0);
                    }
                    if (storeOK)
                    {
                        storeOK = Db.AddSenderProfile(selectedSender);
                    }
                    if (storeOK)
                    {
                        env.m_stats.m_newSendersAddedOK++;
                    }
                    else
                        env.m_stats.m_newSendersAddFailed++;
                }
            }
            if (foundSender)
            {
                if (!env.m_config.m_canUpdateExisting && selectedSender.Status != DbEntityStatus.esNew)
                {
                    env.m_stats.m_existingSendersSkipped++;
                    return;
                }
                bool senderUpdated = false;
                bool storeOK = true;

                // Only senders already saved before this run can count as "updated" in the stats.
                // Senders created during the run are counted as new instead.
                if (selectedSender.Status == DbEntityStatus.esSaved)
                {
                    senderUpdated = true;
                }

                if (!foundStore)
                {
                    store.SetNew(store.Type != Outlook.OlExchangeStoreType.olNotExchange, store.Type == Outlook.OlExchangeStoreType.olNotExchange);
                    storeOK = Db.AddMessgeStore(store);
                    env.m_stats.m_messageStoresAddedOK++;
                }

                // With reorderOnly, senders saved before this run get no new addresses or folders.
                // Only the counts of folders they already have change.
                if (selectedSender.Status == DbEntityStatus.esNew || !env.m_config.m_reorderOnly)
                {
                    if (!selectedSender.HasEmail(emailAddress))
                    {
                        storeOK = selectedSender.AddEmailAddress(emailAddress);
                        if (storeOK && env.m_config.m_resetIncompDomain && !selectedSender.IsEmailsCompatible)
                        {
                            selectedSender.ResetDomain();
                        }
                    }
                }

                if (storeOK && !selectedSender.IsSortMessageStore(store.Id))
                {
                    storeOK = Db.AssignMessageStoreToSender(store.Id, ref selectedSender);
                }

                sf = null;
                if (storeOK)
                {
                    selectedSender.GetSortFolder(store.Id, folderPath, out sf);
                }

                if (storeOK && sf == null)
                {
                    if (selectedSender.Status == DbEntityStatus.esNew || !env.m_config.m_reorderOnly)
                    {
                        storeOK = selectedSender.AddSortFolder(store.Id, folderPath, 1, 0);
                    }
                }
                if (storeOK && sf != null)
                {
                    // Counts a mail only when the folder already existed. A folder just added
                    // starts at the count given to AddSortFolder.
                    sf.EmailsCount++;
                }
                if (storeOK)
                {
                    if (senderUpdated && selectedSender.Status == DbEntityStatus.esModified)
                    {
                        env.m_stats.m_existingSendersUpdateOK++;
                    }
                }
                if (!storeOK)
                {
                    env.m_stats.m_existingSendersUpdateFailed++;
                }
            }
        }

        private Office._CommandBarButtonEvents_ClickEventHandler eventHandlerMenuEmailAnalyzer = null;
        private Office._CommandBarButtonEvents_ClickEventHandler eventHandlerMenuMantainDb = null;
        private Office._CommandBarButtonEvents_ClickEventHandler eventHandlerMenuConfig = null;

        private Office._CommandBarButtonEvents_ClickEventHandler eventHandlerMenuSortMessage = null;
        private Office._CommandBarButtonEvents_ClickEventHandler eventHandlerMenuSortMessageOther = null;
        private Office._CommandBarButtonEvents_ClickEventHandler eventHandlerMenuSortMessagePopup = null;
        private Office._CommandBarButtonEvents_ClickEventHandler eventHandlerMenuAddSender = null;

        /// <summary>
        /// Adds the button at position 1 of the add-in menu, marked temporary so Office drops it
        /// when it closes.
        /// </summary>
        private void AddMenuCommand(ref Office.CommandBarButton menuItem,String tag, String caption, stdole.IPictureDisp picture, Office._CommandBarButtonEvents_ClickEventHandler eventHandler, bool isVisible = true)
        {
            menuItem = (Microsoft.Office.Core.CommandBarButton)m_addinMenuBar.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlButton, System.Reflection.Missing.Value, System.Reflection.Missing.Value, 1, true);
            menuItem.Style = Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;
            menuItem.Caption = caption;
            if (picture != null)
            {
                menuItem.Picture = picture;
            }
            menuItem.Tag = tag;
            (menuItem as Microsoft.Office.Core._CommandBarButtonEvents_Event).Click += eventHandler;
            menuItem.Visible = isVisible;

        }
            
            
        public void OnCmdEmailAnalyzer(Office.CommandBarButton Ctrl,ref bool CancelDefault)
        {
            DlgEmailAnalyzer analyzerDlg = new DlgEmailAnalyzer();

            try
            {
                analyzerDlg.ShowDialog();
            }
            catch (Exception ex1)
            {
                System.Windows.Forms.MessageBox.Show("Error: " + ex1.Message.ToString(), "Error Message");
            }
        }

        public void OnCmdMaintain(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            MaintainDb maintainDialog = new MaintainDb();

            try
            {
                Outlook.Selection currentSelection = m_explorer.Selection;
                if (currentSelection.Count == 1 && currentSelection[1] is Outlook.MailItem)
                {
                    Outlook.MailItem selectedMailItem = currentSelection[1] as Outlook.MailItem;
                    String senderName = selectedMailItem.SenderName;
                    SenderProfile selectedSender;
                    if (Db.GetSenderProfileByName(senderName, out selectedSender))
                    {
                        maintainDialog.SenderProfile = selectedSender;
                        maintainDialog.OpenAction = MaintainDbCAction.selectSender;
                    }
                }
                maintainDialog.ShowDialog();
                ThisAddIn_SelectionChange();
            }
            catch (Exception ex1)
            {
                System.Windows.Forms.MessageBox.Show("Error: " + ex1.Message.ToString(), "Error Message");
            }
        }

        public void OnCmdConfig(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            YourAssistant4Outlook.Config.ConfigDlg configDialog = new Config.ConfigDlg();

            try
            {
                configDialog.ShowDialog();

                if (configDialog.MailItem != null)
                {
                    try
                    {
                        configDialog.MailItem.Display();
                    }
                    catch (Exception ex2)
                    {
                        System.Windows.Forms.MessageBox.Show(ex2.Message.ToString(), "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    }
                }
            }
            catch (Exception ex1)
            {
                System.Windows.Forms.MessageBox.Show("Error: " + ex1.Message.ToString(), "Error Message");
            }
        }

        public void OnCmdSortMessage(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            UInt32 storeId = 0;

            try
            {
                // A four-character Parameter is the store-id prefix of an offered folder. Without
                // it, storeId stays 0 and the store is taken from the first selected item.
                if (Ctrl.Parameter != null && Ctrl.Parameter.Length == 4)
                {
                    storeId = System.Convert.ToUInt32(Ctrl.Parameter);
                }
                DoMessagesSort(storeId, Ctrl.Caption);
            }
            catch (Exception ex1)
            {
                System.Windows.Forms.MessageBox.Show("Error: " + ex1.Message.ToString(), "Error Message");
            }
        }

        public void OnCmdSortMessageOther(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            UInt32 storeId = 0;
            bool addOtherFolder = false;

            try
            {
                SelectFolderDlg selFolderDialog = new SelectFolderDlg();
                MessageStoreInfo mapStore = null;
                Outlook.Selection currentSelection = m_explorer.Selection;

                if (currentSelection.Count > 0)
                {
                    foreach (dynamic selected in currentSelection)
                    {
                        if (selected is Outlook.MailItem)
                        {
                            Outlook.MailItem selectedMailItem = selected as Outlook.MailItem;
                            if (selectedMailItem.Parent is Outlook.MAPIFolder)
                            {
                                Outlook.MAPIFolder parent = selectedMailItem.Parent as Outlook.MAPIFolder;
                                Db.MessageStores.GetStoreByMapiID(parent.StoreID, out mapStore);
                                if (mapStore != null)
                                    break;
                            }
                        }
                        if (selected is Outlook.MeetingItem)
                        {
                            Outlook.MeetingItem selectedMailItem = selected as Outlook.MeetingItem;
                            if (selectedMailItem.Parent is Outlook.MAPIFolder)
                            {
                                Outlook.MAPIFolder parent = selectedMailItem.Parent as Outlook.MAPIFolder;
                                Db.MessageStores.GetStoreByMapiID(parent.StoreID, out mapStore);
                                if (mapStore != null)
                                    break;
                            }
                        }
                    }
                }
                if (mapStore != null)
                {
                    selFolderDialog.m_msgStore = new MessageStoreInfo();
                    selFolderDialog.m_msgStore.Id = mapStore.Id;
                    selFolderDialog.m_msgStore.MapiID = mapStore.MapiID;
                    selFolderDialog.ShowDialog();
                    if (selFolderDialog.SelectedIndex >= 0)
                        DoMessagesSort(storeId, selFolderDialog.SelectedPath);

                    // The folder the user picked is added to the remembered sender at priority 1,
                    // and every existing folder is moved down by one.
                    if (m_selectedSenderProfile != null && RegConfig.GetConfigProperty("MessageSorting", "AddOtherFolder", ref addOtherFolder))
                    {
                        if (addOtherFolder)
                        {
                            SortMessageStore storeSortFolder = null;
                            SortFolder desiredSortFolder = null;

                            if (m_selectedSenderProfile.GetSortMessageStore(mapStore.Id, out storeSortFolder))
                            {
                                if (!m_selectedSenderProfile.GetSortFolder(storeSortFolder.Id, selFolderDialog.SelectedPath, out desiredSortFolder))
                                {
                                    desiredSortFolder = new SortFolder();
                                    desiredSortFolder.Priority = 1;
                                    desiredSortFolder.Path = selFolderDialog.SelectedPath;
                                    desiredSortFolder.EmailsCount = 0;

                                    foreach (SortFolder sf in storeSortFolder.Folders)
                                    {
                                        sf.Priority = sf.Priority+1;
                                    }
                                    storeSortFolder.Folders.Add(desiredSortFolder);

                                    m_selectedSenderProfile.SetModified();
                                }

                            }
                        }
                    }
                }

            }
            catch (Exception ex1)
            {
                System.Windows.Forms.MessageBox.Show("Error: " + ex1.Message.ToString(), "Error Message");
            }
        }
        public void OnCmdSortMessagePopup(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
        }


        public void OnCmdAddSender(Office.CommandBarButton Ctrl, ref bool CancelDefault)
        {
            try
            {
                SenderProfile newSender;
                DomainProfiles desiredDomain = null;
                String senderName = "";
                String domainName = "";
                String emailAddress = "";
                MessageStoreInfo mapStore = null;

                Outlook.Selection currentSelection = m_explorer.Selection;
                if (currentSelection.Count == 1 && currentSelection[1] is Outlook.MailItem)
                {
                    Outlook.MailItem selectedMailItem = currentSelection[1] as Outlook.MailItem;
                    senderName = selectedMailItem.SenderName;
                    emailAddress = Db.GetEmailSmtpAddress(selectedMailItem.SenderEmailAddress, selectedMailItem.SenderEmailType);
                    if (emailAddress != null)
                    {
                        Db.GetDomainsForEmailAddress(emailAddress,out desiredDomain);
                        if(desiredDomain==null || (desiredDomain != null && desiredDomain.Count != 1))
                        {
                            domainName = "";
                        }
                        else
                        {
                            domainName = desiredDomain[0].Name;
                        }
                    }
                    else
                    {
                        domainName = "";
                    }
                    if (selectedMailItem.Parent is Outlook.MAPIFolder)
                    {
                        Outlook.MAPIFolder parent = selectedMailItem.Parent as Outlook.MAPIFolder;
                        Db.MessageStores.GetStoreByMapiID(parent.StoreID, out mapStore);
                    }
                    newSender = new SenderProfile();
                    newSender.SetNew(senderName, domainName, emailAddress);
                    if (mapStore != null)
                    {
                        Db.AssignMessageStoreToSender(mapStore.Id, ref newSender);
                    }

                    MaintainDb mantainDialog = new MaintainDb();
                    mantainDialog.OpenAction = MaintainDbCAction.createNewSender;
                    mantainDialog.SenderProfile = newSender;
                    mantainDialog.ShowDialog();
                }
            }
            catch (Exception ex1)
            {
                System.Windows.Forms.MessageBox.Show("Error: " + ex1.Message.ToString(), "Error Message");
            }
        }

        /// <summary>
        /// destPath is split on "\" into folder names, which are then followed from the store's
        /// root to find the target folder.
        /// </summary>
        private void DoMessagesSort(UInt32 storeId, String destPath)
        {
            String searchStr = destPath;
            List<String> folderList = new List<string>();
            int slashIndex = 0;
            bool incPriority = false;
            MessageStoreInfo mapStore = null;
            Outlook.MAPIFolder storeRootFolder = null;
            Outlook.MAPIFolder foundFolder = null;

            Outlook.Selection currentSelection = m_explorer.Selection;


            while ((slashIndex = searchStr.IndexOf('\\')) >= 0)
            {
                String tempStr = searchStr.Substring(0, slashIndex);
                folderList.Add(tempStr);
                searchStr = searchStr.Substring(slashIndex + 1);
            }
            // The last (or only) segment is always added, so folderList is never empty.
            folderList.Add(searchStr);

            Outlook.NameSpace nspace = Application.GetNamespace("MAPI");

            if (currentSelection.Count > 0)
            {
                if (storeId == 0)
                {
                    if (currentSelection[1] is Outlook.MailItem)
                    {
                        Outlook.MailItem selectedMailItem = currentSelection[1] as Outlook.MailItem;
                        if (selectedMailItem.Parent is Outlook.MAPIFolder)
                        {
                            Outlook.MAPIFolder parent = selectedMailItem.Parent as Outlook.MAPIFolder;
                            Db.MessageStores.GetStoreByMapiID(parent.StoreID, out mapStore);
                        }
                    }
                    if (currentSelection[1] is Outlook.MeetingItem)
                    {
                        Outlook.MeetingItem selectedMailItem = currentSelection[1] as Outlook.MeetingItem;
                        if (selectedMailItem.Parent is Outlook.MAPIFolder)
                        {
                            Outlook.MAPIFolder parent = selectedMailItem.Parent as Outlook.MAPIFolder;
                            Db.MessageStores.GetStoreByMapiID(parent.StoreID, out mapStore);
                        }
                    }
                }
                else
                {
                    Db.GetMessageStore(storeId,out mapStore);
                }
            }
            if (mapStore != null)
            {
                foreach (Outlook.MAPIFolder mapiStore in nspace.Folders)
                {
                    if (mapiStore.StoreID == mapStore.MapiID)
                    {
                        storeRootFolder = mapiStore;
                    }
                }
            }

            if (storeRootFolder != null)
            {
                foundFolder = GetMapiFolder(storeRootFolder.Folders, ref folderList, 0);
            }
            if(foundFolder != null)
            {
                foreach (dynamic selected in currentSelection)
                {
                    if (selected is Outlook.MailItem || selected is Outlook.MeetingItem)
                    {
                        if (selected is Outlook.MailItem)
                        {
                            Outlook.MailItem selectedMailItem = selected as Outlook.MailItem;
                            selectedMailItem.Move(foundFolder);
                        }
                        if (selected is Outlook.MeetingItem)
                        {
                            Outlook.MeetingItem selectedMailItem = selected as Outlook.MeetingItem;
                            selectedMailItem.Move(foundFolder);
                        }
                        // Moving items can shrink the live selection. Once it is empty, the loop
                        // stops.
                        if (currentSelection.Count == 0)
                            break;
                    }
                }
                if (m_selectedSenderProfile != null && RegConfig.GetConfigProperty("MessageSorting", "IncrementPriority", ref incPriority))
                {
                    if (incPriority)
                    {
                        SortMessageStore storeSortFolder = null;
                        SortFolder desiredSortFolder = null;
                        if (m_selectedSenderProfile.GetSortMessageStore(mapStore.Id, out storeSortFolder))
                        {
                            if (m_selectedSenderProfile.GetSortFolder(storeSortFolder.Id, destPath, out desiredSortFolder))
                            {
                                // A folder already at a priority equal to the folder count cannot
                                // go higher. Otherwise it swaps places with the folder holding the
                                // next priority.
                                if (desiredSortFolder.Priority < storeSortFolder.Folders.Count)
                                {
                                    int nextPriority = desiredSortFolder.Priority + 1;
                                    for (int i = 0; i < storeSortFolder.Folders.Count; ++i)
                                    {
                                        if (storeSortFolder.Folders[i].Priority == nextPriority)
                                        {
                                            storeSortFolder.Folders[i].Priority = desiredSortFolder.Priority;
                                            break;
                                        }
                                    }
                                    desiredSortFolder.Priority = nextPriority;
                                    m_selectedSenderProfile.SetModified();
                                }
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// If several sibling folders share the name, the last matching one wins. Returns null if
        /// any segment is not found.
        /// </summary>
        public Outlook.MAPIFolder GetMapiFolder(Outlook.Folders folders, ref List<String> listPath, int pathIndex)
        {
            Outlook.MAPIFolder foundFolder = null;
            foreach (Outlook.MAPIFolder folder in folders)
            {
                if (folder.Name == listPath[pathIndex])
                {
                    if (pathIndex + 1 == listPath.Count)
                    {
                        foundFolder = folder;
                    }
                    else
                    {
                        foundFolder = GetMapiFolder(folder.Folders, ref listPath, pathIndex+1);
                    }
                }
            }
            return foundFolder;
        }


        private Office._CommandBarButtonEvents_ClickEventHandler eventHandlerToolBar0 = null;
        private Office._CommandBarButtonEvents_ClickEventHandler eventHandlerToolBar1 = null;
        private Office._CommandBarButtonEvents_ClickEventHandler eventHandlerToolBar2 = null;
        private Office._CommandBarComboBoxEvents_ChangeEventHandler eventHandlerToolBar3 = null;
        private Office._CommandBarButtonEvents_ClickEventHandler eventHandlerToolBar4 = null;


        private void AddToolBarButton(ref Office.CommandBarButton button,String caption, String tooltip, 
            stdole.IPictureDisp picture, String tag, Office._CommandBarButtonEvents_ClickEventHandler clickHandler,Office.MsoControlType type = Office.MsoControlType.msoControlButton, bool isVisible = true, bool isEnabled = true, bool beginGroup = false)
        {
            button = (Microsoft.Office.Core.CommandBarButton)m_addinToolBar.Controls.Add(type, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, true);
            if (caption != null)
            {
                button.Style = Microsoft.Office.Core.MsoButtonStyle.msoButtonIconAndCaption;
                button.Caption = caption;
            }
            else
            {
                button.Style = Microsoft.Office.Core.MsoButtonStyle.msoButtonIcon;
            }
            if (picture != null)
            {
                button.Picture = picture;
            }
            button.Tag = tag;
            button.BeginGroup = beginGroup;
            (button as Microsoft.Office.Core._CommandBarButtonEvents_Event).Click += clickHandler;
            button.Visible = isVisible;
            button.Enabled = isEnabled;
            button.TooltipText = tooltip;
        }
        /// <summary>
        /// The caption is a single space rather than empty.
        /// </summary>
        private void AddToolBarPopup(ref Office.CommandBarPopup popup, String tag, bool isVisible = true, bool isEnabled = true)
        {
            popup = (Microsoft.Office.Core.CommandBarPopup)m_addinToolBar.Controls.Add(Microsoft.Office.Core.MsoControlType.msoControlPopup, System.Reflection.Missing.Value, System.Reflection.Missing.Value, System.Reflection.Missing.Value, true);
            popup.Tag = tag;
            popup.Caption = " ";
            popup.Visible = isVisible;
            popup.Enabled = isEnabled;
        }

        /// <summary>
        /// The archiving manager is started only through this call. The ArchivingManager property
        /// returns null until then.
        /// </summary>
        private void StartArchivingManager()
        {
            m_archivingManager = new ArchivingManager();
            m_archivingManager.Start();
        }

        public void CheckStatus()
        {
            RegistryKey RootKey;
            m_status = Status.Unknown;
            String IID = null;
            int index = 0;
            String licenceKey = null;
            String licencedTo = null;

            if (RegConfig.OpenAddinKey(out RootKey, "Outlook", true))
            {
                object IId = RootKey.GetValue(null);

                // With no instance id stored, a new one is written only if there is also no
                // Database subkey. If a Database subkey exists without an id, the status stays
                // Unknown.
                if (IId == null)
                {
                    RegistryKey dbKey = RootKey.OpenSubKey("Database");

                    if (dbKey == null)
                    {
                        Guid newGuid = Guid.NewGuid();

                        IID = newGuid.ToString();
                        DateTime currDateTime = DateTime.Now;

                        IID += "-" + currDateTime.Ticks.ToString("x");

                        // The id goes into the key's default (unnamed) value, which is where later
                        // starts read it from.
                        RootKey.SetValue(null, IID, RegistryValueKind.String);
                        m_status = Status.TrialPeriod;

                        // compute the expiration data 
                        m_instanceId = IID;
                        index = 0;
                        // The instance id has the form "<guid>-<ticks in hex>". The guid has
                        // dashes of its own, so this loop finds the last dash, which always
                        // separates the guid from the ticks.
                        while (m_instanceId.IndexOf('-', index + 1) >= 0)
                        {
                            index = m_instanceId.IndexOf('-', index + 1);
                        }
                        // Everything before the last dash is the guid; everything after it is the
                        // start time as hexadecimal ticks.
                        m_instanceGuid = m_instanceId.Substring(0, index);
                        String strStartTicks = m_instanceId.Substring(index + 1);
                        // Parsing the ticks back rather than using currDateTime keeps the expiry
                        // computed exactly as it is on later starts, which read the stored string.
                        DateTime startTicks = new DateTime(Convert.ToInt64(strStartTicks, 16));
                        // The trial lasts one month from the moment the id was first written.
                        PeriodRange periodRange = new PeriodRange(1, RepeatableUnit.unitMonths);
                        m_trialPeriodExpireOn = periodRange.AddPeriodToDateTime(startTicks);
                    }
                }
                else
                {
                    m_instanceId = IId.ToString();

                    index = 0;
                    // Same last-dash split as for a new id. For example, "…-8d1a2b3c4d5e6f7"
                    // leaves the guid in front and parses the hex tail as the start ticks.
                    while (m_instanceId.IndexOf('-', index + 1) >= 0)
                    {
                        index = m_instanceId.IndexOf('-', index + 1);
                    }
                    m_instanceGuid = m_instanceId.Substring(0, index);
                    String strStartTicks = m_instanceId.Substring(index + 1);
                    DateTime startTicks = new DateTime(Convert.ToInt64(strStartTicks, 16));
                    PeriodRange periodRange = new PeriodRange(1, RepeatableUnit.unitMonths);
                    m_trialPeriodExpireOn = periodRange.AddPeriodToDateTime(startTicks);

                    // Activation needs both the key and the licensee name. If either is missing,
                    // the trial or expiry check below decides the status.
                    if (RegConfig.GetConfigProperty("Activation", "LicenceKey", ref licenceKey) &&
                        RegConfig.GetConfigProperty("Activation", "LicencedTo", ref licencedTo))
                    {
                        // A key that fails the check is removed, so the next start does not try it
                        // again. The licensee name is kept.
                        if (!CheckLicenceKey(licenceKey, licencedTo))
                        {
                            RegConfig.RemoveConfigProperty("Activation", "LicenceKey");
                            RegConfig.RemoveConfigProperty("Activation", "Activated");
                        }
                        else
                        {
                            m_status = Status.Activated;
                            m_licencedTo = licencedTo;
                        }

                    }
                    if (m_status != Status.Activated)
                    {
                        // The expiry moment itself already counts as expired.
                        if (m_trialPeriodExpireOn <= DateTime.Now)
                        {
                            m_status = Status.Expired;
                        }
                        else
                        {
                            m_status = Status.TrialPeriod;
                        }
                    }
                }
                RootKey.Close();
            }
            
        }

        /// <summary>
        /// Builds the key expected for this instance and licensee. The clear data is the 16 guid
        /// bytes followed by two bytes per character of licencedTo.
        /// </summary>
        public bool GetActivationKey(String licencedTo, out String activationKey)
        {
            Guid instGuid = new Guid(InstanceGuid);
            Int32 index = 16;
            Boolean status = true;

            activationKey = null;

            // Each character takes two bytes, so the name "Ab" gives 16 + 4 = 20 bytes.
            Byte[] licenceKey = new byte[16 + (licencedTo.Length * 2)];
            Byte[] entropy = new Byte[8];

            Array.Copy(instGuid.ToByteArray(), licenceKey, 16);

            foreach (Char chr in licencedTo)
            {
                // Characters are stored low byte first. 'A' (0x0041) becomes 0x41, 0x00.
                Int16 chrVal = (Int16)chr;
                Byte lsb = (Byte)(chrVal & 0xFF);
                Byte msb = (Byte)((chrVal & 0xFF00) >> 8);

                licenceKey[index++] = lsb;
                licenceKey[index++] = msb;
            }
            // The trial expiry ticks, written big-endian as 8 bytes, serve as the entropy. A key
            // made for one expiry date will not unprotect under another.
            UInt64 expTicks = (UInt64)ExpiresOn.Ticks;
            UInt32 lsDWord = (UInt32)(expTicks & 0x00000000FFFFFFFF);
            UInt32 msDWord = (UInt32)((expTicks & 0xFFFFFFFF00000000) >> 32);

            entropy[0] = (Byte)((msDWord & 0xFF000000) >> 24); entropy[1] = (Byte)((msDWord & 0x00FF0000) >> 16); entropy[2] = (Byte)((msDWord & 0x0000FF00) >> 8); entropy[3] = (Byte)(msDWord & 0x000000FF);
            entropy[4] = (Byte)((lsDWord & 0xFF000000) >> 24); entropy[5] = (Byte)((lsDWord & 0x00FF0000) >> 16); entropy[6] = (Byte)((lsDWord & 0x0000FF00) >> 8); entropy[7] = (Byte)(lsDWord & 0x000000FF);


            // LocalMachine scope ties the protected bytes to this machine, so the same key cannot
            // be unprotected elsewhere.
            licenceKey = System.Security.Cryptography.ProtectedData.Protect(licenceKey, entropy, System.Security.Cryptography.DataProtectionScope.LocalMachine);

            foreach (Byte keyByte in licenceKey)
            {
                // Every protected byte becomes two uppercase hex digits, so the hex string is
                // twice the protected length.
                activationKey += keyByte.ToString("X2");
            }

            // The checksum is the byte-wrapped sum of the eight entropy bytes. A sum of 0x100
            // wraps to 0 and is then replaced by 13, so the checksum is never zero.
            Byte dataCheckSum = 0;
            foreach (Byte b in entropy)
            {
                dataCheckSum += b;
            }
            if (dataCheckSum == 0)
                dataCheckSum = 13;
            // The checksum's two hex digits go in at character 26, right after the first 13
            // protected bytes. CheckLicenceKey removes them again at the same spot. The protected
            // data must therefore give at least 26 hex characters.
            activationKey = activationKey.Substring(0, 26)+dataCheckSum.ToString("X2")+activationKey.Substring(26);

            return status;
        }

        /// <summary>
        /// A licence key is the generated part, masked byte by byte, followed by four hex digits
        /// per licensee character. Its length must equal the generated part plus 4 × the name
        /// length.
        /// </summary>
        public Boolean CheckLicenceKey(String licenceKey, String licencedTo)
        {
            String generatedPart;
            String encPart = null;
            String descPart = null;
            Byte[] entropy = new Byte[8];
            bool status = true;

            if (GetActivationKey(licencedTo, out generatedPart))
            {
                // Example: a 300-character generated part and a 5-letter name need a 320-character
                // key.
                if (generatedPart.Length + (licencedTo.Length * 4) != licenceKey.Length)
                    status = false;
                else
                {
                    // The entropy and checksum are rebuilt exactly as in GetActivationKey. Both
                    // sides must use the same expiry value.
                    UInt64 expTicks = (UInt64)Globals.ThisAddIn.ExpiresOn.Ticks;
                    UInt32 lsDWord = (UInt32)(expTicks & 0x00000000FFFFFFFF);
                    UInt32 msDWord = (UInt32)((expTicks & 0xFFFFFFFF00000000) >> 32);

                    entropy[0] = (Byte)((msDWord & 0xFF000000) >> 24); entropy[1] = (Byte)((msDWord & 0x00FF0000) >> 16); entropy[2] = (Byte)((msDWord & 0x0000FF00) >> 8); entropy[3] = (Byte)(msDWord & 0x000000FF);
                    entropy[4] = (Byte)((lsDWord & 0xFF000000) >> 24); entropy[5] = (Byte)((lsDWord & 0x00FF0000) >> 16); entropy[6] = (Byte)((lsDWord & 0x0000FF00) >> 8); entropy[7] = (Byte)(lsDWord & 0x000000FF);

                    Byte dataCheckSum = 0;
                    foreach (Byte b in entropy)
                    {
                        dataCheckSum += b;
                    }
                    if (dataCheckSum == 0)
                        dataCheckSum = 13;
                    // Each key byte has the running checksum subtracted. The checksum then grows
                    // by half of itself with byte wraparound, for example 0x10 → 0x18 → 0x24.
                    for (int i = 0; i < generatedPart.Length; i += 2)
                    {
                        Byte bhChr = System.Convert.ToByte(licenceKey.Substring(i, 2), 16);
                        bhChr -= dataCheckSum;
                        encPart += bhChr.ToString("X2");
                        dataCheckSum += (Byte)(dataCheckSum >> 1);
                    }

                    // The tail starts where the masked part ends. It is read in four-digit groups,
                    // each reduced by the checksum value reached after the loop above.
                    String hexPart = licenceKey.Substring(encPart.Length);
                    for (int i = 0; i < hexPart.Length / 4; ++i)
                    {
                        String chrVal = hexPart.Substring(i * 4, 4);
                        Int16 val = (Int16)(Convert.ToInt16(chrVal, 16) - dataCheckSum);
                        Char chr = Convert.ToChar(val);
                        descPart += chr;
                    }
                    // The name encoded in the key must match licencedTo exactly before the
                    // protected part is checked at all.
                    if (licencedTo != descPart)
                        status = false;
                }
            }
            if (status)
            {
                // Characters 26 and 27 are the checksum inserted by GetActivationKey. Removing
                // them leaves the plain hex of the protected bytes.
                encPart = encPart.Substring(0, 26) + encPart.Substring(28);

                Byte[] generatedBytes = new Byte[encPart.Length / 2];
                for (int i = 0; i < encPart.Length / 2; ++i)
                {
                    generatedBytes[i] = System.Convert.ToByte(encPart.Substring(i * 2, 2), 16);
                }
                try
                {
                    // Unprotect throws if the bytes were not protected on this machine with this
                    // entropy. That case is reported and treated as an invalid key.
                    generatedBytes = System.Security.Cryptography.ProtectedData.Unprotect(generatedBytes, entropy, System.Security.Cryptography.DataProtectionScope.LocalMachine);
                }
                catch (Exception ex1)
                {
                    System.Windows.Forms.MessageBox.Show("Unable to decrpypt licence key (system error: " + ex1.Message.ToString() + ")", "Your Assistant start-up error with licence key", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    status = false;
                }
                if (status)
                {
                    //compare licenced to
                    Byte[] blicencedTo = new Byte[16];
                    // The first 16 clear bytes are the instance guid. The rest is the name in
                    // two-byte, low-byte-first characters.
                    Array.Copy(generatedBytes, blicencedTo, 16);
                    String usrToCheck = null;

                    for (int i = 16; i < generatedBytes.Length; i += 2)
                    {
                        Byte lsb = generatedBytes[i];
                        Byte msb = generatedBytes[i + 1];
                        Int16 chrCode = (Int16)(lsb + msb * 256);
                        Char chr = (Char)chrCode;
                        usrToCheck += chr;
                    }
                    if (usrToCheck != licencedTo)
                        status = false;
                    else
                    {
                        // The key is accepted only if the guid it carries equals this
                        // installation's guid.
                        Guid gu = new Guid(blicencedTo);
                        if (gu.ToString() != Globals.ThisAddIn.InstanceGuid)
                            status = false;
                    }
                }
            }
            return status;
        }

        private void InternalStartup()
        {
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }
    }
}
