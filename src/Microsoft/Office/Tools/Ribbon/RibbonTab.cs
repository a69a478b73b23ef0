/*
 * Declares a VSTO ribbon tab made by RibbonFactory.CreateRibbonTab. Groups lists its RibbonGroups,
 * and ControlId identifies the tab.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools.Ribbon
{
	[Guid("b2c81178-b119-41af-b358-46460ae005d9")]
	[ComImport]
	public interface RibbonTab : RibbonComponent, IComponent, IDisposable
	{
		IList<RibbonGroup> Groups { get; }

		RibbonControlId ControlId { get; set; }
	}
}
