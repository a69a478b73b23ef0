/*
 * Works out which sort folders to offer for the current Outlook selection, and moves the selection
 * into a chosen folder. For each selected mail or meeting item, GetSortFoldersForSelection gathers
 * the folders stored for its sender profile, or else for its sender's domains, in the selection's
 * store. It keeps only the paths that all of these share, ranks them by priority and returns them
 * with a four-digit store prefix. It also sets m_selectedSenderProfile, which DoMessagesSort reads
 * after a move to raise the priority of the folder used. DoMessagesSort resolves the store, finds
 * the folder along the path from the store root and moves every mail and meeting item of the
 * selection there.
 */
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
            Activated,
            Disabled
        };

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
            // maxPriority starts at 0, so without archive entries the current-store priorities
            // stay as stored.
            int maxPriority = 0;
            String strSearchFolder = "";
            String currentStoreFolderPrefix = "";
            Boolean bSortFromInboxOnly = false;
            bool fromOtherFolder = false;
            UInt32 nSelectionLimit = 0;


            // The out values are set before any early exit. A selection that is empty, too large
            // or outside the Inbox therefore returns zero, false and an empty list.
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
                    // For example, "\\Store\Inbox\Sub" loses its "\\" to give "Store\Inbox\Sub",
                    // and the cut after the first "\" leaves "Inbox\Sub". A path with no further
                    // "\" is kept whole.
                    if (strSearchFolder.Contains(@"\\"))
                        strSearchFolder = strSearchFolder.Replace(@"\\","");
                    {
                        int index = strSearchFolder.IndexOf(@"\");
                        if (index > 0)
                            strSearchFolder = strSearchFolder.Substring(index + 1);
                    }
                    if (bSortFromInboxOnly)
                    {
                        // Folders are compared by EntryID, so only the session's default Inbox
                        // qualifies, not an Inbox folder of another store.
                        Outlook.MAPIFolder defaultInboxFolder = Application.Session.GetDefaultFolder(Outlook.OlDefaultFolders.olFolderInbox);
                        // With SortFromInboxOnly set, a selection outside the default Inbox gets
                        // no suggestions and leaves m_selectedSenderProfile unchanged.
                        if (defaultInboxFolder.EntryID != m_explorer.CurrentFolder.EntryID)
                            fromOtherFolder = true;
                    }
                }

                foreach (dynamic selected in currentSelection)
                {
                    // The check comes before the item test, so no item is counted or examined when
                    // the Inbox rule applies.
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

                        // Each type is cast on its own to read the parent folder and the sender's
                        // name, address and address type.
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
                                // An item in a store unknown to Db leaves currentMessageStore
                                // null, so the next item is tried. Items before the first known
                                // store add no folders.
                                if (Db.MessageStores.GetStoreByMapiID(folder.StoreID, out currentMessageStore))
                                {
                                    currentStoreId = currentMessageStore.Id;
                                    // "{0:0000}" pads the id to four digits, so id 7 gives "0007".
                                    // This is the same prefix that every offered path of this
                                    // store gets.
                                    currentStoreFolderPrefix = String.Format("{0:0000}", currentMessageStore.Id);
                                }
                            }
                        }
                        // An item seen before any store is known only adds to selectedCount.
                        if (currentMessageStore != null)
                        {
                            // A known sender is matched by display name. If the sender is not
                            // found, the sender's domains supply the folders instead.
                            if (Db.GetSenderProfileByName(senderName, out selectedSender))
                            {
                                // Builds one group per matched item, holding its current-store
                                // folders and, when enabled, its archive-store folders.
                                SortMessageStore newStoreSortFolder = new SortMessageStore(currentMessageStore.Id);

                                if (selectedSender.GetSortMessageStore(currentMessageStore.Id, out storeSenderSortFolder))
                                {
                                    foreach (SortFolder sortf in storeSenderSortFolder.Folders)
                                    {
                                        // Stored paths carry no prefix, so they are compared
                                        // directly with the open folder's path.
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
                                            // The current store is skipped here because its
                                            // folders were already added above, without the open
                                            // folder.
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
                                    // An empty group is not added, so a sender without folders
                                    // here does not empty the intersection.
                                    storeSenderSortFolders.Add(newStoreSortFolder);
                                }
                                // Set for any matched sender, even one whose folder list was empty
                                // after filtering.
                                senderProfileExists = true;
                            }
                            else
                            {
                                DomainProfiles selectedDomains = null;
                                // The domain lookup needs the SMTP form of the address. A null
                                // result adds nothing for this item.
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
                                            // A domain with no folder list for this store adds no
                                            // group.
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
                        // Once a group has seeded the list, storeWasSet stops any later group from
                        // seeding again, even after the intersection has become empty.
                        if (firstStoreList.Count == 0 && !storeWasSet)
                        {
                            foreach (SortFolder sortf in storeSortFolders.Folders)
                            {
                                firstStoreList.Add(sortf);
                                // maxPriority is the highest priority among entries from other
                                // (archive) stores.
                                if (sortf.Path.Substring(0, 4) != currentStoreFolderPrefix)
                                {
                                    // Only the seeding group is scanned, so archive entries of
                                    // later groups never raise maxPriority.
                                    if (sortf.Priority > maxPriority)
                                        maxPriority = sortf.Priority;
                                }
                            }
                            storeWasSet = true;
                        }
                        else
                        {
                            // For example, groups {0007Inbox\X, 0007Inbox\Y} and {0007Inbox\Y}
                            // leave only 0007Inbox\Y. Decrementing index after RemoveAt rechecks
                            // the entry that slid into the freed slot.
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
                // The raise runs over every group once the intersection is built, and touches only
                // entries with the current-store prefix.
                foreach (SortMessageStore storeSortFolders in storeSenderSortFolders)
                {
                    foreach (SortFolder sortf in storeSortFolders.Folders)
                    {
                        // Current-store priorities are raised by maxPriority so that they rank
                        // past every archive-store entry when sorted by priority.
                        if (sortf.Path.Substring(0, 4) == currentStoreFolderPrefix)
                        {
                            // For example, archive entries of priority 2 and 5 give maxPriority 5,
                            // and a current-store folder of priority 3 becomes 8.
                            sortf.Priority += maxPriority;
                        }
                    }
                }
                // Sorting is skipped when there are zero entries or one.
                if (firstStoreList.Count > 1)
                {
                    firstStoreList.Sort(SortFolder.SortFolderSortBy.sortByPriority, true);
                }
                foreach (SortFolder sortf in firstStoreList)
                {
                    // The returned paths keep their four-digit store prefix.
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
        /// Fields that hold the click handler delegates of the menu commands. They start as null.
        /// </summary>
        private Office._CommandBarButtonEvents_ClickEventHandler eventHandlerMenuEmailAnalyzer = null;
        private Office._CommandBarButtonEvents_ClickEventHandler eventHandlerMenuMantainDb = null;
        private Office._CommandBarButtonEvents_ClickEventHandler eventHandlerMenuConfig = null;

        private Office._CommandBarButtonEvents_ClickEventHandler eventHandlerMenuSortMessage = null;
        private Office._CommandBarButtonEvents_ClickEventHandler eventHandlerMenuSortMessageOther = null;
        private Office._CommandBarButtonEvents_ClickEventHandler eventHandlerMenuSortMessagePopup = null;
        private Office._CommandBarButtonEvents_ClickEventHandler eventHandlerMenuAddSender = null;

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


            // For example, "Inbox\Clients\A" gives "Inbox" and "Clients" inside the loop and "A"
            // after it. A path without "\" skips the loop.
            while ((slashIndex = searchStr.IndexOf('\\')) >= 0)
            {
                String tempStr = searchStr.Substring(0, slashIndex);
                folderList.Add(tempStr);
                searchStr = searchStr.Substring(slashIndex + 1);
            }
            // The last (or only) segment is always added, so folderList is never empty.
            folderList.Add(searchStr);

            Outlook.NameSpace nspace = Application.GetNamespace("MAPI");

            // An empty selection leaves mapStore null, so nothing below runs.
            if (currentSelection.Count > 0)
            {
                // A storeId of 0 means the store is taken from the parent folder of the first
                // selected item. An item of another type, or in a store unknown to Db, leaves
                // mapStore null and nothing is moved.
                if (storeId == 0)
                {
                    // Outlook selection indexes start at 1, so this is the first selected item.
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
                        Outlook.MeetingItem selectedMeetingItem = currentSelection[1] as Outlook.MeetingItem;
                        if (selectedMeetingItem.Parent is Outlook.MAPIFolder)
                        {
                            Outlook.MAPIFolder parent = selectedMeetingItem.Parent as Outlook.MAPIFolder;
                            Db.MessageStores.GetStoreByMapiID(parent.StoreID, out mapStore);
                        }
                    }
                }
                else
                {
                    // A non-zero id is looked up directly in Db.
                    Db.GetMessageStore(storeId,out mapStore);
                }
            }
            if (mapStore != null)
            {
                // The namespace's top-level folders are compared by StoreID with the stored
                // MapiID. If several match, the last one wins.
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
                // The name list is handed over with the start index 0, so the walk begins at the
                // store root's child folders.
                foundFolder = GetMapiFolder(storeRootFolder.Folders, ref folderList, 0);
            }
            // If no folder is found for the path, nothing is moved and no priority changes.
            if(foundFolder != null)
            {
                foreach (dynamic selected in currentSelection)
                {
                    // Items of other types in the selection stay where they are.
                    if (selected is Outlook.MailItem || selected is Outlook.MeetingItem)
                    {
                        if (selected is Outlook.MailItem)
                        {
                            Outlook.MailItem selectedMailItem = selected as Outlook.MailItem;
                            selectedMailItem.Move(foundFolder);
                        }
                        if (selected is Outlook.MeetingItem)
                        {
                            Outlook.MeetingItem selectedMeetingItem = selected as Outlook.MeetingItem;
                            selectedMeetingItem.Move(foundFolder);
                        }
                        // Moving items can shrink the live selection. Once it is empty, the loop
                        // stops.
                        if (currentSelection.Count == 0)
                            break;
                    }
                }
                // Runs only after a target folder was found, and only when
                // GetSortFoldersForSelection remembered a single known sender and
                // IncrementPriority reads as true.
                if (m_selectedSenderProfile != null && RegConfig.GetConfigProperty("MessageSorting", "IncrementPriority", ref incPriority))
                {
                    if (incPriority)
                    {
                        SortMessageStore storeSortFolder = null;
                        SortFolder desiredSortFolder = null;
                        if (m_selectedSenderProfile.GetSortMessageStore(mapStore.Id, out storeSortFolder))
                        {
                            // The folder is looked up by destPath as passed in, within the store
                            // entry just found.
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
                                    // The profile is marked modified only when a priority actually
                                    // changed.
                                    m_selectedSenderProfile.SetModified();
                                }
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Fields that hold the click handler delegates of the toolbar buttons. They start as null.
        /// </summary>
        private Office._CommandBarButtonEvents_ClickEventHandler eventHandlerToolBar0 = null;
        private Office._CommandBarButtonEvents_ClickEventHandler eventHandlerToolBar1 = null;
        private Office._CommandBarButtonEvents_ClickEventHandler eventHandlerToolBar2 = null;
        private Office._CommandBarButtonEvents_ClickEventHandler eventHandlerToolBar4 = null;
    }
}
