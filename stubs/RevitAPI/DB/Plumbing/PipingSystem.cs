// Stand-in for the CAD program's API: a pipe system.
namespace Autodesk.Revit.DB.Plumbing
{
    public partial class PipingSystem : MEPSystem { }
}
