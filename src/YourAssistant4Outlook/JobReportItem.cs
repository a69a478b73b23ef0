using System;

namespace YourAssistant4Outlook
{
    /// <summary>
    /// Define item of a report.
    /// </summary>
    public class JobReportItem
    {
        /// <summary>
        /// All item have a type.
        /// </summary>
        public enum JobReportItemType
        {
            /// <summary>
            /// First member, so it is the default value of the enum.
            /// </summary>
            none,
            information,
            error,
            failure
        } ;

        // Index of the item.
        private int m_index;
        // Item type.
        private JobReportItemType m_type;
        // Item description test.
        private string m_description;

        /// <summary>
        /// The index of the item.
        /// </summary>
        public int Index
        {
            get { return m_index; }
        }

        /// <summary>
        /// The item type.
        /// </summary>
        public JobReportItemType  Type
        {
            get { return m_type; }
        }

        /// <summary>
        /// Item description text.
        /// </summary>
        public string Text
        {
            get { return m_description; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="index">index of the item</param>
        /// <param name="type">type of the item</param>
        /// <param name="text">description text of the item</param>
        public JobReportItem(int index, JobReportItemType type, string text)
        {
            // Fields are set only here, so an item never changes after creation; the index is
            // stored as given, without a range check.
            m_index = index;
            m_type  = type;
            m_description = text;
        }
    }
}
