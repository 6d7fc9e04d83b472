// Stand-in for the CAD program's API: a cable tray type.
namespace Autodesk.Revit.DB.Electrical
{
    public class CableTrayType : MEPCurveType { }
}
