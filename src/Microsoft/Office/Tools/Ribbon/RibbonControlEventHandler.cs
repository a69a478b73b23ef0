using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools.Ribbon
{
	/// <summary>
	/// Declared as in the VSTO library, so its signature must not change.
	/// </summary>
	public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);
}
