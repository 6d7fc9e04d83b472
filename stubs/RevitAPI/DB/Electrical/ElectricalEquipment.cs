// Stand-in for the CAD program's API: a panel's MEP model, with the distribution system its
// distribution system parameter names; the panel has its name and circuit naming parameters.
namespace Autodesk.Revit.DB.Electrical
{
    public class ElectricalEquipment : MEPModel
    {
        public ElectricalEquipment(Element owner) : base(owner)
        {
            if (owner.get_Parameter(BuiltInParameter.RBS_ELEC_PANEL_NAME) == null)
                owner.AddParameter("Panel Name", StorageType.String, "", BuiltInParameter.RBS_ELEC_PANEL_NAME);
            if (owner.get_Parameter(BuiltInParameter.RBS_ELEC_CIRCUIT_NAMING) == null)
                owner.AddParameter("Circuit Naming", StorageType.Integer, 0, BuiltInParameter.RBS_ELEC_CIRCUIT_NAMING);
            if (owner.get_Parameter(BuiltInParameter.RBS_ELEC_CIRCUIT_PREFIX) == null)
                owner.AddParameter("Circuit Prefix", StorageType.String, "", BuiltInParameter.RBS_ELEC_CIRCUIT_PREFIX);
            if (owner.get_Parameter(BuiltInParameter.RBS_ELEC_CIRCUIT_PREFIX_SEPARATOR) == null)
                owner.AddParameter("Circuit Prefix Separator", StorageType.String, "", BuiltInParameter.RBS_ELEC_CIRCUIT_PREFIX_SEPARATOR);
        }

        /// <summary>
        /// Read-only in this stub, unlike the Revit API, where the panel's distribution system can
        /// also be set.
        /// </summary>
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
