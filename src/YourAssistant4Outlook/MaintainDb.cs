/*
 * Edits the add-in's database of message stores, domain profiles and sender profiles through one
 * tree and three tabs. LoadDbEntities fills tvProfiles in three passes: store nodes, then domain
 * nodes, then sender nodes nested under their domain. Selecting a node runs DisplayEntry, which
 * copies the entity into its tab and puts the entity in the Tag of every control whose handler
 * must edit it. Handlers change the in-memory objects at once and mark them with SetModified,
 * SetNew or SetDeleted; OK saves the database and Cancel reloads it. m_storeIds links the rows of
 * the store combos to store ids, and m_internalChange lets only code, not the user, switch tabs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Office = Microsoft.Office.Interop.Outlook;
using YourAssistant4Outlook.Senders_Db;

namespace YourAssistant4Outlook
{
    public partial class MaintainDb : Form
    {
        /// <summary>
        /// Set by SelectTab just before it switches tab, so tabEntities_Selecting can tell a switch
        /// made by code from a click on a tab header.
        /// </summary>
        bool m_internalChange;
        /// <summary>
        /// Store id for each row of whichever store combo cbbMsgStoreType_SelectedIndexChanged
        /// filled last: row i of that combo shows the store whose id is m_storeIds[i]. The folder
        /// and store handlers of both tabs index it with their own combo's SelectedIndex.
        /// </summary>
        uint[] m_storeIds;

        /// <summary>
        /// Tells MaintainDb_Load what to do once the tree is filled; it has to be set before the
        /// form is shown.
        /// </summary>
        public MaintainDbCAction OpenAction
        {
            get { return m_openCmd; }
            set { m_openCmd = value; }
        }
        /// <summary>
        /// Backing field of OpenAction; it is none unless the caller sets it.
        /// </summary>
        private MaintainDbCAction m_openCmd;

        /// <summary>
        /// The sender that MaintainDb_Load adds or selects when OpenAction is createNewSender or
        /// selectSender. In those two cases it must be set, because its Name is read without a null
        /// check.
        /// </summary>
        public SenderProfile SenderProfile
        {
            get { return m_senderProfile; }
            set { m_senderProfile = value; }
        }
        /// <summary>
        /// Backing field of SenderProfile; it is null until the caller sets it.
        /// </summary>
        SenderProfile m_senderProfile;

        /// <summary>
        /// Builds the controls, then puts the fields in their idle state: no pending tab switch, no
        /// open action and no sender.
        /// </summary>
        public MaintainDb()
        {
            InitializeComponent();
            m_internalChange = false;
            m_openCmd = MaintainDbCAction.none;
            m_senderProfile = null;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Cancel reloads the database, which throws away every in-memory change made in this
            // dialog. The boxes then show nothing of the database any more: without their tags
            // there is nothing to validate when Mono validates them as the form closes.
            tbSenderName.Tag = tbSenderDomainName.Tag = tbDomainName.Tag = null;
            Globals.ThisAddIn.Db.Reload();
            this.Close();
        }

        private void toolStrip1_ItemClicked(object sender,
            System.Windows.Forms.ToolStripItemClickedEventArgs e)
        {
        }

        /// <summary>
        /// Runs once when the form loads. For createNewSender the profile is added to the database
        /// first, so LoadDbEntities builds a node for it. For both sender actions the node is then
        /// looked up by name and selected, which opens the sender tab through
        /// tvProfiles_AfterSelect.
        /// </summary>
        private void MaintainDb_Load(object sender, EventArgs e)
        {
            if (m_openCmd == MaintainDbCAction.createNewSender)
            {
                // The profile enters the database here rather than through ChangeSenderName, so it
                // is already in Senders when the tree is built.
                Globals.ThisAddIn.Db.AddSenderProfile(m_senderProfile);
            }

            LoadDbEntities();

            if (m_openCmd == MaintainDbCAction.createNewSender || m_openCmd == MaintainDbCAction.selectSender)
            {
                // The lookup uses the sender kind, so a domain with the same name is not picked.
                TreeNode node = FindTreeNode(m_senderProfile.Name, DbEntityType.etSender);
                // If the name is not found, no node is selected and the form opens with nothing
                // shown.
                if (node != null)
                {
                    tvProfiles.SelectedNode = node;
                }
            }
        }

        /// <summary>
        /// Fills tvProfiles from the database in three passes, and their order matters. Domain
        /// nodes must already sit at the root when the sender pass runs, because that pass looks
        /// for each sender's parent among the root nodes. The image indexes follow ilProfiles: 0
        /// for an Exchange store, 1 for any other store, 2 for a domain and 3 for a sender.
        /// </summary>
        private void LoadDbEntities()
        {
            // The MAPI namespace serves only to check whether each stored MapiID still resolves to
            // a store.
            Office.NameSpace mapiNS = Globals.ThisAddIn.Application.GetNamespace("MAPI");
            TreeNode node;
            Office.Store store;

            foreach (MessageStoreInfo msgStore in Globals.ThisAddIn.Db.MessageStores)
            {
                node = new TreeNode();
                store = mapiNS.GetStoreFromID(msgStore.MapiID);

                node.Text = msgStore.Name;
                // Store nodes are keyed by their numeric id, not by their name, so FindTreeNode
                // with etMessageStore needs the id as text.
                node.Name = msgStore.Id.ToString();
                // A store for which the lookup returns null is still listed, shown in italics.
                if (store == null)
                {
                    node.NodeFont = new Font(tvProfiles.Font, FontStyle.Italic);
                }
                // Only the primary Exchange mailbox gets the Exchange icon; every other type,
                // additional Exchange mailboxes included, gets image 1.
                if (msgStore.Type == Office.OlExchangeStoreType.olPrimaryExchangeMailbox)
                {
                    node.ImageIndex = 0;
                    node.SelectedImageIndex = 0;
                }
                else
                {
                    node.ImageIndex = 1;
                    node.SelectedImageIndex = 1;
                }
                // The Tag holds the database object itself, so edits made through the tabs change
                // the entity directly.
                node.Tag = msgStore;
                tvProfiles.Nodes.Add(node);
            }
            TreeNode profileNode;
            foreach (DomainProfile prof in Globals.ThisAddIn.Db.Domains)
            {
                profileNode = new TreeNode();
                profileNode.Text = prof.Name;
                // Domain nodes are keyed by name. Senders find their parent domain node through
                // this key, and so does FindTreeNode when it looks for a domain.
                profileNode.Name = prof.Name;
                profileNode.ImageIndex = 2;
                profileNode.SelectedImageIndex = 2;
                profileNode.Tag = prof;
                tvProfiles.Nodes.Add(profileNode);
            }
            TreeNode parentNode;
            bool bFound;
            // The dictionary key is used as the node's text and as its key, so a sender node's
            // Name equals its key in Senders.
            foreach (KeyValuePair<string, SenderProfile> kv in Globals.ThisAddIn.Db.Senders)
            {
                profileNode = new TreeNode();
                profileNode.Text = kv.Key;
                profileNode.Name = kv.Key;
                profileNode.ImageIndex = 3;
                profileNode.SelectedImageIndex = 3;
                profileNode.Tag = kv.Value;
                // A sender with a null or empty Domain goes to the root.
                if (kv.Value.Domain != null && kv.Value.Domain.Length > 0)
                {
                    bFound = false;
                    // search in main level of nodes
                    foreach (TreeNode auxNode in tvProfiles.Nodes)
                    {
                        // The assignment inside the condition means bFound keeps the result of the
                        // last comparison, so it is true only when the loop broke on a match.
                        // Every root node is compared by its key, including store nodes and sender
                        // nodes already placed at the root.
                        if (bFound = (auxNode.Name == kv.Value.Domain))
                        {
                            auxNode.Nodes.Add(profileNode);
                            break;
                        }
                    }
                    // A sender whose domain has no node at the root is shown at the root, like a
                    // sender without a domain.
                    if (!bFound)
                    {
                        tvProfiles.Nodes.Add(profileNode);
                    }
                }
                else
                {
                    tvProfiles.Nodes.Add(profileNode);
                }
            }
        }

        /// <summary>
        /// Picks the tab from the type of the node's Tag: a store opens tab 0, a domain tab 1 and a
        /// sender tab 2. A node with any other Tag leaves the tabs as they were.
        /// </summary>
        private void tvProfiles_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Tag is MessageStoreInfo)
            {
                DisplayEntry(e.Node.Tag);
                SelectTab(0);
            }
            else if (e.Node.Tag is DomainProfile)
            {
                DisplayEntry(e.Node.Tag);
                SelectTab(1);
            }
            else if (e.Node.Tag is SenderProfile)
            {
                DisplayEntry(e.Node.Tag);
                SelectTab(2);
            }
        }

        /// <summary>
        /// This method is the only path by which the tab changes, because tabEntities_Selecting
        /// cancels any switch that is not flagged. The flag is raised only when the index really
        /// changes, so the Selecting event raised by that change is what resets it.
        /// </summary>
        private void SelectTab(int tabIndex)
        {
            if (tabEntities.SelectedIndex != tabIndex)
            {
                m_internalChange = true;
                tabEntities.SelectTab(tabIndex);
            }
        }

        /// <summary>
        /// Cancels every tab switch the user starts, so the shown tab stays the one for the
        /// selected tree node. The flag is cleared on each call, so one SelectTab call allows
        /// exactly one switch.
        /// </summary>
        private void tabEntities_Selecting(object sender, TabControlCancelEventArgs e)
        {
            if (!m_internalChange)
            {
                e.Cancel = true;
            }
            m_internalChange = false;
        }
        /// <summary>
        /// Copies one entity into its tab and wires the tab's controls to it; the parameter is the
        /// entity itself, not an event source. For domains and senders it also resets the store
        /// combo and picks the store type, which refills the store list and the folder tree through
        /// cbbMsgStoreType_SelectedIndexChanged. UpdateControls then sets which buttons can be
        /// used.
        /// </summary>
        private void DisplayEntry(object sender)
        {
            bool bSorting = false;
            bool bArchiving = false;
            SortMessageStores storesMgr = null;
            ToolStripComboBox cbbStoreType = null;

            if (sender is MessageStoreInfo)
            {
                MessageStoreInfo store = sender as MessageStoreInfo;

                tbId.Text = store.Id.ToString();
                tbMapiId.Text = store.MapiID;
                // One radio button is checked for each of the four known types; for any other
                // type, the button checked before stays as it was.
                if (store.Type == Office.OlExchangeStoreType.olPrimaryExchangeMailbox)
                {
                    cbPrimary.Checked = true;
                }
                else if (store.Type == Office.OlExchangeStoreType.olExchangeMailbox)
                {
                    cbExchange.Checked = true;
                }
                else if (store.Type == Office.OlExchangeStoreType.olNotExchange)
                {
                    cbNotExchange.Checked = true;
                }
                else if (store.Type == Office.OlExchangeStoreType.olAdditionalExchangeMailbox)
                {
                    cbAdditional.Checked = true;
                }
                // The values are set while both boxes' Tags are still null, because
                // tvProfiles_BeforeSelect cleared them. As a result the CheckedChanged handlers
                // ignore these changes, and a store is not marked modified just by being
                // displayed. The Tags are set afterwards so that later clicks by the user do write
                // back.
                cbSorting.Checked = store.IsSorting;
                cbArchiving.Checked = store.IsArchiving;
                cbSorting.Tag = sender;
                cbArchiving.Tag = sender;
            }
            if (sender is DomainProfile)
            {
                DomainProfile domain = sender as DomainProfile;

                tbDomainName.Text = domain.Name;
                DisplayEntityEmails(domain.Emails, tvDomainEmails);

                // Every control whose handler is shared between the domain and sender tabs finds
                // the entity to edit through its Tag. All of them must point at the shown domain
                // before the user acts.
                tvDomainEmails.Tag =
                cbbDomainMsgStoreType.Tag =
                cbbDomainMsgStores.Tag =
                mnDomainUpFolder.Tag =
                mnDomainDownFolder.Tag =
                mnDomainRemoveFolder.Tag =
                mnDomainAddFolder.Tag =
                mnDomainAddMsgStore.Tag =
                mnDomainRemoveMsgStore.Tag =
                tbDomainName.Tag = sender;

                // Both combos are reset so that setting the type below is a real change from -1.
                // That change raises SelectedIndexChanged, which rebuilds the store list for this
                // domain.
                cbbDomainMsgStores.Items.Clear();
                cbbDomainMsgStoreType.SelectedIndex = -1;

                storesMgr = domain.MsgStores;
                cbbStoreType = cbbDomainMsgStoreType;
            }
            if (sender is SenderProfile)
            {
                SenderProfile senderProfile = sender as SenderProfile;

                tbSenderName.Text = senderProfile.Name;
                tbSenderDomainName.Text = senderProfile.Domain;
                DisplayEntityEmails(senderProfile.Emails, tvSenderEmails);

                // Same wiring as for a domain. tbSenderDomainName and tbSenderName also get the
                // sender, so their Validating handlers know what to rename or move.
                tvSenderEmails.Tag =
                tbSenderDomainName.Tag =
                cbbSenderMsgStoreType.Tag =
                cbbSenderMsgStores.Tag =
                mnSenderUpFolder.Tag =
                mnSenderDownFolder.Tag =
                mnSenderRemoveFolder.Tag =
                mnSenderAddFolder.Tag =
                mnSenderAddMsgStore.Tag =
                mnSenderRemoveMsgStore.Tag =
                tbSenderName.Tag = sender;

                // As for a domain, the reset to -1 makes the type chosen below a real change.
                cbbSenderMsgStores.Items.Clear();
                cbbSenderMsgStoreType.SelectedIndex = -1;

                storesMgr = senderProfile.MsgStores;
                cbbStoreType = cbbSenderMsgStoreType;
            }

            // Skipped for message stores, whose tab has no store list.
            if (storesMgr != null)
            {
                bSorting = Globals.ThisAddIn.Db.HasStoreOfType(storesMgr, SortMessageStoreType.mstSorting);
                bArchiving = Globals.ThisAddIn.Db.HasStoreOfType(storesMgr, SortMessageStoreType.mstArchiving);

                // The archiving list is shown only when the entity has archiving stores and no
                // sorting stores. In every other case, including an entity with neither, the
                // sorting list (index 0) is shown. Example: bSorting false and bArchiving true
                // gives index 1.
                if (!bSorting && bArchiving)
                {
                    cbbStoreType.SelectedIndex = 1;
                }
                else
                {
                    cbbStoreType.SelectedIndex = 0;
                }
            }
            // Runs for all three kinds so that the Remove and folder buttons match the newly
            // filled lists.
            UpdateControls();
        }
        /// <summary>
        /// Replaces the tree's nodes with one node per address in emails, in the collection's
        /// order.
        /// </summary>
        private void DisplayEntityEmails(EntityEmailAddresses emails,
            TreeView destTreeView)
        {
            destTreeView.Nodes.Clear();

            foreach(string addrs in emails)
            {
                destTreeView.Nodes.Add(addrs);
            }
        }

        /// <summary>
        /// Writes the box's state into the store held in its Tag and marks the store modified. It
        /// does nothing while the Tag is null, which holds while DisplayEntry loads a store and
        /// while another kind of entity is shown.
        /// </summary>
        private void cbSorting_CheckedChanged(object sender, EventArgs e)
        {
            if (cbSorting.Tag is MessageStoreInfo)
            {
                MessageStoreInfo store = cbSorting.Tag as MessageStoreInfo;

                store.IsSorting = cbSorting.Checked;
                store.SetModified();
            }
        }

        /// <summary>
        /// Same as cbSorting_CheckedChanged, for the archiving flag.
        /// </summary>
        private void cbArchiving_CheckedChanged(object sender, EventArgs e)
        {
            if (cbArchiving.Tag is MessageStoreInfo)
            {
                MessageStoreInfo store = cbArchiving.Tag as MessageStoreInfo;

                store.IsArchiving = cbArchiving.Checked;
                store.SetModified();
            }
        }

        /// <summary>
        /// Runs before the selection moves. Clearing the Tags detaches both boxes from the old
        /// store, so DisplayEntry can load the next store's values without writing them into either
        /// store.
        /// </summary>
        private void tvProfiles_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            cbSorting.Tag =
            cbArchiving.Tag = null;
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            // OK writes all the changes made in this dialog to the database. As for Cancel, the
            // boxes are not validated again as the form closes.
            Globals.ThisAddIn.Db.Save();
            tbSenderName.Tag = tbSenderDomainName.Tag = tbDomainName.Tag = null;
            Close();
        }

        /// <summary>
        /// Starts adding an address: it picks the tree from the clicked item's Name, adds an empty
        /// node and opens that node's label for editing. The address is stored only in
        /// addEmailAddress_AfterLabelEdit, which turns LabelEdit off again, so existing addresses
        /// cannot be edited in place.
        /// </summary>
        private void addEmailAddress_Click(object sender, EventArgs e)
        {
            TreeView destTreeView = null;

            if (sender is ToolStripMenuItem)
            {
                ToolStripMenuItem menu = sender as ToolStripMenuItem;

                if (menu.Name == "mnAddDomainEmail")                        // check DOMAIN emails tree
                {
                    destTreeView = tvDomainEmails;
                }
                if (menu.Name == "mnAddSenderEmail")                        // check SENDER emails tree
                {
                    destTreeView = tvSenderEmails;
                }
                if (destTreeView != null)
                {
                    // The node exists before the edit begins; if the edit is rejected,
                    // addEmailAddress_AfterLabelEdit removes it.
                    TreeNode node = destTreeView.Nodes.Add("");             // new node w/o text

                    // LabelEdit is turned on only for this one edit.
                    destTreeView.LabelEdit = true;
                    destTreeView.SelectedNode = node;
                    node.BeginEdit();
                }
            }
        }

        /// <summary>
        /// Recomputes the Enabled state of the email, store and folder buttons of both tabs from
        /// the current selections and list sizes. Call it after anything that changes one of these
        /// lists or its selection.
        /// </summary>
        private void UpdateControls()
        {
            // Remove buttons:
            mnRemoveDomainEmail.Enabled = (tvDomainEmails.SelectedNode != null);
            mnRemoveSenderEmail.Enabled = (tvSenderEmails.SelectedNode != null);

            // A store can be removed whenever the list holds one. The list itself is enabled only
            // with two or more entries, since with a single entry there is nothing to choose.
            mnSenderRemoveMsgStore.Enabled = (cbbSenderMsgStores.Items.Count > 0);
            mnDomainRemoveMsgStore.Enabled = (cbbDomainMsgStores.Items.Count > 0);
            cbbSenderMsgStores.Enabled = (cbbSenderMsgStores.Items.Count > 1);
            cbbDomainMsgStores.Enabled = (cbbDomainMsgStores.Items.Count > 1);

            // Remotion of message store folders
            if (cbbSenderMsgStores.Items.Count == 0)
            {
                // With no store shown there is no folder list to edit, so all four folder buttons
                // are off.
                mnSenderAddFolder.Enabled =
                mnSenderRemoveFolder.Enabled =
                mnSenderUpFolder.Enabled =
                mnSenderDownFolder.Enabled = false;
            }
            else
            {
                mnSenderAddFolder.Enabled = true;
                mnSenderRemoveFolder.Enabled = (tvSenderFolders.SelectedNode != null);
                // Up needs a node above the selection and Down needs a node below it. Example:
                // with three folders and the last one selected (index 2), Up is enabled and Down
                // is not, because 2 + 1 is not less than 3.
                mnSenderUpFolder.Enabled = (tvSenderFolders.SelectedNode != null && tvSenderFolders.SelectedNode.Index > 0);
                mnSenderDownFolder.Enabled = (tvSenderFolders.SelectedNode != null && (tvSenderFolders.SelectedNode.Index + 1) < tvSenderFolders.Nodes.Count);
            }

            if (cbbDomainMsgStores.Items.Count == 0)
            {
                mnDomainAddFolder.Enabled =
                mnDomainRemoveFolder.Enabled =
                mnDomainUpFolder.Enabled =
                mnDomainDownFolder.Enabled = false;
            }
            else
            {
                // The domain tab follows the same rules.
                mnDomainAddFolder.Enabled = true;
                mnDomainRemoveFolder.Enabled = (tvDomainFolders.SelectedNode != null);
                mnDomainUpFolder.Enabled = (tvDomainFolders.SelectedNode != null && tvDomainFolders.SelectedNode.Index > 0);
                mnDomainDownFolder.Enabled = (tvDomainFolders.SelectedNode != null && (tvDomainFolders.SelectedNode.Index + 1) < tvDomainFolders.Nodes.Count);
            }
        }
        /// <summary>
        /// Commits or rejects a new address typed into either email tree; the tree's Tag tells
        /// whether it belongs to a domain or to a sender. A blank label or a duplicate is rejected.
        /// A rejection sets CancelEdit, and the new node is removed at the end.
        /// </summary>
        private void addEmailAddress_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            TreeView treeView = e.Node.TreeView;
            string label;

            // Label editing is switched off as soon as the edit ends, whatever the outcome.
            treeView.LabelEdit = false;
            // e.Label is null when the user leaves the edit without changing the text, so an
            // untouched empty node counts as blank.
            label = e.Label != null ? e.Label.Trim() : "";
            if (label.Length == 0)
            {
                e.CancelEdit = true;
            }
            else if (treeView.Tag is DomainProfile)
            {
                DomainProfile domain = treeView.Tag as DomainProfile;

                // HasEmail decides what counts as a duplicate, checked against the trimmed label.
                if (domain.HasEmail(label))
                {
                    MessageBox.Show("TEXT_15", "TEXT_16", MessageBoxButtons.OK,
                        MessageBoxIcon.Information, label);
                    e.CancelEdit = true;
                }
                else
                {
                    // The profile stores the trimmed, lower-cased address, while the node keeps
                    // the label as it was typed.
                    domain.Emails.Add(label.ToLower());
                    domain.SetModified();
                }
            }
            else if (treeView.Tag is SenderProfile)
            {
                SenderProfile senderProfile = treeView.Tag as SenderProfile;

                if (senderProfile.HasEmail(label))
                {
                    MessageBox.Show("TEXT_17", "TEXT_16", MessageBoxButtons.OK,
                        MessageBoxIcon.Information, label);
                    e.CancelEdit = true;
                }
                else
                {
                    // An entry without '@' is kept only if the user confirms it; answering No
                    // rejects it.
                    if (label.IndexOf('@') < 0)
                    {
                        DialogResult res = MessageBox.Show("TEXT_18", "TEXT_2",
                               MessageBoxButtons.YesNo, MessageBoxIcon.Question, label);
                        if (res == DialogResult.No)
                        {
                            e.CancelEdit = true;
                        }
                    }
                    else
                    {
                        // Only a sender that already has a domain is checked here, and only
                        // against a domain the database finds.
                        if (senderProfile.Domain.Length > 0)             // check if sender domain is valid
                        {
                            DomainProfile domain;

                            Globals.ThisAddIn.Db.GetDomainByName(
                                senderProfile.Domain, out domain);
                            // An address outside the sender's domain is kept only if the user
                            // answers Yes. A domain name the database does not know skips this
                            // check.
                            if (domain != null && !domain.IsDomainAddress(label))
                            {
                                DialogResult res = MessageBox.Show("TEXT_19", "TEXT_2",
                                   MessageBoxButtons.YesNo, MessageBoxIcon.Question, label,
                                   senderProfile.Domain);
                                if (res == DialogResult.No)
                                {
                                    e.CancelEdit = true;
                                }
                            }
                        }
                    }
                    // CancelEdit is still false here only when every check above passed or was
                    // confirmed.
                    if (!e.CancelEdit)
                    {
                        senderProfile.Emails.Add(label.ToLower());
                        senderProfile.SetModified();
                    }
                }
            }
            // Removing the node keeps the tree limited to addresses that were stored in the
            // profile.
            if (e.CancelEdit)
            {
                treeView.Nodes.Remove(e.Node);
            }
        }

        /// <summary>
        /// Keeps the Remove buttons in step with the selection.
        /// </summary>
        private void tvEmails_AfterSelect(object sender, TreeViewEventArgs e)
        {
            UpdateControls();
        }

        /// <summary>
        /// Keeps the folder buttons in step with the selected folder's position.
        /// </summary>
        private void tvFolders_AfterSelect(object sender, TreeViewEventArgs e)
        {
            UpdateControls();
        }

        /// <summary>
        /// After the user confirms, removes the selected address from the domain or sender held in
        /// the tree's Tag. The profile entry is found by the node's text, then the node is removed
        /// and the buttons are updated. With no selection nothing happens.
        /// </summary>
        private void removeEmailAddress_Click(object sender, EventArgs e)
        {
            TreeView destTreeView = null;

            if (sender is ToolStripMenuItem)
            {
                ToolStripMenuItem menu = sender as ToolStripMenuItem;

                if (menu.Name == "mnRemoveDomainEmail")                        // check DOMAIN emails tree
                {
                    destTreeView = tvDomainEmails;
                }
                if (menu.Name == "mnRemoveSenderEmail")                        // check SENDER emails tree
                {
                    destTreeView = tvSenderEmails;
                }
                if (destTreeView != null && destTreeView.SelectedNode != null)
                {
                    DialogResult res = MessageBox.Show("TEXT_20", "TEXT_2",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                        destTreeView.SelectedNode.Text);

                    if(res == DialogResult.Yes)
                    {
                        if (destTreeView.Tag is DomainProfile)
                        {
                            DomainProfile domain = destTreeView.Tag as DomainProfile;

                            domain.RemoveEmail(destTreeView.SelectedNode.Text);
                        }
                        else if (destTreeView.Tag is SenderProfile)
                        {
                            SenderProfile senderProfile = destTreeView.Tag as SenderProfile;

                            senderProfile.RemoveEmail(destTreeView.SelectedNode.Text);
                        }
                        // The node is removed whichever branch ran; if the Tag holds neither
                        // profile type, only the node goes.
                        destTreeView.Nodes.Remove(destTreeView.SelectedNode);
                        UpdateControls();
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the store list when the store type changes. Index 0 lists the entity's sorting
        /// stores, and any other index, -1 included, lists its archiving stores. It also clears the
        /// folder tree and refills m_storeIds so that row i maps to the id of the i-th listed
        /// store. Selecting the first row then fills the folder tree through
        /// cbbMsgStores_SelectedIndexChanged.
        /// </summary>
        private void cbbMsgStoreType_SelectedIndexChanged(object sender, EventArgs e)
        {
            SortMessageStores stores = null;

            if (sender is ToolStripComboBox)
            {
                ToolStripComboBox cbbStoreType = sender as ToolStripComboBox;
                ToolStripComboBox cbbMsgStores = null;
                // An index of -1 and an index of 1 both select archiving.
                SortMessageStoreType storeType = cbbStoreType.SelectedIndex == 0 ?          // first entry is sorting
                    SortMessageStoreType.mstSorting : SortMessageStoreType.mstArchiving;

                if (cbbStoreType.Tag is SenderProfile)
                {
                    SenderProfile senderProfile = cbbStoreType.Tag as SenderProfile;

                    stores = senderProfile.MsgStores;
                    cbbMsgStores = cbbSenderMsgStores;
                    tvSenderFolders.Nodes.Clear();
                }
                if (cbbStoreType.Tag is DomainProfile)
                {
                    DomainProfile domain = cbbStoreType.Tag as DomainProfile;

                    stores = domain.MsgStores;
                    cbbMsgStores = cbbDomainMsgStores;
                    tvDomainFolders.Nodes.Clear();
                }
                if (stores != null && cbbMsgStores != null)
                {
                    cbbMsgStores.Items.Clear();
                    // Sized for all of the entity's stores of both types, so it is never too
                    // small; slots past the listed stores stay zero.
                    m_storeIds = new uint[stores.Count];

                    MessageStoreInfo info;
                    int j;

                    foreach (SortMessageStore store in stores)
                    {
                        // A store is listed only if it is of the chosen type and the database
                        // still knows it; the name shown is the database's name.
                        if (Globals.ThisAddIn.Db.IsStoreOfType(store.Id, storeType) &&
                            Globals.ThisAddIn.Db.GetMessageStore(store.Id, out info))
                        {
                            // Add returns the new row's index, so the id is stored at that same
                            // index.
                            j = cbbMsgStores.Items.Add(info.Name);
                            m_storeIds[j++] = store.Id;
                        }
                    }
                    // With nothing listed, no row is selected and the folder tree stays empty.
                    if (cbbMsgStores.Items.Count > 0)
                    {
                        cbbMsgStores.SelectedIndex = 0;
                    }
                    UpdateControls();
                }
            }
        }

        /// <summary>
        /// Shows the folders of the store in the chosen row. m_storeIds turns the row into a store
        /// id, the entity's SortMessageStore for that id is fetched, and its folders are sorted by
        /// priority and listed in that order.
        /// </summary>
        private void cbbMsgStores_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (sender is ToolStripComboBox)
            {
                uint storeId;
                ToolStripComboBox cbb = sender as ToolStripComboBox;
                SortMessageStore store = null;
                TreeView tvFolders = null;

                // A row must be selected, since SelectedIndex indexes m_storeIds directly.
                storeId = m_storeIds[cbb.SelectedIndex];
                if (cbb.Tag is SenderProfile)
                {
                    SenderProfile senderProfile = cbb.Tag as SenderProfile;

                    // If no store comes back for this id, the folder tree is left as it was.
                    senderProfile.GetSortMessageStore(storeId, out store);
                    tvFolders = tvSenderFolders;
                }
                if (cbb.Tag is DomainProfile)
                {
                    DomainProfile domain = cbb.Tag as DomainProfile;

                    domain.GetSortMessageStore(storeId, out store);
                    tvFolders = tvDomainFolders;
                }

                // Refresh tvFolders tree-nodes
                if (store != null && tvFolders != null)
                {
                    // Sorting here sets the rule that a node's index equals its folder's index in
                    // store.Folders. MoveFolder, mnRemoveFolder_Click and the folder buttons rely
                    // on it to reach the folder behind a node.
                    store.Folders.Sort(SortFolder.SortFolderSortBy.sortByPriority, true);
                    tvFolders.Nodes.Clear();
                    for (int i = 0; i < store.Folders.Count; i++)
                    {
                        tvFolders.Nodes.Add(store.Folders[i].Path);
                    }
                }
            }
        }

        /// <summary>
        /// Moves the selected folder one place toward the top: a shift of +1 targets index - 1.
        /// </summary>
        private void mnUpFolder_Click(object sender, EventArgs e)
        {
            MoveFolder(sender, +1);                                     // move up 1 position
        }
        /// <summary>
        /// Moves the selected folder one place toward the bottom: a shift of -1 targets index + 1.
        /// </summary>
        private void mnDownFolder_Click(object sender, EventArgs e)
        {
            MoveFolder(sender, -1);                                     // move down 1 position
        }
        /// <summary>
        /// Swaps the priority of the selected folder with that of its neighbour at index - shift,
        /// re-sorts the folders and moves the node to the same spot, so nodes and folders stay in
        /// the same order. The button rules in UpdateControls keep index - shift inside the list.
        /// Example: folders with priorities 1, 2, 3, the third selected and shift +1: the third
        /// gets 2, the second gets 3, the sort swaps them, and the node is reinserted and selected
        /// at index 1.
        /// </summary>
        private void MoveFolder(object sender, int shift)
        {
            if (sender is ToolStripMenuItem)
            {
                uint storeId;
                SortMessageStore store = null;
                ToolStripMenuItem mnFolder = sender as ToolStripMenuItem;
                TreeView tvFolders = null;

                if (mnFolder.Tag is DomainProfile)
                {
                    DomainProfile domain = mnFolder.Tag as DomainProfile;

                    storeId = m_storeIds[cbbDomainMsgStores.SelectedIndex];
                    domain.GetSortMessageStore(storeId, out store);
                    tvFolders = tvDomainFolders;
                    domain.SetModified();                               // data modified
                }
                if (mnFolder.Tag is SenderProfile)
                {
                    SenderProfile senderProfile = mnFolder.Tag as SenderProfile;

                    storeId = m_storeIds[cbbSenderMsgStores.SelectedIndex];
                    senderProfile.GetSortMessageStore(storeId, out store);
                    tvFolders = tvSenderFolders;
                    senderProfile.SetModified();                              // data modified
                }
                if (tvFolders.SelectedNode != null && tvFolders != null)
                {
                    int index = tvFolders.SelectedNode.Index;
                    string folder = tvFolders.SelectedNode.Text;
                    // Read before the swap so the old value can be handed to the neighbour.
                    int priority = store.Folders[index].Priority;

                    // change priority for both
                    store.Folders[index].Priority = store.Folders[index - shift].Priority;
                    store.Folders[index - shift].Priority = priority;
                    store.Folders.Sort(SortFolder.SortFolderSortBy.sortByPriority, true);

                    // Only this one node is removed and reinserted, not the whole list. The
                    // reinserted node is selected so the user can keep moving it.
                    tvFolders.Nodes.RemoveAt(index);
                    tvFolders.SelectedNode = tvFolders.Nodes.Insert(index - shift, folder);
                    UpdateControls();                                   // controls depending on position
                }
            }
        }

        /// <summary>
        /// Removes the selected folder from the shown store of the domain or sender held in the
        /// button's Tag. The user is asked to confirm only when it is the last folder in the list.
        /// The node and the folder are removed at the same index, which matches because the tree
        /// lists store.Folders in order. The priorities of the remaining folders are not
        /// renumbered, so gaps can appear.
        /// </summary>
        private void mnRemoveFolder_Click(object sender, EventArgs e)
        {
            if (sender is ToolStripMenuItem)
            {
                uint storeId;
                SortMessageStore store = null;
                ToolStripMenuItem mnFolder = sender as ToolStripMenuItem;
                TreeView tvFolders = null;
                SenderProfile senderProfile = null;
                DomainProfile domain = null;

                if (mnFolder.Tag is DomainProfile)
                {
                    domain = mnFolder.Tag as DomainProfile;
                    storeId = m_storeIds[cbbDomainMsgStores.SelectedIndex];
                    domain.GetSortMessageStore(storeId, out store);
                    tvFolders = tvDomainFolders;
                }
                if (mnFolder.Tag is SenderProfile)
                {
                    senderProfile = mnFolder.Tag as SenderProfile;
                    storeId = m_storeIds[cbbSenderMsgStores.SelectedIndex];
                    senderProfile.GetSortMessageStore(storeId, out store);
                    tvFolders = tvSenderFolders;
                }
                if (tvFolders.SelectedNode != null && tvFolders != null)
                {
                    int index = tvFolders.SelectedNode.Index;
                    string folder = tvFolders.SelectedNode.Text;
                    DialogResult res = DialogResult.Yes;

                    // check with the user only when removing last sorting folder
                    if (tvFolders.Nodes.Count < 2)
                    {
                        res = MessageBox.Show("TEXT_21", "TEXT_2",
                                              MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                            folder);
                    }
                    // SetModified runs only for a confirmed removal.
                    if (res == DialogResult.Yes)
                    {
                        if (senderProfile != null)
                        {
                            senderProfile.SetModified();                   // data modified
                        }
                        if (domain != null)
                        {
                            domain.SetModified();                          // data modified
                        }
                        tvFolders.Nodes.RemoveAt(index);
                        store.Folders.RemoveAt(index);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a folder chosen in SelectFolderDlg to the shown store, just below the selected
        /// folder, or first when none is selected. Folders at or after the new position move down
        /// by one, the list is re-sorted, and the folder tree is rebuilt with the new folder
        /// selected. A path the store already has is refused with a message.
        /// </summary>
        private void mnAddFolder_Click(object sender, EventArgs e)
        {
            uint storeId = 0;

            if (sender is ToolStripMenuItem)
            {
                SortMessageStore store = null;
                ToolStripMenuItem mnFolder = sender as ToolStripMenuItem;
                TreeView tvFolders = null;
                SenderProfile senderProfile = null;
                DomainProfile domain = null;

                if (mnFolder.Tag is DomainProfile)
                {
                    domain = mnFolder.Tag as DomainProfile;
                    storeId = m_storeIds[cbbDomainMsgStores.SelectedIndex];
                    domain.GetSortMessageStore(storeId, out store);
                    tvFolders = tvDomainFolders;
                }
                if (mnFolder.Tag is SenderProfile)
                {
                    senderProfile = mnFolder.Tag as SenderProfile;
                    storeId = m_storeIds[cbbSenderMsgStores.SelectedIndex];
                    senderProfile.GetSortMessageStore(storeId, out store);
                    tvFolders = tvSenderFolders;
                }
                if (tvFolders != null)
                {
                    // The dialog gets a new MessageStoreInfo that carries only the id and MapiID
                    // of the database store.
                    SelectFolderDlg dlg = new SelectFolderDlg();
                    MessageStoreInfo info = null;

                    // The database's store record is needed for its MapiID; if it is missing, no
                    // dialog opens.
                    if (Globals.ThisAddIn.Db.GetMessageStore(storeId, out info))
                    {
                        dlg.m_msgStore = new MessageStoreInfo();
                        dlg.m_msgStore.Id = info.Id;
                        dlg.m_msgStore.MapiID = info.MapiID;

                        // Open treeview select-dialog:
                        dlg.ShowDialog();

                        // Process results:
                        if (dlg.SelectedIndex >= 0)
                        {
                            // Reached only when the dialog reports a choice. GetSortFolder looks
                            // for the chosen path among the store's folders to catch duplicates.
                            SortFolder sortFolder = null;

                            if (senderProfile != null)
                            {
                                senderProfile.GetSortFolder(storeId, dlg.SelectedPath, out sortFolder);
                            }
                            if (domain != null)
                            {
                                domain.GetSortFolder(storeId, dlg.SelectedPath, out sortFolder);
                            }
                            // A non-null result means the path is already a folder of this store.
                            if (sortFolder != null)
                            {
                                MessageBox.Show("TEXT_22", "TEXT_16", MessageBoxButtons.OK,
                                    MessageBoxIcon.Information, dlg.SelectedPath);
                                return;
                            }

                            // position holds a priority value, not a list index. Example: with
                            // priorities 1, 2, 3, 4 and the folder of priority 2 selected,
                            // position is 3; the old 3 and 4 become 4 and 5, and the new folder
                            // takes 3, just below the selected one. With no selection the new
                            // folder takes 1 and every other folder moves down.
                            int position = 0;

                            if (tvFolders.SelectedNode == null)
                            {
                                position = 1;
                            }
                            else                                        // insert position
                            {
                                // The selected folder is looked up by its node text, which is its
                                // path.
                                sortFolder = null;            // gets selected folder
                                if (senderProfile!=null)
                                {
                                    senderProfile.GetSortFolder(storeId,
                                        tvFolders.SelectedNode.Text, out sortFolder);
                                }
                                if (domain!=null)
                                {
                                    domain.GetSortFolder(storeId,
                                        tvFolders.SelectedNode.Text, out sortFolder);
                                }

                                // If the selected node's path is not found, the new folder goes to
                                // the top, as with no selection.
                                if (sortFolder == null)
                                {
                                    position = 1;
                                }
                                else
                                {
                                    position = sortFolder.Priority + 1;
                                }
                            }
                            // Create and store folder
                            sortFolder = new SortFolder();
                            sortFolder.Path = dlg.SelectedPath;
                            sortFolder.Priority = position;

                            // The shift runs before the Add, so the new folder itself is not
                            // shifted.
                            foreach (SortFolder folder in store.Folders)
                            {
                                if (folder.Priority >= position)
                                {
                                    folder.Priority += 1;
                                }
                            }
                            // Added at the end of the list; the sort then moves it to its
                            // priority.
                            store.Folders.Add(sortFolder);
                            store.Folders.Sort(SortFolder.SortFolderSortBy.sortByPriority, true);

                            // Update treeview
                            TreeNode node, selNode = null;

                            // BeginUpdate and EndUpdate stop the tree from repainting once per
                            // node while it is rebuilt.
                            tvFolders.BeginUpdate();
                            tvFolders.Nodes.Clear();
                            foreach (SortFolder guest in store.Folders)
                            {
                                node = tvFolders.Nodes.Add(guest.Path);
                                // The new folder's node is found again by its path so it can be
                                // selected.
                                if (node.Text == dlg.SelectedPath)
                                {
                                    selNode = node;
                                }
                            }
                            tvFolders.SelectedNode = selNode;          // select last added node
                            tvFolders.EndUpdate();
                            // The profile is marked modified only after a folder was actually
                            // added.
                            if (senderProfile != null)
                            {
                                senderProfile.SetModified();          // data modified
                            }
                            if (domain != null)
                            {
                                domain.SetModified();                 // data modified
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a store of the currently shown type to the domain or sender held in the button's
        /// Tag. SelectStoreDlg is given that type and the stores already linked to the entity,
        /// which it can leave out. The chosen store is linked by id; the type combo is then reset
        /// and set back, which rebuilds the store list and m_storeIds through
        /// cbbMsgStoreType_SelectedIndexChanged.
        /// </summary>
        private void mnAddMsgStore_Click(object sender, EventArgs e)
        {
            if (sender is ToolStripMenuItem)
            {
                ToolStripMenuItem mnStore = sender as ToolStripMenuItem;
                SenderProfile senderProfile = null;
                DomainProfile domain = null;
                ToolStripComboBox cbbMsgStoreType = null;
                SortMessageStores stores = null;

                if (mnStore.Tag is DomainProfile)
                {
                    domain = mnStore.Tag as DomainProfile;
                    cbbMsgStoreType = cbbDomainMsgStoreType;
                    stores = domain.MsgStores;
                }
                if (mnStore.Tag is SenderProfile)
                {
                    senderProfile = mnStore.Tag as SenderProfile;
                    cbbMsgStoreType = cbbSenderMsgStoreType;
                    stores = senderProfile.MsgStores;
                }
                if (senderProfile != null || domain != null)
                {
                    SelectStoreDlg dlg = new SelectStoreDlg();

                    // Set the type of stores to exclude:
                    dlg.StoreType = cbbMsgStoreType.SelectedIndex == 0 ?
                        SortMessageStoreType.mstSorting : SortMessageStoreType.mstArchiving;

                    // Exclude the stores already associated with the sender:
                    foreach (SortMessageStore store in stores)
                    {
                        MessageStoreInfo msgStore;

                        // Each linked store is looked up in the database; ids it no longer knows
                        // are not passed to the dialog.
                        Globals.ThisAddIn.Db.GetMessageStore(store.Id, out msgStore);
                        if (msgStore != null)
                        {
                            dlg.ExcludedStores.Add(msgStore);
                        }
                    }
                    // Open sender stores dialog to choose a new store to add:
                    dlg.ShowDialog();
                    // Selected stays null when the dialog closes without a choice, and then
                    // nothing changes.
                    if (dlg.Selected != null)
                    {
                        // Only the id is linked; the new SortMessageStore has no folders until
                        // some are added.
                        SortMessageStore store = new SortMessageStore(dlg.Selected.Id);

                        stores.Add(store);

                        // Update selection of msg-stores combo box, forcing to add the new store:
                        int selection = cbbMsgStoreType.SelectedIndex;

                        // Passing through -1 makes the second assignment a real change, so
                        // SelectedIndexChanged fires even though the type is the same.
                        cbbMsgStoreType.SelectedIndex = -1;
                        cbbMsgStoreType.SelectedIndex = selection;
                        if (senderProfile != null)
                        {
                            senderProfile.SetModified();                    // data modified
                        }
                        if (domain != null)
                        {
                            domain.SetModified();                           // data modified
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlinks the store shown in the combo from the domain or sender held in the button's Tag.
        /// The user is asked first only when folders are assigned to that store. After the removal,
        /// the type combo is reset and set back so the store list and m_storeIds are rebuilt
        /// without it.
        /// </summary>
        private void mnRemoveMsgStore_Click(object sender, EventArgs e)
        {
            uint storeId = 0;

            if (sender is ToolStripMenuItem)
            {
                ToolStripMenuItem mnStore = sender as ToolStripMenuItem;
                SortMessageStore store = null;
                SenderProfile senderProfile = null;
                DomainProfile domain = null;
                ToolStripComboBox cbbMsgStoreType = null;
                SortMessageStores stores = null;

                if (mnStore.Tag is DomainProfile)
                {
                    domain = mnStore.Tag as DomainProfile;
                    storeId = m_storeIds[cbbDomainMsgStores.SelectedIndex];
                    domain.GetSortMessageStore(storeId, out store);
                    cbbMsgStoreType = cbbDomainMsgStoreType;
                    stores = domain.MsgStores;
                }
                if (mnStore.Tag is SenderProfile)
                {
                    senderProfile = mnStore.Tag as SenderProfile;
                    storeId = m_storeIds[cbbSenderMsgStores.SelectedIndex];
                    senderProfile.GetSortMessageStore(storeId, out store);
                    cbbMsgStoreType = cbbSenderMsgStoreType;
                    stores = senderProfile.MsgStores;
                }
                if (senderProfile != null || domain != null)
                {
                    // Check if folders assigned to this store:
                    DialogResult res = DialogResult.Yes;

                    // Relies on GetSortMessageStore having found the store; the Remove button is
                    // enabled only while the combo lists one.
                    if (store.Folders.Count > 0)
                    {
                        res = MessageBox.Show("TEXT_23", "TEXT_2",
                                              MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    }
                    if (res == DialogResult.Yes)
                    {
                        // Removes only the entity's link to the store, not the store's entry in
                        // the database.
                        stores.Remove(store);
                        // Update selection of msg-stores combo box, forcing to remove the store:
                        if (senderProfile != null)
                        {
                            senderProfile.SetModified();                    // data modified
                        }
                        if (domain != null)
                        {
                            domain.SetModified();                           // data modified
                        }
                        // The same -1-and-back step as in mnAddMsgStore_Click refreshes the combo.
                        int selection = cbbMsgStoreType.SelectedIndex;
                        cbbMsgStoreType.SelectedIndex = -1;
                        cbbMsgStoreType.SelectedIndex = selection;
                    }
                }
            }
        }

        private void tbSenderDomainName_CausesValidationChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Pressing Enter in the box commits the domain at once, running the same check as when the
        /// box loses focus. The cancel result is dropped, because on a refusal the Validating
        /// handler has already put back the old domain.
        /// </summary>
        private void tbSenderDomainName_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                CancelEventArgs args = new CancelEventArgs();

                tbSenderDomainName_Validating(sender, args);
            }
        }

        /// <summary>
        /// Sets the box's Modified flag to whether its text differs from the shown sender's domain.
        /// tbSenderDomainName.Tag must hold a SenderProfile, since the cast's result is used
        /// without a check.
        /// </summary>
        private void CheckForDomainNameValidation()
        {
            SenderProfile senderProfile = tbSenderDomainName.Tag as SenderProfile;

            tbSenderDomainName.Modified = (senderProfile.Domain !=
                     tbSenderDomainName.Text);
        }

        /// <summary>
        /// Applies a domain typed for the shown sender, with three outcomes. An empty domain
        /// detaches the sender once the user confirms. An unknown domain is refused. A known domain
        /// is assigned, with a question first if none of the sender's addresses belongs to it.
        /// Every refusal cancels the validation and puts back and selects the old domain text; a
        /// change also moves the sender's node in tvProfiles.
        /// </summary>
        private void tbSenderDomainName_Validating(object sender, CancelEventArgs e)
        {
            // An unchanged domain is not checked again.
            if (tbSenderDomainName.Tag is SenderProfile &&
                tbSenderDomainName.Text.Trim() != (tbSenderDomainName.Tag as SenderProfile).Domain)
            {
                SenderProfile senderProfile = tbSenderDomainName.Tag as SenderProfile;

                // The trimmed text is written back, so the box shows exactly what is compared and
                // stored.
                tbSenderDomainName.Text = tbSenderDomainName.Text.Trim();
                if (tbSenderDomainName.Text.Length == 0)
                {
                    DialogResult res = DialogResult.Yes;

                    res = MessageBox.Show("TEXT_24", "TEXT_2",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                        senderProfile.Name);
                    if (res == DialogResult.No)
                    {
                        e.Cancel = true;
                        tbSenderDomainName.Text = senderProfile.Domain;
                        tbSenderDomainName.Select(0, tbSenderDomainName.Text.Length);
                    }
                    else
                    {
                        // Detaches the sender from its domain and moves its node to the root.
                        // Selecting the node again refreshes the tab through
                        // tvProfiles_AfterSelect.
                        senderProfile.ResetDomain();
                        TreeNode node = FindTreeNode(senderProfile.Name, DbEntityType.etSender);

                        if (node != null)
                        {
                            node.Remove();
                            tvProfiles.Nodes.Add(node);
                            tvProfiles.SelectedNode = node;
                        }
                    }
                }
                else
                {
                    DomainProfile newDomain = null;

                    // Only a domain that already has a profile in the database can be assigned
                    // here.
                    if (!Globals.ThisAddIn.Db.GetDomainByName(tbSenderDomainName.Text, out newDomain))
                    {
                        MessageBox.Show("TEXT_25", "TEXT_26", MessageBoxButtons.OK,
                            MessageBoxIcon.Error, tbSenderDomainName.Text);
                        e.Cancel = true;
                        tbSenderDomainName.Text = senderProfile.Domain;
                        tbSenderDomainName.Select(0, tbSenderDomainName.Text.Length);
                    }
                    else
                    {
                        DialogResult res = DialogResult.Yes;
                        bool bFound = false;

                        // bFound becomes true if any one address belongs to the new domain, so a
                        // sender with no addresses always gets the question.
                        foreach (string email in senderProfile.Emails)
                        {
                            bFound |= newDomain.IsDomainAddress(email);
                        }
                        if (!bFound)
                        {
                            res = MessageBox.Show("TEXT_27", "TEXT_2",
                                   MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                   newDomain.Name);

                        }
                        if (res == DialogResult.Yes)
                        {
                            // ChangeDomain receives the domain by reference.
                            senderProfile.ChangeDomain(ref newDomain);

                            // Update TV:
                            TreeNode tvSender = FindTreeNode(senderProfile.Name, DbEntityType.etSender);

                            // The sender node is detached first so it can move under the new
                            // domain's node, where it is selected again and the tab shows the
                            // sender in its new place.
                            if (tvSender != null)
                            {
                                tvSender.Remove();
                                TreeNode tvDomain = FindTreeNode(newDomain.Name, DbEntityType.etDomain);

                                if (tvDomain != null)
                                {
                                    // Add and select node:
                                    tvDomain.Nodes.Add(tvSender);
                                    tvProfiles.SelectedNode = tvSender;
                                }
                            }
                        }
                        else
                        {
                            e.Cancel = true;
                            tbSenderDomainName.Text = senderProfile.Domain;
                            tbSenderDomainName.Select(0, tbSenderDomainName.Text.Length);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles a finished rename in tvProfiles. For a sender or domain, a null label means the
        /// text was left unchanged; if the profile is still new its node is discarded, so an
        /// unnamed profile never enters the database. A non-null label goes through
        /// ChangeSenderName or ChangeDomainName. If the name is refused, the edit is cancelled and
        /// reopened. Store nodes cannot be renamed.
        /// </summary>
        private void tvProfiles_AfterLabelEdit(object sender,
            NodeLabelEditEventArgs e)
        {
            if (e.Node.Tag is SenderProfile)
            {
                SenderProfile senderProfile = e.Node.Tag as SenderProfile;


                if (e.Label == null)
                {
                    if(senderProfile.Status == DbEntityStatus.esNew)
                    {
                        // A new sender can sit under a domain node, so the node removes itself
                        // from its parent.
                        e.Node.Remove();
                    }
                }
                else
                {
                    e.CancelEdit = !ChangeSenderName(e.Node, e.Label,
                        e.Node.Tag as SenderProfile);
                    if (!e.CancelEdit)
                    {
                        // Keeps the sender tab's box in step with the tree.
                        tbSenderName.Text = e.Label;
                    }
                    else
                    {
                        e.Node.BeginEdit();
                    }
                }
            }
            if (e.Node.Tag is DomainProfile)
            {
                DomainProfile domainProfile = e.Node.Tag as DomainProfile;

                if (e.Label == null)
                {
                    if (domainProfile.Status == DbEntityStatus.esNew)
                    {
                        // Domain nodes are only ever added at the root, so they are removed from
                        // the root collection.
                        tvProfiles.Nodes.Remove(e.Node);
                    }
                }
                else
                {
                    e.CancelEdit = !ChangeDomainName(e.Node, e.Label,
                        e.Node.Tag as DomainProfile);
                    if (!e.CancelEdit)
                    {
                        tbDomainName.Text = e.Label;
                    }
                    else
                    {
                        e.Node.BeginEdit();
                    }
                }
            }
            if (e.Node.Tag is MessageStoreInfo)
            {
                // Any rename of a store node is undone.
                e.CancelEdit = true;
            }
        }

        private void tbSenderName_Validating(object sender, CancelEventArgs e)
        {
            // Nothing to check while no sender is shown; Mono validates every box of the form
            // when the focus leaves the tabs, the boxes of hidden tabs too.
            if (!(tbSenderName.Tag is SenderProfile))
                return;
            // ChangeSenderName does the checks and the rename. The box is passed as the sender
            // argument so the selected tree node is renamed as well.
            e.Cancel = !ChangeSenderName(sender, tbSenderName.Text,
                tbSenderName.Tag as SenderProfile);
            if (e.Cancel)
            {
                SenderProfile senderProfile = tbSenderName.Tag as SenderProfile;

                // On a refusal the old name is put back and selected, and the cancel keeps the
                // focus in the box.
                tbSenderName.Text = senderProfile.Name;
                tbSenderName.Select(0, tbSenderName.Text.Length);
            }
        }

        private void tbDomainName_Validating(object sender, CancelEventArgs e)
        {
            // Nothing to check while no domain is shown (see tbSenderName_Validating).
            if (!(tbDomainName.Tag is DomainProfile))
                return;
            // Same steps as for the sender name, through ChangeDomainName.
            e.Cancel = !ChangeDomainName(sender, tbDomainName.Text,
                 tbDomainName.Tag as DomainProfile);
            if (e.Cancel)
            {
                DomainProfile domain = tbDomainName.Tag as DomainProfile;

                tbDomainName.Text = domain.Name;
                tbDomainName.Select(0, tbDomainName.Text.Length);
            }
        }

        /// <summary>
        /// Checks and applies a new sender name, and returns whether the name now belongs to the
        /// sender. A blank name, or a name used by another sender, is refused with a message; the
        /// sender's own name is accepted with no change. Otherwise the profile is renamed and the
        /// tree node's key follows, and when the call comes from the text box, so does the node's
        /// text. A new sender enters the database when its first name is accepted.
        /// </summary>
        private bool ChangeSenderName(object sender,
            string newSenderName, SenderProfile senderProfile, bool newSender = false)
        {
            bool bSucceeded = false;
            SenderProfile newProfile = null;

            // Trimming before the checks means names that differ only by surrounding spaces count
            // as the same name.
            newSenderName = newSenderName == null ? "" : newSenderName.Trim();

            if (newSenderName.Length == 0)
            {
                MessageBox.Show("TEXT_28", "TEXT_26", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            else
            {
                Globals.ThisAddIn.Db.GetSenderProfileByName(newSenderName, out newProfile);
                if (newProfile != null)
                {
                    // Comparing references tells the sender's own name, which is accepted as is,
                    // apart from another sender's name.
                    if (newProfile != senderProfile)
                    {
                        MessageBox.Show("TEXT_29", "TEXT_26", MessageBoxButtons.OK,
                        MessageBoxIcon.Error, newSenderName);
                    }
                    else
                    {
                        bSucceeded = true;
                    }
                }
                else
                {
                    senderProfile.Rename(newSenderName);
                    if (sender is TreeNode)
                    {
                        TreeNode node = sender as TreeNode;

                        // Only the key is set here; once AfterLabelEdit accepts the edit, the tree
                        // itself sets the node's text to the label.
                        node.Name = newSenderName;
                    }
                    // for new profiles TreeView does not notify the label change
                    // so we have to manually adjust the data in the node
                    if (sender is TextBox && tvProfiles.SelectedNode != null)
                    {
                        tvProfiles.SelectedNode.Text = newSenderName;
                        tvProfiles.SelectedNode.Name = newSenderName;
                    }
                    bSucceeded = true;

                    // A profile made by miNewProfile_Click stays out of the database until it
                    // receives a valid name here.
                    if (senderProfile.Status == DbEntityStatus.esNew)
                    {
                        Globals.ThisAddIn.Db.AddSenderProfile(senderProfile);
                    }
                }
            }
            return bSucceeded;
        }

        /// <summary>
        /// Same steps as ChangeSenderName, for domains. The rename goes through the database's
        /// RenameDomain, which receives the profile by reference.
        /// </summary>
        private bool ChangeDomainName(object sender,
            string newDomainName, DomainProfile domainProfile, bool newDomain = false)
        {
            bool bSucceeded = false;
            DomainProfile newProfile = null;

            newDomainName = newDomainName == null ? "" : newDomainName.Trim();

            if (newDomainName.Length == 0)
            {
                MessageBox.Show("TEXT_30", "TEXT_26", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            else
            {
                Globals.ThisAddIn.Db.GetDomainByName(newDomainName, out newProfile);
                if (newProfile != null)
                {
                    if (newProfile != domainProfile)
                    {
                        MessageBox.Show("TEXT_29", "TEXT_26", MessageBoxButtons.OK,
                            MessageBoxIcon.Error, newDomainName);
                    }
                    else
                    {
                        bSucceeded = true;
                    }
                }
                else
                {
                    Globals.ThisAddIn.Db.RenameDomain(ref domainProfile, newDomainName);
                    if (sender is TreeNode)
                    {
                        TreeNode node = sender as TreeNode;

                        node.Name = newDomainName;
                    }
                    // for new profiles TreeView does not notify the label change
                    // so we have to manually adjust the data in the node
                    if (sender is TextBox && tvProfiles.SelectedNode != null)
                    {
                        tvProfiles.SelectedNode.Text = newDomainName;
                        tvProfiles.SelectedNode.Name = newDomainName;
                    }
                    bSucceeded = true;

                    // As with senders, a new domain is added to the database only once it has a
                    // name.
                    if (domainProfile.Status == DbEntityStatus.esNew)
                    {
                        Globals.ThisAddIn.Db.AddDomain(domainProfile);
                    }
                }
            }
            return bSucceeded;
        }
        /// <summary>
        /// Domain nodes exist only at the root, so a single level is scanned; the names collected
        /// are the domain nodes' keys.
        /// </summary>
        private void GetCheckedDomains(ref List<string> checkedDomains)
        {
            foreach (TreeNode auxNode in tvProfiles.Nodes)
            {
                if (auxNode.Tag is DomainProfile && auxNode.Checked)
                {
                    checkedDomains.Add(auxNode.Name);
                }
            }
        }
        private void GetAllDomains(ref List<string> domains)
        {
            foreach (TreeNode auxNode in tvProfiles.Nodes)
            {
                if (auxNode.Tag is DomainProfile)
                {
                    domains.Add(auxNode.Name);
                }
            }
        }
        /// <summary>
        /// A domain counts as empty when its node has no sender nodes under it.
        /// </summary>
        private void GetEmptyDomains(ref List<string> emptyDomains)
        {
            foreach (TreeNode auxNode in tvProfiles.Nodes)
            {
                if (auxNode.Tag is DomainProfile && auxNode.Nodes.Count == 0)
                {
                    emptyDomains.Add(auxNode.Name);
                }
            }
        }
        /// <summary>
        /// Collects the sender nodes at the root. These include senders with an empty Domain and
        /// senders whose domain has no node.
        /// </summary>
        private void GetSendersNotInDomain(ref List<string> sendersNoInDomain)
        {
            foreach (TreeNode auxNode in tvProfiles.Nodes)
            {
                if (auxNode.Tag is SenderProfile)
                {
                    sendersNoInDomain.Add(auxNode.Name);
                }
            }
        }
        /// <summary>
        /// Walks the root and each domain node's children, collecting the names of checked senders.
        /// Domain nodes are descended into whether or not they are checked themselves.
        /// </summary>
        private void GetCheckedSenders(TreeNodeCollection collection,
            ref List<string> checkedSenders)
        {
            foreach(TreeNode auxNode in collection)
            {
                if(auxNode.Tag is DomainProfile)
                {
                    GetCheckedSenders(auxNode.Nodes, ref checkedSenders);
                }
                else if(auxNode.Tag is SenderProfile && auxNode.Checked)
                {
                    checkedSenders.Add(auxNode.Name);
                }
            }
        }

        /// <summary>
        /// Same walk as GetCheckedSenders, but collects every sender name.
        /// </summary>
        private void GetAllSenders(TreeNodeCollection collection,
            ref List<string> senders)
        {
            foreach (TreeNode auxNode in collection)
            {
                if (auxNode.Tag is DomainProfile)
                {
                    GetAllSenders(auxNode.Nodes, ref senders);
                }
                else if (auxNode.Tag is SenderProfile)
                {
                    senders.Add(auxNode.Name);
                }
            }
        }
        /// <summary>
        /// Rebuilds the Action drop-down each time it opens. Its items are shared with cmsProfiles,
        /// and a ToolStripItem belongs to only one strip at a time, so adding one to the context
        /// menu takes it out of this menu; re-adding every item in order restores it. Each item's
        /// Enabled state is then set from the checked, empty and unassigned nodes gathered first.
        /// </summary>
        private void toolStripMenuItem1_DropDownOpening(object sender, EventArgs e)
        {
            List<string> checkedDomains = new List<string>();
            List<string> checkedSenders = new List<string>();
            List<string> emptyDomains = new List<string>();
            List<string> sendersNoInDomain = new List<string>();

            GetCheckedDomains(ref checkedDomains);
            // Checked senders are gathered at both levels; checked domains only at the root.
            GetCheckedSenders(tvProfiles.Nodes, ref checkedSenders);
            GetEmptyDomains(ref emptyDomains);
            GetSendersNotInDomain(ref sendersNoInDomain);

            mnAction.DropDownItems.Clear();
            // Re-enabled here because cmsProfiles_Opening disables it while a domain is selected.
            miNewDomainProfile.Enabled = true;
            miNewSenderProfile.Enabled = true;
            mnAction.DropDownItems.Add(miCreateNew);
            mnAction.DropDownItems.Add(miSeparator1);

            // The context-menu remove item duplicates miRemoveSelected, so it is hidden here;
            // cmsProfiles_Opening shows it again.
            miRemoveSelectedContext.Visible = false;
            miRemoveSelected.Enabled = (tvProfiles.SelectedNode != null);
            // Each Remove item is enabled from the same list its click handler will collect.
            miRemoveAllChecked.Enabled = (checkedDomains.Count > 0 || checkedSenders.Count > 0);
            miRemoveCheckedDomains.Enabled = (checkedDomains.Count > 0);
            miRemoveCheckedSenders.Enabled = (checkedSenders.Count > 0);
            miRemoveEmptyDomains.Enabled = (emptyDomains.Count > 0);
            mnAction.DropDownItems.Add(miRemove);
            mnAction.DropDownItems.Add(miSeparator2);

            mnAction.DropDownItems.Add(miAddMessageStore);
            mnAction.DropDownItems.Add(miRemoveMessageStore);
            mnAction.DropDownItems.Add(miAssignSendersToDomain);

            miRemoveMessageStore.Enabled = (tvProfiles.SelectedNode != null &&
                                            tvProfiles.SelectedNode.Tag is MessageStoreInfo);
            // Assigning needs checked senders and a target, which is either a selected domain node
            // or exactly one checked domain. With two or more checked domains and no domain
            // selected, it stays off. miAssignSendersToDomain_Click takes the first checked
            // domain, or the selected one when none is checked.
            if(tvProfiles.SelectedNode!=null &&
                tvProfiles.SelectedNode.Tag is DomainProfile &&
                checkedSenders.Count>0)
            {
                miAssignSendersToDomain.Enabled = true;
            }
            else if(checkedSenders.Count>0 &&
                    checkedDomains.Count==1)
            {
                miAssignSendersToDomain.Enabled = true;
            }
            else
            {
                miAssignSendersToDomain.Enabled = false;
            }
            mnAction.DropDownItems.Add(miSeparator4);

            mnAction.DropDownItems.Add(miCheck);
            mnAction.DropDownItems.Add(miUncheck);
            miUncheck.Enabled = (checkedDomains.Count > 0 || checkedSenders.Count > 0);
            miCheckEmptyDomains.Enabled = (emptyDomains.Count > 0);
            // These two count database entries, not tree nodes, unlike the other checks here.
            miCheckDomains.Enabled =
                (Globals.ThisAddIn.Db.Domains.Count>0);
            miCheckSenders.Enabled =
                (Globals.ThisAddIn.Db.Senders.Count>0);
            miCheckAll.Enabled = (miCheckDomains.Enabled || miCheckSenders.Enabled);
            miCheckSendersNotInDomain.Enabled = (sendersNoInDomain.Count>0);

            mnAction.DropDownItems.Add(miSeparator3);
            mnAction.DropDownItems.Add(miFind);
        }

        /// <summary>
        /// Creates an unnamed domain or sender profile and opens its node for renaming. A new
        /// sender goes under the selected domain and takes that domain; otherwise it goes to the
        /// root. A new domain always goes to the root. The profile enters the database only when
        /// tvProfiles_AfterLabelEdit accepts a name.
        /// </summary>
        private void miNewProfile_Click(object sender, EventArgs e)
        {
            if (sender is ToolStripMenuItem)
            {
                ToolStripMenuItem menu = sender as ToolStripMenuItem;
                TreeNodeCollection nodes = null;
                string domainId = null;

                // Only New Sender with a domain selected nests the node; New Domain goes to the
                // root even when a domain is selected.
                if (menu.Name == "miNewSenderProfile" && tvProfiles.SelectedNode != null &&
                    tvProfiles.SelectedNode.Tag is DomainProfile)
                {
                    domainId = tvProfiles.SelectedNode.Name;
                    nodes = tvProfiles.SelectedNode.Nodes;
                }
                else
                {
                    nodes = tvProfiles.Nodes;
                }

                // The placeholder text comes from a resource string. If the user leaves it
                // unchanged, the label is null and the new node is discarded.
                TreeNode newNode = new TreeNode(ResourceString.Get("TEXT_116"));

                if (menu.Name == "miNewDomainProfile")
                {
                    newNode.ImageIndex =
                    newNode.SelectedImageIndex = 2;

                    DomainProfile domainProfile = new DomainProfile();

                    domainProfile.SetNew(null,null);
                    newNode.Tag = domainProfile;
                }
                if (menu.Name == "miNewSenderProfile")
                {
                    newNode.ImageIndex =
                    newNode.SelectedImageIndex = 3;

                    SenderProfile senderProfile = new SenderProfile();

                    // The selected domain's key is its name, which becomes the new sender's
                    // domain.
                    senderProfile.SetNew(null,domainId, null);
                    newNode.Tag = senderProfile;
                }

                // A placeholder key that ChangeSenderName or ChangeDomainName replaces with the
                // accepted name.
                newNode.Name = "<newProfile>";

                nodes.Add(newNode);
                tvProfiles.SelectedNode = newNode;
                // Selecting the node first shows its tab, so the boxes there point at the new
                // profile while it is being named.
                tvProfiles.SelectedNode.BeginEdit();
            }
        }

        /// <summary>
        /// Fills the tree's context menu by moving shared items out of the Action menu. Create New
        /// is always added, with New Domain disabled while a domain is selected; Remove is added
        /// when a sender or domain is selected.
        /// </summary>
        private void cmsProfiles_Opening(object sender, CancelEventArgs e)
        {
            ContextMenuStrip menu = sender as ContextMenuStrip;
            e.Cancel = false;

            // Is there anyting to display?
            if (tvProfiles.SelectedNode == null)
            {
                menu.Items.Add(miCreateNew);
            }
            else
            {
                if (tvProfiles.SelectedNode.Tag is DomainProfile)
                {
                    miNewDomainProfile.Enabled = false;
                }
                menu.Items.Add(miCreateNew);
            }

            // Remove current profile ...
            if (tvProfiles.SelectedNode != null)
            {
                if (tvProfiles.SelectedNode.Tag is SenderProfile ||
                    tvProfiles.SelectedNode.Tag is DomainProfile)
                {
                    // Made visible again because the Action drop-down hides it.
                    miRemoveSelectedContext.Visible = true;
                    menu.Items.Add(miRemoveSelectedContext);
                }
            }
            // Cancelling when the menu has no items keeps an empty strip from opening.
            e.Cancel = (menu.Items.Count == 0);
        }

        private void mnAction_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Dispatches every Remove item by its Name. Each one collects names first, then passes
        /// them to DoRemoveSenders or DoRemoveDomains, which look the names up again in the
        /// database. Remove all checked deletes checked senders before it handles checked domains.
        /// </summary>
        private void miRemoveProfile_Click(object sender, EventArgs e)
        {
            List<string> checkedDomains = new List<string>();
            List<string> checkedSenders = new List<string>();

            if (sender is ToolStripMenuItem)
            {
                ToolStripMenuItem menu = sender as ToolStripMenuItem;

                // The Action item and its context-menu copy both remove the selected node; a
                // selected store node is ignored.
                if (menu.Name == "miRemoveSelected" ||
                    menu.Name == "miRemoveSelectedContext")
                {
                    if (tvProfiles.SelectedNode != null)
                    {
                        if (tvProfiles.SelectedNode.Tag is SenderProfile)
                        {
                            checkedSenders.Add(tvProfiles.SelectedNode.Name);
                            DoRemoveSenders(ref checkedSenders);
                        }
                        else if (tvProfiles.SelectedNode.Tag is DomainProfile)
                        {
                            checkedDomains.Add(tvProfiles.SelectedNode.Name);
                            DoRemoveDomains(ref checkedDomains);
                        }
                    }
                }
                if (menu.Name == "miRemoveAllChecked")
                {
                    GetCheckedDomains(ref checkedDomains);
                    GetCheckedSenders(tvProfiles.Nodes, ref checkedSenders);
                    DoRemoveSenders(ref checkedSenders);
                    DoRemoveDomains(ref checkedDomains);
                }
                if (menu.Name == "miRemoveCheckedDomains")
                {
                    GetCheckedDomains(ref checkedDomains);
                    DoRemoveDomains(ref checkedDomains);
                }
                if (menu.Name == "miRemoveCheckedSenders")
                {
                    GetCheckedSenders(tvProfiles.Nodes, ref checkedSenders);
                    DoRemoveSenders(ref checkedSenders);
                }
                if (menu.Name == "miRemoveEmptyDomains")
                {
                    GetEmptyDomains(ref checkedDomains);
                    DoRemoveDomains(ref checkedDomains);
                }
            }
        }
        /// <summary>
        /// Deletes each named sender: its node leaves the tree from wherever it sits, and the
        /// profile is marked deleted. Names the database does not know are skipped.
        /// </summary>
        private void DoRemoveSenders(ref List<string> senders)
        {
            SenderProfile senderProfile = null;

            foreach (string sender in senders)
            {
                if (Globals.ThisAddIn.Db.GetSenderProfileByName(sender, out senderProfile))
                {
                    TreeNode node = FindTreeNode(senderProfile.Name, DbEntityType.etSender);

                    if(node != null)
                    {
                        // The node detaches itself from whatever parent it has (a domain node or
                        // the root); the root collection's Remove does not do that on Mono.
                        node.Remove();
                    }
                    senderProfile.SetDeleted();
                }
            }
        }
        /// <summary>
        /// Deletes each named domain. If the database lists senders for it, the user chooses: Yes
        /// deletes those senders too, No moves them to the root without a domain, and Cancel keeps
        /// the domain and its senders. Example: removing a domain with two senders and answering No
        /// leaves both senders at the root and marks the domain deleted.
        /// </summary>
        private void DoRemoveDomains(ref List<string> domains)
        {
            DomainProfile domain = null;
            List<string> senders = null;

            foreach(string name in domains)
            {
                domain = null;
                if (Globals.ThisAddIn.Db.GetDomainByName(name, out domain))
                {
                    senders = null;
                    DialogResult res = DialogResult.Yes;
                    if (Globals.ThisAddIn.Db.GetDomainSenders(ref domain, out senders) > 0)
                    {
                        // If the returned list is empty, no question is asked and res stays Yes.
                        if(senders!=null && senders.Count>0)
                        {
                            res = MessageBox.Show("TEXT_31", "TEXT_2",
                                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning,
                                domain.Name);
                        }
                        if(res == DialogResult.Yes)
                        {
                            DoRemoveSenders(ref senders);
                        }
                        else if(res == DialogResult.No)
                        {
                            foreach(string senderName in senders)
                            {
                                SenderProfile senderProfile = null;

                                if(Globals.ThisAddIn.Db.GetSenderProfileByName(senderName, out senderProfile))
                                {
                                    senderProfile.ResetDomain();
                                    TreeNode node = FindTreeNode(senderName, DbEntityType.etSender);
                                    if (node != null)
                                    {
                                        node.Remove();
                                        // The sender node moves to the root, where senders without
                                        // a domain are shown.
                                        tvProfiles.Nodes.Add(node);
                                    }
                                }
                            }
                        }
                    }
                    // Cancel skips this domain; Yes, No or having no senders lets it be removed.
                    if (res != DialogResult.Cancel)
                    {
                        TreeNode node = FindTreeNode(domain.Name, DbEntityType.etDomain);
                        if (node != null)
                        {
                            // Domain nodes sit at the root, so the root collection can remove
                            // them.
                            tvProfiles.Nodes.Remove(node);
                        }
                        domain.SetDeleted();
                    }
                }
            }
        }
        /// <summary>
        /// Looks up a node by its key anywhere in tvProfiles and keeps only the nodes whose Tag
        /// matches the requested kind, because a sender, a domain and a store id can share a key.
        /// When several match, the last one found wins; it returns null when none does.
        /// </summary>
        private TreeNode FindTreeNode(string nodeName, DbEntityType entity)
        {
            TreeNode tvNode = null;
            // Passing true to Find searches every level, so senders inside domain nodes are found.
            TreeNode[] tvNodes = tvProfiles.Nodes.Find(nodeName, true);

            if (tvNodes != null && tvNodes.Length > 0)
            {
                foreach (TreeNode auxNode in tvNodes)
                {
                    if (entity == DbEntityType.etSender &&
                        auxNode.Tag is SenderProfile)
                    {
                        tvNode = auxNode;
                    }
                    else if (entity == DbEntityType.etDomain &&
                        auxNode.Tag is DomainProfile)
                    {
                        tvNode = auxNode;
                    }
                    else if (entity == DbEntityType.etMessageStore &&
                        auxNode.Tag is MessageStoreInfo)
                    {
                        tvNode = auxNode;
                    }
                }
            }
            return tvNode;
        }
        private void addMessageStoreToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void findToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void miFindProfile_Validating(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// Pressing Enter in the find box selects a matching profile. It tries, in turn, an exact
        /// sender name, an exact domain name, the first sender whose name contains the text and the
        /// first domain whose name contains it. Contains compares with case, so the match follows
        /// case. The drop-down closes whether or not a node was found.
        /// </summary>
        private void miFindProfile_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                SenderProfile senderProfile = null;
                DomainProfile domain = null;
                TreeNode tvNode = null;
                string entityName = miFindProfile.Text;

                // Exact names are tried first, so a full name wins over a partial match on another
                // profile.
                if (Globals.ThisAddIn.Db.GetSenderProfileByName(entityName, out senderProfile))
                {
                    tvNode = FindTreeNode(senderProfile.Name, DbEntityType.etSender);
                }
                if (tvNode == null && Globals.ThisAddIn.Db.GetDomainByName(entityName, out domain))
                {
                    tvNode = FindTreeNode(domain.Name, DbEntityType.etDomain);
                }
                // look for a sender whose name contains 'entityName'
                if(tvNode==null)
                {
                    // The first hit in the enumeration order of Senders is taken. An empty text is
                    // contained in every name, so when this loop is reached it picks the first
                    // sender.
                    foreach(KeyValuePair<string,SenderProfile> kv in Globals.ThisAddIn.Db.Senders)
                    {
                        if(kv.Key.Contains(entityName))
                        {
                            tvNode = FindTreeNode(kv.Value.Name, DbEntityType.etSender);
                            break;
                        }
                    }
                }
                if (tvNode == null)
                {
                    foreach (DomainProfile d in Globals.ThisAddIn.Db.Domains)
                    {
                        if(d.Name.Contains(entityName))
                        {
                            tvNode = FindTreeNode(d.Name, DbEntityType.etDomain);
                            break;
                        }
                    }
                }
                if (tvNode != null)
                {
                    tvProfiles.SelectedNode = tvNode;
                }
                mnAction.HideDropDown();
            }
        }

        /// <summary>
        /// Adds a store chosen in SelectStoreDlg to the database and to the tree. The dialog offers
        /// every type but leaves out the stores already in the database that are marked valid. The
        /// chosen store gets a fresh id and is flagged new before it is added, then a node is built
        /// the same way as in LoadDbEntities.
        /// </summary>
        private void miAddMessageStore_Click(object sender, EventArgs e)
        {
            SelectStoreDlg dlg = new SelectStoreDlg();

            dlg.StoreType = SortMessageStoreType.mstAny;

            // Exclude the stores already in database:
            foreach (MessageStoreInfo msgStore in Globals.ThisAddIn.Db.MessageStores)
            {
                // Stores in the database that are not marked valid are still offered by the
                // dialog.
                if(msgStore.Valid)
                {
                    dlg.ExcludedStores.Add(msgStore);
                }
            }
            // Open stores dialog to choose a new store to add:
            dlg.ShowDialog();
            if (dlg.Selected != null)
            {
                MessageStoreInfo msgStore = dlg.Selected;

                // The id comes from the database, not from the dialog.
                msgStore.Id = Globals.ThisAddIn.Db.MessageStores.GenerateId();
                // The two flags are opposites: the first is set for Exchange store types, the
                // second for a store that is not Exchange.
                msgStore.SetNew(msgStore.Type != Office.OlExchangeStoreType.olNotExchange,
                    msgStore.Type == Office.OlExchangeStoreType.olNotExchange);
                Globals.ThisAddIn.Db.AddMessgeStore(msgStore);

                TreeNode node = new TreeNode();

                node.Text = msgStore.Name;
                // Keyed by id, like the store nodes built by LoadDbEntities.
                node.Name = msgStore.Id.ToString();
                if (msgStore.Type == Office.OlExchangeStoreType.olPrimaryExchangeMailbox)
                {
                    node.ImageIndex = 0;
                    node.SelectedImageIndex = 0;
                }
                else
                {
                    node.ImageIndex = 1;
                    node.SelectedImageIndex = 1;
                }
                node.Tag = msgStore;
                tvProfiles.Nodes.Add(node);
            }
        }

        /// <summary>
        /// Removes the selected store node after separate questions for the domains and the senders
        /// that use the store; answering No to the first question skips the second. The store is
        /// marked deleted only when the database still returns it for this id, and the node is
        /// removed once the user agrees.
        /// </summary>
        private void miRemoveMessageStore_Click(object sender, EventArgs e)
        {
            MessageStoreInfo msgStore = null;
            List<string> senders = null;
            List<string> domains = null;
            DialogResult res = DialogResult.Yes;

            SenderProfile senderProfile = null;
            DomainProfile domain = null;
            MessageStoreInfo dbStore = null;

            if (tvProfiles.SelectedNode != null &&
                tvProfiles.SelectedNode.Tag is MessageStoreInfo)
            {
                msgStore = tvProfiles.SelectedNode.Tag as MessageStoreInfo;
                // Both lists are filled before any question is asked.
                Globals.ThisAddIn.Db.GetDomainsForMessageStore(msgStore.Id, out domains);
                Globals.ThisAddIn.Db.GetSendersForMessageStore(msgStore.Id, out senders);

                // res starts as Yes, so whether the first question appears depends only on domains
                // using the store.
                if (res == DialogResult.Yes && domains.Count > 0)
                {
                    res = MessageBox.Show("TEXT_32", "TEXT_2",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                }
                if (res == DialogResult.Yes && senders.Count > 0)
                {
                    res = MessageBox.Show("TEXT_33", "TEXT_2",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                }
                if (res == DialogResult.Yes)
                {
                    foreach (string name in senders)
                    {
                       Globals.ThisAddIn.Db.GetSenderProfileByName(name, out senderProfile);
                    }
                    foreach (string name in domains)
                    {
                       Globals.ThisAddIn.Db.GetDomainByName(name, out domain);
                    }
                    if(Globals.ThisAddIn.Db.GetMessageStore(msgStore.Id, out dbStore))
                    {
                        msgStore.SetDeleted();
                    }
                    tvProfiles.Nodes.Remove(tvProfiles.SelectedNode);
                }
            }
        }

        /// <summary>
        /// Assigns each checked sender to one domain by reusing the sender tab's domain box. The
        /// domain is the first checked one, or the selected domain when none is checked; the Action
        /// menu's enabling rule guarantees one of these exists. For each sender its node is
        /// selected, which shows it and points tbSenderDomainName.Tag at it. The domain name is
        /// then typed in, and tbSenderDomainName_Validating moves the sender, with the same
        /// questions as a manual edit.
        /// </summary>
        private void miAssignSendersToDomain_Click(object sender, EventArgs e)
        {
            DomainProfile domain = null;
            List<string> checkedDomains = new List<string>();
            List<string> checkedSenders = new List<string>();
            TreeNode tvNode = null;

            GetCheckedDomains(ref checkedDomains);
            GetCheckedSenders(tvProfiles.Nodes, ref checkedSenders);

            if (checkedDomains.Count == 0 &&
                tvProfiles.SelectedNode != null &&
                tvProfiles.SelectedNode.Tag is DomainProfile)
            {
                checkedDomains.Add(tvProfiles.SelectedNode.Name);
            }

            if(Globals.ThisAddIn.Db.GetDomainByName(checkedDomains[0], out domain))
            {
                foreach(string senderName in checkedSenders)
                {
                    tvNode = FindTreeNode(senderName, DbEntityType.etSender);
                    if (tvNode != null)
                    {
                        tvProfiles.SelectedNode = tvNode;
                        // Senders whose box already shows this domain are skipped.
                        if (tbSenderDomainName.Text != domain.Name)
                        {
                            tbSenderDomainName.Text = domain.Name;
                            CancelEventArgs args = new CancelEventArgs();

                            tbSenderDomainName_Validating(tbSenderDomainName, args);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Checks nodes for one Check item in two passes: first domains (all of them, or the empty
        /// ones), then senders (all of them, or those at the root). Check all fills both passes.
        /// Nodes already checked stay checked, and nothing is unchecked.
        /// </summary>
        private void miCheck_Click(object sender, EventArgs e)
        {
            List<string> entities = new List<string>();
            ToolStripMenuItem menu = null;
            TreeNode node = null;

            if(sender is ToolStripMenuItem)
            {
                menu = (ToolStripMenuItem)sender;
                if (menu.Name == "miCheckAll" ||
                    menu.Name == "miCheckDomains")
                {
                    GetAllDomains(ref entities);
                }
                if(menu.Name == "miCheckEmptyDomains")
                {
                    GetEmptyDomains(ref entities);
                }
                foreach(string name in entities)
                {
                    // Each name is looked up again with its kind, so only nodes of the right kind
                    // are checked.
                    if((node =FindTreeNode(name,DbEntityType.etDomain))!=null)
                    {
                        node.Checked = true;
                    }
                }
                // Cleared so the sender pass does not reuse the domain names.
                entities.Clear();
                if (menu.Name == "miCheckAll" ||
                    menu.Name == "miCheckSenders")
                {
                    // Senders are collected from the tree at every level.
                    GetAllSenders(tvProfiles.Nodes, ref entities);
                }
                if(menu.Name == "miCheckSendersNotInDomain")
                {
                    GetSendersNotInDomain(ref entities);
                }
                foreach(string name in entities)
                {
                    if((node = FindTreeNode(name, DbEntityType.etSender))!=null)
                    {
                        node.Checked = true;
                    }

                }
            }
        }

        /// <summary>
        /// Unchecks every node in the tree, at every depth.
        /// </summary>
        private void miUncheck_Click(object sender, EventArgs e)
        {
            UncheckNodes(tvProfiles.Nodes);
        }
        /// <summary>
        /// The TreeView does not pass checking from parent to child, so the recursion sets each
        /// node itself.
        /// </summary>
        private void UncheckNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                node.Checked = false;
                if (node.Nodes.Count > 0)
                {
                    UncheckNodes(node.Nodes);
                }
            }
        }

    }
}
