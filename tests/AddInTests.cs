using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Microsoft.Win32;
using OutlookStandIn.Office;
using OutlookStandIn.Outlook;
using YourAssistant4Outlook.Config;
using YourAssistant4Outlook.Senders_Db;
using Xunit;

namespace YourAssistant4Outlook.Tests
{
    /// <summary>
    /// The add-in as its start joins it to Outlook: licence status, the toolbar's sort commands, the
    /// read ribbon, automatic sorting of new mail and the folder navigation.
    /// </summary>
    public class AddInTests
    {
        private const string MailboxStore = "Mailbox - John Doe";
        /// <summary>
        /// Root is two backslashes followed by the store name; the mailbox folder paths below are
        /// built on it and handed to harness.Folder.
        /// </summary>
        private const string Root = "\\\\" + MailboxStore;
        private const string Inbox = Root + "\\Inbox";

        #region helpers

        private static OfficeCommandBarButton Button(Harness harness, string tag)
        {
            // First searches the buttons of every command bar and throws if none has the tag, so a
            // missing command fails the test here.
            return harness.Explorer.CommandBarSet.GetButtons().First(b => b.Tag == tag);
        }

        private static OfficeCommandBarPopup Popup(Harness harness, string tag)
        {
            // Only the controls sitting directly on a bar are searched, so a popup nested inside
            // another popup would not be found.
            return harness.Explorer.CommandBarSet.Bars.SelectMany(b => b.ControlList.List).OfType<OfficeCommandBarPopup>().First(p => p.Tag == tag);
        }

        private static List<string> Captions(OfficeCommandBarPopup popup)
        {
            // Captions keep the popup's control order, so assertions on this list also check the
            // order in which folders are offered.
            return popup.ControlList.List.Select(c => c.Caption).ToList();
        }

        private static void ClickPopupItem(OfficeCommandBarPopup popup, string caption)
        {
            popup.ControlList.List.OfType<OfficeCommandBarButton>().First(b => b.Caption == caption).PerformClick();
            // Pumping after the click lets any work the handler queued on the UI thread run before
            // the caller asserts.
            Harness.Pump();
        }

        private static SortFolder SortFolder(SenderProfile sender, uint storeId, string path)
        {
            SortFolder folder;
            // Asserting the lookup makes a missing sort folder fail here instead of handing an
            // unset folder back to the caller.
            Assert.True(sender.GetSortFolder(storeId, path, out folder));
            return folder;
        }

        private static SenderProfile Sender(Harness harness, MessageStoreInfo store, string name, string address, params string[] foldersByPriority)
        {
            SenderProfile sender = new SenderProfile();
            // The domain is the text after the first '@'; for an address without '@', IndexOf
            // gives -1 and the whole address is used.
            sender.SetNew(name, address.Substring(address.IndexOf('@') + 1), address);
            harness.AddIn.Db.AssignMessageStoreToSender(store.Id, ref sender);
            for (int i = 0; i < foldersByPriority.Length; i++)
            {
                // Priorities count down from the number of folders, so the first folder listed
                // ranks highest: with two folders, the first gets 2 and the second 1.
                sender.AddSortFolder(store.Id, foldersByPriority[i], 1, foldersByPriority.Length - i);
            }
            // The add is asserted, so a profile the database refuses fails the test at once.
            Assert.True(harness.AddIn.Db.AddSenderProfile(sender));
            return sender;
        }

        /// <summary>
        /// The mailbox store in the database, with Alice (Alpha before Beta), Bob (Contoso before
        /// Alpha) and Dave (Contoso).
        /// </summary>
        private static MessageStoreInfo Seed(Harness harness)
        {
            MessageStoreInfo store = Harness.Store(harness, MailboxStore, false);
            Sender(harness, store, "Alice Miller", "alice.miller@fabrikam.com", "Projects\\Alpha", "Projects\\Beta");
            Sender(harness, store, "Bob Brown", "bob.brown@fabrikam.com", "Customers\\Contoso", "Projects\\Alpha");
            Sender(harness, store, "Dave Green", "dave.green@adatum.com", "Customers\\Contoso");
            return store;
        }

        private static SenderProfile Profile(Harness harness, string name)
        {
            SenderProfile sender;
            // Looks the profile up by display name; the add-sender test shows this returns the
            // same object the database holds, so callers can change it in place.
            Assert.True(harness.AddIn.Db.GetSenderProfileByName(name, out sender));
            return sender;
        }

        private static void SelectInInbox(Harness harness, params string[] subjects)
        {
            // The explorer is switched to the Inbox first, so the mail selected is in the folder
            // it shows.
            OutlookFolder inbox = harness.Folder(Inbox);
            harness.Explorer.SwitchFolder(inbox);
            harness.Explorer.SelectItems(subjects.Select(s => Harness.Item(inbox, s)).ToArray());
            // Pumping lets the selection handlers update the toolbar's captions and enabled states
            // before the test reads them.
            Harness.Pump();
        }

        /// <summary>
        /// Starts on a registry that holds only the add-in's instance id, created at that time.
        /// </summary>
        private static Harness StartWithInstance(DateTime created)
        {
            // Deleting the whole add-in key, with throwOnMissingSubKey false, clears earlier state
            // without failing when the key is absent.
            Registry.CurrentUser.DeleteSubKeyTree(Harness.AddInRegistryKey, false);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Harness.AddInRegistryKey + "\\Outlook"))
            {
                // The default value holds a new GUID, a dash and the creation time's ticks in
                // lowercase hex; the expired-trial test shows the add-in takes the trial start
                // from this suffix.
                key.SetValue(null, Guid.NewGuid().ToString() + "-" + created.Ticks.ToString("x"));
            }
            return Harness.Start(keepRegistry: true);
        }

        /// <summary>
        /// Delivers the incoming mail with these MessageSorting settings and returns the folders
        /// where Alice's (To) and Dave's (CC) new mail end up.
        /// </summary>
        private static string[] DeliverWith(params string[] settings)
        {
            // Each call starts its own harness and seeds it before saving the given settings, each
            // turned on with true.
            using (Harness harness = Harness.Start())
            {
                Seed(harness);
                foreach (string setting in settings)
                {
                    RegConfig.SaveConfigProperty("MessageSorting", setting, true);
                }
                // the explorer shows another folder than the Inbox
                harness.Explorer.SwitchFolder(harness.Folder(Root + "\\Sent Items"));
                // Mail is delivered while Sent Items is shown, so the results also show whether
                // sorting depends on the folder in view.
                harness.Explorer.DeliverIncoming();
                Harness.Pump();
                // Every item of every store is gathered, because sorted mail may land in any
                // folder, including one in another store.
                List<OutlookItem> items = harness.Outlook.Mailbox.Stores.SelectMany(s => AllFolders(s.Root.GetFolders())).SelectMany(f => f.GetItems()).ToList();
                // The result always has two entries in this order, the To mail's folder and then
                // the CC mail's; First throws if either subject is missing.
                return new[] { "Alpha status update", "Adatum quarterly review" }
                    .Select(subject => items.First(i => i.Subject == subject).Folder.FolderPath).ToArray();
            }
        }

        private static IEnumerable<OutlookFolder> AllFolders(IEnumerable<OutlookFolder> folders)
        {
            // Lists each folder before its subfolders, depth first, by recursing into GetFolders;
            // the depth of recursion equals the deepest nesting.
            return folders.SelectMany(f => new[] { f }.Concat(AllFolders(f.GetFolders())));
        }

        private class RecordingProxy : IWebProxy
        {
            /// <summary>
            /// Each destination passed to GetProxy is recorded here, which lets the version-check
            /// test see which addresses the add-in tried to reach.
            /// </summary>
            public List<Uri> Asked = new List<Uri>();

            public ICredentials Credentials { get; set; }

            public Uri GetProxy(Uri destination)
            {
                Asked.Add(destination);
                return destination;
            }

            public bool IsBypassed(Uri host)
            {
                return true;
            }
        }

        #endregion helpers

        [Fact]
        public void FirstStartBeginsTrialAndSecondStartKeepsInstance()
        {
            string instanceId;
            using (Harness harness = Harness.Start())
            {
                Assert.Equal(ThisAddIn.Status.TrialPeriod, harness.AddIn.AddinStatus);
                // A fresh start begins a trial that ends one calendar month later; only the date
                // part is compared.
                Assert.Equal(DateTime.Now.AddMonths(1).Date, harness.AddIn.ExpiresOn.Date);
                Assert.True(Button(harness, "YourAssistantSort").Visible);
                // The id is kept so the second start, on the same registry, can be checked to
                // reuse it.
                instanceId = harness.AddIn.InstanceId;
            }
            using (Harness harness = Harness.Start(keepRegistry: true))
            {
                Assert.Equal(instanceId, harness.AddIn.InstanceId);
                Assert.Equal(ThisAddIn.Status.TrialPeriod, harness.AddIn.AddinStatus);
            }

            // a deleted instance id beside the database disables the mail commands, not the licence page
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Harness.AddInRegistryKey + "\\Outlook", true))
            {
                // The empty name is the key's default value, where StartWithInstance writes the
                // instance id.
                key.DeleteValue("");
            }
            using (Harness harness = Harness.Start(keepRegistry: true))
            {
                Assert.Equal(ThisAddIn.Status.Disabled, harness.AddIn.AddinStatus);
                // ClickButton gives false for a command the add-in refuses, as it does for Back
                // with no history in the navigation test.
                Assert.False(harness.Explorer.ClickButton("YourAssistantSort"));
                string statusText = null;
                bool request = true;
                // The callback fills in a licence name, records the status text and whether
                // activation can be requested, then leaves with Cancel; it is registered before
                // the click that opens the window.
                using (Harness.AnswerDialog<ConfigDlg>(dlg =>
                {
                    Harness.Control<TextBox>(dlg, "tbLicencedTo").Text = "John Doe";
                    statusText = Harness.Control<Label>(dlg, "lblStatus").Text;
                    request = Harness.Control<Button>(dlg, "btnRequestActivation").Enabled;
                    ConfigUi.Click(Harness.Control<Button>(dlg, "btnCancel"));
                }))
                {
                    Assert.True(harness.Explorer.ClickButton("YourAssistantConfig"));
                }
                Assert.Equal(ResourceString.Get("TEXT_6"), statusText);
                // Even with a name filled in, activation cannot be requested in the disabled
                // state.
                Assert.False(request);
            }
        }

        [Fact]
        public void ExpiredTrialStopsMailCommandsButNotConfiguration()
        {
            // The instance was made one month and one minute ago, so the one-month trial is just
            // past its end.
            using (Harness harness = StartWithInstance(DateTime.Now.AddMonths(-1).AddMinutes(-1)))
            {
                Assert.Equal(ThisAddIn.Status.Expired, harness.AddIn.AddinStatus);
                Seed(harness);
                // Auto-sorting is turned on so that the delivery below shows that the expired
                // state, not the setting, keeps new mail in the Inbox.
                RegConfig.SaveConfigProperty("MessageSorting", "AllowAutoSorting", true);
                SelectInInbox(harness, "Alpha project kickoff");

                foreach (string command in new[] { "YourAssistantSort", "YourAssistantAddSender", "YourAssistantAnalyzer", "YourAssistantMaintain", "YourAssistantMenuAnalyzer", "YourAssistantMenuMaintain" })
                {
                    // The command tag is passed as the message, so a failure names the command
                    // that still ran.
                    Assert.False(harness.Explorer.ClickButton(command), command);
                }
                OfficeCommandBarButton config = Button(harness, "YourAssistantConfig");
                // Configuration stays visible and enabled while every mail command is refused.
                Assert.True(config.Visible && config.Enabled);

                // no automatic sorting
                harness.Explorer.DeliverIncoming();
                Harness.Pump();
                Assert.NotNull(Harness.Item(harness.Folder(Inbox), "Alpha status update"));

                // the read ribbon hides its group
                InspectorWindow inspector = harness.Explorer.OpenItem(Harness.Item(harness.Folder(Inbox), "Alpha project kickoff"));
                Assert.False(inspector.Ribbons.OfType<MailReadRibbonEx>().Single().GroupSortMessage.Visible);
            }
        }

        [Fact]
        public void SortButtonOffersBestFolderAndClickRaisesItsPriority()
        {
            using (Harness harness = Harness.Start())
            {
                // Seed gives the first sender Projects\Alpha at priority 2 and Projects\Beta at
                // priority 1.
                MessageStoreInfo store = Seed(harness);
                RegConfig.SaveConfigProperty("MessageSorting", "IncrementPriority", true);
                SelectInInbox(harness, "Alpha project kickoff");

                OfficeCommandBarButton sort = Button(harness, "YourAssistantSort");
                OfficeCommandBarPopup popup = Popup(harness, "YourAssistantSortPopup");
                Assert.True(sort.Enabled);
                // The button's caption is the highest-ranked folder, Alpha; the popup lists the
                // other folder and ends with the TEXT_120 item, which the other-folder test shows
                // opens a folder picker.
                Assert.Equal("Projects\\Alpha", sort.Caption);
                Assert.Equal(new[] { "Projects\\Beta", ResourceString.Get("TEXT_120") }, Captions(popup));

                // Picking Beta with IncrementPriority on moves the mail and swaps the two ranks:
                // Beta goes from 1 to 2 and Alpha from 2 to 1.
                ClickPopupItem(popup, "Projects\\Beta");
                Assert.NotNull(Harness.Item(harness.Folder(Root + "\\Projects\\Beta"), "Alpha project kickoff"));
                Assert.Equal(2, SortFolder(Profile(harness, "Alice Miller"), store.Id, "Projects\\Beta").Priority);
                Assert.Equal(1, SortFolder(Profile(harness, "Alice Miller"), store.Id, "Projects\\Alpha").Priority);

                // Beta now comes first for Alice
                Harness.Item(harness.Folder(Root + "\\Projects\\Alpha"), "Alpha requirements draft").Move(harness.Folder(Inbox));
                SelectInInbox(harness, "Alpha requirements draft");
                // The same button and popup objects are read again; they are updated in place on
                // the new selection.
                Assert.Equal("Projects\\Beta", sort.Caption);
                Assert.Equal(new[] { "Projects\\Alpha", ResourceString.Get("TEXT_120") }, Captions(popup));

                // Clicking the main button, not a popup item, moves the mail to the folder in its
                // caption.
                Assert.True(harness.Explorer.ClickButton("YourAssistantSort"));
                Harness.Pump();
                Assert.NotNull(Harness.Item(harness.Folder(Root + "\\Projects\\Beta"), "Alpha requirements draft"));
            }
        }

        [Fact]
        public void MultiSelectionOffersOnlyTheFoldersAllSendersShare()
        {
            using (Harness harness = Harness.Start())
            {
                Seed(harness);

                // Alice and Dave have no folder in common: nothing to offer
                SelectInInbox(harness, "Alpha project kickoff", "RE: Contract renewal");
                // The two senders' folder lists have no folder in common, so the main button is
                // disabled and the go-to-folder popup is empty too.
                Assert.False(Button(harness, "YourAssistantSort").Enabled);
                Assert.Empty(Captions(Popup(harness, "YourAssistantGoSortFolders")));

                // Alice and Bob share Alpha
                SelectInInbox(harness, "Alpha project kickoff", "Beta design review");

                OfficeCommandBarButton sort = Button(harness, "YourAssistantSort");
                Assert.Equal("Projects\\Alpha", sort.Caption);
                // Alpha, the one shared folder, takes the caption, leaving only the TEXT_120 item
                // in the popup.
                Assert.Equal(new[] { ResourceString.Get("TEXT_120") }, Captions(Popup(harness, "YourAssistantSortPopup")));
                // Add sender stays disabled for a selection of known senders.
                Assert.False(Button(harness, "YourAssistantAddSender").Enabled);

                Assert.True(harness.Explorer.ClickButton("YourAssistantSort"));
                Harness.Pump();
                OutlookFolder alpha = harness.Folder(Root + "\\Projects\\Alpha");
                // Both selected mails move together, though they come from different senders.
                Assert.NotNull(Harness.Item(alpha, "Alpha project kickoff"));
                Assert.NotNull(Harness.Item(alpha, "Beta design review"));
            }
        }

        [Fact]
        public void OtherFolderMovesMailToPickedFolderAndAddsItToSender()
        {
            using (Harness harness = Harness.Start())
            {
                MessageStoreInfo store = Seed(harness);
                // With AddOtherFolder on, the picked folder is added to the sender's list after
                // the move.
                RegConfig.SaveConfigProperty("MessageSorting", "AddOtherFolder", true);
                SelectInInbox(harness, "Alpha project kickoff");

                using (Harness.AnswerDialog<SelectFolderDlg>(picker =>
                {
                    TreeView tree = (TreeView)picker.Controls.Find("tvFoldersTree", true)[0];
                    // The tree may not be filled yet when the callback runs, so it pumps until the
                    // node is there; Nodes.Find matches the node's Name, which here is the folder
                    // path.
                    Harness.Pump(() => tree.Visible && tree.Nodes.Find("Customers\\Contoso", true).Length > 0);
                    tree.SelectedNode = tree.Nodes.Find("Customers\\Contoso", true)[0];
                    ((Button)picker.Controls.Find("btnOK", true)[0]).PerformClick();
                }))
                {
                    // The answer is registered before this click, since the picker opens from the
                    // TEXT_120 item's handler.
                    ClickPopupItem(Popup(harness, "YourAssistantSortPopup"), ResourceString.Get("TEXT_120"));
                }

                Assert.NotNull(Harness.Item(harness.Folder(Root + "\\Customers\\Contoso"), "Alpha project kickoff"));
                SenderProfile alice = Profile(harness, "Alice Miller");
                // The new folder starts at priority 1, while Alpha, seeded at 2, is now 3.
                Assert.Equal(1, SortFolder(alice, store.Id, "Customers\\Contoso").Priority);
                Assert.Equal(3, SortFolder(alice, store.Id, "Projects\\Alpha").Priority);
            }
        }

        [Fact]
        public void ReadRibbonSortsOpenedMailMarksItReadAndDisablesItself()
        {
            using (Harness harness = Harness.Start())
            {
                Seed(harness);
                OutlookItem mail = Harness.Item(harness.Folder(Inbox), "Alpha project kickoff");
                InspectorWindow inspector = harness.Explorer.OpenItem(mail);
                MailReadRibbonEx ribbon = inspector.Ribbons.OfType<MailReadRibbonEx>().Single();

                Assert.True(ribbon.GroupSortMessage.Visible);
                Assert.Equal("Projects\\Alpha", ribbon.btnSort.Label);
                // The other folders sit in a menu of ribbon buttons; Contains checks that Beta is
                // among them without fixing their order.
                Assert.Contains("Projects\\Beta", ribbon.menuOtherFolders.Items.OfType<Microsoft.Office.Tools.Ribbon.RibbonButton>().Select(b => b.Label));

                Assert.True(inspector.ClickRibbonButton("Projects\\Alpha"));
                Harness.Pump();
                // The same item object now reports the target folder, so the move is checked on
                // the mail itself.
                Assert.Same(harness.Folder(Root + "\\Projects\\Alpha"), mail.Folder);
                Assert.False(mail.UnRead);
                Assert.False(ribbon.btnSort.Enabled);
                // After one sort both the sort button and the menu are disabled, so the mail
                // cannot be sorted twice from this inspector.
                Assert.False(ribbon.menuOtherFolders.Enabled);

                // a mail outside the Inbox gets no suggestions when sorting from the Inbox only
                MessageStoreInfo archive = Harness.Store(harness, "Archive", true);
                // Profile returns the object the database holds, so the store and folder added
                // below take effect without saving the profile again.
                SenderProfile alice = Profile(harness, "Alice Miller");
                harness.AddIn.Db.AssignMessageStoreToSender(archive.Id, ref alice);
                alice.AddSortFolder(archive.Id, "Projects\\Alpha", 1, 3);
                RegConfig.SaveConfigProperty("MessageSorting", "OfferArchivingFolders", true);
                RegConfig.SaveConfigProperty("MessageSorting", "SortFromInboxOnly", true);
                // The mail now lies in Projects\Alpha, not in the Inbox, so with SortFromInboxOnly
                // the ribbon of a newly opened inspector offers no sort.
                Assert.False(harness.Explorer.OpenItem(mail).Ribbons.OfType<MailReadRibbonEx>().Single().btnSort.Enabled);

                // a folder of another store is offered with its store's name and the mail goes there
                RegConfig.SaveConfigProperty("MessageSorting", "SortFromInboxOnly", false);
                inspector = harness.Explorer.OpenItem(mail);
                // A folder in another store is labelled with the store name, " > " and the folder
                // path.
                Assert.True(inspector.ClickRibbonButton("Archive > Projects\\Alpha"));
                Harness.Pump();
                Assert.Same(harness.Folder("\\Archive\\Projects\\Alpha"), mail.Folder);
            }
        }

        [Fact]
        public void NewMailStaysInInboxWithoutAutoSorting()
        {
            Assert.Equal(new[] { Inbox, Inbox }, DeliverWith());
        }

        [Fact]
        public void NewMailGoesToTheSendersBestFolder()
        {
            // The To mail's sender ranks Alpha above Beta, so that mail goes to Alpha; the CC
            // mail's sender has only the customer folder.
            Assert.Equal(new[] { Root + "\\Projects\\Alpha", Root + "\\Customers\\Contoso" },
                         DeliverWith("AllowAutoSorting"));
        }

        [Fact]
        public void SortFromInboxOnlySortsNewMailWhateverFolderTheExplorerShows()
        {
            // The explorer shows Sent Items during delivery, yet both mails are sorted just as
            // without the setting.
            Assert.Equal(new[] { Root + "\\Projects\\Alpha", Root + "\\Customers\\Contoso" },
                         DeliverWith("AllowAutoSorting", "SortFromInboxOnly"));
        }

        [Fact]
        public void AutoSortOnlyIfCopySortsOnlyMailWhereTheUserIsInCc()
        {
            Assert.Equal(new[] { Inbox, Root + "\\Customers\\Contoso" },
                         DeliverWith("AllowAutoSorting", "AutoSortOnlyIfCopy"));
        }

        [Fact]
        public void AutoSortOnlyIfUniqueFolderLeavesMailOfSendersWithSeveralFolders()
        {
            // The To mail's sender has two folders, so that mail stays; the CC mail's sender has
            // one, so that mail is sorted.
            Assert.Equal(new[] { Inbox, Root + "\\Customers\\Contoso" },
                         DeliverWith("AllowAutoSorting", "AutoSortOnlyIfUniqueFolder"));
        }

        [Fact]
        public void BackAndForwardFollowTheFolderHistory()
        {
            using (Harness harness = Harness.Start())
            {
                OutlookFolder a = harness.Folder(Inbox);
                OutlookFolder b = harness.Folder(Root + "\\Projects\\Alpha");
                OutlookFolder c = harness.Folder(Root + "\\Customers\\Contoso");
                OutlookFolder d = harness.Folder(Root + "\\Sent Items");
                // The explorer starts on the Inbox, and with no history yet Back is refused.
                Assert.Same(a, harness.Explorer.CurrentFolder);
                Assert.False(harness.Explorer.ClickButton("YourAssistantGoBack"));
                harness.Explorer.SwitchFolder(b);
                harness.Explorer.SwitchFolder(c);

                // The history is now Inbox, Alpha, customer folder; each Back steps one folder
                // toward the start and each Forward one toward the end, giving false at either
                // end.
                Assert.True(harness.Explorer.ClickButton("YourAssistantGoBack"));
                Assert.Same(b, harness.Explorer.CurrentFolder);
                Assert.True(harness.Explorer.ClickButton("YourAssistantGoBack"));
                Assert.Same(a, harness.Explorer.CurrentFolder);
                Assert.False(harness.Explorer.ClickButton("YourAssistantGoBack"));
                Assert.True(harness.Explorer.ClickButton("YourAssistantGoForward"));
                Assert.Same(b, harness.Explorer.CurrentFolder);
                Assert.True(harness.Explorer.ClickButton("YourAssistantGoForward"));
                Assert.Same(c, harness.Explorer.CurrentFolder);
                Assert.False(harness.Explorer.ClickButton("YourAssistantGoForward"));

                // a new folder after Back drops the forward history
                Assert.True(harness.Explorer.ClickButton("YourAssistantGoBack"));
                // Switching to Sent Items while one step back from the end drops the customer
                // folder, so the history becomes Inbox, Alpha, Sent Items.
                harness.Explorer.SwitchFolder(d);
                Assert.False(harness.Explorer.ClickButton("YourAssistantGoForward"));
                Assert.True(harness.Explorer.ClickButton("YourAssistantGoBack"));
                Assert.Same(b, harness.Explorer.CurrentFolder);
                Assert.True(harness.Explorer.ClickButton("YourAssistantGoBack"));
                Assert.Same(a, harness.Explorer.CurrentFolder);
                Assert.False(harness.Explorer.ClickButton("YourAssistantGoBack"));
            }
        }

        [Fact]
        public void GoToSortFolderAndToArchiveFolderSwitchTheExplorer()
        {
            using (Harness harness = Harness.Start())
            {
                MessageStoreInfo store = Seed(harness);
                MessageStoreInfo archive = Harness.Store(harness, "Archive", true);
                ArchivingFoldersMapping mapping = new ArchivingFoldersMapping();
                // An Automatic mapping from the mailbox to the archive store lets the archive
                // popup offer the same folder path in the archive.
                mapping.SetNew(store.Id, archive.Id, MappingType.Automatic);
                harness.AddIn.Config.AddFolderMapping(mapping);

                SelectInInbox(harness, "Alpha project kickoff");
                OfficeCommandBarPopup goSortFolders = Popup(harness, "YourAssistantGoSortFolders");
                // The go-to popup lists the selected sender's sort folders by rank, Alpha (2)
                // before Beta (1).
                Assert.Equal(new[] { "Projects\\Alpha", "Projects\\Beta" }, Captions(goSortFolders));
                ClickPopupItem(goSortFolders, "Projects\\Alpha");
                Assert.Same(harness.Folder(Root + "\\Projects\\Alpha"), harness.Explorer.CurrentFolder);

                OfficeCommandBarPopup goArchives = Popup(harness, "YourAssistantGoArchives");
                Assert.True(goArchives.Enabled);
                // The archive counterpart of the shown folder is offered with the archive store's
                // name before the path.
                Assert.Equal(new[] { "Archive > Projects\\Alpha" }, Captions(goArchives));
                ClickPopupItem(goArchives, "Archive > Projects\\Alpha");
                Assert.Same(harness.Folder("\\Archive\\Projects\\Alpha"), harness.Explorer.CurrentFolder);

                // a folder with no counterpart in the archive offers none
                harness.Explorer.SwitchFolder(harness.Folder(Root + "\\Customers\\Contoso"));
                Assert.False(Popup(harness, "YourAssistantGoArchives").Enabled);
            }
        }

        [Fact]
        public void AddSenderOpensEditorWithNewProfileOfSelectedSender()
        {
            using (Harness harness = Harness.Start())
            {
                Seed(harness);
                SelectInInbox(harness, "Alpha project kickoff");
                // A sender already in the database cannot be added again, so the button is
                // disabled.
                Assert.False(Button(harness, "YourAssistantAddSender").Enabled);

                DomainProfile northwind = new DomainProfile();
                northwind.SetNew("northwind.com", "northwind.com");
                Assert.True(harness.AddIn.Db.AddDomain(northwind));
                // Saving here fixes the state that the Cancel below is checked against.
                harness.AddIn.Db.Save();

                SenderProfile created = null;
                MaintainDbCAction action = MaintainDbCAction.selectSender;
                SelectInInbox(harness, "Invoice 2024-117");

                // Cancel drops the new sender again: the database stays as saved
                using (Harness.AnswerDialog<MaintainDb>(dlg => ((Button)dlg.Controls.Find("BtnCancel", true)[0]).PerformClick()))
                {
                    Assert.True(harness.Explorer.ClickButton("YourAssistantAddSender"));
                }
                Assert.False(harness.AddIn.Db.GetSenderProfileByName("Carol White", out created));
                // Three senders means only the seeded ones remain.
                Assert.Equal(3, harness.AddIn.Db.Senders.Count);

                using (Harness.AnswerDialog<MaintainDb>(dlg =>
                {
                    created = dlg.SenderProfile;
                    action = dlg.OpenAction;
                    ((Button)dlg.Controls.Find("BtnOK", true)[0]).PerformClick();
                }))
                {
                    Assert.True(harness.Explorer.ClickButton("YourAssistantAddSender"));
                }

                // The dialog opens in createNewSender mode with a profile filled from the mail:
                // the name, the domain added above matched from the address, and the address
                // itself.
                Assert.Equal(MaintainDbCAction.createNewSender, action);
                Assert.Equal("Carol White", created.Name);
                Assert.Equal("northwind.com", created.Domain);
                Assert.True(created.HasEmail("carol.white@northwind.com"));
                // The profile shown in the dialog is the very object stored after OK.
                Assert.Same(created, Profile(harness, "Carol White"));

                // a sender without a name is not written; the saved senders stay
                Harness.Item(harness.Folder(Inbox), "Woodgrove monthly digest").SenderName = "";
                SelectInInbox(harness, "Woodgrove monthly digest");
                List<Exception> errors = new List<Exception>();
                // errors receives exceptions raised in the dialog callback; the test requires that
                // there are none.
                using (Harness.AnswerMessageBoxes(new List<string>()))
                using (Harness.AnswerDialog<MaintainDb>(dlg => ((Button)dlg.Controls.Find("BtnOK", true)[0]).PerformClick(), errors))
                {
                    Assert.True(harness.Explorer.ClickButton("YourAssistantAddSender"));
                }
                Assert.Empty(errors);
                using (RegistryKey senders = Registry.CurrentUser.OpenSubKey(Harness.AddInRegistryKey + "\\Outlook\\Database\\Senders"))
                {
                    // The four subkeys are the three seeded senders and the one added with OK; the
                    // nameless sender adds none.
                    Assert.Equal(4, senders.SubKeyCount);
                }
            }
        }

        [Fact]
        public void VersionCheckAsksOnlyWhenTurnedOnAndStartGoesOnWithoutNetwork()
        {
            // The default proxy is process-wide, so it is swapped for a recording one and restored
            // in finally for the other tests.
            IWebProxy previous = WebRequest.DefaultWebProxy;
            RecordingProxy proxy = new RecordingProxy();
            WebRequest.DefaultWebProxy = proxy;
            try
            {
                // The add-in key is cleared before the setting is written, and keepRegistry keeps
                // that setting for the start.
                Registry.CurrentUser.DeleteSubKeyTree(Harness.AddInRegistryKey, false);
                RegConfig.SaveConfigProperty("Main", "CheckForUpdates", false);
                using (Harness harness = Harness.Start(keepRegistry: true))
                {
                    Assert.Empty(proxy.Asked);
                }

                RegConfig.SaveConfigProperty("Main", "CheckForUpdates", true);
                using (Harness harness = Harness.Start(keepRegistry: true))
                {
                    Assert.Contains(new Uri("http://www.update-check.example/get-current-version.php"), proxy.Asked);
                    // Only the explorer may be visible after a start with the check on, so a check
                    // that gets no answer shows no window.
                    Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f != harness.Explorer && f.Visible);
                }
            }
            finally
            {
                WebRequest.DefaultWebProxy = previous;
            }
        }
    }
}
