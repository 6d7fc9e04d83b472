// Stand-in for the CAD program's API: a beam system.
namespace Autodesk.Revit.DB
{
    public class BeamSystem : Element { }
}
