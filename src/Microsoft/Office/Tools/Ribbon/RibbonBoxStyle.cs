using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools.Ribbon
{
	/// <summary>
	/// Matched by scope GUID and full name. Member values must equal the library's.
	/// </summary>
	[TypeIdentifier("E7BFE8E2-64C8-468F-8C69-6DF607A67FE5", "Microsoft.Office.Tools.Ribbon.RibbonBoxStyle")]
	public enum RibbonBoxStyle
	{
		Horizontal,
		Vertical
	}
}
