// Stand-in for the CAD program's API: only the values that the project names.
namespace Autodesk.Revit.DB
{
    public enum MEPSystemClassification
    {

    }
}
