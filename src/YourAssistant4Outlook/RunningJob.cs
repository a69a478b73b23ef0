/*
 * Runs one archiving plan on a BackgroundWorker thread and logs every step into a JobReport. Run
 * creates the report and starts the worker. DoArchivation resolves the job, both message stores
 * and the folder mapping, optionally builds a map of each conversation's latest message, and walks
 * the sort store's folder tree, moving the messages that pass the plan's filters into the matching
 * archive folders. When the worker ends, ArchivationFinished completes the report, optionally
 * mails it, saves it in the manager's history, reschedules or deletes the plan, removes the job
 * from the queue and unlocks the plan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using YourAssistant4Outlook.Config;
using YourAssistant4Outlook.Senders_Db;

namespace YourAssistant4Outlook
{
    public class RunningJob: BackgroundWorker
    {
        /// <summary>
        /// Unknown is what the manager reports for a plan with no job in its queue.
        /// </summary>
        public enum Status
        {
            Unknown,
            Queued,
            Running
        };

        private JobPlan m_jobPlan;
        private bool m_running;
        private DateTime m_startTime;
        private DateTime m_endTime;
        private JobReport m_report;
        /// <summary>
        /// Set only when starting the worker throws or the work ends with an exception; it makes
        /// SetFinished report finishedByFailure.
        /// </summary>
        private bool m_failure;

        public bool IsWaiting { 
            get { return !m_running; }
        }
        public bool IsRunning
        {
            get { return m_running; }
        }
        public uint PlanId
        {
            get { return this.m_jobPlan.Id; }
        }
        public uint JobId 
        { 
            get { return this.m_jobPlan.JobId; }
        }
        public JobReport Report
        {
            get { return m_report; }
        }

        /// <summary>
        /// Report stays null until Run, and IsWaiting is true from here until Run.
        /// </summary>
        public RunningJob(JobPlan jobPlan)
        {
            this.m_jobPlan = jobPlan;
            this.m_running = false;

            DoWork += DoArchivation;
            RunWorkerCompleted += ArchivationFinished;
        }

        public void Run()
        {
            // Each call starts a new report and a new start time, which later decides both the
            // report's registry id and the plan's next date.
            m_startTime = DateTime.Now;
            m_report = new JobReport(m_jobPlan);

            m_failure = false;

            m_running = true;
            // If starting the worker throws, the exception is recorded as a failure item and
            // m_failure is set.
            try
            {
                RunWorkerAsync();
            }
            catch (Exception exc)
            {
                m_report.AddFailure(ResourceString.Get("TEXT_91"), exc.Message.ToString());

                m_failure = true;
            }
        }

        /// <summary>
        /// Runs on the worker thread. Any exception escaping it reaches ArchivationFinished through
        /// e.Error.
        /// </summary>
        private void DoArchivation(object sender, DoWorkEventArgs e)
        {
            Microsoft.Office.Interop.Outlook._NameSpace outNS = Globals.ThisAddIn.Application.GetNamespace("MAPI");
            ArchivingJob job = null;
            MessageStoreInfo sortStoreInfo = null;
            MessageStoreInfo archStoreInfo = null;
            ArchivingFoldersMapping foldersMapping = null;
            Microsoft.Office.Interop.Outlook._Store sortMAPIStore = null;
            Microsoft.Office.Interop.Outlook._Store archivingMAPIStore = null;

            Microsoft.Office.Interop.Outlook._Stores stores = outNS.Stores;


            // The connection mode goes into the report first, plus a note for offline,
            // disconnected and non-Exchange modes, so every report shows the state the run saw.
            m_report.AddInfo(ResourceString.Get("TEXT_92"), outNS.ExchangeConnectionMode.ToString());

            if (outNS.ExchangeConnectionMode == Microsoft.Office.Interop.Outlook.OlExchangeConnectionMode.olOffline ||
                outNS.ExchangeConnectionMode == Microsoft.Office.Interop.Outlook.OlExchangeConnectionMode.olCachedOffline)
            {
                m_report.AddInfo(ResourceString.Get("TEXT_93"));
            }
            if (outNS.ExchangeConnectionMode == Microsoft.Office.Interop.Outlook.OlExchangeConnectionMode.olDisconnected ||
                outNS.ExchangeConnectionMode == Microsoft.Office.Interop.Outlook.OlExchangeConnectionMode.olCachedDisconnected)
            {
                m_report.AddInfo(ResourceString.Get("TEXT_94"));
            }
            if (outNS.ExchangeConnectionMode == Microsoft.Office.Interop.Outlook.OlExchangeConnectionMode.olNoExchange)
            {
                m_report.AddInfo(ResourceString.Get("TEXT_95"));                
            }

            // Each lookup depends on the previous one; the first that fails adds one failure item
            // naming the job and ends the run without moving anything. Those items leave m_failure
            // unset, so the status becomes finishedWithErrors rather than finishedByFailure.
            if (Globals.ThisAddIn.Config.GetArchivingJob(m_jobPlan.JobId, out job))
            {
                if (Globals.ThisAddIn.Db.GetMessageStore(job.SortStoreId, out sortStoreInfo))
                {
                    sortMAPIStore = outNS.GetStoreFromID(sortStoreInfo.MapiID);

                    if (sortMAPIStore != null)
                    {
                        if (Globals.ThisAddIn.Db.GetMessageStore(job.ArchivingStoreId, out archStoreInfo)) 
                        {
                            archivingMAPIStore = outNS.GetStoreFromID(archStoreInfo.MapiID);

                            if (archivingMAPIStore != null)
                            {
                                if (Globals.ThisAddIn.Config.GetFolderMapping(job.SortStoreId, job.ArchivingStoreId, out foldersMapping))
                                {                                
                                    // Returns the count of messages chosen for moving over all
                                    // folders.
                                    int numMsgs = DoArchivation(ref job, ref foldersMapping, ref sortMAPIStore, ref archivingMAPIStore);

                                    m_report.AddInfo(ResourceString.Get("TEXT_96"), numMsgs);
                                }
                                else
                                {
                                    m_report.AddFailure(ResourceString.Get("TEXT_97"), m_report.JobName);
                                }
                            }
                            else
                            {
                                m_report.AddFailure(ResourceString.Get("TEXT_98"), m_report.JobName);
                            }
                        }
                        else
                        {
                            m_report.AddFailure(ResourceString.Get("TEXT_99"), m_report.JobName);
                        }
                    }
                    else
                    {
                        m_report.AddFailure(ResourceString.Get("TEXT_100"), m_report.JobName);
                    }
                }
                else
                {
                    m_report.AddFailure(ResourceString.Get("TEXT_101"), m_report.JobName);
                }
            }
            else
            {
                m_report.AddFailure(ResourceString.Get("TEXT_102"), m_report.JobName);
            }
        }

        private int DoArchivation(ref ArchivingJob job, ref ArchivingFoldersMapping foldersMapping, ref Microsoft.Office.Interop.Outlook._Store sortMAPIStore, ref Microsoft.Office.Interop.Outlook._Store archivingMAPIStore)
        {
            Microsoft.Office.Interop.Outlook.MAPIFolder rootFolder = null;
            Dictionary<string, DateTime> conversationMap = new Dictionary<string, DateTime>();
            int numMsgs = 0;

            // Outlook folder collections are 1-based, hence the loops from 1 to Count.
            rootFolder = sortMAPIStore.GetRootFolder();

            if (rootFolder != null && rootFolder.Folders != null && rootFolder.Folders.Count > 0)
            {
                // The conversation map is built over the whole sort store before any message
                // moves, so a conversation's latest date covers messages in every folder. Without
                // a positive conversation period the map stays empty.
                if (this.m_jobPlan.ConversationsOlderPeriod != null && this.m_jobPlan.ConversationsOlderPeriod.Hours > 0)
                {
                    m_report.AddInfo(ResourceString.Get("TEXT_103"));

                    for (int i = 1; i <= rootFolder.Folders.Count; i++)
                    {
                        Microsoft.Office.Interop.Outlook.MAPIFolder folder = null;

                        try
                        {
                            folder = rootFolder.Folders[i];

                            DoBuildConversationMap(ref job, folder, ref conversationMap);
                        }
                        catch (Exception exc)
                        {
                            // A failing top-level folder is logged with the root path and its
                            // index, and the loop goes on with the next folder.
                            m_report.AddError(ResourceString.Get("TEXT_104"), rootFolder.FolderPath, i, exc.Message.ToString());
                        }
                    }

                    m_report.AddInfo(ResourceString.Get("TEXT_105"));
                }


                m_report.AddInfo(ResourceString.Get("TEXT_106"));

                for (int i = 1; i <= rootFolder.Folders.Count; i++)
                {
                    try
                    {
                        Microsoft.Office.Interop.Outlook.MAPIFolder folder = rootFolder.Folders[i];

                        // DoArchivationFolder handles the folder and all its subfolders, so only
                        // the top level is looped here.
                        numMsgs += DoArchivationFolder(ref job, ref foldersMapping, folder, ref archivingMAPIStore, ref conversationMap);
                    }
                    catch (Exception exc)
                    {
                        m_report.AddError(ResourceString.Get("TEXT_107"), rootFolder.FolderPath, i, exc.Message.ToString());
                    }
                }

                m_report.AddInfo(ResourceString.Get("TEXT_108"));
            }

            return numMsgs;
        }

        private int DoArchivationFolder(ref ArchivingJob job, ref ArchivingFoldersMapping foldersMapping, Microsoft.Office.Interop.Outlook.MAPIFolder folder, ref Microsoft.Office.Interop.Outlook._Store archivingMAPIStore, ref Dictionary<string, DateTime> conversationMap)
        {
            // Relative path of the folder inside its store: "\\Mailbox\Inbox\Projects" loses its
            // leading double backslash to become "Mailbox\Inbox\Projects", then everything up to
            // the first backslash is cut, giving "Inbox\Projects".
            string sortFolderPath = folder.FolderPath;
            int numMsgs = 0;

            if (sortFolderPath.Contains("\\\\"))
            {
                sortFolderPath = sortFolderPath.Replace("\\\\", "");
            }
            if (sortFolderPath.IndexOf("\\") > 0)
            {
                int i = sortFolderPath.IndexOf("\\");
                sortFolderPath = sortFolderPath.Substring(i + 1);
            }

            // Selection and mapping only decide about this folder's own messages; its subfolders
            // are visited below in any case.
            if (job.IsFolderSelectedForArchivation(sortFolderPath))
            {
                string archFolderPath = foldersMapping.GetArchivingFolder(sortFolderPath);
                string mappedFolderPath = archFolderPath;

                // With this marker as its mapping, the folder's messages stay where they are.
                if (archFolderPath != "\\$$DO$$NOT$$ARCHIVE$$")
                {
                    // Without a mapping entry, an automatic mapping mirrors the source path in the
                    // archive store; any other mapping type logs an error and moves nothing from
                    // this folder.
                    if (archFolderPath == null)
                    {
                        
                        if (foldersMapping.Type != MappingType.Automatic)
                        {
                            m_report.AddError(ResourceString.Get("TEXT_109"), sortFolderPath);
                        }
                        else
                        {
                            archFolderPath = sortFolderPath;
                        }
                    }

                    if (archFolderPath != null)
                    {
                        List<string> archFolderPathList = new List<string>();
                        int i;
                        // Splits the path into levels: "Inbox\Projects" gives ["Inbox",
                        // "Projects"], and a path with no backslash gives a single level.
                        while ((i = archFolderPath.IndexOf('\\')) >= 0)
                        {
                            string level = archFolderPath.Substring(0, i);
                            archFolderPathList.Add(level);
                            archFolderPath = archFolderPath.Substring(i + 1);
                        }
                        archFolderPathList.Add(archFolderPath);


                        Microsoft.Office.Interop.Outlook.MAPIFolder archFolder = null;


                        Microsoft.Office.Interop.Outlook.MAPIFolder rootFolder = archivingMAPIStore.GetRootFolder();
                        if (rootFolder != null && rootFolder.Folders != null)
                        {
                            archFolder = Globals.ThisAddIn.GetMapiFolder(rootFolder.Folders, ref archFolderPathList, 0);
                        }

                        // Only an automatic mapping creates missing archive folders; otherwise a
                        // folder that cannot be found is logged below.
                        if (archFolder == null && foldersMapping.Type == MappingType.Automatic)
                        {
                            Microsoft.Office.Interop.Outlook.MAPIFolder archRootFolder = archivingMAPIStore.GetRootFolder();

                            if (archRootFolder == null)
                            {
                                m_report.AddError(ResourceString.Get("TEXT_110"));
                            }
                            else
                            {
                                archFolder = CreateStoreFolder(archRootFolder.Folders, ref archFolderPathList, 0);
                            }
                        }

                        if (archFolder != null)
                        {
                            numMsgs += ArchiveMoveMessages(ref job, folder, archFolder, ref conversationMap);
                        }
                        else
                        {
                            // The error names the path as the mapping gave it.
                            m_report.AddError(ResourceString.Get("TEXT_111"), mappedFolderPath);
                        }
                    }
                }

            }

            // Recursion covers every subfolder, selected or not, and adds their counts to this
            // folder's count.
            if (folder.Folders != null && folder.Folders.Count > 0)
            {
                foreach (Microsoft.Office.Interop.Outlook.MAPIFolder f in folder.Folders)
                {
                    numMsgs += DoArchivationFolder(ref job, ref foldersMapping, f, ref archivingMAPIStore, ref conversationMap);
                }
            }
            return numMsgs;
        }

        /// <summary>
        /// Records for each conversation topic the latest ReceivedTime seen in this folder and,
        /// recursively, its subfolders. A topic received at 09:00 in one folder and at 15:00 in
        /// another ends at 15:00, whichever folder comes first.
        /// </summary>
        private void DoBuildConversationMap(ref ArchivingJob job, Microsoft.Office.Interop.Outlook.MAPIFolder folder, ref Dictionary<string, DateTime> conversationMap)
        {
            string convTopic = null;
            DateTime msgDate = DateTime.Now;
            DateTime conDate = DateTime.Now;
            
            foreach (object item in folder.Items)
            {
                if (item is Microsoft.Office.Interop.Outlook.MailItem)
                {
                    Microsoft.Office.Interop.Outlook.MailItem mailItem = item as Microsoft.Office.Interop.Outlook.MailItem;

                    convTopic = mailItem.ConversationTopic;
                    msgDate = mailItem.ReceivedTime;
                }
                else if (item is Microsoft.Office.Interop.Outlook.MeetingItem)
                {
                    Microsoft.Office.Interop.Outlook.MeetingItem meetingItem = item as Microsoft.Office.Interop.Outlook.MeetingItem;

                    convTopic = meetingItem.ConversationTopic;
                    msgDate = meetingItem.ReceivedTime;
                }
                else if (item is Microsoft.Office.Interop.Outlook.PostItem)
                {
                    Microsoft.Office.Interop.Outlook.PostItem postItem = item as Microsoft.Office.Interop.Outlook.PostItem;

                    convTopic = postItem.ConversationTopic;
                    msgDate = postItem.ReceivedTime;
                }

                // convTopic is not reset between items, so an item that is no mail, meeting or post
                // reuses the previous item's topic and date.
                if (convTopic != null)
                {
                    if (conversationMap.TryGetValue(convTopic, out conDate))
                    {
                        if (conDate < msgDate)
                        {
                            conversationMap[convTopic] = msgDate;
                        }
                    }
                    else
                    {
                        conversationMap.Add(convTopic, msgDate);
                    }
                }

            }

            if (folder.Folders != null && folder.Folders.Count > 0)
            {
                // Subfolders go by 1-based index; a failing one is logged with the parent path and
                // index and skipped.
                for (int i = 1; i <= folder.Folders.Count; i++)
                {
                    Microsoft.Office.Interop.Outlook.MAPIFolder fol = null;

                    try
                    {
                        fol = folder.Folders[i];

                        DoBuildConversationMap(ref job, fol, ref conversationMap);
                    }
                    catch (Exception exc)
                    {
                        m_report.AddError(ResourceString.Get("TEXT_104"), folder.FolderPath, i, exc.Message.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Walks listPath one level per call from pathIndex on: at each level it takes the child
        /// whose Name matches exactly, or adds one, and it returns the deepest folder. For
        /// ["Inbox", "Projects"] it finds or creates Inbox under the given folders, then Projects
        /// under Inbox. listPath needs at least one element.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.MAPIFolder CreateStoreFolder(Microsoft.Office.Interop.Outlook.Folders folders, ref List<string> listPath, int pathIndex)
        {
            Microsoft.Office.Interop.Outlook.MAPIFolder retFolder = null;

            foreach (Microsoft.Office.Interop.Outlook.MAPIFolder f in folders)
            {
                if (f.Name == listPath[pathIndex])
                {
                    retFolder = f;

                    break;
                }
            }

            if (retFolder == null)
            {
                retFolder = folders.Add(listPath[pathIndex]);					
            }

            if (pathIndex + 1 < listPath.Count)
            {
                retFolder = CreateStoreFolder(retFolder.Folders, ref listPath, pathIndex + 1);
            }

            return retFolder;
        }

        private int ArchiveMoveMessages(ref ArchivingJob job, Microsoft.Office.Interop.Outlook.MAPIFolder sourceFolder, Microsoft.Office.Interop.Outlook.MAPIFolder destFolder, ref Dictionary<string, DateTime> conversationMap)
        {
            DateTime messageRefDate = DateTime.Now;
            DateTime conversationRefDate = DateTime.Now;
            DateTime conversationDate = DateTime.Now;
            string convTopic = null;
            List<object> archMessages = new List<object>();

            // Reference dates are the run's start time moved back by each period, so every folder
            // of one run is judged against the same cut-offs.
            if (this.m_jobPlan.MessagesOlderPeriod != null && this.m_jobPlan.MessagesOlderPeriod.Hours > 0)
            {
                messageRefDate = this.m_jobPlan.MessagesOlderPeriod.SubtractFromDateTime(m_startTime);
            }
            if (this.m_jobPlan.ConversationsOlderPeriod != null && this.m_jobPlan.ConversationsOlderPeriod.Hours > 0)
            {
                conversationRefDate = this.m_jobPlan.ConversationsOlderPeriod.SubtractFromDateTime(m_startTime);
            }

            // Items are only collected here and moved in the second loop, because moving an item
            // out of sourceFolder while its Items are being enumerated would change the collection
            // being walked.
            foreach (object item in sourceFolder.Items)
            {
                Microsoft.Office.Interop.Outlook.MailItem mailItem = null;
                Microsoft.Office.Interop.Outlook.MeetingItem meetingItem = null;
                Microsoft.Office.Interop.Outlook.PostItem postItem = null;
                DateTime msgDate = DateTime.Now;
                bool messageUnread = false;
                
                convTopic = "";

                if (item is Microsoft.Office.Interop.Outlook.MailItem)
                {
                    mailItem = item as Microsoft.Office.Interop.Outlook.MailItem;
                    msgDate = mailItem.ReceivedTime;
                    convTopic = mailItem.ConversationTopic;
                    messageUnread = mailItem.UnRead;
                }
                else if (item is Microsoft.Office.Interop.Outlook.MeetingItem)
                {
                    meetingItem = item as Microsoft.Office.Interop.Outlook.MeetingItem;
                    msgDate = meetingItem.ReceivedTime;
                    convTopic = meetingItem.ConversationTopic;
                    messageUnread = meetingItem.UnRead;
                }
                else if (item is Microsoft.Office.Interop.Outlook.PostItem)
                {
                    postItem = item as Microsoft.Office.Interop.Outlook.PostItem;
                    msgDate = postItem.ReceivedTime;
                    convTopic = postItem.ConversationTopic;
                    messageUnread = postItem.UnRead;
                }

                // Items other than mail, meeting and post items are never moved.
                if (mailItem != null || meetingItem != null || postItem != null)
                {
                    if (this.m_jobPlan.ArchiveUnread == false && messageUnread == true)
                    {
                        continue;
                    }

                    // A message received after the cut-off is kept.
                    if (this.m_jobPlan.MessagesOlderPeriod != null && this.m_jobPlan.MessagesOlderPeriod.Hours > 0 && msgDate > messageRefDate) 
                    {
                        continue;
                    }

                    // A whole conversation is kept while its latest message, in any folder, is
                    // newer than the conversation cut-off. With the cut-off at 10:00 and a last
                    // reply at 11:00, even the conversation's oldest messages stay. An empty topic
                    // is never looked up.
                    if (convTopic != null && 
                        convTopic.Length > 0 && 
                        conversationMap.TryGetValue(convTopic, out conversationDate) && 
                        conversationDate > conversationRefDate)
                    {
                        continue;
                    }

                    if (mailItem != null)
                    {
                        // A flagged mail whose completion date lies in the future is kept when
                        // tasks are not archived, or when only overdue tasks are and its due date
                        // has not yet passed.
                        if (mailItem.IsMarkedAsTask)
                        {
                            if (mailItem.TaskCompletedDate > DateTime.Now &&
                                (!this.m_jobPlan.ArchiveTasks || (this.m_jobPlan.ArchiveTasksOnlyOverdue && mailItem.TaskDueDate >= DateTime.Now)))
                            {
                                continue;
                            }
                        }
                    }

                    // Categories are checked for mail items only; a mail carrying any excluded
                    // category, matched exactly after trimming, is kept.
                    if (this.m_jobPlan.ExcludedCategories != null && mailItem != null)
                    {
                        if (mailItem.Categories != null)
                        {
                            char[] trimchars = { ';', ',' };
                            // Outlook lists categories separated by the list separator, a comma or
                            // a semicolon, for example "Red, Work" gives ["Red", "Work"] after
                            // trimming.
                            string[] categories = mailItem.Categories.Split(trimchars, StringSplitOptions.RemoveEmptyEntries);
                            for (int i = 0; i < categories.Length; i++)
                            {
                                categories[i] = categories[i].Trim();
                            }

                            bool exclude = false;

                            for (int i = 0; i < this.m_jobPlan.ExcludedCategories.Length && !exclude; i++)
                            {
                                for (int j = 0; j < categories.Length && !exclude; j++)
                                {
                                    exclude = categories[j] == this.m_jobPlan.ExcludedCategories[i];
                                }                                
                            }

                            if (exclude)
                            {
                                continue;
                            }
                        }
                    }

                    

                    archMessages.Add(item);


                }
            }

            foreach (object item in archMessages)
            {
                if (item is Microsoft.Office.Interop.Outlook.MailItem)
                {
                    (item as Microsoft.Office.Interop.Outlook.MailItem).Move(destFolder);
                }

                if (item is Microsoft.Office.Interop.Outlook.MeetingItem)
                {
                    (item as Microsoft.Office.Interop.Outlook.MeetingItem).Move(destFolder);
                }

                if (item is Microsoft.Office.Interop.Outlook.PostItem)
                {
                    (item as Microsoft.Office.Interop.Outlook.PostItem).Move(destFolder);
                }
                
            }

            // The count is of the items chosen for moving. An exception from Move leaves this
            // method and is logged by the top-level loop in DoArchivation.
            return archMessages.Count();
        }


        /// <summary>
        /// BackgroundWorker raises this handler on the synchronization context of the thread that
        /// called RunWorkerAsync. Run is called from the manager's timer tick on the UI thread, so
        /// the queue and the plan are changed here on the same thread as StartPlannedJobs.
        /// </summary>
        private void ArchivationFinished(object sender, RunWorkerCompletedEventArgs e)
        {
            m_endTime = DateTime.Now;

            if (e.Error != null)
            {
                m_report.AddFailure(ResourceString.Get("TEXT_112"), e.Error.Message.ToString());

                m_failure = true;
            }
            else
            {
                m_report.AddInfo(ResourceString.Get("TEXT_113"));
            }

            // The status is fixed here, before the mail, so the mail shows it and a send error
            // added afterwards does not change it.
            m_report.SetFinished(m_startTime, m_failure);

            // With "send report by e-mail" the report goes to the current user. A failure to send
            // is noted in the saved report.
            if (m_jobPlan.SendEmail)
            {
                try
                {
                    Microsoft.Office.Interop.Outlook._NameSpace outNS = Globals.ThisAddIn.Application.GetNamespace("MAPI");
                    Microsoft.Office.Interop.Outlook.MailItem mail = Globals.ThisAddIn.Application.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem) as Microsoft.Office.Interop.Outlook.MailItem;

                    mail.Subject = String.Format(ResourceString.Get("TEXT_76"), m_report.JobName);
                    mail.Body = m_report.ToText();
                    mail.Recipients.Add(outNS.CurrentUser.Address);
                    mail.Send();
                }
                catch (Exception exc)
                {
                    m_report.AddError(ResourceString.Get("TEXT_75"), exc.Message.ToString());
                }
            }

            // Save gives the report its registry id and may evict the oldest stored report.
            Globals.ThisAddIn.ArchivingManager.Save(m_report);

            if (m_jobPlan.IsRepeatable)
            {
                // The next date counts from the start of this run, not from its end.
                m_jobPlan.PlannedTo = m_jobPlan.RepeatPeriod.AddPeriodToDateTime(m_startTime);
            }
            else
            {
                // A plan without repeat is marked deleted instead of rescheduled.
                m_jobPlan.SetDeleted();
            }

            m_jobPlan.SetModified();
            // Saved at once, so that a reload of the configuration keeps the next date
            m_jobPlan.Save();

            // Leaving the queue lets the manager start the next queued job on a later tick.
            Globals.ThisAddIn.ArchivingManager.SetPlanFinished(m_jobPlan.Id);

            // Release comes last, after the new date is set and the job has left the queue, so the
            // next timer pass sees the plan either locked or with its new date.
            m_jobPlan.Release();
        }
    }
}
