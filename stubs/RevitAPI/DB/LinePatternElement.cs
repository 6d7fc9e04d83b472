// Stand-in for the CAD program's API: a line pattern element of the document, holding its pattern.
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class LinePatternElement : Element
    {
        private LinePattern m_pattern = new LinePattern("");

        public override string Name
        {
            get { return base.Name; }
            set { base.Name = value; m_pattern.Name = value; }
        }

        internal LinePattern Pattern { get { return m_pattern; } }

        public static LinePatternElement Create(Document document, LinePattern linePattern)
        {
            LinePatternElement element = new LinePatternElement();
            element.m_pattern = linePattern;
            document.Add(element);
            element.Name = linePattern.Name;
            return element;
        }

        public static LinePattern GetLinePattern(Document document, ElementId id)
        {
            LinePatternElement element = document.GetElement(id) as LinePatternElement;
            return element?.Pattern;
        }

        public static LinePatternElement GetLinePatternElementByName(Document document, string name)
        {
            return document.Elements.OfType<LinePatternElement>().FirstOrDefault(e => e.Name == name);
        }
    }
}
