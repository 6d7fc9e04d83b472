// Stand-in for Excel's interop interfaces: a workbook.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Declares only these four members, while Excel's Workbook interface has many more.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("000208DA-0000-0000-C000-000000000046")]
    public interface Workbook
    {
        Sheets Sheets { get; }

        Sheets Worksheets { get; }

        void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword, object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution, object AddToMru, object TextCodepage, object TextVisualLayout, object Local);

        void Close(object SaveChanges = null, object Filename = null, object RouteWorkbook = null);
    }
}
