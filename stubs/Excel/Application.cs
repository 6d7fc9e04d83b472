// Stand-in for Excel's interop interfaces: the application, created by `new Application()`,
// which here makes the stand-in ExcelApplication (ExcelStandIn.cs).
namespace Microsoft.Office.Interop.Excel
{
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("000208D5-0000-0000-C000-000000000046")]
    [System.Runtime.InteropServices.CoClassAttribute(typeof(Microsoft.Office.Interop.Excel.StandIn.ExcelApplication))]
    public interface Application
    {
        Workbooks Workbooks { get; }

        bool Visible { get; set; }
    }
}
