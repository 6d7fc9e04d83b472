// Stand-in for the CAD program's API: a drawing sheet (its number and name are the parameters
// SHEET_NUMBER and SHEET_NAME).
namespace Autodesk.Revit.DB
{
    public class ViewSheet : View
    {
    }
}
