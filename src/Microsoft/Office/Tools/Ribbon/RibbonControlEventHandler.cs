using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools.Ribbon
{
	/// <summary>
	/// Embedded delegate matched by scope and name, so its signature must not change.
	/// </summary>
	public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);
}
