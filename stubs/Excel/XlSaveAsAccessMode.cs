// Stand-in for Excel's interop interfaces: how a book saved under a new name is shared.
namespace Microsoft.Office.Interop.Excel
{
    public enum XlSaveAsAccessMode
    {
        xlExclusive = 3,
        xlNoChange = 1,
        xlShared = 2
    }
}
