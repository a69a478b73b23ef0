using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools.Ribbon
{
	/// <summary>
	/// Where a group sits among the built-in ones; made by RibbonPositionStatics. No member is used.
	/// </summary>
	public interface RibbonPosition
	{
	}
}
