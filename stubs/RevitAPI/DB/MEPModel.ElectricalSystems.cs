// Stand-in for the CAD program's API: the circuits an element is in or feeds (none: null).
using System.Linq;
using Autodesk.Revit.DB.Electrical;

namespace Autodesk.Revit.DB
{
    public partial class MEPModel
    {
        public ElectricalSystemSet ElectricalSystems
        {
            get
            {
                Element owner = ConnectorManager.Owner;
                ElectricalSystemSet set = new ElectricalSystemSet();
                foreach (ElectricalSystem system in owner.Document?.Elements.OfType<ElectricalSystem>() ?? Enumerable.Empty<ElectricalSystem>())
                {
                    if (system.Elements.Contains(owner) || (system.BaseEquipment != null && system.BaseEquipment.Id == owner.Id)) set.Insert(system);
                }
                return set.IsEmpty ? null : set;
            }
        }
    }
}
