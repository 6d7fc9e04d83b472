// Stand-in for the CAD program's API: element ids ordered by their integer values.
namespace Autodesk.Revit.DB
{
    public partial class ElementId
    {
        public static bool operator >(ElementId a, ElementId b) { return a.IntegerValue > b.IntegerValue; }
        public static bool operator <(ElementId a, ElementId b) { return a.IntegerValue < b.IntegerValue; }
    }
}
