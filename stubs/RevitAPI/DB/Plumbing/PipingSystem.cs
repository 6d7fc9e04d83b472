// Stand-in for the CAD program's API: a pipe system.
namespace Autodesk.Revit.DB.Plumbing
{
    public class PipingSystem : MEPSystem { }
}
