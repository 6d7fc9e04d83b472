// Stand-in for the CAD program's API: ducts, their types (with their connection type) and systems.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.DB.Mechanical
{
    public enum DuctSystemType { UndefinedSystemType, SupplyAir, ReturnAir, ExhaustAir, OtherAir }

    public class Duct : MEPCurve
    {
        public Duct() : base(Domain.DomainHvac) { }
        public DuctType DuctType { get { return Document?.GetElement(TypeId) as DuctType; } set { ChangeTypeId(value.Id); } }
    }

    public class DuctType : MEPCurveType
    {
        /// <summary>A duct type has its connection type (0, the first kind, until set).</summary>
        public DuctType()
        {
            AddParameter("Connection Type", StorageType.Integer, 0, BuiltInParameter.RBS_DUCT_CONNECTION_TYPE);
        }
    }

    public partial class MechanicalSystemType : MEPSystemType { }
}
