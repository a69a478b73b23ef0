using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools.Ribbon
{
	[TypeIdentifier("E7BFE8E2-64C8-468F-8C69-6DF607A67FE5", "Microsoft.Office.Tools.Ribbon.RibbonControlIdType")]
	public enum RibbonControlIdType
	{
		/// <summary>
		/// Custom is 0 and Office is 1. The values must match the library enum.
		/// </summary>
		Custom,
		Office
	}
}
