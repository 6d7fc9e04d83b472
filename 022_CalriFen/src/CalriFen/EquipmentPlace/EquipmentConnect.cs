using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;

namespace CalriFen.EquipmentPlace
{
    /// <summary>
    /// Joins two placed pieces of equipment with a wire in the active view, between their nearest
    /// End connectors.
    /// </summary>
    public class EquipmentConnect
    {
        public static Wire CreateWire(UIDocument uiDoc, ElementId startId, ElementId endId, WiringType wiringType)
        {
            Document doc = uiDoc.Document;
            FamilyInstance start = doc.GetElement(startId) as FamilyInstance;
            FamilyInstance end = doc.GetElement(endId) as FamilyInstance;
            Connector startConnector = null;
            Connector endConnector = null;
            double distance = double.MaxValue;
            foreach (Connector connector1 in start.MEPModel.ConnectorManager.Connectors)
            {
                if (connector1.ConnectorType != ConnectorType.End) continue;
                foreach (Connector connector2 in end.MEPModel.ConnectorManager.Connectors)
                {
                    if (connector2.ConnectorType != ConnectorType.End) continue;
                    if (connector1.Origin.DistanceTo(connector2.Origin) < distance)
                    {
                        distance = connector1.Origin.DistanceTo(connector2.Origin);
                        startConnector = connector1;
                        endConnector = connector2;
                    }
                }
            }
            Line line = Line.get_Bound(startConnector.Origin, endConnector.Origin);
            return doc.Create.NewWire(line, uiDoc.ActiveView, startConnector, endConnector, null, wiringType);
        }
    }
}
