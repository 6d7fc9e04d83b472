/*
 * Selects one border through the Borders indexer. Each value is the integer that the COM side
 * expects.
 */
#pragma warning disable 1591

namespace Microsoft.Office.Interop.Excel
{
    public enum XlBordersIndex : int
    {

        xlInsideHorizontal = 12,

        xlInsideVertical = 11,

        xlDiagonalDown = 5,

        xlDiagonalUp = 6,

        xlEdgeBottom = 9,

        xlEdgeLeft = 7,

        xlEdgeRight = 10,

        xlEdgeTop = 8,
    }
}
#pragma warning restore 1591
