// Stand-in for the CAD program's API: walking a family's types from the last one back.
using System.Collections;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class FamilySymbolSet
    {
        public FamilySymbolSetIterator ReverseIterator()
        {
            return new FamilySymbolSetIterator(this.Cast<object>().Reverse().ToList().GetEnumerator());
        }
    }
}
