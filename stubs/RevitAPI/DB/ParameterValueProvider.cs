// Stand-in for the CAD program's API: gives a filter rule the value of one parameter of an element.
namespace Autodesk.Revit.DB
{
    public class ParameterValueProvider
    {
        public ParameterValueProvider(ElementId parameter) { Parameter = parameter; }

        public ElementId Parameter { get; }

        internal Parameter Of(Element element) { return element.get_Parameter((BuiltInParameter)Parameter.IntegerValue); }
    }
}
