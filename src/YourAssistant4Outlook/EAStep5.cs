/*
 * Drives the thresholds page of the e-mail analyzer. When shown, it restores two counts and three
 * options from RegConfig. When the user moves on, it stores them again and then prunes the shared
 * sender database in place: DoThrowAway drops senders and folders below the thresholds, the next
 * two passes clear unused senders and domains, and DoSetFolderPriorities ranks what remains.
 * Nothing here calls Db.Save; EAStep6 does that, and it also displays the removal counts collected
 * in step 2's statistics.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace YourAssistant4Outlook
{
    public class EAStep5 : EAGenericStep
    {
        /// <summary>
        /// Public controls that the constructor leaves unset, so they must be assigned before
        /// OnBeforeShow runs.
        /// </summary>
        public NumericUpDown m_ncThrowFolders;
        public NumericUpDown m_ncThrowSenders;
        public CheckBox m_cbApplyOnNew;
        public CheckBox m_cbRemoveDomains;
        public CheckBox m_cbRemoveUnused;

        public EAStep5(DlgEmailAnalyzer parent)
            : base(parent)
        {
            
        }

        public override bool OnBeforeShow()
        {
            bool bVal = false;

            uint uVal = 0;

            // With no stored value, the folder threshold defaults to 2 and the sender threshold to
            // 5. A stored value outside the NumericUpDown's Minimum to Maximum range makes the
            // Value setter throw.
            if (RegConfig.GetAnalyzerProperty("Page5", "ncThrowFolders", ref uVal))
            {
                m_ncThrowFolders.Value = uVal;
            }
            else
            {
                m_ncThrowFolders.Value = 2;
            }

            if (RegConfig.GetAnalyzerProperty("Page5", "ncThrowSenders", ref uVal))
            {
                m_ncThrowSenders.Value = uVal;
            }
            else
            {
                m_ncThrowSenders.Value = 5;
            }

            // The checkboxes have no default: a missing value leaves the control as it was. bVal
            // is applied only after a successful read, so a value left over from an earlier read
            // is never used.
            if (RegConfig.GetAnalyzerProperty("Page5", "cbApplyOnNew", ref bVal))
            {
                m_cbApplyOnNew.Checked = bVal;
            }

            if (RegConfig.GetAnalyzerProperty("Page5", "cbRemoveDomains", ref bVal))
            {
                m_cbRemoveDomains.Checked = bVal;
            }

            if (RegConfig.GetAnalyzerProperty("Page5", "cbRemoveUnused", ref bVal))
            {
                m_cbRemoveUnused.Checked = bVal;
            }
            return false;
        }

        public override bool OnBeforeMoveNext()
        {
            // The settings are stored before any processing. The decimal control values are cast
            // to uint, which drops any fractional part.
            RegConfig.SaveAnalyzerProperty("Page5", "ncThrowFolders", (uint)m_ncThrowFolders.Value);
            RegConfig.SaveAnalyzerProperty("Page5", "ncThrowSenders", (uint)m_ncThrowSenders.Value);
            RegConfig.SaveAnalyzerProperty("Page5", "cbApplyOnNew", m_cbApplyOnNew.Checked);
            RegConfig.SaveAnalyzerProperty("Page5", "cbRemoveDomains", m_cbRemoveDomains.Checked);
            RegConfig.SaveAnalyzerProperty("Page5", "cbRemoveUnused", m_cbRemoveUnused.Checked);

            // All right, start the processing and then move to step 6
            DoThrowAway();
            // The order matters. Domains are checked after senders are thrown away or removed, and
            // priorities are set only for senders that are still valid.
            DoRemoveInactiveSenders();
            DoRemoveEmptyDomains();
            DoSetFolderPriorities();

            return true;
        }

        public override bool OnBeforeMoveBack()
        {
            return true;
        }

        /// <summary>
        /// Step numbers run one below the class name: this is step 4, between 3 and 5.
        /// </summary>
        public override int StepNo
        {
            get
            {
                return 4;
            }
        }

        public override int NextStepNo
        {
            get
            {
                return 5;
            }
        }

        public override int PrevStepNo
        {
            get
            {
                return 3;
            }
        }

        public override EAGenericStep NextPage
        {
            get
            {
                return m_parent.m_step6;
            }
        }

        public override EAGenericStep PrevPage
        {
            get
            {
                return m_parent.m_step4;
            }
        }

        /// <summary>
        /// Walks every sender by key and fetches its profile again by name, skipping profiles that
        /// are missing or already invalid. When only new senders are processed, a sender whose
        /// Status is not esNew is left untouched. The comparisons are strict: with a sender
        /// threshold of 5, a sender with 4 messages is deleted and one with 5 is kept.
        /// </summary>
        public void DoThrowAway()
        {
            Senders_Db.SenderProfiles senders = Globals.ThisAddIn.Db.Senders;
            // Senders are marked deleted, not removed from the collection, so the enumeration
            // keeps working while entries change. SetDeleted clears Valid, which later steps
            // depend on.
            IEnumerator<KeyValuePair<string, Senders_Db.SenderProfile>> iterSenders = senders.GetEnumerator();

            while (iterSenders.MoveNext())
            {
                Senders_Db.SenderProfile sender = null;
                senders.GetSenderProfileByName(iterSenders.Current.Key, out sender);
                if (sender != null && sender.Valid)
                {

                    // If this option is allowed, only apply on new senders
                    if (!m_cbApplyOnNew.Checked || sender.Status == Senders_Db.DbEntityStatus.esNew)
                    {

                        // Remove senders that haven't made it above the bars for emails count
                        if (sender.MessagesCount < m_ncThrowSenders.Value)
                        {
                            sender.SetDeleted();
                            // Each deletion adds one to m_sendersThrownAway, which EAStep6
                            // reports.
                            ++m_parent.m_step2.m_env.m_stats.m_sendersThrownAway;
                        }
                        if (sender.Valid)
                        {
                            // Iterate throug hall folders, remove under quota
                            foreach (Senders_Db.SortMessageStore store in sender.MsgStores)
                            {
                                // Folders under the folder threshold are removed from the store's
                                // own list, and the sender is marked modified. After RemoveAt the
                                // index steps back so the folder that moved into slot i is checked
                                // too: counts [1, 3, 0] with threshold 2 remove the 1, keep the 3
                                // and remove the 0, leaving [3].
                                for (int i = 0; i < store.Folders.Count; i++)
                                {
                                    if (store.Folders[i].EmailsCount < m_ncThrowFolders.Value)
                                    {
                                        store.Folders.RemoveAt(i);
                                        --i;
                                        sender.SetModified();
                                    }
                                }
                            }
                            // Remove senders that haven't made it above the bars for emails count
                            if (sender.MessagesCount < m_ncThrowSenders.Value)
                            {
                                sender.SetDeleted();
                                ++m_parent.m_step2.m_env.m_stats.m_sendersThrownAway;
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Runs only when the remove-domains option is checked. Each valid domain is compared
        /// against all senders, looking for a valid one whose Domain equals the domain's Name by
        /// ordinal, case-sensitive string equality, so the work grows with domains times senders. A
        /// domain with no match is marked deleted and counted in m_domainsDeleted.
        /// </summary>
        public void DoRemoveEmptyDomains()
        {
            Senders_Db.DomainProfiles domains = Globals.ThisAddIn.Db.Domains;
            Senders_Db.SenderProfiles senders = Globals.ThisAddIn.Db.Senders;

            if (m_cbRemoveDomains.Checked)
            {
                foreach (Senders_Db.DomainProfile dp in domains)
                {
                    bool bUsed = false;
                    if (dp.Valid)
                    {
                        foreach (KeyValuePair<string, Senders_Db.SenderProfile> p in senders)
                        {
                            // A domain is kept if a valid sender refers to it.
                            if (p.Value.Valid && p.Value.Domain == dp.Name)
                            {
                                bUsed = true;
                                break;
                            }
                        }

                        if (!bUsed)
                        {
                            dp.SetDeleted();
                            ++m_parent.m_step2.m_env.m_stats.m_domainsDeleted;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs only when the remove-unused option is checked. It marks deleted every valid sender
        /// whose MessagesCount is 0 and adds nothing to the statistics. With a sender threshold
        /// above zero, DoThrowAway has already deleted such senders among those it examined, so
        /// this pass affects only the ones it skipped, such as non-new senders when only new ones
        /// are processed.
        /// </summary>
        public void DoRemoveInactiveSenders()
        {
            Senders_Db.DomainProfiles domains = Globals.ThisAddIn.Db.Domains;
            Senders_Db.SenderProfiles senders = Globals.ThisAddIn.Db.Senders;

            if (m_cbRemoveUnused.Checked)
            {
                foreach (KeyValuePair<string, Senders_Db.SenderProfile> p in senders)
                {
                    if (p.Value.Valid)
                    {
                        if (p.Value.MessagesCount == 0)
                        {
                            Senders_Db.SenderProfile sp = null;
                            senders.GetSenderProfileByName(p.Key, out sp);
                            if (sp != null)
                            {
                                sp.SetDeleted();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ranks the folders of each valid sender store by store, so only senders that survived the
        /// earlier passes get priorities.
        /// </summary>
        public void DoSetFolderPriorities()
        {
            Senders_Db.SenderProfiles senders = Globals.ThisAddIn.Db.Senders;
            IEnumerator<KeyValuePair<string, Senders_Db.SenderProfile>> iterSenders = senders.GetEnumerator();

            while (iterSenders.MoveNext())
            {
                Senders_Db.SenderProfile sender = null;
                senders.GetSenderProfileByName(iterSenders.Current.Key, out sender);
                if (sender != null && sender.Valid)
                {
                    for (int i = 0; i < sender.MsgStores.Count; i++)
                    {
                        if (sender.MsgStores[i].Folders.Count > 1)
                        {
                            // Folders are sorted by ascending e-mail count (false: not
                            // descending). Priority then counts from 1 upward in that order, so the
                            // most used folder gets the highest priority. A store with a single
                            // folder skips the sort and gets priority 1.
                            sender.MsgStores[i].Folders.Sort(Senders_Db.SortFolder.SortFolderSortBy.sortByEmailsCount, false);
                        }
                        // Priority is the 1-based position after sorting. For example, counts [7,
                        // 2, 4] sort to [2, 4, 7] and get priorities 1, 2 and 3, so the folder
                        // with 7 e-mails gets 3. A store with no folders gets no priorities.
                        for (int j = 1; j <= sender.MsgStores[i].Folders.Count; j++)
                        {
                            sender.MsgStores[i].Folders[j - 1].Priority = j;
                        }
                    }
                }
            }
        }

    }
}
