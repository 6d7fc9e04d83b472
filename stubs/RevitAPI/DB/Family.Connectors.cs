// Stand-in for the CAD program's API: a family's MEP connectors (in the family's coordinates, as
// its family file gives them), which each instance placed of it gets.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public partial class Family
    {
        internal List<Connector> Connectors { get; } = new List<Connector>();
    }
}
