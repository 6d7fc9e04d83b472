// Stand-in for the CAD program's API: how a column stands (by its end points).
namespace Autodesk.Revit.DB.Structure
{
    public enum SlantedOrVerticalColumnType
    {
        CT_EndPoint = 2
    }
}
