/*
 * Declares the IUnknown-based VSTO interface for data cached on a host item. It fills a host
 * item's cached data, starts or stops caching per field or property name, and reports whether that
 * name is cached or needs filling.
 */
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Tools
{
	[Guid("D576C22C-643C-4FB7-B8F1-2B9091456358")]
	[ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface ICachedDataProvider
	{
		bool IsCacheInitialized { get; }

		void FillCachedData(object hostItem);

		void StopCaching(object hostItem, string fieldOrPropertyName);

		void StartCaching(object hostItem, string fieldOrPropertyName);

		bool IsCached(object hostItem, string fieldOrPropertyName);

		bool NeedsFill(object hostItem, string fieldOrPropertyName);
	}
}
