using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools.Ribbon
{
	/// <summary>
	/// Passed to RibbonUIEventHandler, for example with the ribbon's Load. No member is used.
	/// </summary>
	public interface RibbonUIEventArgs
	{
	}
}
