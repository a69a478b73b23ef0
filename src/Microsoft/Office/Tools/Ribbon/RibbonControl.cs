/*
 * Declares the VSTO base for ribbon controls, adding Enabled to RibbonComponent; box, group and
 * menu Items lists hold this type.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools.Ribbon
{
	[Guid("19509b89-9091-4063-a495-f688299c8c3a")]
	[ComImport]
	public interface RibbonControl : RibbonComponent, IComponent, IDisposable
	{
		bool Enabled { get; set; }
	}
}
