// Stand-in for the CAD program's API: a form extruded from a profile on a sketch plane, from the
// plane (start offset 0) to its end offset. Its solid is not rebuilt.
namespace Autodesk.Revit.DB
{
    public class Extrusion : GenericForm
    {
        public CurveArrArray Profile { get; set; }
        public SketchPlane SketchPlane { get; set; }
        public double StartOffset { get; set; }
        public double EndOffset { get; set; }
    }
}
