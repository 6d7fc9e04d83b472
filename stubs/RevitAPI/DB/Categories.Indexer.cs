// Stand-in for the CAD program's API: the category of a built-in id, by indexer.
namespace Autodesk.Revit.DB
{
    public partial class Categories
    {
        [System.Runtime.CompilerServices.IndexerName("ItemOfBuiltIn")]
        public Category this[BuiltInCategory id]
        {
            get { return get_Item(id); }
        }
    }
}
