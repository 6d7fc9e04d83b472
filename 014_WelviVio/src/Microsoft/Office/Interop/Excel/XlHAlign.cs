#pragma warning disable 1591

namespace Microsoft.Office.Interop.Excel
{
    [System.Runtime.InteropServices.TypeIdentifierAttribute("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlHAlign")]
    public enum XlHAlign : int
    {

        /// <summary>
        /// Centre shares -4108 with vertical centre.
        /// </summary>
        xlHAlignCenter = -4108,

        xlHAlignCenterAcrossSelection = 7,

        xlHAlignDistributed = -4117,

        xlHAlignFill = 5,

        /// <summary>
        /// General aligns by data type: text left, numbers right.
        /// </summary>
        xlHAlignGeneral = 1,

        xlHAlignJustify = -4130,

        xlHAlignLeft = -4131,

        xlHAlignRight = -4152,
    }
}
#pragma warning restore 1591
