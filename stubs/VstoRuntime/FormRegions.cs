// Stand-in for the VSTO runtime's form-region types, which the generated Globals.FormRegions names.
// The add-in has no form regions, so the collection is always empty.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Office.Tools.Outlook
{
    public interface IFormRegion : IDisposable
    {
    }

    public class FormRegionCollectionBase : ReadOnlyCollection<IFormRegion>
    {
        public FormRegionCollectionBase(IList<IFormRegion> list)
            : base(list)
        {
        }
    }
}
