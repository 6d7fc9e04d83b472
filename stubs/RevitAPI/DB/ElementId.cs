// Stand-in for the CAD program's API: an element's id in its document.
namespace Autodesk.Revit.DB
{
    public partial class ElementId : System.IComparable<ElementId>
    {
        public static ElementId InvalidElementId { get { return new ElementId(-1); } }

        public ElementId(int id) { IntegerValue = id; }
        public ElementId(BuiltInCategory category) { IntegerValue = (int)category; }
        public ElementId(BuiltInParameter parameter) { IntegerValue = (int)parameter; }

        public int IntegerValue { get; }

        public int Compare(ElementId other) { return IntegerValue.CompareTo(other.IntegerValue); }
        public int CompareTo(ElementId other) { return Compare(other); }
        public override bool Equals(object obj) { return obj is ElementId other && other.IntegerValue == IntegerValue; }
        public override int GetHashCode() { return IntegerValue; }
        public override string ToString() { return IntegerValue.ToString(); }

        public static bool operator ==(ElementId a, ElementId b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (a is null || b is null) return false;
            return a.IntegerValue == b.IntegerValue;
        }
        public static bool operator !=(ElementId a, ElementId b) { return !(a == b); }
    }
}
