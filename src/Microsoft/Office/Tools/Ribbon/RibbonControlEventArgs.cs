using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools.Ribbon
{
	/// <summary>
	/// Passed to RibbonControlEventHandler. The handlers use only the sender.
	/// </summary>
	public interface RibbonControlEventArgs
	{
	}
}
