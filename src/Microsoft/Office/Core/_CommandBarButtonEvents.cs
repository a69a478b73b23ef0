/*
 * Declares the Office command bar button's dispatch event interface, whose Click passes the
 * clicked button and a by-ref cancel flag, plus a delegate with the same signature for handling
 * that event in managed code.
 */
using Microsoft.Win32;
using System;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;

namespace Microsoft.Office.Core
{
    [ComImport]
    [Guid("000C0351-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _CommandBarButtonEvents
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.PreserveSig)]
        void Click(
            [MarshalAs(UnmanagedType.Interface)] [In] CommandBarButton Ctrl,
            [In, Out] ref bool CancelDefault);
    }

    public delegate void _CommandBarButtonEvents_ClickEventHandler([MarshalAs(UnmanagedType.Interface)][In] CommandBarButton Ctrl, [In][Out] ref bool CancelDefault);
}
