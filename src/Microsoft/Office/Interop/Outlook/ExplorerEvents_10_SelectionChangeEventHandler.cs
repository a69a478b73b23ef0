/*
 * Parameterless handler type for the explorer's selection-change event.
 */
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
	public delegate void ExplorerEvents_10_SelectionChangeEventHandler();
}
