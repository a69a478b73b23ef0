using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools.Ribbon
{
	/// <summary>
	/// Embedded delegate matched by scope GUID and full name, so keep both unchanged.
	/// </summary>
	public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);
}
