// Stand-in for the CAD program's API: a construction phase, as a view's phase parameter names it.
namespace Autodesk.Revit.DB
{
    public class Phase : Element
    {
    }
// Stand-in for the CAD program's API: a construction phase.
namespace Autodesk.Revit.DB
{
    public class Phase : Element { }
}
