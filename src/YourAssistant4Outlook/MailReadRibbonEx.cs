/*
 * Adds a sorting group to the Outlook read-message ribbon that offers target folders for the open
 * mail or meeting item and sorts the item on request. On each load, the handler asks ThisAddIn for
 * candidate folders. It labels the large button with the first folder and fills the drop-down with
 * the rest, followed by an entry for sorting elsewhere. Each entry for a folder in another account
 * keeps that account's four-digit store prefix in its Tag. The click handlers use the sender
 * profile and inspector saved during load, mark the item read, ask ThisAddIn to sort, and then
 * disable the button and menu. On the other-folder path, this happens only when that call reports
 * success.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Tools.Ribbon;
using outlook = Microsoft.Office.Interop.Outlook;
using YourAssistant4Outlook.Senders_Db;

namespace YourAssistant4Outlook
{
    public partial class MailReadRibbonEx : RibbonBase
    {
        /// <summary>
        /// Sender profile filled by GetSortFoldersForSelection during load. Both click handlers
        /// pass it on, and btnSortOther_Click does nothing while it is null.
        /// </summary>
        private SenderProfile m_senderProfile;
        /// <summary>
        /// Inspector captured during load and read by btnSortOther_Click; btnSort_Click reads
        /// Context afresh instead.
        /// </summary>
        private Microsoft.Office.Interop.Outlook.Inspector m_inspector;

        /// <summary>
        /// Dispose releases this container only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        internal RibbonTab tab1d;
        internal RibbonGroup GroupSortMessage;
        internal RibbonBox box1;
        internal RibbonButton btnSort;
        internal RibbonBox box2;
        internal RibbonButton button2;
        internal RibbonButton button3;
        internal RibbonMenu menuOtherFolders;
        internal RibbonButton button4;

        public MailReadRibbonEx()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rebuilds the group for the current item on every load. For example, with account 3 and
        /// folders ["0003Inbox\Done", "0005Archive"], btnSort shows "Inbox\Done" with no Tag. The
        /// menu gets "StoreName &gt; Archive" (or "? &gt; Archive" if the store is unknown) with
        /// Tag "0005", then a separator, then the sort-other entry.
        /// </summary>
        private void MailReadRibbonEx_Load(object sender, RibbonUIEventArgs e)
        {
            UInt32 selectedCount = 0;
            bool senderPresentInDb = false;
            List<string> sortFolders = new List<string>();
            UInt32 accountId = 0;
            String folderPath = null;

            // Both fields are cleared before any early return, so clicks after an expired or
            // disabled load find no profile or inspector.
            m_senderProfile = null;
            m_inspector = null;

            // Reset drop-down menu
            this.menuOtherFolders.Items.Clear();

            // In these states the group is hidden and the method returns at once, before any
            // folder lookup.
            if (Globals.ThisAddIn.AddinStatus == YourAssistant4Outlook.ThisAddIn.Status.Expired ||
                Globals.ThisAddIn.AddinStatus == YourAssistant4Outlook.ThisAddIn.Status.Disabled)
            {
                this.GroupSortMessage.Visible = false;
                return;
            }

            // Only an inspector (an opened message window) is handled; any other context leaves
            // labels and enabled state unchanged.
            if (this.Context is outlook.Inspector)
            {
                m_inspector = this.Context as outlook.Inspector;

                if (m_inspector.CurrentItem != null &&
                    (m_inspector.CurrentItem is outlook.MailItem ||
                     m_inspector.CurrentItem is outlook.MeetingItem))
                {
                    // folderPath stays null when the item's parent is not a MAPIFolder, and it is
                    // passed on as null.
                    if (m_inspector.CurrentItem is outlook.MailItem &&
                        (m_inspector.CurrentItem as outlook.MailItem).Parent is outlook.MAPIFolder)
                    {
                        folderPath = ((m_inspector.CurrentItem as outlook.MailItem).Parent as outlook.MAPIFolder).FolderPath;
                    }

                    if (m_inspector.CurrentItem is outlook.MeetingItem &&
                        (m_inspector.CurrentItem as outlook.MeetingItem).Parent is outlook.MAPIFolder)
                    {
                        folderPath = ((m_inspector.CurrentItem as outlook.MeetingItem).Parent as outlook.MAPIFolder).FolderPath;
                    }

                    // Results come back only through the out parameters, which replace the
                    // defaults set above.
                    Globals.ThisAddIn.GetSortFoldersForSelection(
                         m_inspector.CurrentItem,
                         folderPath,
                         out accountId,
                         out sortFolders,
                         out senderPresentInDb,
                         out selectedCount,
                         out m_senderProfile);

                    // An empty list gives btnSort the TEXT_44 label, and both controls are then
                    // disabled below.
                    if (sortFolders.Count > 0)
                    {
                        // The "0000" format pads to four digits to match the entry prefix. An id
                        // of 10000 or more yields five digits, so no four-character prefix can
                        // equal it.
                        string strId = accountId.ToString("0000");

                        // Each entry starts with a four-digit account id, as produced by
                        // accountId.ToString("0000"); account 7 gives "0007". Entries for the
                        // current account lose the prefix and keep no Tag, so a click sends store
                        // id 0. An entry shorter than four characters throws here.
                        if (sortFolders[0].Substring(0, 4) == strId)
                        {
                            sortFolders[0] = sortFolders[0].Substring(4);
                            this.btnSort.Tag = null;
                        }
                        else
                        {
                            MessageStoreInfo messageStore = null;

                            // The Tag keeps the four-digit prefix of a folder in another account
                            // so that btnSort_Click can pass it on as a number; the other branch
                            // clears it, so it never carries over from an earlier item.
                            this.btnSort.Tag = sortFolders[0].Substring(0, 4);
                            // Convert.ToUInt32 reads the prefix as a decimal number, so "0005"
                            // becomes store 5.
                            if (Globals.ThisAddIn.Db.GetMessageStore(Convert.ToUInt32(this.btnSort.Tag), out messageStore))
                            {
                                sortFolders[0] = messageStore.Name + " > " + sortFolders[0].Substring(4);
                            }
                            else
                            {
                                sortFolders[0] = "? > " + sortFolders[0].Substring(4);
                            }
                        }

                        // The label is the whole sort target, because btnSort_Click rebuilds the
                        // folder path from it.
                        this.btnSort.Label = sortFolders[0];

                        // Entries after the first become menu buttons sharing btnSort_Click, so
                        // each carries its target only in its Label and Tag.
                        for (int index = 1; index < sortFolders.Count; index++)
                        {
                            // The Tag stays unset for current-account folders, which makes
                            // btnSort_Click send store id 0.
                            var but = Factory.CreateRibbonButton();

                            if (sortFolders[index].Substring(0, 4) == strId)
                            {
                                sortFolders[index] = sortFolders[index].Substring(4);
                            }
                            else
                            {
                                MessageStoreInfo messageStore = null;

                                but.Tag = sortFolders[index].Substring(0, 4);
                                if (Globals.ThisAddIn.Db.GetMessageStore(Convert.ToUInt32(but.Tag), out messageStore))
                                {
                                    sortFolders[index] = messageStore.Name + " > " + sortFolders[index].Substring(4);
                                }
                                else
                                {
                                    sortFolders[index] = "? > " + sortFolders[index].Substring(4);
                                }
                            }

                            but.Label = sortFolders[index];
                            but.Click += new RibbonControlEventHandler(this.btnSort_Click);
                            this.menuOtherFolders.Items.Add(but);
                        }

                        // The separator is added only when at least one folder button comes before
                        // it.
                        if (this.menuOtherFolders.Items.Count > 0)
                        {
                            RibbonSeparator ribbonSep = Factory.CreateRibbonSeparator();
                            this.menuOtherFolders.Items.Add(ribbonSep);
                        }

                        // The sort-other entry is always last, and it exists only when at least
                        // one folder was found.
                        RibbonButton sortOther = Factory.CreateRibbonButton();
                        sortOther.Label = ResourceString.Get("TEXT_120");
                        sortOther.Click += new RibbonControlEventHandler(this.btnSortOther_Click);
                        this.menuOtherFolders.Items.Add(sortOther);
                    }
                    else
                    {
                        this.btnSort.Label = ResourceString.Get("TEXT_44");
                    }

                    // Both controls are enabled only when folders were found, so a new load
                    // re-enables them after an earlier sort disabled them.
                    this.btnSort.Enabled = (sortFolders.Count > 0);
                    this.menuOtherFolders.Enabled = (sortFolders.Count > 0);
                }
            }
        }

        /// <summary>
        /// Handles btnSort and every dynamic folder button. For the label "Archive &gt;
        /// Inbox\Done", IndexOf(" &gt; ") is 7, so the target becomes "Inbox\Done". A
        /// current-account path containing " &gt; " after its first character is cut the same way.
        /// </summary>
        private void btnSort_Click(object sender, RibbonControlEventArgs e)
        {
            RibbonButton select = null;
            outlook.Inspector inspector = null;
            uint storeId = 0;

            if (sender is RibbonButton &&
                this.Context is outlook.Inspector)
            {
                select = sender as RibbonButton;
                inspector = this.Context as outlook.Inspector;
                String selectLabel = select.Label;

                // A button without a Tag belongs to the current account and passes store id 0.
                if (select.Tag != null)
                    storeId = Convert.ToUInt32(select.Tag);

                // The item is marked read before it is handed to the sort.
                if (inspector.CurrentItem is outlook.MailItem)
                {
                    (inspector.CurrentItem as outlook.MailItem).UnRead = false;
                }
                else if (inspector.CurrentItem is outlook.MeetingItem)
                {
                    (inspector.CurrentItem as outlook.MeetingItem).UnRead = false;
                }

                // For other accounts the Load handler prefixes the label with "store > ", which is
                // dropped so that only the folder path goes along as the target.
                if (selectLabel.IndexOf(" > ") > 0)
                    selectLabel = selectLabel.Substring(selectLabel.IndexOf(" > ") + 3);
                Globals.ThisAddIn.DoMessagesSort(storeId, selectLabel, m_senderProfile, inspector.CurrentItem);

                // Both controls are disabled after the call whatever its outcome, so a second sort
                // needs a new load.
                this.btnSort.Enabled = false;
                this.menuOtherFolders.Enabled = false;
            }
        }

        /// <summary>
        /// Sorts the item relative to the store of the folder it currently sits in. The item is
        /// first marked read, using the inspector and profile saved by the Load handler.
        /// </summary>
        private void btnSortOther_Click(object sender, RibbonControlEventArgs e)
        {
            outlook.MAPIFolder folder = null;

            if (m_senderProfile != null &&
                m_inspector != null)
            {
                if (m_inspector.CurrentItem is outlook.MailItem)
                {
                    outlook.MailItem mailitem = m_inspector.CurrentItem as outlook.MailItem;
                    mailitem.UnRead = false;
                    object parent = mailitem.Parent;

                    if (parent != null &&
                        parent is outlook.MAPIFolder)
                    {
                        folder = parent as outlook.MAPIFolder;
                    }
                }
                else if (m_inspector.CurrentItem is outlook.MeetingItem)
                {
                    outlook.MeetingItem meetitem = m_inspector.CurrentItem as outlook.MeetingItem;
                    meetitem.UnRead = false;
                    object parent = meetitem.Parent;

                    if (parent != null &&
                        parent is outlook.MAPIFolder)
                    {
                        folder = parent as outlook.MAPIFolder;
                    }
                }

                // An item whose parent is not a folder, or whose folder has an empty StoreID, is
                // still marked read but is not sorted.
                if (folder != null &&
                    folder.StoreID != null &&
                    folder.StoreID.Length > 0)
                {
                    // The controls are disabled only when DoMessageSortOther returns true; on
                    // false they stay enabled so the user can try again.
                    if (Globals.ThisAddIn.DoMessageSortOther(m_inspector.CurrentItem,
                                                             folder.StoreID,
                                                             m_senderProfile))
                    {
                        this.btnSort.Enabled = false;
                        this.menuOtherFolders.Enabled = false;
                    }
                }
            }
        }

        private void menuOtherFolders_ItemsLoading(object sender, RibbonControlEventArgs e)
        {
        }

        /// <summary>
        /// Releases the designer container when it is non-null, then lets the base ribbon release
        /// its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the group on Outlook's built-in TabReadMessage tab, before GroupRespond, for the
        /// Microsoft.Outlook.Mail.Read ribbon type. Labels and images come from resources. button4
        /// is the menu's initial item and is removed by the Clear call in the Load handler. The
        /// Load handler is attached here, after all controls exist.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MailReadRibbonEx));
            this.tab1d = this.Factory.CreateRibbonTab();
            this.GroupSortMessage = this.Factory.CreateRibbonGroup();
            this.box1 = this.Factory.CreateRibbonBox();
            this.btnSort = this.Factory.CreateRibbonButton();
            this.box2 = this.Factory.CreateRibbonBox();
            this.button2 = this.Factory.CreateRibbonButton();
            this.button3 = this.Factory.CreateRibbonButton();
            this.menuOtherFolders = this.Factory.CreateRibbonMenu();
            this.button4 = this.Factory.CreateRibbonButton();
            this.tab1d.SuspendLayout();
            this.GroupSortMessage.SuspendLayout();
            this.box1.SuspendLayout();
            this.box2.SuspendLayout();
            // 
            // tab1d
            // 
            this.tab1d.ControlId.ControlIdType = RibbonControlIdType.Office;
            this.tab1d.ControlId.OfficeId = "TabReadMessage";
            this.tab1d.Groups.Add(this.GroupSortMessage);
            resources.ApplyResources(this.tab1d, "tab1d");
            this.tab1d.Name = "tab1d";
            // 
            // GroupSortMessage
            // 
            this.GroupSortMessage.Items.Add(this.box1);
            this.GroupSortMessage.Items.Add(this.box2);
            resources.ApplyResources(this.GroupSortMessage, "GroupSortMessage");
            this.GroupSortMessage.Name = "GroupSortMessage";
            this.GroupSortMessage.Position = this.Factory.RibbonPosition.BeforeOfficeId("GroupRespond");
            // 
            // box1
            // 
            this.box1.Items.Add(this.btnSort);
            this.box1.Name = "box1";
            resources.ApplyResources(this.box1, "box1");
            // 
            // btnSort
            // 
            this.btnSort.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            resources.ApplyResources(this.btnSort, "btnSort");
            this.btnSort.Name = "btnSort";
            this.btnSort.ShowImage = true;
            this.btnSort.Click += new RibbonControlEventHandler(this.btnSort_Click);
            // 
            // box2
            // 
            this.box2.BoxStyle = RibbonBoxStyle.Vertical;
            this.box2.Items.Add(this.button2);
            this.box2.Items.Add(this.button3);
            this.box2.Items.Add(this.menuOtherFolders);
            this.box2.Name = "box2";
            resources.ApplyResources(this.box2, "box2");
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.Name = "button2";
            this.button2.ShowLabel = false;
            // 
            // button3
            // 
            resources.ApplyResources(this.button3, "button3");
            this.button3.Name = "button3";
            this.button3.ShowLabel = false;
            // 
            // menuOtherFolders
            // 
            resources.ApplyResources(this.menuOtherFolders, "menuOtherFolders");
            this.menuOtherFolders.Dynamic = true;
            this.menuOtherFolders.Items.Add(this.button4);
            this.menuOtherFolders.Name = "menuOtherFolders";
            this.menuOtherFolders.ShowLabel = false;
            this.menuOtherFolders.ItemsLoading += new RibbonControlEventHandler(this.menuOtherFolders_ItemsLoading);
            // 
            // button4
            // 
            resources.ApplyResources(this.button4, "button4");
            this.button4.Name = "button4";
            this.button4.ShowImage = true;
            // 
            // MailReadRibbonEx
            // 
            this.Name = "MailReadRibbonEx";
            this.RibbonType = "Microsoft.Outlook.Mail.Read";
            this.Tabs.Add(this.tab1d);
            resources.ApplyResources(this, "$this");
            this.Load += new RibbonUIEventHandler(this.MailReadRibbonEx_Load);
            this.tab1d.ResumeLayout(false);
            this.tab1d.PerformLayout();
            this.GroupSortMessage.ResumeLayout(false);
            this.GroupSortMessage.PerformLayout();
            this.box1.ResumeLayout(false);
            this.box1.PerformLayout();
            this.box2.ResumeLayout(false);
            this.box2.PerformLayout();
        }
    }

    partial class ThisRibbonCollection
    {
        /// <summary>
        /// Gives typed access to this ribbon through the add-in's ribbon collection.
        /// </summary>
        internal MailReadRibbonEx MailReadRibbonEx
        {
            get { return this.GetRibbon<MailReadRibbonEx>(); }
        }
    }
}
