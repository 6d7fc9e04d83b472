// Stand-in for the CAD program's API: creation of detail curves in a view.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        /// <summary>A detail line (or arc, for an arc) on the curve, owned by the view.</summary>
        public DetailCurve NewDetailCurve(View view, Curve geometryCurve)
        {
            DetailCurve curve = geometryCurve is Arc ? new DetailArc() : new DetailLine();
            curve.Location = new LocationCurve(geometryCurve);
            curve.OwnerViewId = view.Id;
            curve.Category = Doc.Settings.Categories.get_Item(BuiltInCategory.OST_Lines);
            return Doc.Add(curve);
        }
    }
}
