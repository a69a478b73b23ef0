// Stand-in for the VSTO runtime classes Microsoft.Office.Tools.Ribbon.RibbonBase and
// RibbonCollectionBase. A ribbon is a component with tabs, a context (the window it belongs to) and a
// Load event; the stand-in host creates one per window, sets its Context and raises Load.
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Microsoft.Office.Tools.Ribbon
{
    public class RibbonBase : Component
    {
        // The ribbons that are open, newest last; RibbonCollectionBase.GetRibbon looks here.
        internal static List<RibbonBase> s_openRibbons = new List<RibbonBase>();

        private RibbonFactory m_factory;
        private object m_context;
        private List<RibbonTab> m_tabs = new List<RibbonTab>();

        public event RibbonUIEventHandler Load;

        public RibbonBase(RibbonFactory factory)
        {
            m_factory = factory;
        }

        public RibbonFactory Factory
        {
            get
            {
                return m_factory;
            }
        }

        /// <summary>
        /// The window that shows the ribbon: an Inspector for an inspector ribbon.
        /// </summary>
        public object Context
        {
            get
            {
                return m_context;
            }
            internal set
            {
                m_context = value;
            }
        }

        public string Name { get; set; }

        public string RibbonType { get; set; }

        public IList<RibbonTab> Tabs
        {
            get
            {
                return m_tabs;
            }
        }

        /// <summary>
        /// Called by the host once the ribbon is shown in its window.
        /// </summary>
        internal void OnLoad(RibbonUIEventArgs e)
        {
            lock (s_openRibbons)
            {
                s_openRibbons.Remove(this);
                s_openRibbons.Add(this);
            }
            if (Load != null)
            {
                Load(this, e);
            }
        }

        /// <summary>
        /// Called by the host when the window of the ribbon closes.
        /// </summary>
        internal void OnClose()
        {
            lock (s_openRibbons)
            {
                s_openRibbons.Remove(this);
            }
            Dispose();
        }
    }

    public class RibbonCollectionBase
    {
        private RibbonFactory m_factory;

        public RibbonCollectionBase(RibbonFactory factory)
        {
            m_factory = factory;
        }

        /// <summary>
        /// Returns the most recently loaded open ribbon of type T, or null when none is open.
        /// </summary>
        protected T GetRibbon<T>() where T : RibbonBase
        {
            lock (RibbonBase.s_openRibbons)
            {
                for (int i = RibbonBase.s_openRibbons.Count - 1; i >= 0; i--)
                {
                    if (RibbonBase.s_openRibbons[i] is T)
                    {
                        return (T)RibbonBase.s_openRibbons[i];
                    }
                }
            }
            return null;
        }
    }
}
