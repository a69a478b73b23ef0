namespace Microsoft.Office.Interop.Outlook {
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Contains the set of Outlook items currently selected in an explorer.
    /// </summary>
    [ComImport]
    [Guid("00063087-0000-0000-C000-000000000046")]
    public interface Selection : IEnumerable {
        
        /// <summary>
        /// Returns the number of items in the selection.
        /// </summary>
        int Count {
            // Counting is 1-based, so an empty selection gives 0 and valid indexes run from 1 to
            // Count.
            [DispId(80)]
            get;
        }
        
        /// <summary>
        /// Returns the selected item at the specified index.
        /// </summary>
        object this[[In, MarshalAs(UnmanagedType.Struct)] object Index] {
            // Index is passed as a VARIANT and starts at 1. The result is IDispatch and must be
            // cast to the expected item type.
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }
    }
}
