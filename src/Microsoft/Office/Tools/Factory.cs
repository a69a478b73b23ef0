/*
 * Declares the VSTO factory that hands out the RibbonFactory and builds task pane collections. It
 * is IUnknown-based, so calls bind to vtable slots in declaration order, and its members must not
 * be reordered.
 */
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Ribbon;
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools
{
	[Guid("857D6117-1E7B-422B-A9E3-F907304C709A")]
	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface Factory
	{
		RibbonFactory GetRibbonFactory();

		CustomTaskPaneCollection CreateCustomTaskPaneCollection(IServiceProvider serviceProvider, IHostItemProvider hostItemProvider, string primaryCookie, string identifier, object containerComponent);
	}
}
