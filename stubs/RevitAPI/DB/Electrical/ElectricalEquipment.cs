// Stand-in for the CAD program's API: a panel's MEP model, with the distribution system its
// distribution system parameter names.
namespace Autodesk.Revit.DB.Electrical
{
    public class ElectricalEquipment : MEPModel
    {
        public ElectricalEquipment(Element owner) : base(owner) { }

        public DistributionSysType DistributionSystem
        {
            get
            {
                Element owner = ConnectorManager.Owner;
                ElementId id = owner.get_Parameter(BuiltInParameter.RBS_FAMILY_CONTENT_DISTRIBUTION_SYSTEM)?.AsElementId();
                return id == null ? null : owner.Document?.GetElement(id) as DistributionSysType;
            }
        }
    }
}
