// Stand-in for the CAD program's API: a point of a floor's shape, at its height.
namespace Autodesk.Revit.DB
{
    public class SlabShapeVertex
    {
        internal SlabShapeVertex(XYZ position) { Position = position; }
        public XYZ Position { get; }
    }
}
