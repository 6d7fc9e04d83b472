// Stand-in for the CAD program's API: the combination (union) of forms of a family document.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class GeomCombination : CombinableElement
    {
        /// <summary>Stand-in only: the ids of the combined forms.</summary>
        public List<ElementId> CombinedIds { get; } = new List<ElementId>();
    }
}
