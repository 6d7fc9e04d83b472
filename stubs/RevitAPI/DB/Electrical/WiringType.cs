// Stand-in for the CAD program's API: how a wire is drawn between its ends.
namespace Autodesk.Revit.DB.Electrical
{
    public enum WiringType
    {
        Arc,
        Chamfer
    }
}
