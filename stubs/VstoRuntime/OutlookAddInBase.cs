// Stand-in for the VSTO runtime class Microsoft.Office.Tools.Outlook.OutlookAddInBase: the base class
// of ThisAddIn. It keeps the factory and the host's service provider, hands out the host's Application
// and raises Startup and Shutdown. Load and Unload are the entries the stand-in host calls in place of
// Outlook.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Microsoft.Office.Tools.Outlook
{
    public class OutlookAddInBase : ISupportInitialize
    {
        private Factory m_factory;
        private IServiceProvider m_serviceProvider;
        private string m_primaryCookie;
        private string m_identifier;

        public event EventHandler Startup;
        public event EventHandler Shutdown;

        public OutlookAddInBase(Factory factory, IServiceProvider serviceProvider, string primaryCookie, string identifier)
        {
            m_factory = factory;
            m_serviceProvider = serviceProvider;
            m_primaryCookie = primaryCookie;
            m_identifier = identifier;
        }

        /// <summary>
        /// The cached-data host; this runtime caches no data.
        /// </summary>
        protected ICachedDataProvider DataHost
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the host object of the given type, asked from the host's service provider.
        /// </summary>
        protected T GetHostItem<T>(Type type, string primaryCookie)
        {
            return (T)m_serviceProvider.GetService(type);
        }

        /// <summary>
        /// The add-in has no form regions.
        /// </summary>
        public IList<IFormRegion> GetFormRegions()
        {
            return new List<IFormRegion>();
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected virtual void Initialize()
        {
        }

        protected virtual void InitializeDataBindings()
        {
        }

        protected virtual void FinishInitialization()
        {
        }

        protected void OnStartup()
        {
            if (Startup != null)
            {
                Startup(this, EventArgs.Empty);
            }
        }

        protected virtual void OnShutdown()
        {
            if (Shutdown != null)
            {
                Shutdown(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// What Outlook does when it loads the add-in: initialise it and raise Startup.
        /// </summary>
        internal void Load()
        {
            Initialize();
            InitializeDataBindings();
            FinishInitialization();
        }

        /// <summary>
        /// What Outlook does when it closes: raise Shutdown.
        /// </summary>
        internal void Unload()
        {
            OnShutdown();
        }
    }
}
