// Stand-in for the CAD program's API: a curve put into a curve array at an index.
namespace Autodesk.Revit.DB
{
    public partial class CurveArray
    {
        public void Insert(Curve item, int index) { m_items.Insert(index, item); }
    }
}
