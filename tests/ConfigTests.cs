/*
 * Drives the add-in's configuration window from tests. Each test starts a harness and registers a
 * callback for a dialog or form, then clicks the toolbar button that opens it; the callback sets
 * controls and clicks buttons while the window is modal. Results are checked afterwards in the
 * current-user registry under the config key, in the add-in's config, status and database, and in
 * captured message box texts. The proxy tests point the process-wide default web proxy at a
 * loopback listener that first asks for Basic credentials and then returns a version XML. Both the
 * proxy and the UI culture are restored in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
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
    /// Helpers for the configuration window and the archiving tests.
    /// </summary>
    internal static class ConfigUi
    {
        /// <summary>
        /// Display names of the two seeded stores; folder paths in the settings test are built from
        /// the mailbox name as "\\" + name + "\\Inbox" and so on.
        /// </summary>
        public const string MailboxStore = "Mailbox - John Doe";
        public const string ArchiveStore = "Archive";
        /// <summary>
        /// Ends with a backslash so a section name can be appended directly, giving for example
        /// ConfigKey + "MessageSorting".
        /// </summary>
        public const string ConfigKey = "Software\\YourAssistant add-in\\Outlook\\Properties\\Config\\";

        /// <summary>
        /// Clicks a button as the user does, also on a tab page that is not shown.
        /// </summary>
        public static void Click(Button button)
        {
            // Invoking the protected OnClick raises the Click event directly, so the handler runs
            // even when the button is on a tab page that is not showing, where PerformClick would
            // not click.
            typeof(Button).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(button, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Flags the mailbox as a sorting store and the archive as an archiving store in the
        /// database, as the database editor does; returns their ids.
        /// </summary>
        public static uint[] SeedStores(Harness harness)
        {
            // The order is fixed: index 0 is the mailbox, flagged false, and index 1 is the
            // archive, flagged true; callers pass stores[0] as the mailbox id.
            uint[] ids = new uint[] { Harness.Store(harness, MailboxStore, false).Id, Harness.Store(harness, ArchiveStore, true).Id };
            // Saved before returning, so both stores are in the database before the configuration
            // window is opened.
            harness.AddIn.Db.Save();
            return ids;
        }

        /// <summary>
        /// Returns null both when the section subkey does not exist and when the value is missing;
        /// the cancel test relies on this to prove nothing was written.
        /// </summary>
        public static object RegValue(string section, string name)
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(ConfigKey + section);
            return key == null ? null : key.GetValue(name);
        }
    }

    /// <summary>
    /// The configuration window: settings, licence page, and the update check through a proxy.
    /// </summary>
    public class ConfigTests
    {
        /// <summary>
        /// Each row holds the display name, the domain, the address and then one or more folder
        /// paths. The domain is added first, then a profile tied to the mailbox with its folders,
        /// and the database is saved once at the end.
        /// </summary>
        private static void SeedSenders(Harness harness, uint mailboxId)
        {
            SendersDb db = harness.AddIn.Db;

            foreach (string[] sender in new string[][] {
                new string[] { "Alice Miller", "fabrikam.com", "alice.miller@fabrikam.com", "Projects\\Alpha", "Projects\\Beta" },
                new string[] { "Dave Green", "adatum.com", "dave.green@adatum.com", "Customers\\Contoso" } })
            {
                DomainProfile domain = new DomainProfile();
                domain.SetNew(sender[1], sender[1]);
                Assert.True(db.AddDomain(domain));

                SenderProfile profile = new SenderProfile();
                profile.SetNew(sender[0], sender[1], sender[2]);
                db.AssignMessageStoreToSender(mailboxId, ref profile);
                // Folders start at index 3, and the last argument falls as i grows. For Alice's
                // row of length 5, Alpha gets 2 and Beta gets 1; for Dave's row of length 4,
                // Contoso gets 1.
                for (int i = 3; i < sender.Length; i++)
                    profile.AddSortFolder(mailboxId, sender[i], 1, sender.Length - i);
                Assert.True(db.AddSenderProfile(profile));
            }
            db.Save();
        }

        [Fact]
        public void SettingsAreSavedOnOkAndSortingFollowsThem()
        {
            // The test switches the UI language to German, so the thread's culture is kept here
            // and put back in finally; otherwise later tests on this thread would read translated
            // texts.
            System.Globalization.CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            try
            {
                using (Harness harness = Harness.Start())
                {
                    uint[] stores = ConfigUi.SeedStores(harness);
                    SeedSenders(harness, stores[0]);

                    // a stale caption shows that the language change sets the captions again
                    OfficeCommandBarButton configButton = harness.Explorer.CommandBarSet.GetButtons().First(b => b.Tag == "YourAssistantConfig");
                    configButton.Caption = "stale";

                    // The callback runs while the dialog opened by the click below is modal, so
                    // the click must happen inside this using block.
                    using (Harness.AnswerDialog<ConfigDlg>(dlg =>
                    {
                        Harness.Control<CheckBox>(dlg, "cbSortFromInboxOnly").Checked = true;
                        Harness.Control<CheckBox>(dlg, "cbAllowAutoSorting").Checked = true;
                        Harness.Control<CheckBox>(dlg, "cbAutoSortOnlyIfCopy").Checked = true;
                        Harness.Control<NumericUpDown>(dlg, "udSelectionLimit").Value = 3;
                        // Index 2 is the entry that the assertions below expect to be stored as
                        // "de".
                        Harness.Control<ComboBox>(dlg, "cbLanguage").SelectedIndex = 2;
                        ConfigUi.Click(Harness.Control<Button>(dlg, "btnOK"));
                    }))
                    {
                        Assert.True(harness.Explorer.ClickButton("YourAssistantConfig"));
                    }

                    // Booleans are stored as the strings "True" and "False", while SelectionLimit
                    // is stored as an integer and cast here.
                    Assert.Equal("True", ConfigUi.RegValue("MessageSorting", "SortFromInboxOnly"));
                    Assert.Equal("True", ConfigUi.RegValue("MessageSorting", "AllowAutoSorting"));
                    Assert.Equal("True", ConfigUi.RegValue("MessageSorting", "AutoSortOnlyIfCopy"));
                    // IncrementPriority was never touched, yet it reads "False", so OK writes
                    // every setting and not only the ones that changed.
                    Assert.Equal("False", ConfigUi.RegValue("MessageSorting", "IncrementPriority"));
                    Assert.Equal(3, (int)ConfigUi.RegValue("MessageSorting", "SelectionLimit"));
                    Assert.Equal("de", ConfigUi.RegValue("Main", "LanguageId"));
                    Assert.Equal("de", Thread.CurrentThread.CurrentUICulture.Name);
                    // Proves the language change reassigned the button caption from the resources,
                    // replacing the "stale" text.
                    Assert.Equal(ResourceString.Get("TEXT_47"), configButton.Caption);

                    // new mail: only the one where John is in copy is sorted
                    harness.Explorer.DeliverIncoming();
                    // Gives the add-in half a second of message pumping to sort the delivered mail
                    // before the folders are checked.
                    Harness.Pump(500);
                    Assert.NotNull(Harness.Item(harness.Folder("\\" + ConfigUi.MailboxStore + "\\Customers\\Contoso"), "Adatum quarterly review"));
                    Assert.NotNull(Harness.Item(harness.Folder("\\" + ConfigUi.MailboxStore + "\\Inbox"), "Alpha status update"));

                    // sorting only from the Inbox: Alice's mail in Alpha gets no suggestion (Beta
                    // otherwise)
                    OfficeCommandBarButton sort = harness.Explorer.CommandBarSet.GetButtons().First(b => b.Tag == "YourAssistantSort");
                    string inbox = "\\" + ConfigUi.MailboxStore + "\\Inbox";
                    harness.Explorer.SwitchFolder(harness.Folder(inbox));
                    harness.Explorer.SelectItems(Harness.Item(harness.Folder(inbox), "Alpha project kickoff"));
                    // Pumping after the selection lets the add-in update the sort button's state
                    // before it is read.
                    Harness.Pump();
                    Assert.True(sort.Enabled);
                    string alpha = "\\" + ConfigUi.MailboxStore + "\\Projects\\Alpha";
                    harness.Explorer.SwitchFolder(harness.Folder(alpha));
                    harness.Explorer.SelectItems(Harness.Item(harness.Folder(alpha), "Alpha requirements draft"));
                    Harness.Pump();
                    // The same sender in a non-Inbox folder disables sorting, because
                    // SortFromInboxOnly was saved as true above.
                    Assert.False(sort.Enabled);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        [Fact]
        public void CancelWritesNothingAndDropsNewJob()
        {
            using (Harness harness = Harness.Start())
            {
                ConfigUi.SeedStores(harness);

                using (Harness.AnswerDialog<ConfigDlg>(dlg =>
                {
                    Harness.Control<CheckBox>(dlg, "cbAllowAutoSorting").Checked = true;
                    // Casting the enum to an index assumes the combo's items are listed in
                    // MappingType order.
                    Harness.Control<ComboBox>(dlg, "cbMapType").SelectedIndex = (int)MappingType.Automatic;
                    using (Harness.AnswerDialog<ArchivingJobDlg>(jobDlg =>
                    {
                        TextBox name = Harness.Control<TextBox>(jobDlg, "tbJobName");
                        name.Text = "Cancelled job";
                        // Assigning Text from code leaves Modified false, so it is set here for
                        // code that checks whether the name was edited.
                        name.Modified = true;
                        Harness.Control<ComboBox>(jobDlg, "cbSortStore").SelectedIndex = 1;
                        Harness.Control<ComboBox>(jobDlg, "cbArchiveStore").SelectedIndex = 1;
                        ConfigUi.Click(Harness.Control<Button>(jobDlg, "btnSave"));
                    }))
                    {
                        // The job dialog opens from the config dialog's callback, so its answer is
                        // registered inside that callback around the New Job click.
                        ConfigUi.Click(Harness.Control<Button>(dlg, "btnNewJob"));
                    }
                    // The new job is in the dialog's list before Cancel, so the checks below prove
                    // Cancel threw it away rather than it never being created.
                    Assert.Single(Harness.Control<ListView>(dlg, "lvJobs").Items);
                    ConfigUi.Click(Harness.Control<Button>(dlg, "btnCancel"));
                }))
                {
                    Assert.True(harness.Explorer.ClickButton("YourAssistantConfig"));
                }

                // Null here means the registry value was never written.
                Assert.Null(ConfigUi.RegValue("MessageSorting", "AllowAutoSorting"));
                ArchivingJob job;
                ArchivingFoldersMapping mapping;
                Assert.False(harness.AddIn.Config.GetArchivingJob("Cancelled job", out job));
                // No folder mapping between these two ids was kept either.
                Assert.False(harness.AddIn.Config.GetFolderMapping(1, 2, out mapping));
            }
        }

        [Fact]
        public void LicencePageShowsTrialRequestsActivationAndRefusesWrongKey()
        {
            // Values are copied out of the callback and asserted after the dialog has closed.
            List<string> boxes = new List<string>();
            string statusText = null;
            // Starts as true, so the later False assertion proves the callback read the button.
            bool requestWithoutName = true;

            using (Harness harness = Harness.Start())
            {
                Assert.Equal(ThisAddIn.Status.TrialPeriod, harness.AddIn.AddinStatus);

                // a wrong licence key is refused
                using (Harness.AnswerMessageBoxes(boxes))
                using (Harness.AnswerDialog<ConfigDlg>(dlg =>
                {
                    statusText = Harness.Control<Label>(dlg, "lblStatus").Text;
                    // Read before a name is typed; the button is expected to be disabled while the
                    // name box is empty.
                    requestWithoutName = Harness.Control<Button>(dlg, "btnRequestActivation").Enabled;
                    Harness.Control<TextBox>(dlg, "tbLicencedTo").Text = "John Doe";
                    // A key of well-formed length that the add-in must still refuse, with exactly
                    // one message box.
                    Harness.Control<TextBox>(dlg, "tbLicenceKey").Text = "0123456789ABCDEF0123456789ABCDEF";
                    ConfigUi.Click(Harness.Control<Button>(dlg, "btnActivate"));
                    // OK after the failed activation must not store the key: the status stays in
                    // trial and LicenceKey stays absent.
                    ConfigUi.Click(Harness.Control<Button>(dlg, "btnOK"));
                }))
                {
                    Assert.True(harness.Explorer.ClickButton("YourAssistantConfig"));
                }
                // The status label must contain the expiry date in the current culture's short
                // date format.
                Assert.Contains(harness.AddIn.ExpiresOn.ToShortDateString(), statusText);
                Assert.False(requestWithoutName);
                Assert.Single(boxes);
                Assert.Contains(ResourceString.Get("TEXT_11"), boxes[0]);
                Assert.Equal(ThisAddIn.Status.TrialPeriod, harness.AddIn.AddinStatus);
                Assert.Null(ConfigUi.RegValue("Activation", "LicenceKey"));

                // the activation request opens a mail for sending
                using (Harness.AnswerDialog<ConfigDlg>(dlg =>
                {
                    Harness.Control<TextBox>(dlg, "tbLicencedTo").Text = "John Doe";
                    ConfigUi.Click(Harness.Control<Button>(dlg, "btnRequestActivation"));
                }))
                {
                    Assert.True(harness.Explorer.ClickButton("YourAssistantConfig"));
                }
                // Pumping lets the mail inspector opened by the request appear before it is read.
                Harness.Pump();
                InspectorWindow inspector = harness.Outlook.Inspectors.Single();
                OutlookMailItem mail = (OutlookMailItem)inspector.CurrentItem;
                // the key is sealed with a random salt, so only its length is known
                string key;
                // Called only to learn the key's length for the pattern below.
                Assert.True(harness.AddIn.GetActivationKey("John Doe", out key));
                Assert.Equal(ResourceString.Get("TEXT_7"), mail.Subject);
                string[] lines = mail.Body.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                Assert.Equal(String.Format(ResourceString.Get("TEXT_8"), "John Doe"), lines[0]);
                Assert.Equal(String.Format(ResourceString.Get("TEXT_9"), harness.AddIn.InstanceId), lines[1]);
                // The key line must be exactly the formatted text with a run of uppercase hex
                // digits of the key's length in place of the key.
                Assert.Matches("^" + String.Format(ResourceString.Get("TEXT_10"), "[0-9A-F]{" + key.Length + "}") + "$", lines[2]);
                // IsNew shows the mail was opened for the user and not sent.
                Assert.True(mail.IsNew);
            }
        }

        /// <summary>
        /// A one-shot HTTP proxy on 127.0.0.1: asks for proxy credentials once (407), then answers
        /// the version request.
        /// </summary>
        private class TestProxy : IDisposable
        {
            /// <summary>
            /// Bound to port 0 so the system picks a free port; Port reads the port that was
            /// chosen.
            /// </summary>
            private TcpListener m_listener;
            private Thread m_thread;
            /// <summary>
            /// Filled on the listener thread under a lock and read by the test after the harness
            /// has stopped.
            /// </summary>
            public List<string> Requests = new List<string>();
            public string Version = "99.0.0";

            public TestProxy()
            {
                m_listener = new TcpListener(IPAddress.Loopback, 0);
                m_listener.Start();
                m_thread = new Thread(Serve);
                // Background, so a thread blocked in AcceptTcpClient cannot keep the test process
                // alive.
                m_thread.IsBackground = true;
                m_thread.Start();
            }

            public int Port
            {
                get { return ((IPEndPoint)m_listener.LocalEndpoint).Port; }
            }

            /// <summary>
            /// Handles one request per connection and closes it. Only the header block is read,
            /// byte by byte, until the blank line or the end of the stream.
            /// </summary>
            private void Serve()
            {
                try
                {
                    while (true)
                    {
                        using (TcpClient client = m_listener.AcceptTcpClient())
                        {
                            NetworkStream stream = client.GetStream();
                            StringBuilder head = new StringBuilder();
                            while (!head.ToString().Contains("\r\n\r\n"))
                            {
                                int b = stream.ReadByte();
                                if (b < 0)
                                    break;
                                head.Append((char)b);
                            }
                            string request = head.ToString();
                            lock (Requests)
                                Requests.Add(request);

                            string body = "";
                            string status = "200 OK";
                            string extra = "";
                            // Without a Proxy-Authorization header the answer is 407 with a Basic
                            // challenge; with any such header it is 200 with the version XML. A
                            // client that gives up on credentials therefore only ever sees 407.
                            if (request.IndexOf("Proxy-Authorization:", StringComparison.OrdinalIgnoreCase) < 0)
                            {
                                status = "407 Proxy Authentication Required";
                                extra = "Proxy-Authenticate: Basic realm=\"test\"\r\n";
                            }
                            else
                            {
                                body = "<output><version>" + Version + "</version></output>";
                            }
                            // Content-Length uses body.Length, which equals the byte count because
                            // the text is ASCII; with Version "99.0.0" the body is 17 + 6 + 19 =
                            // 42 bytes.
                            byte[] response = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\n" + extra + "Content-Type: text/xml\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n" + body);
                            stream.Write(response, 0, response.Length);
                            stream.Flush();
                        }
                    }
                }
                catch (Exception)
                {
                    // the listener was stopped
                }
            }

            public void Dispose()
            {
                // Stopping the listener makes the blocked AcceptTcpClient throw, which ends Serve
                // through its catch.
                m_listener.Stop();
            }
        }

        /// <summary>
        /// Starts the add-in with all default-proxy traffic sent to the test proxy and answers the
        /// credentials form with OK or Cancel. It returns the captured message box texts, and
        /// through caption the form's title joined to its first control's text.
        /// </summary>
        private static List<string> StartWithProxy(TestProxy proxy, DialogResult answer, out string caption)
        {
            List<string> boxes = new List<string>();
            string seen = null;
            // DefaultWebProxy is process-wide, so the previous proxy is kept and restored in
            // finally.
            IWebProxy systemProxy = WebRequest.DefaultWebProxy;

            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + proxy.Port + "/");
            try
            {
                using (Harness.AnswerMessageBoxes(boxes))
                using (Harness.AnswerForm(f => f.Text == ResourceString.Get("TEXT_42"), f =>
                {
                    seen = f.Text + " " + f.Controls[0].Text;
                    f.Controls.Find("tbName", true)[0].Text = "jdoe";
                    f.Controls.Find("tbPassword", true)[0].Text = "secret";
                    // Any answer other than OK clicks Cancel.
                    ConfigUi.Click((Button)f.Controls.Find(answer == DialogResult.OK ? "btnOK" : "btnCancel", true)[0]);
                }))
                using (Harness harness = Harness.Start())
                {
                    // Gives the update check time to go through the proxy, ask for credentials and
                    // report.
                    Harness.Pump(500);
                }
            }
            finally
            {
                WebRequest.DefaultWebProxy = systemProxy;
            }
            caption = seen;
            return boxes;
        }

        [Fact]
        public void UpdateCheckThroughProxyAsksCredentialsAndShowsNewVersion()
        {
            using (TestProxy proxy = new TestProxy())
            {
                string prompt;
                List<string> boxes = StartWithProxy(proxy, DialogResult.OK, out prompt);

                Assert.Equal(ResourceString.Get("TEXT_42") + " 127.0.0.1", prompt);
                Assert.Contains(proxy.Requests, r => r.StartsWith("POST http://www.update-check.example/get-current-version.php"));
                // Basic authentication sends base64 of "name:password", so this is the header
                // value expected after the form was answered.
                string credentials = Convert.ToBase64String(Encoding.ASCII.GetBytes("jdoe:secret"));
                Assert.Contains(proxy.Requests, r => r.Contains("Proxy-Authorization: Basic " + credentials));
                Assert.Single(boxes);
                Assert.Contains("99.0.0", boxes[0]);
                Assert.Contains(ResourceString.Get("TEXT_39"), boxes[0]);
            }
        }

        [Fact]
        public void UpdateCheckWithCancelledCredentialsShowsNothing()
        {
            using (TestProxy proxy = new TestProxy())
            {
                string prompt;
                List<string> boxes = StartWithProxy(proxy, DialogResult.Cancel, out prompt);

                Assert.NotNull(prompt);
                // After Cancel the add-in must not retry with credentials, and no message box is
                // shown.
                Assert.DoesNotContain(proxy.Requests, r => r.Contains("Proxy-Authorization"));
                Assert.Empty(boxes);
            }
        }
    }
}
