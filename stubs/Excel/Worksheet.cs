// Stand-in for Excel's interop interfaces: a worksheet. Range, Cells and Columns are the whole
// sheet, indexed by cell names ("A1", "B3"), by row and column, or by columns ("A:A").
namespace Microsoft.Office.Interop.Excel
{
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("000208D8-0000-0000-C000-000000000046")]
    public interface Worksheet
    {
        string Name { get; set; }

        Range Range { get; }

        Range Cells { get; }

        Range Columns { get; }

        Range UsedRange { get; }

        PageSetup PageSetup { get; }

        void Copy(object Before, object After);
    }
}
