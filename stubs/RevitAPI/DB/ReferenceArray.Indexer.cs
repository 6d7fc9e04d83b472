// Stand-in for the CAD program's API: a reference array read by index.
namespace Autodesk.Revit.DB
{
    public partial class ReferenceArray
    {
        [System.Runtime.CompilerServices.IndexerName("Items")]
        public Reference this[int index] { get { return get_Item(index); } }
    }
}
