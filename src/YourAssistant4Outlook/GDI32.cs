using System;
using System.Drawing;

namespace YourAssistant4Outlook
{
    /// <summary>
    /// Wrapper class for the GDI32.dll Windows (unmanaged) library.
    /// </summary>
    public sealed class GDI32
    {
        /// <summary>
        /// Allow to delete an API object (ie Bitmap object).
        /// </summary>
        /// <param name="hObject">Handle of the object to delete</param>
        /// <returns>True if success, false otherwise</returns>
        [System.Runtime.InteropServices.DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
        public static extern bool DeleteObject(IntPtr hObject);

        // Private constructor to prevent instanciation.
        private GDI32()
        {

        }
    }
}
