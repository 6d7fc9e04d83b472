// Stand-in for the CAD program's API: a structural load over an area.
namespace Autodesk.Revit.DB.Structure
{
    public class AreaLoad : Element { }
}
