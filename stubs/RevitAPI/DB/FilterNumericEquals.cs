// Stand-in for the CAD program's API: a numeric rule's test, equality.
namespace Autodesk.Revit.DB
{
    public class FilterNumericEquals
    {
        internal bool Evaluate(int value, int ruleValue) { return value == ruleValue; }
    }
}
