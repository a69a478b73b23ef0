/*
 * Declares a VSTO ribbon group that RibbonTab.Groups holds. It keeps its controls in Items, can be
 * hidden through Visible, and is placed by a Position such as one from BeforeOfficeId.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools.Ribbon
{
	[Guid("5d8ffee9-0105-497d-af15-6dcc5cc78310")]
	[ComImport]
	public interface RibbonGroup : RibbonComponent, IComponent, IDisposable
	{
		IList<RibbonControl> Items { get; }

		RibbonPosition Position { get; set; }

		bool Visible { get; set; }
	}
}
