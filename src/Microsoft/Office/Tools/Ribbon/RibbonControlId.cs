/*
 * Declares the ID that RibbonTab.ControlId holds, pairing OfficeId with a RibbonControlIdType.
 */
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools.Ribbon
{
	[Guid("3e584389-2da9-4cde-bcef-414a8049c476")]
	[ComImport]
	public interface RibbonControlId
	{
		string OfficeId { get; set; }

		RibbonControlIdType ControlIdType { get; set; }
	}
}
