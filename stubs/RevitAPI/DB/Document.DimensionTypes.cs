// Stand-in for the CAD program's API: the document's dimension types.
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        public DimensionTypeSet DimensionTypes
        {
            get
            {
                DimensionTypeSet set = new DimensionTypeSet();
                foreach (DimensionType type in Elements.OfType<DimensionType>()) set.Insert(type);
                return set;
            }
        }
    }
}
