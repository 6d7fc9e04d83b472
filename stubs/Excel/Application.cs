// Stand-in for Excel's interop interfaces: the application, created by `new Application()`,
// which here makes the stand-in ExcelApplication (ExcelStandIn.cs); _Application is the interface
// that it implements, under the name that 014's book holds it by.
namespace Microsoft.Office.Interop.Excel
{
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("000208D5-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.CoClassAttribute(typeof(Microsoft.Office.Interop.Excel.StandIn.ExcelApplication))]
    public interface Application : _Application
    {
    }

    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("000208D5-0000-0000-C000-000000000046")]
    public interface _Application
    {
        Workbooks Workbooks { get; }

        bool Visible { get; set; }

        Sheets Worksheets { get; }

        bool DisplayAlerts { get; set; }

        bool AlertBeforeOverwriting { get; set; }

        Application Application { get; }

        void Quit();
    }
}
