/*
 * Wraps a Revit Connector and reads its origin and its coordinate system's Z basis once in the
 * constructor, so the properties return those stored values rather than querying the connector
 * again; BetweenConnector pairs an element with a start and an end connector.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace WelviVio.Revit
{
    public class HYConnector
    {
        XYZ origin;
        Connector connector;
        XYZ direction;
        public HYConnector(Connector connector)
        {
            this.connector = connector;
            this.origin = connector.Origin;
            // The Z axis of the connector's coordinate system is what this class exposes as
            // Direction.
            this.direction = connector.CoordinateSystem.BasisZ;
        }
        public XYZ Origin { get { return origin; } }
        public Connector Connector { get { return connector; } }
        public XYZ Direction { get { return direction; } }
    }

    public class BetweenConnector
    {
        Element elem;
        Connector startConnector;
        Connector endConnector;
        /// <summary>
        /// The parameterless constructor leaves all three fields null until the setters assign
        /// them.
        /// </summary>
        public BetweenConnector(){ }
        public BetweenConnector(Element elem, Connector startConnector, Connector endConnector)
        {
            this.elem = elem;
            this.startConnector = startConnector;
            this.endConnector = endConnector;
        }
        public Element Element { get { return elem; } set { elem = value; } }
        public Connector StartConnector { get { return startConnector; } set { startConnector = value; } }
        public Connector EndConnector { get { return endConnector; } set { endConnector = value; } }
    }

}
