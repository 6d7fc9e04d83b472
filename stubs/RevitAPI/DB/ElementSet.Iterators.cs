// Stand-in for the CAD program's API: an element set's iterator from its last element back.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class ElementSet
    {
        public ElementSetIterator ReverseIterator()
        {
            List<Element> reversed = new List<Element>();
            foreach (Element element in this) reversed.Add(element);
            reversed.Reverse();
            return new ElementSetIterator(reversed);
        }
    }
}
