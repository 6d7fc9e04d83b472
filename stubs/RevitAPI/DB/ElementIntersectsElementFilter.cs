// Stand-in for the CAD program's API: elements whose geometry meets the given element's. Solids are
// not rebuilt, so the elements' bounding boxes are compared; boxes that only touch (elements meeting
// face to face) do not meet, as solids that share only a face do not intersect.
namespace Autodesk.Revit.DB
{
    public class ElementIntersectsElementFilter : ElementFilter
    {
        private readonly Element m_element;
        private readonly bool m_inverted;

        public ElementIntersectsElementFilter(Element element) : this(element, false) { }

        public ElementIntersectsElementFilter(Element element, bool inverted)
        {
            m_element = element;
            m_inverted = inverted;
        }

        public override bool PassesFilter(Element element)
        {
            BoundingBoxXYZ a = m_element.get_BoundingBox(null), b = element.get_BoundingBox(null);
            bool meets = a != null && b != null
                && a.Min.X < b.Max.X && b.Min.X < a.Max.X
                && a.Min.Y < b.Max.Y && b.Min.Y < a.Max.Y
                && a.Min.Z < b.Max.Z && b.Min.Z < a.Max.Z;
            return meets != m_inverted;
        }
    }
}
