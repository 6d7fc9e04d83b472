// Stand-in for the CAD program's API: a model curve (a line drawn in the model, not in one view).
namespace Autodesk.Revit.DB
{
    public class ModelCurve : Element { }
// Stand-in for the CAD program's API: model curves (lines and arcs drawn in the model).
namespace Autodesk.Revit.DB
{
    public class ModelCurve : CurveElement { }

    public class ModelLine : ModelCurve { }

    public class ModelArc : ModelCurve { }
}
