// Stand-in for the CAD program's API: passes the elements whose bounding box meets the outline
// (or, inverted, those whose box does not).
namespace Autodesk.Revit.DB
{
    public class BoundingBoxIntersectsFilter : ElementFilter
    {
        private readonly Outline m_outline;
        private readonly bool m_inverted;

        public BoundingBoxIntersectsFilter(Outline outline) { m_outline = outline; }

        public BoundingBoxIntersectsFilter(Outline outline, bool inverted) : this(outline) { m_inverted = inverted; }

        public override bool PassesFilter(Element element)
        {
            BoundingBoxXYZ box = element.get_BoundingBox(null);
            if (box == null) return m_inverted;
            XYZ min = m_outline.MinimumPoint, max = m_outline.MaximumPoint;
            const double tolerance = 1e-9;
            bool meets = box.Min.X <= max.X + tolerance && box.Max.X >= min.X - tolerance
                && box.Min.Y <= max.Y + tolerance && box.Max.Y >= min.Y - tolerance
                && box.Min.Z <= max.Z + tolerance && box.Max.Z >= min.Z - tolerance;
            return meets != m_inverted;
        }
    }
}
