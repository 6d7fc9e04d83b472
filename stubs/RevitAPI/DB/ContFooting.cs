// Stand-in for the CAD program's API: a wall footing.
namespace Autodesk.Revit.DB
{
    public class ContFooting : HostObject { }
}
