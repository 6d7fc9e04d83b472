// Stand-in for the CAD program's API: an electrical circuit, the devices it holds and the panel
// that feeds it. Selecting its panel numbers it after the panel's other circuits and names it with
// the panel's circuit prefix and separator.
using System.Linq;

namespace Autodesk.Revit.DB.Electrical
{
    public enum ElectricalSystemType { Other }

    public class ElectricalSystem : MEPSystem
    {
        public ElectricalSystemType SystemType { get; internal set; }

        public new FamilyInstance BaseEquipment { get { return base.BaseEquipment as FamilyInstance; } }

        public void SelectPanel(FamilyInstance panel)
        {
            Document?.CheckModifiable();
            int number = Document.Elements.OfType<ElectricalSystem>().Count(s => s != this && s.BaseEquipment != null && s.BaseEquipment.Id == panel.Id) + 1;
            base.BaseEquipment = panel;
            string prefix = panel.get_Parameter(BuiltInParameter.RBS_ELEC_CIRCUIT_PREFIX)?.AsString() ?? "";
            string separator = panel.get_Parameter(BuiltInParameter.RBS_ELEC_CIRCUIT_PREFIX_SEPARATOR)?.AsString() ?? "";
            Name = prefix == "" ? number.ToString() : prefix + separator + number;
        }
    }

    public class ElectricalSystemSet : ElementSet
    {
    }
}
