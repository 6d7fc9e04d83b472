// Stand-in for the CAD program's API: a level's plan topology, from the document's walls.
namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        public PlanTopology get_PlanTopology(Level level) { return new PlanTopology(this, level); }
    }
}
