// Stand-in for the CAD program's API: a reference to a picked element and the point picked on it.
namespace Autodesk.Revit.DB
{
    public class Reference
    {
        public Reference(Element element) { ElementId = element.Id; Element = element; }
        public ElementId ElementId { get; }
        public Element Element { get; }
        public XYZ GlobalPoint { get; set; }
    }
}
