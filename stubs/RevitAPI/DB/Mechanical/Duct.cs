// Stand-in for the CAD program's API: ducts, their types and systems.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.DB.Mechanical
{
    public enum DuctSystemType { UndefinedSystemType, SupplyAir, ReturnAir, ExhaustAir, OtherAir }

    public class Duct : MEPCurve
    {
        public Duct() : base(Domain.DomainHvac) { }
        public DuctType DuctType { get { return Document?.GetElement(TypeId) as DuctType; } set { ChangeTypeId(value.Id); } }
    }

    public class DuctType : MEPCurveType { }

    public partial class MechanicalSystemType : MEPSystemType { }
}
