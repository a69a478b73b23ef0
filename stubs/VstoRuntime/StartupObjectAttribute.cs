// Stand-in for the VSTO runtime attribute that marks ThisAddIn as the add-in's start object.
using System;

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StartupObjectAttribute : Attribute
    {
        private int m_order;

        public StartupObjectAttribute(int order)
        {
            m_order = order;
        }

        public int Order
        {
            get
            {
                return m_order;
            }
        }
    }
}
