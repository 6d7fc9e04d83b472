// Stand-in for the CAD program's API: view-specific curves (detail lines and arcs), of the
// lines category, drawn in one view; the curve is the element's location.
namespace Autodesk.Revit.DB
{
    public class DetailCurve : CurveElement { }

    public class DetailLine : DetailCurve { }

    public class DetailArc : DetailCurve { }
}
