// Stand-in for the CAD program's API: a straight model line.
namespace Autodesk.Revit.DB
{
    public class ModelLine : ModelCurve { }
}
