// Stand-in for the CAD program's API: a ceiling.
namespace Autodesk.Revit.DB
{
    public class Ceiling : CeilingAndFloor { }
}
