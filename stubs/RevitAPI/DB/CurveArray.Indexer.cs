// Stand-in for the CAD program's API: a curve array's items by index.
namespace Autodesk.Revit.DB
{
    public partial class CurveArray
    {
        [System.Runtime.CompilerServices.IndexerName("Curve")]
        public Curve this[int index] { get { return get_Item(index); } }
    }
}
