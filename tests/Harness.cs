using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using OutlookStandIn;
using OutlookStandIn.Outlook;
using YourAssistant4Outlook.Senders_Db;
using Xunit;

// The tests share the registry, the add-in's statics and the WinForms message loop: one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace YourAssistant4Outlook.Tests
{
    /// <summary>
    /// Starts the add-in in the stand-in Outlook as the stand-in's Program.Main does (without running
    /// the message loop), on a fresh registry and a copy of a mailbox file; pumps the message loop;
    /// answers modal dialogs. Dispose closes the explorer and shuts the add-in down.
    /// </summary>
    public sealed class Harness : IDisposable
    {
        public const string AddInRegistryKey = "Software\\YourAssistant add-in";

        private AddInHost m_host;
        private string m_mailboxPath;

        private Harness(AddInHost host, string mailboxPath)
        {
            m_host = host;
            m_mailboxPath = mailboxPath;
        }

        /// <summary>
        /// The sample mailbox beside the tests.
        /// </summary>
        public static string SampleMailbox
        {
            get
            {
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleMailbox.xml");
            }
        }

        /// <summary>
        /// Starts the add-in on a copy of the mailbox file (the sample mailbox when none is given).
        /// keepRegistry leaves the add-in's registry key as an earlier start left it.
        /// </summary>
        public static Harness Start(string mailboxPath = null, bool keepRegistry = false)
        {
            if (!keepRegistry)
            {
                Registry.CurrentUser.DeleteSubKeyTree(AddInRegistryKey, false);
            }
            ResetStatics();
            string copy = Path.Combine(Path.GetTempPath(), "mailbox-" + Guid.NewGuid().ToString("N") + ".xml");
            File.Copy(mailboxPath ?? SampleMailbox, copy);
            Harness harness = new Harness(AddInHost.Start(copy), copy);
            Pump();
            return harness;
        }

        public AddInHost Host
        {
            get
            {
                return m_host;
            }
        }

        public OutlookApplication Outlook
        {
            get
            {
                return m_host.Application;
            }
        }

        public ExplorerWindow Explorer
        {
            get
            {
                return m_host.Explorer;
            }
        }

        public ThisAddIn AddIn
        {
            get
            {
                return m_host.AddIn;
            }
        }

        /// <summary>
        /// The folder at a path such as "\\Mailbox - John Doe\Projects\Alpha".
        /// </summary>
        public OutlookFolder Folder(string folderPath)
        {
            string[] names = folderPath.TrimStart('\\').Split('\\');
            foreach (OutlookStore store in Outlook.Mailbox.Stores)
            {
                if (store.DisplayName == names[0])
                {
                    return store.GetFolder(String.Join("\\", names, 1, names.Length - 1));
                }
            }
            return null;
        }

        /// <summary>
        /// Clears the write-once statics of the add-in's Globals and the runtime's list of open
        /// ribbons, so the add-in can be started again in the same process.
        /// </summary>
        public static void ResetStatics()
        {
            foreach (string name in new string[] { "_ThisAddIn", "_factory", "_ThisRibbonCollection", "_ThisFormRegionCollection" })
            {
                FieldInfo field = typeof(Globals).GetField(name, BindingFlags.NonPublic | BindingFlags.Static);
                if (field != null)
                {
                    field.SetValue(null, null);
                }
            }
            lock (Microsoft.Office.Tools.Ribbon.RibbonBase.s_openRibbons)
            {
                Microsoft.Office.Tools.Ribbon.RibbonBase.s_openRibbons.Clear();
            }
        }

        /// <summary>
        /// Runs the message loop until the condition holds or the time is up; returns the condition.
        /// </summary>
        public static bool Pump(Func<bool> until, int timeoutMs = 5000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!until())
            {
                if (DateTime.Now > end)
                {
                    return false;
                }
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>
        /// Runs the message loop for a while, so posted work (window updates, events after a move) is
        /// done.
        /// </summary>
        public static void Pump(int ms = 200)
        {
            Pump(delegate
            {
                return false;
            }, ms);
        }

        /// <summary>
        /// The item with this subject in the folder.
        /// </summary>
        public static OutlookItem Item(OutlookFolder folder, string subject)
        {
            return folder.GetItems().FirstOrDefault(i => i.Subject == subject);
        }

        /// <summary>
        /// Adds the Outlook store of this name to the database as a sorting or an archiving store, as
        /// the database editor does, without saving.
        /// </summary>
        public static MessageStoreInfo Store(Harness harness, string name, bool isArchiving)
        {
            OutlookStore outlookStore = harness.Outlook.Mailbox.Stores.First(s => s.DisplayName == name);
            MessageStoreInfo store = new MessageStoreInfo();
            store.Name = outlookStore.DisplayName;
            store.MapiID = outlookStore.StoreID;
            store.Type = outlookStore.ExchangeStoreType;
            store.Id = harness.AddIn.Db.MessageStores.GenerateId();
            store.SetNew(!isArchiving, isArchiving);
            Assert.True(harness.AddIn.Db.AddMessgeStore(store));
            return store;
        }

        /// <summary>
        /// The control of this name on the form, also inside containers.
        /// </summary>
        public static T Control<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// Answers the next shown form that matches: runs the action on it once. Call before the code
        /// that shows the form modally. The returned timer is stopped once the action ran; dispose it
        /// to give up.
        /// </summary>
        public static Timer AnswerForm(Func<Form, bool> match, Action<Form> action)
        {
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Visible && match(form))
                    {
                        timer.Stop();
                        action(form);
                        return;
                    }
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Answers the next dialog of type T: runs the action on it (set fields, click OK) once it is
        /// shown, as AnswerForm. Given a list of errors, an exception of the action closes the dialog
        /// and is kept in the list, so the test fails instead of waiting.
        /// </summary>
        public static Timer AnswerDialog<T>(Action<T> action, List<Exception> errors = null) where T : Form
        {
            return AnswerForm(form => form is T, form =>
            {
                try
                {
                    action((T)form);
                }
                catch (Exception e) when (errors != null)
                {
                    errors.Add(e);
                    form.AutoValidate = AutoValidate.Disable;
                    form.Close();
                    // a form whose own checks keep it open is closed for good
                    if (form.Visible)
                        form.Dispose();
                }
            });
        }

        /// <summary>
        /// Answers every message box with OK and collects its text.
        /// </summary>
        public static Timer AnswerMessageBoxes(List<string> texts)
        {
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.GetType().Name == "MessageBoxForm" && form.Visible && !form.IsDisposed && form.Tag == null)
                    {
                        form.Tag = "answered";
                        // the message is a field of the message box form, which paints it
                        FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        texts.Add(form.Text + ": " + (text != null ? text.GetValue(form) : ""));
                        form.DialogResult = DialogResult.OK;
                        return;
                    }
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Closes the explorer (and so the inspectors) and runs the add-in's shutdown.
        /// </summary>
        public void Dispose()
        {
            // Outlook ends its process after shutdown; here the next test goes on in this one, so the
            // archiving manager's timer is stopped lest it run that test's plans.
            if (m_host.AddIn.ArchivingManager != null)
            {
                ((System.Windows.Forms.Timer)typeof(ArchivingManager).GetField("m_activityTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m_host.AddIn.ArchivingManager)).Stop();
            }
            m_host.Stop();
            Pump(100);
            File.Delete(m_mailboxPath);
        }
    }
}
