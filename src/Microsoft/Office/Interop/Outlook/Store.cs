/*
 * Declares the store and store-collection COM interfaces by GUID; each takes all its members from
 * its underscored base.
 */
namespace Microsoft.Office.Interop.Outlook
{
    using System.Runtime.InteropServices;

    [ComImport, Guid("000630C7-0000-0000-C000-000000000046")]
    public interface Store : _Store
    {
    }

    [ComImport, Guid("000630C6-0000-0000-C000-000000000046")]
    public interface Stores : _Stores
    {
    }
}
