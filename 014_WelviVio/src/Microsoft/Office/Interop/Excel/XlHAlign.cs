/*
 * Horizontal alignment codes for Range.HorizontalAlignment. The center, distributed and justify
 * integers also appear in XlVAlign.
 */
#pragma warning disable 1591

namespace Microsoft.Office.Interop.Excel
{
    public enum XlHAlign : int
    {

        xlHAlignCenter = -4108,

        xlHAlignCenterAcrossSelection = 7,

        xlHAlignDistributed = -4117,

        xlHAlignFill = 5,

        xlHAlignGeneral = 1,

        xlHAlignJustify = -4130,

        xlHAlignLeft = -4131,

        xlHAlignRight = -4152,
    }
}
#pragma warning restore 1591
