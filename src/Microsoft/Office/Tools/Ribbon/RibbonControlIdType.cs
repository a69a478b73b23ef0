/*
 * Lists the kinds of RibbonControlId: Custom is 0 and therefore the default, and Office is 1.
 */
using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools.Ribbon
{
	public enum RibbonControlIdType
	{
		Custom,
		Office
	}
}
