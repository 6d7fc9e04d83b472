// Stand-in for the CAD program's API: creation of category sets and bindings.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Creation
{
    public partial class Application
    {
        public CategorySet NewCategorySet() { return new CategorySet(); }
        public InstanceBinding NewInstanceBinding(CategorySet categories) { return new InstanceBinding(categories); }
    }
}
