// Stand-in for the CAD program's API: a truss.
namespace Autodesk.Revit.DB.Structure
{
    public class Truss : Element { }
}
