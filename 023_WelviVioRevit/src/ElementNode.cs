using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace WelviVio.Revit
{
    /// <summary>
    /// One element of a traced pipe branch: the connector the trace came in by, the one it goes on
    /// by along the main chain (Next), and the side connectors whose branches are SubElementNode.
    /// </summary>
    public class ElementNode
    {
        public ElementNode(Element element)
            : this(element, null)
        {
        }

        public ElementNode(Element element, Connector connectorIn)
        {
            Element = element;
            List<Connector> connectors = GetConnectors(element);
            ConnectorIn = connectorIn ?? connectors.FirstOrDefault();
            List<Connector> others = connectors.Where(c => c != ConnectorIn).ToList();
            // The main chain goes on by the connector facing most nearly away from the inlet, as
            // straight through a tee; the others are side connectors.
            ConnectorOut = others.OrderBy(c => Facing(c, ConnectorIn)).FirstOrDefault();
            SubConnectors = others.Where(c => c != ConnectorOut).ToList();
        }

        public Element Element { get; private set; }
        public Connector ConnectorIn { get; private set; }
        public Connector ConnectorOut { get; private set; }
        public List<Connector> SubConnectors { get; private set; }
        public ElementNode Next { get; set; }
        public ElementNode Preview { get; set; }
        public List<ElementNode> SubElementNode { get; set; }

        private static List<Connector> GetConnectors(Element element)
        {
            ConnectorManager manager = null;
            if (element is MEPCurve)
            {
                manager = (element as MEPCurve).ConnectorManager;
            }
            else if (element is FamilyInstance && (element as FamilyInstance).MEPModel != null)
            {
                manager = (element as FamilyInstance).MEPModel.ConnectorManager;
            }
            return manager == null ? new List<Connector>() : manager.Connectors.Cast<Connector>().ToList();
        }

        private static double Facing(Connector connector, Connector connectorIn)
        {
            if (connectorIn == null)
            {
                return 0;
            }
            return connector.CoordinateSystem.BasisZ.DotProduct(connectorIn.CoordinateSystem.BasisZ);
        }
    }
}
