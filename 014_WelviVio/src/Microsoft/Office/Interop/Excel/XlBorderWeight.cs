#pragma warning disable 1591

namespace Microsoft.Office.Interop.Excel
{
    [System.Runtime.InteropServices.TypeIdentifierAttribute("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlBorderWeight")]
    public enum XlBorderWeight : int
    {

        xlHairline = 1,

        /// <summary>
        /// xlMedium is negative while the others are small positives, so weights cannot be ordered
        /// by value.
        /// </summary>
        xlMedium = -4138,

        xlThick = 4,

        xlThin = 2,
    }
}
#pragma warning restore 1591
