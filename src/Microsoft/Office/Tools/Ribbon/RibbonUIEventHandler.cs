using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools.Ribbon
{
	/// <summary>
	/// Embedded delegate matched by scope GUID and full name, so keep both unchanged.
	/// </summary>
	[TypeIdentifier("E7BFE8E2-64C8-468F-8C69-6DF607A67FE5", "Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler")]
	public delegate void RibbonUIEventHandler(object sender, RibbonUIEventArgs e);
}
