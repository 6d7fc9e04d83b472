// Stand-in for the CAD program's API: a new circuit of the given devices.
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        public ElectricalSystem NewElectricalSystem(ElementSet electricalComponents, ElectricalSystemType electricalSystemType)
        {
            ElectricalSystem system = new ElectricalSystem { SystemType = electricalSystemType };
            system.Category = Doc.Settings.Categories.get_Item(BuiltInCategory.OST_ElectricalCircuit);
            foreach (Element component in electricalComponents) system.Elements.Insert(component);
            return Doc.Add(system);
        }
    }
}
