// Stand-in for the CAD program's API: the creation call that adds a detail curve in a view for each curve of an array.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        public DetailCurveArray NewDetailCurveArray(View view, CurveArray geometryCurveArray)
        {
            DetailCurveArray detailCurves = new DetailCurveArray();
            foreach (Curve curve in geometryCurveArray)
            {
                detailCurves.Append(NewDetailCurve(view, curve));
            }
            return detailCurves;
        }
    }
}
