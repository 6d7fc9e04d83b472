// Stand-in for the CAD program's API: a structural load along a line.
namespace Autodesk.Revit.DB.Structure
{
    public class LineLoad : Element { }
}
