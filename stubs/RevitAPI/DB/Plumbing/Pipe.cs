// Stand-in for the CAD program's API: pipes, their types and systems.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.DB.Plumbing
{
    public enum PipeSystemType { UndefinedSystemType, SupplyHydronic, ReturnHydronic, FireProtectWet, Supply, Sanitary, Vent, OtherPipe }

    public class Pipe : MEPCurve
    {
        public Pipe() : base(Domain.DomainPiping) { }
        public PipeType PipeType { get { return Document?.GetElement(TypeId) as PipeType; } set { ChangeTypeId(value.Id); } }
    }

    public class PipeType : MEPCurveType { }

    public partial class PipingSystemType : MEPSystemType { }
}
