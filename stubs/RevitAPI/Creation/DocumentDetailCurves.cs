// Stand-in for the CAD program's API: the creation call that draws a detail line or arc in a view.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        public DetailCurve NewDetailCurve(View view, Curve geometryCurve)
        {
            DetailCurve curve = geometryCurve is Arc ? (DetailCurve)new DetailArc() : new DetailLine();
            curve.Category = new Category(BuiltInCategory.OST_Lines);
            curve.Location = new LocationCurve(geometryCurve);
            curve.OwnerViewId = view.Id;
            return Doc.Add(curve);
        }
    }
}
