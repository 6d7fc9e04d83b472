// Stand-in for the CAD program's API: passes the elements whose bounding box meets the outline.
namespace Autodesk.Revit.DB
{
    public class BoundingBoxIntersectsFilter : ElementFilter
    {
        private readonly Outline m_outline;

        public BoundingBoxIntersectsFilter(Outline outline) { m_outline = outline; }

        public override bool PassesFilter(Element element)
        {
            BoundingBoxXYZ box = element.get_BoundingBox(null);
            if (box == null) return false;
            XYZ min = m_outline.MinimumPoint, max = m_outline.MaximumPoint;
            const double tolerance = 1e-9;
            return box.Min.X <= max.X + tolerance && box.Max.X >= min.X - tolerance
                && box.Min.Y <= max.Y + tolerance && box.Max.Y >= min.Y - tolerance
                && box.Min.Z <= max.Z + tolerance && box.Max.Z >= min.Z - tolerance;
        }
    }
}
