// Stand-in for the CAD program's API: what a family draws (its lines, as its family file holds
// them), which its family document shows when the family is opened for editing.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public partial class Family
    {
        internal List<Element> Drawing { get; } = new List<Element>();
    }
}
