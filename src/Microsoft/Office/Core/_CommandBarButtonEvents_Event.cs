using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Outlook;
using System.Runtime.CompilerServices;

namespace Microsoft.Office.Core
{
    /// <summary>
    /// Names _CommandBarButtonEvents as the source interface that the event below binds to.
    /// </summary>
    [ComEventInterface(typeof(_CommandBarButtonEvents), typeof(_CommandBarButtonEvents))]
	[TypeIdentifier("2df8d04c-5bfa-101b-bde5-00aa0044de52", "Microsoft.Office.Core._CommandBarButtonEvents_Event")]
	[ComImport]
	public interface _CommandBarButtonEvents_Event
	{
		/// <summary>
		/// Adding a handler connects a sink for the dispatch Click declared in
		/// _CommandBarButtonEvents.
		/// </summary>
		event _CommandBarButtonEvents_ClickEventHandler Click;
	}
}
