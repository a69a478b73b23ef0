/*
 * Declares the IUnknown-based VSTO factory, got from Factory.GetRibbonFactory, that creates boxes,
 * buttons, groups, menus, separators and tabs. RibbonPosition gives the statics that build a
 * RibbonGroup's Position.
 */
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools.Ribbon
{
	[Guid("1012BDD2-303F-4464-A64B-3026BD91C31E")]
	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface RibbonFactory
	{
		RibbonPositionStatics RibbonPosition { get; }

		RibbonBox CreateRibbonBox();

		RibbonButton CreateRibbonButton();

		RibbonGroup CreateRibbonGroup();

		RibbonMenu CreateRibbonMenu();

		RibbonSeparator CreateRibbonSeparator();

		RibbonTab CreateRibbonTab();
	}
}
