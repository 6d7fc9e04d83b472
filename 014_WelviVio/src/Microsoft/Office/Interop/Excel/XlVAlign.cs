/*
 * Vertical alignment codes for Range.VerticalAlignment, sent as their exact integers.
 */
#pragma warning disable 1591

namespace Microsoft.Office.Interop.Excel
{
    public enum XlVAlign : int
    {

        xlVAlignBottom = -4107,

        xlVAlignCenter = -4108,

        xlVAlignDistributed = -4117,

        xlVAlignJustify = -4130,

        xlVAlignTop = -4160,
    }
}
#pragma warning restore 1591
