/*
 * Orders SortFolder objects by EmailsCount, ascending, with equal counts comparing as 0.
 */
using System.Collections.Generic;

namespace YourAssistant4Outlook.Senders_Db
{
    public class FoldersComparer : IComparer<SortFolder>
    {
        public int Compare(SortFolder f1, SortFolder f2)
        {
            if (f1.EmailsCount < f2.EmailsCount)
                return -1;
             
            if (f1.EmailsCount > f2.EmailsCount)
                return 1;
            
            return (0);
        }   
    }
}
