using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools.Ribbon
{
	/// <summary>
	/// A line between the items of a group or menu; it is a control so it can be added to Items.
	/// </summary>
	public interface RibbonSeparator : RibbonControl, RibbonComponent, IComponent, IDisposable
	{
	}
}
