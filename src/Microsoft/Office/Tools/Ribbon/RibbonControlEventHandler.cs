using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools.Ribbon
{
	/// <summary>
	/// Embedded delegate matched by scope and name, so its signature must not change.
	/// </summary>
	[TypeIdentifier("E7BFE8E2-64C8-468F-8C69-6DF607A67FE5", "Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler")]
	public delegate void RibbonControlEventHandler(object sender, RibbonControlEventArgs e);
}
