/*
 * Declares a VSTO ribbon box, a RibbonControl made by RibbonFactory.CreateRibbonBox that holds
 * child controls in Items and arranges them by BoxStyle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools.Ribbon
{
	[Guid("e351eac0-961f-458a-8811-58090e3198ef")]
	[ComImport]
	public interface RibbonBox : RibbonControl, RibbonComponent, IComponent, IDisposable
	{
		RibbonBoxStyle BoxStyle { get; set; }

		IList<RibbonControl> Items { get; }
	}
}
