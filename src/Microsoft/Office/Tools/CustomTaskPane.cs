using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools
{
	/// <summary>
	/// The element type of CustomTaskPaneCollection. The add-in creates no task pane, so no member is used.
	/// </summary>
	public interface CustomTaskPane : IDisposable
	{
	}
}
