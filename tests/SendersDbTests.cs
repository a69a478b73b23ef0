using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using OutlookStandIn.Office;
using OutlookStandIn.Outlook;
using YourAssistant4Outlook.Senders_Db;
using Xunit;

namespace YourAssistant4Outlook.Tests
{
    /// <summary>
    /// The sender database and its windows: the e-mail analyzer, the database editor, adding the
    /// sender of a mail, and the folder picker.
    /// </summary>
    public class SendersDbTests
    {
        /// <summary>
        /// Display name of the mailbox store the harness offers; the tests look up its store node,
        /// folder paths and database entry by this name.
        /// </summary>
        private const string MailboxStore = "Mailbox - John Doe";
        /// <summary>
        /// An Exchange-form address that the tests expect the database to resolve to an SMTP
        /// address.
        /// </summary>
        private const string MaryExchangeAddress = "/o=Litware/ou=Exchange Administrative Group (FYDIBOHF23SPDLT)/cn=Recipients/cn=mmajor";

        #region helpers

        /// <summary>
        /// A private field of a form, for the menu items, which are not controls.
        /// </summary>
        private static T Field<T>(object form, string name)
        {
            // Reads an instance field by reflection. The name must match a non-public instance
            // field exactly: otherwise GetField returns null and the call fails with a
            // NullReferenceException instead of a clear assertion.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Runs a private event handler of a form, for the events a test cannot raise (label edits,
        /// validation).
        /// </summary>
        private static void Handler(object form, string name, object sender, EventArgs e)
        {
            // Invokes the handler with the given sender and args as if the event had fired.
            // Exceptions thrown by the handler come back wrapped in a TargetInvocationException.
            form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { sender, e });
        }

        /// <summary>
        /// Lists the registry keys that a Save wrote for one entity (Senders, Domains or
        /// MessageStores), which lets tests check persisted state rather than memory.
        /// </summary>
        private static string[] RegistryNames(string entity)
        {
            // The key is read from the current user hive, so the database of the running user is
            // what gets inspected.
            RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\YourAssistant add-in\\Outlook\\Database\\" + entity);
            // A missing key gives an empty array, so Assert.Empty works before anything is saved.
            // Names are lower-cased and sorted, which makes comparisons ignore the case of the
            // display name and the order of the keys.
            return key == null ? new string[0] : key.GetSubKeyNames().Select(n => n.ToLowerInvariant()).OrderBy(n => n).ToArray();
        }

        /// <summary>
        /// Fills the database with a store (the mailbox), a domain and a sender with two sort
        /// folders, and saves it.
        /// </summary>
        private static MessageStoreInfo Seed(Harness harness)
        {
            // Everything is added to the add-in's live database, so later dialogs in the same
            // harness see this data.
            SendersDb db = harness.AddIn.Db;
            MessageStoreInfo store = Harness.Store(harness, MailboxStore, false);

            DomainProfile domain = new DomainProfile();
            domain.SetNew("fabrikam.com", "fabrikam.com");
            // Adding the domain must succeed. AddDomain returns false on failure, and a silent
            // failure would make every later test misleading.
            Assert.True(db.AddDomain(domain));

            SenderProfile alice = new SenderProfile();
            alice.SetNew("Alice Miller", "fabrikam.com", "alice.miller@fabrikam.com");
            // The store is assigned before the sort folders are added, because both folders are
            // given under this store's Id.
            db.AssignMessageStoreToSender(store.Id, ref alice);
            alice.AddSortFolder(store.Id, "Projects\\Alpha", 1, 2);
            alice.AddSortFolder(store.Id, "Projects\\Beta", 1, 1);
            // The profile is complete before it is added: name, domain, one address, one store and
            // two folders.
            Assert.True(db.AddSenderProfile(alice));

            // Saving here writes the seed to the registry, so the later registry checks start from
            // one sender, one domain and one store.
            db.Save();
            return store;
        }

        #endregion helpers

        #region jobs

        [Fact]
        public void AnalyzerFindsSendersAndFinishSavesThem()
        {
            // Filled by AnswerDialog with any exception thrown inside the callback. Checking it
            // after the dialog closes keeps a failure in the callback from being lost.
            List<Exception> errors = new List<Exception>();
            string statistics = null;
            // Starts as true, so the later Assert.False proves the Next button was really read as
            // disabled, not just left at its default.
            bool nextWithoutStore = true;

            using (Harness harness = Harness.Start())
            {
                using (Harness.AnswerDialog((DlgEmailAnalyzer dlg) =>
                {
                    TabControl tabs = Harness.Control<TabControl>(dlg, "tabCtrl");
                    Button next = Harness.Control<Button>(dlg, "btnNext");

                    // step 1: Next needs a store
                    TreeView stores = Harness.Control<TreeView>(dlg, "tvMsgStores");
                    nextWithoutStore = next.Enabled;
                    // Checking the mailbox store is what enables Next. It is the only store
                    // checked, which is why one store is saved at the end.
                    stores.Nodes.Cast<TreeNode>().First(n => n.Text == MailboxStore).Checked = true;
                    next.PerformClick();

                    // step 2: look up by address, add new senders
                    Harness.Control<RadioButton>(dlg, "rbByEmailAddr").Checked = true;
                    Harness.Control<CheckBox>(dlg, "cbAddNew").Checked = true;
                    next.PerformClick();

                    // step 3: only the custom folders by default; step 4 then shows the folders
                    TreeView defaults = Harness.Control<TreeView>(dlg, "tvSelDefaults");
                    // Exactly two entries of the defaults list are checked and every other entry
                    // is cleared, so the result does not depend on which entries the wizard checks
                    // by default.
                    for (int i = 0; i < defaults.Nodes.Count; i++)
                    {
                        defaults.Nodes[i].Checked = (i == 0 || i == 5);
                    }
                    next.PerformClick();
                    TreeView folders = Harness.Control<TreeView>(dlg, "tvStoreFolders");
                    // The folder tree is filled only after the step is shown; later lookups need
                    // it visible and not empty.
                    Harness.Pump(() => folders.Visible && folders.Nodes.Count > 0);

                    // back to step 3 and on again: the store's folders are read again
                    Harness.Control<Button>(dlg, "btnBack").PerformClick();
                    // Index 2 is the third tab, so Back returned exactly one step.
                    Assert.Equal(2, tabs.SelectedIndex);
                    next.PerformClick();
                    // On the second pass the tree must fill again. The Inbox and the seeded-style
                    // project folder are checked, and Sent Items is not, as the defaults chosen in
                    // step 3 require.
                    Assert.True(Harness.Pump(() => folders.Visible && folders.Nodes.Count > 0));
                    Assert.True(folders.Nodes.Find("Inbox", true)[0].Checked);
                    Assert.True(folders.Nodes.Find("Projects\\Alpha", true)[0].Checked);
                    Assert.False(folders.Nodes.Find("Sent Items", true)[0].Checked);

                    // the analysis runs and the wizard moves on to step 5
                    next.PerformClick();
                    // The analysis runs between steps 4 and 5. The test waits until the fifth tab
                    // is selected before touching step 5's controls.
                    Harness.Pump(() => tabs.SelectedIndex == 4, 20000);

                    // step 5: keep senders with 2 e-mails and folders with 2 e-mails
                    Harness.Control<NumericUpDown>(dlg, "ncThrowSenders").Value = 2;
                    Harness.Control<NumericUpDown>(dlg, "ncThrowFolders").Value = 2;
                    // Domains left without senders after the thresholds are applied are dropped,
                    // as the assertion on the second domain shows.
                    Harness.Control<CheckBox>(dlg, "cbRemoveDomains").Checked = true;
                    next.PerformClick();

                    // step 6: statistics, then Finish
                    statistics = Harness.Control<TextBox>(dlg, "tbStatistics").Text;
                    next.PerformClick();
                }, errors))
                {
                    // Clicking the analyzer button opens the wizard, and the callback above runs
                    // while it is shown. ClickButton returns false when no button has that tag.
                    Assert.True(harness.Explorer.ClickButton("YourAssistantAnalyzer"));
                }
            }

            Assert.Empty(errors);
            Assert.False(nextWithoutStore);
            Assert.NotNull(statistics);
            // Registry names are lower-cased by RegistryNames, so lower-case names are expected
            // here.
            Assert.Contains("alice miller", RegistryNames("Senders"));
            Assert.Contains("erin black", RegistryNames("Senders"));
            // Carol White has one e-mail in the mailbox: thrown away, and her domain with her
            Assert.DoesNotContain("carol white", RegistryNames("Senders"));
            Assert.DoesNotContain("northwind.com", RegistryNames("Domains"));
            Assert.Contains("fabrikam.com", RegistryNames("Domains"));
            // Only the one checked store becomes a database store.
            Assert.Single(RegistryNames("MessageStores"));

            // a new start finds them: the sort button offers Alice's folder for her mail
            using (Harness harness = Harness.Start(keepRegistry: true))
            {
                SenderProfile alice;
                Assert.True(harness.AddIn.Db.GetSenderProfileByName("Alice Miller", out alice));
                Assert.True(alice.HasEmail("alice.miller@fabrikam.com"));

                OutlookFolder inbox = harness.Folder("\\" + MailboxStore + "\\Inbox");
                harness.Explorer.SwitchFolder(inbox);
                harness.Explorer.SelectItems(Harness.Item(inbox, "Alpha project kickoff"));
                Harness.Pump();
                // The sort button is found by its tag. Its caption names the folder the database
                // suggests for the selected mail's sender, so this checks that the saved sender
                // and folder are used.
                OfficeCommandBarButton sort = harness.Explorer.CommandBarSet.GetButtons().First(b => b.Tag == "YourAssistantSort");
                Assert.Equal("Projects\\Alpha", sort.Caption);
                Assert.True(sort.Enabled);
            }
        }

        [Fact]
        public void AnalyzerCancelLeavesTheDatabase()
        {
            List<Exception> errors = new List<Exception>();

            using (Harness harness = Harness.Start())
            {
                // Seeding first gives the cancel a saved state to preserve: one sender in memory
                // and in the registry.
                Seed(harness);
                using (Harness.AnswerDialog((DlgEmailAnalyzer dlg) =>
                {
                    TabControl tabs = Harness.Control<TabControl>(dlg, "tabCtrl");
                    Button next = Harness.Control<Button>(dlg, "btnNext");
                    Harness.Control<TreeView>(dlg, "tvMsgStores").Nodes.Cast<TreeNode>().First(n => n.Text == MailboxStore).Checked = true;
                    next.PerformClick();
                    Harness.Control<CheckBox>(dlg, "cbAddNew").Checked = true;
                    // Both new and existing senders would be changed if the analysis were kept, so
                    // the cancel must also undo updates to the seeded sender.
                    Harness.Control<CheckBox>(dlg, "cbUpdateExisting").Checked = true;
                    next.PerformClick();
                    next.PerformClick();
                    TreeView folders = Harness.Control<TreeView>(dlg, "tvStoreFolders");
                    Harness.Pump(() => folders.Visible && folders.Nodes.Count > 0);
                    // An extra folder is checked so the analysis has more mail to find new senders
                    // in.
                    folders.Nodes.Find("Customers\\Contoso", true)[0].Checked = true;
                    next.PerformClick();
                    Harness.Pump(() => tabs.SelectedIndex == 4, 20000);
                    // Cancel is pressed on step 5, after the analysis has run but before any step
                    // that keeps its results.
                    Harness.Control<Button>(dlg, "btnCancel").PerformClick();
                }, errors))
                {
                    Assert.True(harness.Explorer.ClickButton("YourAssistantAnalyzer"));
                }

                Assert.Empty(errors);
                SenderProfile erin;
                // A sender the analysis would have found must be absent from memory after the
                // cancel.
                Assert.False(harness.AddIn.Db.GetSenderProfileByName("Erin Black", out erin));
                Assert.Single(harness.AddIn.Db.Senders);
            }
            // The registry still holds only the seeded sender, so nothing was saved by the
            // cancelled wizard.
            Assert.Equal(new[] { "alice miller" }, RegistryNames("Senders"));
        }

        [Fact]
        public void EditorEditsSenderDomainStoresAndFoldersAndOkSaves()
        {
            List<Exception> errors = new List<Exception>();
            List<string> messages = new List<string>();
            // Records which profile the editor selected on open; with the kickoff mail selected,
            // the expected value is its sender.
            string preselected = null;

            using (Harness harness = Harness.Start())
            {
                Seed(harness);
                OutlookFolder inbox = harness.Folder("\\" + MailboxStore + "\\Inbox");
                harness.Explorer.SwitchFolder(inbox);
                // Selecting a mail before opening the editor lets the editor preselect that mail's
                // sender.
                harness.Explorer.SelectItems(Harness.Item(inbox, "Alpha project kickoff"));

                using (Harness.AnswerDialog((MaintainDb dlg) =>
                {
                    TreeView profiles = Harness.Control<TreeView>(dlg, "tvProfiles");
                    preselected = profiles.SelectedNode.Text;

                    // rename the sender; an empty name is refused first
                    TextBox name = Harness.Control<TextBox>(dlg, "tbSenderName");
                    // AnswerMessageBoxes collects the text of each message box shown in its scope
                    // into messages; two are expected by the end of the test.
                    using (Harness.AnswerMessageBoxes(messages))
                    {
                        // A name of only a space counts as empty and is refused. This raises the
                        // first message box.
                        name.Text = " ";
                        Handler(dlg, "tbSenderName_Validating", name, new CancelEventArgs());
                    }
                    name.Text = "Alice Smith";
                    // The valid name is validated outside any message-box scope, and the profile
                    // is renamed to it, as the later lookup by the new name shows.
                    Handler(dlg, "tbSenderName_Validating", name, new CancelEventArgs());

                    // add an address; the one she has already is refused
                    TreeView emails = Harness.Control<TreeView>(dlg, "tvSenderEmails");
                    // The menu item adds a new node in edit state; the last node is the one the
                    // label edit applies to.
                    Field<ToolStripMenuItem>(dlg, "mnAddSenderEmail").PerformClick();
                    using (Harness.AnswerMessageBoxes(messages))
                    {
                        // The address differs from the stored one only in case and is refused as a
                        // duplicate. This raises the second message box, whose text is checked
                        // against TEXT_17.
                        Handler(dlg, "addEmailAddress_AfterLabelEdit", emails, new NodeLabelEditEventArgs(emails.Nodes[emails.Nodes.Count - 1], "ALICE.MILLER@fabrikam.com"));
                    }
                    Field<ToolStripMenuItem>(dlg, "mnAddSenderEmail").PerformClick();
                    // A new address is accepted without a message box, so the count stays at two.
                    Handler(dlg, "addEmailAddress_AfterLabelEdit", emails, new NodeLabelEditEventArgs(emails.Nodes[emails.Nodes.Count - 1], "alice@fabrikam.com"));

                    // an entry without '@' is kept when confirmed
                    Field<ToolStripMenuItem>(dlg, "mnAddSenderEmail").PerformClick();
                    // The confirmation is shown as a form, not caught by AnswerMessageBoxes.
                    // Answering Yes keeps the entry that has no '@'.
                    using (Harness.AnswerForm(f => f.GetType().Name == "MessageBoxForm", f => f.DialogResult = DialogResult.Yes))
                    {
                        Handler(dlg, "addEmailAddress_AfterLabelEdit", emails, new NodeLabelEditEventArgs(emails.Nodes[emails.Nodes.Count - 1], "Alice"));
                    }

                    // an address typed with capitals is kept lower-cased, so that it can be removed
                    Field<ToolStripMenuItem>(dlg, "mnAddSenderEmail").PerformClick();
                    TreeNode typed = emails.Nodes[emails.Nodes.Count - 1];
                    // Text is typed into the tree's live edit box and the edit is committed with
                    // EndEdit(false), which runs the real label-edit path instead of calling the
                    // handler directly.
                    emails.Controls.OfType<TextBox>().Single().Text = "Zed@Fabrikam.COM";
                    typed.EndEdit(false);
                    // The node keeps the capitals as typed; the stored address is lower-cased, and
                    // removing it via this node must still succeed.
                    Assert.Equal("Zed@Fabrikam.COM", typed.Text);
                    emails.SelectedNode = typed;
                    using (Harness.AnswerForm(f => f.GetType().Name == "MessageBoxForm", f => f.DialogResult = DialogResult.Yes))
                    {
                        // Removal asks for confirmation, answered Yes. The reload later shows the
                        // typed address is gone.
                        Field<ToolStripMenuItem>(dlg, "mnRemoveSenderEmail").PerformClick();
                    }

                    // Beta moves above Alpha
                    TreeView folders = Harness.Control<TreeView>(dlg, "tvSenderFolders");
                    folders.SelectedNode = folders.Nodes.Cast<TreeNode>().First(n => n.Text == "Projects\\Beta");
                    // Moving the second folder up gives it the higher Priority value, as the
                    // reload checks with beta.Priority > alpha.Priority.
                    Field<ToolStripMenuItem>(dlg, "mnSenderUpFolder").PerformClick();

                    // the archive store goes into the database, then to the sender with a folder
                    using (Harness.AnswerDialog((SelectStoreDlg stores) =>
                    {
                        TreeView tv = Harness.Control<TreeView>(stores, "tvMsgStores");
                        tv.SelectedNode = tv.Nodes.Cast<TreeNode>().First(n => n.Text == "Archive");
                        Harness.Control<Button>(stores, "btnOK").PerformClick();
                    }, errors))
                    {
                        // This first store dialog adds the archive store to the database itself,
                        // separate from any sender.
                        Field<ToolStripMenuItem>(dlg, "miAddMessageStore").PerformClick();
                    }
                    // The sender is selected again by its new name before the per-sender store
                    // menus are used.
                    profiles.SelectedNode = profiles.Nodes.Find("Alice Smith", true)[0];
                    // The store type is chosen before the store is added to the sender; after the
                    // reload the archive store is checked to be archiving.
                    Field<ToolStripComboBox>(dlg, "cbbSenderMsgStoreType").SelectedIndex = 1;
                    using (Harness.AnswerDialog((SelectStoreDlg stores) =>
                    {
                        TreeView tv = Harness.Control<TreeView>(stores, "tvMsgStores");
                        tv.SelectedNode = tv.Nodes.Cast<TreeNode>().First(n => n.Text == "Archive");
                        Harness.Control<Button>(stores, "btnOK").PerformClick();
                    }, errors))
                    {
                        // This second store dialog attaches the archive store to the selected
                        // sender.
                        Field<ToolStripMenuItem>(dlg, "mnSenderAddMsgStore").PerformClick();
                    }
                    using (Harness.AnswerDialog((SelectFolderDlg picker) =>
                    {
                        TreeView tv = Harness.Control<TreeView>(picker, "tvFoldersTree");
                        // The picker fills its tree only once it is shown, so the test waits for
                        // it before searching for the folder.
                        Harness.Pump(() => tv.Visible);
                        tv.SelectedNode = tv.Nodes.Find("Projects\\Alpha", true)[0];
                        Harness.Control<Button>(picker, "btnOK").PerformClick();
                    }, errors))
                    {
                        // The folder is added under the archive store, which the reload finds as a
                        // sort folder of that store.
                        Field<ToolStripMenuItem>(dlg, "mnSenderAddFolder").PerformClick();
                    }

                    // rename the domain, add an empty one, then check and remove the empty domains
                    profiles.SelectedNode = profiles.Nodes.Find("fabrikam.com", false)[0];
                    TextBox domainName = Harness.Control<TextBox>(dlg, "tbDomainName");
                    domainName.Text = "fabrikam.net";
                    Handler(dlg, "tbDomainName_Validating", domainName, new CancelEventArgs());
                    Field<ToolStripMenuItem>(dlg, "miNewDomainProfile").PerformClick();
                    // The new domain is named by a label edit on the profile tree. It has no
                    // senders, so the check-empty command marks it and the remove command drops
                    // it.
                    Handler(dlg, "tvProfiles_AfterLabelEdit", profiles, new NodeLabelEditEventArgs(profiles.SelectedNode, "contoso.com"));
                    Field<ToolStripMenuItem>(dlg, "miCheckEmptyDomains").PerformClick();
                    Field<ToolStripMenuItem>(dlg, "miRemoveCheckedDomains").PerformClick();

                    // OK saves the editor's changes; Cancel would keep the database as it was, as
                    // the next test shows.
                    Harness.Control<Button>(dlg, "BtnOK").PerformClick();
                }, errors))
                {
                    Assert.True(harness.Explorer.ClickButton("YourAssistantMaintain"));
                }
            }

            Assert.Empty(errors);
            Assert.Equal("Alice Miller", preselected);
            // Exactly two message boxes: the empty name and the duplicate address. The accepted
            // entries raised none.
            Assert.Equal(2, messages.Count);
            Assert.Contains(ResourceString.Get("TEXT_28"), messages[0]);
            Assert.Contains(String.Format(ResourceString.Get("TEXT_17"), "ALICE.MILLER@fabrikam.com"), messages[1]);
            Assert.Equal(new[] { "alice smith" }, RegistryNames("Senders"));
            Assert.Equal(new[] { "fabrikam.net" }, RegistryNames("Domains"));
            // Two stores are saved: the mailbox and the archive added in the editor.
            Assert.Equal(2, RegistryNames("MessageStores").Length);

            using (Harness harness = Harness.Start(keepRegistry: true))
            {
                SendersDb db = harness.AddIn.Db;
                SenderProfile alice;
                Assert.True(db.GetSenderProfileByName("Alice Smith", out alice));
                Assert.Equal("fabrikam.net", alice.Domain);
                // Sorted addresses: the entry without '@', the original address and the new one.
                // The address typed with capitals is gone.
                Assert.Equal(new[] { "alice", "alice.miller@fabrikam.com", "alice@fabrikam.com" }, alice.Emails.OrderBy(a => a).ToArray());

                MessageStoreInfo mailbox = db.MessageStores.First(s => s.Name == MailboxStore);
                MessageStoreInfo archive = db.MessageStores.First(s => s.Name == "Archive");
                SortFolder beta, alpha, archived;
                Assert.True(alice.GetSortFolder(mailbox.Id, "Projects\\Beta", out beta));
                Assert.True(alice.GetSortFolder(mailbox.Id, "Projects\\Alpha", out alpha));
                // Moving up made the second folder rank above the first, so the order survives a
                // reload.
                Assert.True(beta.Priority > alpha.Priority);
                Assert.True(archive.IsArchiving);
                Assert.True(alice.GetSortFolder(archive.Id, "Projects\\Alpha", out archived));
            }
        }

        [Fact]
        public void EditorCancelKeepsTheDatabase()
        {
            List<Exception> errors = new List<Exception>();
            bool goneInItalics = false;
            using (Harness harness = Harness.Start())
            {
                Seed(harness);
                // a store that Outlook no longer has is listed in italics
                MessageStoreInfo gone = Harness.Store(harness, "Archive", true);
                gone.MapiID = "gone";
                using (Harness.AnswerDialog((MaintainDb dlg) =>
                {
                    TreeView profiles = Harness.Control<TreeView>(dlg, "tvProfiles");
                    // Stores are listed under their Id as node key. A store whose MapiID matches
                    // no Outlook store is drawn in italics.
                    goneInItalics = profiles.Nodes.Find(gone.Id.ToString(), false)[0].NodeFont.Italic;
                    profiles.SelectedNode = profiles.Nodes.Find("Alice Miller", true)[0];
                    // The sender is removed in the dialog, then Cancel is pressed, so the removal
                    // must not reach the database.
                    Field<ToolStripMenuItem>(dlg, "miRemoveSelected").PerformClick();
                    Harness.Control<Button>(dlg, "BtnCancel").PerformClick();
                }, errors))
                {
                    Assert.True(harness.Explorer.ClickButton("YourAssistantMaintain"));
                }

                Assert.Empty(errors);
                Assert.True(goneInItalics);
                SenderProfile alice;
                Assert.True(harness.AddIn.Db.GetSenderProfileByName("Alice Miller", out alice));
                // The sender is still found and still valid in memory: the editor did not change
                // the live profile on cancel.
                Assert.True(alice.Valid);
            }
            // The registry is unchanged from the seed, so the cancel saved nothing.
            Assert.Equal(new[] { "alice miller" }, RegistryNames("Senders"));
        }

        [Fact]
        public void AddSenderWithAddressOfAnotherSenderAddsNothing()
        {
            List<Exception> errors = new List<Exception>();

            using (Harness harness = Harness.Start())
            {
                Seed(harness);
                SenderProfile other = new SenderProfile();
                // A second sender holding the address of the invoice mail's sender, written with
                // capitals and with an empty domain.
                other.SetNew("C. White", "", "Carol.White@northwind.com");
                Assert.True(harness.AddIn.Db.AddSenderProfile(other));
                harness.AddIn.Db.Save();

                OutlookFolder inbox = harness.Folder("\\" + MailboxStore + "\\Inbox");
                harness.Explorer.SwitchFolder(inbox);
                // The invoice mail is selected so that add-sender works on its sender.
                harness.Explorer.SelectItems(Harness.Item(inbox, "Invoice 2024-117"));

                using (Harness.AnswerDialog((MaintainDb dlg) =>
                {
                    // No profile is preselected: the mail's sender already belongs to another
                    // profile, so no new sender is made for it.
                    Assert.Null(Harness.Control<TreeView>(dlg, "tvProfiles").SelectedNode);
                    Harness.Control<Button>(dlg, "BtnOK").PerformClick();
                }, errors))
                {
                    Assert.True(harness.Explorer.ClickButton("YourAssistantAddSender"));
                }
                Assert.Empty(errors);
            }

            // Only the seeded sender and the one added here are saved; add-sender created nothing.
            Assert.Equal(new[] { "alice miller", "c. white" }, RegistryNames("Senders"));
        }

        [Fact]
        public void FolderPickerListsFoldersAsTreeOrFilteredList()
        {
            List<Exception> errors = new List<Exception>();
            // Starts as true so the assertion that the picker stayed open proves the visibility
            // was read.
            bool closedWithoutSelection = true;
            List<string> treeRoots = null;
            List<string> filtered = null;

            using (Harness harness = Harness.Start())
            {
                Seed(harness);
                OutlookFolder inbox = harness.Folder("\\" + MailboxStore + "\\Inbox");
                harness.Explorer.SwitchFolder(inbox);
                OutlookItem invoice = Harness.Item(inbox, "Invoice 2024-117");
                harness.Explorer.SelectItems(invoice);

                using (Harness.AnswerDialog((SelectFolderDlg picker) =>
                {
                    TreeView tree = Harness.Control<TreeView>(picker, "tvFoldersTree");
                    TreeView list = Harness.Control<TreeView>(picker, "tvFoldersList");
                    Button ok = Harness.Control<Button>(picker, "btnOK");
                    Assert.True(Harness.Pump(() => tree.Visible));
                    treeRoots = tree.Nodes.Cast<TreeNode>().Select(n => n.Text).ToList();

                    // OK without a folder does nothing
                    ok.PerformClick();
                    Harness.Pump(100);
                    closedWithoutSelection = !picker.Visible;

                    // as a list, filtered by a part of the path
                    Harness.Control<CheckBox>(picker, "cbShowAsList").Checked = true;
                    // Setting the filter refills the list with the folders whose path contains the
                    // text, here only one folder.
                    Harness.Control<TextBox>(picker, "tbFilterPath").Text = "Alph";
                    filtered = list.Nodes.Cast<TreeNode>().Select(n => n.Text).ToList();
                    list.SelectedNode = list.Nodes[0];
                    // OK with a list node selected closes the picker and moves the selected mail
                    // into that folder.
                    ok.PerformClick();
                }, errors))
                {
                    Assert.True(harness.Explorer.ClickButton(ResourceString.Get("TEXT_120")));
                }
                // Pumping after the dialog closes lets the move finish before the mail's folder is
                // checked.
                Harness.Pump();

                Assert.Empty(errors);
                Assert.Equal(harness.Folder("\\" + MailboxStore + "\\Projects\\Alpha"), invoice.Folder);
            }

            Assert.False(closedWithoutSelection);
            Assert.Contains("Projects", treeRoots);
            // The tree lists nested folders under their parent, so only top-level folders are
            // roots; the list shows full paths.
            Assert.DoesNotContain("Projects\\Alpha", treeRoots);
            Assert.Equal(new List<string> { "Projects\\Alpha" }, filtered);
        }

        #endregion jobs

        #region rules

        [Fact]
        public void LookupsSkipDeletedEntriesAndTheirNamesCanBeUsedAgain()
        {
            using (Harness harness = Harness.Start())
            {
                MessageStoreInfo store = Seed(harness);
                SendersDb db = harness.AddIn.Db;
                SenderProfile alice;
                DomainProfile fabrikam;
                MessageStoreInfo found;

                Assert.True(db.GetSenderProfileByName("Alice Miller", out alice));
                Assert.True(db.GetDomainByName("fabrikam.com", out fabrikam));
                // Marking entries deleted keeps them in memory but hides them from every lookup
                // below.
                alice.SetDeleted();
                fabrikam.SetDeleted();
                store.SetDeleted();

                Assert.False(db.GetSenderProfileByName("Alice Miller", out alice));
                Assert.False(db.GetSenderProfileByAddress("alice.miller@fabrikam.com", out alice));
                Assert.False(db.GetDomainByName("fabrikam.com", out fabrikam));
                Assert.False(db.GetDomainByAddress("fabrikam.com", out fabrikam));
                Assert.False(db.GetMessageStore(store.Id, out found));
                // A deleted store matches no store type, not even mstAny.
                Assert.False(db.IsStoreOfType(store.Id, SortMessageStoreType.mstAny));

                // the same name and address again, for a new sender
                SenderProfile again = new SenderProfile();
                again.SetNew("Alice Miller", "", "alice.miller@fabrikam.com");
                // The deleted sender's name and address are free, so adding a new sender with them
                // succeeds.
                Assert.True(db.AddSenderProfile(again));
                DomainProfile domain = new DomainProfile();
                domain.SetNew("fabrikam.com", "fabrikam.com");
                Assert.True(db.AddDomain(domain));
                db.Save();

                // One key for the new sender; the deleted store is not written, so MessageStores
                // is empty.
                Assert.Equal(new[] { "alice miller" }, RegistryNames("Senders"));
                Assert.Empty(RegistryNames("MessageStores"));
                db.Reload();
                Assert.True(db.GetSenderProfileByName("Alice Miller", out alice));
                // After the reload the reused name belongs to the new sender, which has no stores.
                Assert.Equal(0, alice.MsgStoresCount);
                // Only the new domain is loaded; the deleted one was not saved.
                Assert.Single(db.Domains);
            }
        }

        [Fact]
        public void SaveAndReloadKeepTheLastStateOfRenamedEntities()
        {
            using (Harness harness = Harness.Start())
            {
                MessageStoreInfo store = Seed(harness);
                SendersDb db = harness.AddIn.Db;
                db.Reload();

                // a sender edited, then renamed: the key of the old name goes
                SenderProfile alice;
                // Lookups ignore case: the lower-case name and the upper-case domain both find the
                // seeded entries.
                Assert.True(db.GetSenderProfileByName("alice miller", out alice));
                Assert.True(alice.AddEmailAddress("alice@fabrikam.com"));
                alice.Rename("Alice Smith");
                DomainProfile fabrikam;
                Assert.True(db.GetDomainByName("FABRIKAM.COM", out fabrikam));
                // Renaming the domain through the database also updates the domain stored on its
                // senders, as the next assertion shows.
                db.RenameDomain(ref fabrikam, "fabrikam.net");
                Assert.Equal("fabrikam.net", alice.Domain);
                db.Save();
                // Save writes the new key and removes the key of the old name, so one sender and
                // one domain remain.
                Assert.Equal(new[] { "alice smith" }, RegistryNames("Senders"));
                Assert.Equal(new[] { "fabrikam.net" }, RegistryNames("Domains"));

                // saved again after removals: the removed address and folder are gone
                alice.RemoveEmail("alice@fabrikam.com");
                SortMessageStore sortStore;
                Assert.True(alice.GetSortMessageStore(store.Id, out sortStore));
                sortStore.Folders.RemoveAll(f => f.Path == "Projects\\Beta");
                // The folder list is edited directly, not through a profile method, and the
                // profile is then marked changed.
                alice.SetModified();
                db.Save();

                db.Reload();
                Assert.True(db.GetSenderProfileByName("Alice Smith", out alice));
                // Only the original address is left after the reload: the removed one did not come
                // back.
                Assert.Equal(new[] { "alice.miller@fabrikam.com" }, alice.Emails.ToArray());
                Assert.Equal("fabrikam.net", alice.Domain);
                Assert.True(alice.GetSortMessageStore(store.Id, out sortStore));
                Assert.Equal(new[] { "Projects\\Alpha" }, sortStore.Folders.Select(f => f.Path).ToArray());
                Assert.Single(db.Senders);

                // the same through the profiles' own save, the sender found by a loaded address
                Assert.True(db.Senders.GetSenderProfileByAddress("alice.miller@fabrikam.com", out alice));
                Assert.True(alice.AddEmailAddress("alice@fabrikam.com"));
                alice.Rename("Alice Jones");
                // Saving after the rename and again after the removal must leave one key under the
                // last name with the last set of addresses.
                db.Senders.Save();
                alice.RemoveEmail("alice@fabrikam.com");
                db.Senders.Save();
                Assert.Equal(new[] { "alice jones" }, RegistryNames("Senders"));
                db.Reload();
                Assert.True(db.GetSenderProfileByName("Alice Jones", out alice));
                Assert.Equal(new[] { "alice.miller@fabrikam.com" }, alice.Emails.ToArray());
            }
        }

        [Fact]
        public void DomainByAddressMatchesPatternOrNameIgnoringCase()
        {
            using (Harness harness = Harness.Start())
            {
                SendersDb db = harness.AddIn.Db;
                DomainProfile byPattern = new DomainProfile();
                // The first argument is the name, the second the pattern: this domain can be
                // matched only by its pattern, which has other capitals than the lookup.
                byPattern.SetNew("Fabrikam", "Fabrikam.com");
                Assert.True(db.AddDomain(byPattern));
                DomainProfile byName = new DomainProfile();
                // Here the pattern differs from the name, so a lookup by the name must match on
                // the name.
                byName.SetNew("contoso.com", "other.org");
                Assert.True(db.AddDomain(byName));

                DomainProfile found;
                Assert.True(db.GetDomainByAddress("FABRIKAM.com", out found));
                Assert.Same(byPattern, found);
                Assert.True(db.GetDomainByAddress("Contoso.com", out found));
                Assert.Same(byName, found);
                Assert.False(db.GetDomainByAddress("northwind.com", out found));
                // When nothing matches the out value is null, not a previous result.
                Assert.Null(found);

                DomainProfiles domains;
                // A full address finds the domain whose pattern matches its part after '@'. A
                // domain that is not in the database gives false.
                Assert.True(db.GetDomainsForEmailAddress("bob.brown@fabrikam.com", out domains));
                Assert.Same(byPattern, domains.Single());
                Assert.False(db.GetDomainsForEmailAddress("erin.black@northwind.com", out domains));
            }
        }

        [Fact]
        public void ExchangeAddressesResolveToSmtp()
        {
            using (Harness harness = Harness.Start())
            {
                SendersDb db = harness.AddIn.Db;
                // With no address type given, the Exchange form is resolved like type EX.
                Assert.Equal("mary.major@litware.com", db.GetEmailSmtpAddress(MaryExchangeAddress));
                Assert.Equal("mary.major@litware.com", db.GetEmailSmtpAddress(MaryExchangeAddress, "EX"));
                // An SMTP address is returned unchanged.
                Assert.Equal("carol.white@northwind.com", db.GetEmailSmtpAddress("carol.white@northwind.com", "SMTP"));
                // An Exchange address that resolves to no one gives null.
                Assert.Null(db.GetEmailSmtpAddress("/o=Litware/ou=Exchange Administrative Group (FYDIBOHF23SPDLT)/cn=Recipients/cn=nobody", "EX"));
            }
        }

        [Fact]
        public void AnalyzerStoresKeepTheDatabaseIdOfAKnownStore()
        {
            using (Harness harness = Harness.Start())
            {
                SendersDb db = harness.AddIn.Db;
                // The first store that is not the mailbox is taken as the known store.
                OutlookStore archive = harness.Outlook.Mailbox.Stores.First(s => s.DisplayName != MailboxStore);
                MessageStoreInfo known = new MessageStoreInfo();
                known.Name = archive.DisplayName;
                known.MapiID = archive.StoreID;
                known.Type = archive.ExchangeStoreType;
                known.Id = 1;
                // The known store is added with Id 1 and with the MapiID of an Outlook store, so
                // GetStores can match it.
                known.SetNew(false, true);
                Assert.True(db.AddMessgeStore(known));

                // GetStores builds the store list for the analyzer from Outlook's stores.
                MessageStores stores = harness.AddIn.GetStores();

                // The known store keeps its database Id 1 because its MapiID matches.
                Assert.Equal(1u, stores.First(s => s.MapiID == archive.StoreID).Id);
                // The mailbox is new to the database and gets Id 2, the next after the known
                // store's 1, so no Ids collide.
                Assert.Equal(2u, stores.First(s => s.Name == MailboxStore).Id);
            }
        }

        #endregion rules
    }
}
