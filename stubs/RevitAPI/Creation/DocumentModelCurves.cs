// Stand-in for the CAD program's API: creation of sketch planes and of model curves on them.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        public SketchPlane NewSketchPlane(Plane plane)
        {
            return Doc.Add(new SketchPlane { Plane = plane });
        }

        /// <summary>A model line (or arc, for an arc) on the curve, in the lines category.</summary>
        public ModelCurve NewModelCurve(Curve geometryCurve, SketchPlane sketchPlane)
        {
            ModelCurve curve = geometryCurve is Arc ? new ModelArc() : new ModelLine();
            curve.Location = new LocationCurve(geometryCurve);
            curve.Category = Doc.Settings.Categories.get_Item(BuiltInCategory.OST_Lines);
            return Doc.Add(curve);
        }
    }
}
