// Stand-in for the CAD program's API: a conduit type.
namespace Autodesk.Revit.DB.Electrical
{
    public class ConduitType : MEPCurveType { }
}
