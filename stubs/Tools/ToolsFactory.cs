// Stand-in for the VSTO factory that Outlook hands to the add-in: it makes the ribbon factory and the
// add-in's (empty) custom task pane collection.
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Ribbon;

namespace OutlookStandIn.Tools
{
    public class ToolsFactory : Microsoft.Office.Tools.Outlook.Factory
    {
        private StandInRibbonFactory m_ribbonFactory = new StandInRibbonFactory();

        public RibbonFactory GetRibbonFactory()
        {
            return m_ribbonFactory;
        }

        public CustomTaskPaneCollection CreateCustomTaskPaneCollection(IServiceProvider serviceProvider, IHostItemProvider hostItemProvider, string primaryCookie, string identifier, object containerComponent)
        {
            return new StandInCustomTaskPaneCollection();
        }
    }

    public class StandInCustomTaskPaneCollection : CustomTaskPaneCollection
    {
        /// <summary>
        /// Nothing in this stub adds to the list, so enumeration and Dispose see no panes, unlike
        /// VSTO's collection, whose Add creates panes.
        /// </summary>
        private List<CustomTaskPane> m_panes = new List<CustomTaskPane>();

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public void Dispose()
        {
            foreach (CustomTaskPane pane in m_panes)
            {
                pane.Dispose();
            }
            m_panes.Clear();
        }

        public IEnumerator<CustomTaskPane> GetEnumerator()
        {
            return m_panes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_panes.GetEnumerator();
        }
    }
}
