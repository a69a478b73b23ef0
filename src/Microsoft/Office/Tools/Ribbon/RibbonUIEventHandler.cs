using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools.Ribbon
{
	/// <summary>
	/// Declared as in the VSTO library, so keep its name and signature unchanged.
	/// </summary>
	public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);
}
