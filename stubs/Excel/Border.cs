// Stand-in for Excel's interop interfaces: one edge of a range's borders.
namespace Microsoft.Office.Interop.Excel
{
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("00020854-0000-0000-C000-000000000046")]
    public interface Border
    {
        object LineStyle { get; set; }

        object Weight { get; set; }
    }
}
