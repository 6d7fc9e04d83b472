// Stand-in for the CAD program's API: a drafting view (a view of its own, drawn in by hand).
namespace Autodesk.Revit.DB
{
    public class ViewDrafting : View
    {
    }
}
