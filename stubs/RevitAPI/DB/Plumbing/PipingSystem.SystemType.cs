// Stand-in for the CAD program's API: the kind of water a pipe system carries.
namespace Autodesk.Revit.DB.Plumbing
{
    public partial class PipingSystem
    {
        public PipeSystemType SystemType { get; set; }
    }
}
