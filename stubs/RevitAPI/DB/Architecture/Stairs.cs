// Stand-in for the CAD program's API: a stair.
namespace Autodesk.Revit.DB.Architecture
{
    public class Stairs : Element { }
}
