using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools.Outlook
{
	/// <summary>
	/// The factory the Outlook host hands to the add-in. Only the members of the base factory are used.
	/// </summary>
	public interface Factory : Microsoft.Office.Tools.Factory
	{
	}
}
