// Stand-in for the CAD program's API: a model curve (a line drawn in the model, not in one view).
namespace Autodesk.Revit.DB
{
    public class ModelCurve : Element { }
}
