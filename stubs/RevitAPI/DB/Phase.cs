// Stand-in for the CAD program's API: a construction phase.
namespace Autodesk.Revit.DB
{
    public class Phase : Element { }
}
