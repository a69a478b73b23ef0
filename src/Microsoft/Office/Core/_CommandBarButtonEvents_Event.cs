/*
 * Exposes the button's Click as a .NET event; the attribute maps subscriptions onto the dispatch
 * event interface.
 */
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Outlook;
using System.Runtime.CompilerServices;

namespace Microsoft.Office.Core
{
    [ComEventInterface(typeof(_CommandBarButtonEvents), typeof(_CommandBarButtonEvents))]
	public interface _CommandBarButtonEvents_Event
	{
		event _CommandBarButtonEvents_ClickEventHandler Click;
	}
}
