/*
 * Declares the VSTO base that RibbonControl, RibbonGroup and RibbonTab extend, adding Tag, Name
 * and the SuspendLayout, ResumeLayout and PerformLayout calls to IComponent.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools.Ribbon
{
	[Guid("09b06894-74de-44ff-9d48-9661ae639f41")]
	[ComImport]
	public interface RibbonComponent : IComponent, IDisposable
	{
		object Tag { get; set; }

		string Name { get; set; }

		void ResumeLayout(bool performLayout);

		void PerformLayout();

		void SuspendLayout();
	}
}
