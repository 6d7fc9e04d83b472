// Stand-in for the CAD program's API: passes the elements whose bounding box meets the given
// element's (the stand-in's solids are boxes).
namespace Autodesk.Revit.DB
{
    public class ElementIntersectsElementFilter : ElementFilter
    {
        private readonly Element m_element;

        public ElementIntersectsElementFilter(Element element) { m_element = element; }

        public override bool PassesFilter(Element element)
        {
            BoundingBoxXYZ box = m_element.get_BoundingBox(null);
            if (box == null) return false;
            return new BoundingBoxIntersectsFilter(new Outline(box.Min, box.Max)).PassesFilter(element);
        }
    }
}
