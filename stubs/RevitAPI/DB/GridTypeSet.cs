// Stand-in for the CAD program's API: the document's grid types.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class GridTypeSet : IEnumerable
    {
        private readonly List<GridType> m_items;
        internal GridTypeSet(IEnumerable<GridType> items) { m_items = items.ToList(); }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }

    public partial class Document
    {
        public GridTypeSet GridTypes { get { return new GridTypeSet(Elements.OfType<GridType>()); } }
    }
}
