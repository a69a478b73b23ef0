using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools
{
	/// <summary>
	/// Gives a task-pane collection access to its host item. No member is used; the add-in passes null.
	/// </summary>
	public interface IHostItemProvider
	{
	}
}
