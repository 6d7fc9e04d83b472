// Stand-in for the CAD program's API: view-specific lines and arcs drawn in a view.
namespace Autodesk.Revit.DB
{
    public class CurveElement : Element
    {
        public Curve GeometryCurve { get { return (Location as LocationCurve)?.Curve; } }
    }

    public class DetailCurve : CurveElement { }

    public class DetailLine : DetailCurve { }

    public class DetailArc : DetailCurve { }
}
