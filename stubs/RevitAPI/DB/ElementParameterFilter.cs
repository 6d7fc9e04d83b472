// Stand-in for the CAD program's API: passes the elements that pass the parameter rule.
namespace Autodesk.Revit.DB
{
    public class ElementParameterFilter : ElementFilter
    {
        private readonly FilterElementIdRule m_rule;

        public ElementParameterFilter(FilterElementIdRule rule) { m_rule = rule; }

        public override bool PassesFilter(Element element) { return m_rule.ElementPasses(element); }
    }
}
