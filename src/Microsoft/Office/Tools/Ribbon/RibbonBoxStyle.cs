using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools.Ribbon
{
	/// <summary>
	/// Matched by scope GUID and full name. Member values must equal the library's.
	/// </summary>
	public enum RibbonBoxStyle
	{
		Horizontal,
		Vertical
	}
}
