// Stand-in for what Outlook does to load and unload an add-in (DESIGN.md, "What Outlook does"): it
// reads the mailbox, creates the application with its explorer, creates the factory and the add-in,
// and runs the add-in's Initialize, InitializeDataBindings and FinishInitialization (which raises
// Startup); Stop closes the windows and runs OnShutdown (which raises Shutdown). Program.Main and the
// tests both start the add-in through here.
using System;
using System.Windows.Forms;
using OutlookStandIn.Outlook;
using OutlookStandIn.Tools;
using YourAssistant4Outlook;

namespace OutlookStandIn
{
    public class AddInHost : IServiceProvider
    {
        private OutlookApplication m_application;
        private ToolsFactory m_factory;
        private ThisAddIn m_addIn;
        private bool m_stopped;

        /// <summary>
        /// Starts Outlook on a mailbox file and loads the add-in into it; call on the UI thread.
        /// </summary>
        public static AddInHost Start(string mailboxPath)
        {
            AddInHost host = new AddInHost();
            host.m_application = new OutlookApplication(Mailbox.Load(mailboxPath));
            host.m_application.AddInAssembly = typeof(ThisAddIn).Assembly;
            host.m_factory = new ToolsFactory();
            host.m_addIn = new ThisAddIn(host.m_factory, host);
            host.m_addIn.Load();
            return host;
        }

        public OutlookApplication Application
        {
            get
            {
                return m_application;
            }
        }

        public ExplorerWindow Explorer
        {
            get
            {
                return m_application.Explorer;
            }
        }

        public ThisAddIn AddIn
        {
            get
            {
                return m_addIn;
            }
        }

        /// <summary>
        /// The host items the add-in asks for: the Outlook Application.
        /// </summary>
        public object GetService(Type serviceType)
        {
            if (serviceType == typeof(Microsoft.Office.Interop.Outlook.Application))
            {
                return m_application;
            }
            return null;
        }

        /// <summary>
        /// Closes the explorer and the inspectors, and shuts the add-in down; once only.
        /// </summary>
        public void Stop()
        {
            if (m_stopped)
            {
                return;
            }
            m_stopped = true;
            if (!m_application.Explorer.IsDisposed)
            {
                m_application.Explorer.Close();
                m_application.Explorer.Dispose();
            }
            m_addIn.Unload();
        }
    }
}
