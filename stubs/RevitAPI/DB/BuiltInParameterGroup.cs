// Stand-in for the CAD program's API: the group a parameter is shown under (the values the project names).
namespace Autodesk.Revit.DB
{
    public enum BuiltInParameterGroup
    {
        INVALID = -1,
        PG_DATA
    }
}
