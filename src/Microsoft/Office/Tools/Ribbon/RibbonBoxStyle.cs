using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools.Ribbon
{
	/// <summary>
	/// Declared as in the VSTO library. Member values must equal the library's.
	/// </summary>
	public enum RibbonBoxStyle
	{
		Horizontal,
		Vertical
	}
}
