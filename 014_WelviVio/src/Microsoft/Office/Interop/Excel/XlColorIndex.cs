#pragma warning disable 1591

namespace Microsoft.Office.Interop.Excel
{
    [System.Runtime.InteropServices.TypeIdentifierAttribute("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlColorIndex")]
    public enum XlColorIndex : int
    {

        /// <summary>
        /// Automatic and None are the only special colour codes; ordinary palette indexes are not
        /// listed.
        /// </summary>
        xlColorIndexAutomatic = -4105,

        xlColorIndexNone = -4142,
    }
}
#pragma warning restore 1591
