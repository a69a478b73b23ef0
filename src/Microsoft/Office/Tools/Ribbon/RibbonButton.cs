/*
 * Declares a VSTO ribbon button made by RibbonFactory.CreateRibbonButton. Click raises a
 * RibbonControlEventHandler, and ControlSize, Label, ShowImage and ShowLabel set how the button
 * appears.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools.Ribbon
{
	[Guid("b57e6217-33f2-46bf-9625-c313526de60c")]
	[ComImport]
	public interface RibbonButton : RibbonControl, RibbonComponent, IComponent, IDisposable
	{
		event RibbonControlEventHandler Click;

		Microsoft.Office.Core.RibbonControlSize ControlSize { get; set; }

		string Label { get; set; }

		bool ShowImage { get; set; }

		bool ShowLabel { get; set; }
	}
}
