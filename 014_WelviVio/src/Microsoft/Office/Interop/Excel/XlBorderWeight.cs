/*
 * Border weight codes that are passed over COM as their exact integers, so renumbering them breaks
 * calls.
 */
#pragma warning disable 1591

namespace Microsoft.Office.Interop.Excel
{
    public enum XlBorderWeight : int
    {

        xlHairline = 1,

        xlMedium = -4138,

        xlThick = 4,

        xlThin = 2,
    }
}
#pragma warning restore 1591
