/*
 * Declares the VSTO helper reached through RibbonFactory.RibbonPosition, whose BeforeOfficeId
 * turns an Office control ID into a RibbonPosition.
 */
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools.Ribbon
{
	[Guid("0ae5cb5a-b4b1-40e5-89fa-bb21334f5063")]
	[ComImport]
	public interface RibbonPositionStatics
	{
		RibbonPosition BeforeOfficeId(string officeId);
	}
}
