/*
 * Color index codes; xlColorIndexAutomatic is BorderAround's default ColorIndex.
 */
#pragma warning disable 1591

namespace Microsoft.Office.Interop.Excel
{
    public enum XlColorIndex : int
    {

        xlColorIndexAutomatic = -4105,

        xlColorIndexNone = -4142,
    }
}
#pragma warning restore 1591
