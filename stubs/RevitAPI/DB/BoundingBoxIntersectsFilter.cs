// Stand-in for the CAD program's API: passes the elements whose bounding box meets the outline
// (or, inverted, those whose box does not).
namespace Autodesk.Revit.DB
{
    public class BoundingBoxIntersectsFilter : ElementFilter
    {
        private readonly Outline m_outline;
        private readonly bool m_inverted;

        public BoundingBoxIntersectsFilter(Outline outline) : this(outline, false) { }

        public BoundingBoxIntersectsFilter(Outline outline, bool inverted)
        {
            m_outline = outline;
            m_inverted = inverted;
        }

        public override bool PassesFilter(Element element)
        {
            BoundingBoxXYZ box = element.get_BoundingBox(null);
            bool meets = box != null && m_outline.Intersects(new Outline(box.Min, box.Max), 0);
            return meets != m_inverted;
        }
    }
}
