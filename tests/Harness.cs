using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using OutlookStandIn;
using OutlookStandIn.Outlook;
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
        /// Answers the next dialog of type T: a timer looks for an open form of that type and runs the
        /// action on it (set fields, click OK) once it is shown. Call before the code that shows the
        /// dialog modally. The returned timer is stopped once the action ran; dispose it to give up.
        /// </summary>
        public static Timer AnswerDialog<T>(Action<T> action) where T : Form
        {
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form is T && form.Visible)
                    {
                        timer.Stop();
                        action((T)form);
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
