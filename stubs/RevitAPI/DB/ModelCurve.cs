// Stand-in for the CAD program's API: model curves (lines and arcs drawn in the model).
namespace Autodesk.Revit.DB
{
    public class ModelCurve : CurveElement { }

    public class ModelLine : ModelCurve { }

    public class ModelArc : ModelCurve { }
}
