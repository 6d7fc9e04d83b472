// Stand-in for the CAD program's API: a rule that an element's id-valued parameter passes when
// it compares to the rule's id as the evaluator says; an element without the parameter fails.
namespace Autodesk.Revit.DB
{
    public class FilterElementIdRule
    {
        private readonly ParameterValueProvider m_provider;
        private readonly FilterNumericEquals m_evaluator;
        private readonly ElementId m_ruleValue;

        public FilterElementIdRule(ParameterValueProvider valueProvider, FilterNumericEquals evaluator, ElementId ruleValue)
        {
            m_provider = valueProvider;
            m_evaluator = evaluator;
            m_ruleValue = ruleValue;
        }

        internal bool ElementPasses(Element element)
        {
            Parameter p = m_provider.Of(element);
            return p != null && p.StorageType == StorageType.ElementId && m_evaluator.Evaluate(p.AsElementId().IntegerValue, m_ruleValue.IntegerValue);
        }
    }
}
