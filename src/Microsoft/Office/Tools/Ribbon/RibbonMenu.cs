/*
 * Declares a VSTO ribbon menu made by RibbonFactory.CreateRibbonMenu. It keeps its controls in
 * Items, raises ItemsLoading as a RibbonControlEventHandler, and has Dynamic and ShowLabel flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools.Ribbon
{
	[Guid("59dc7f42-aca2-484a-9622-1ee34a6cfd7d")]
	[ComImport]
	public interface RibbonMenu : RibbonControl, RibbonComponent, IComponent, IDisposable
	{
		event RibbonControlEventHandler ItemsLoading;

		IList<RibbonControl> Items { get; }

		bool Dynamic { get; set; }

		bool ShowLabel { get; set; }
	}
}
