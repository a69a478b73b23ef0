/*
 * Declares the VSTO collection of custom task panes, which is enumerable as CustomTaskPane,
 * disposable, and created by Factory.CreateCustomTaskPaneCollection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools
{
	[DefaultMember("Item"), Guid("c3a84bf1-e95b-4d23-952d-59e35673958e")]
	[ComImport]
	public interface CustomTaskPaneCollection : IEnumerable<CustomTaskPane>, IEnumerable, IDisposable
	{
		void BeginInit();
		void EndInit();
	}
}
