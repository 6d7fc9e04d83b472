/*
 * Wraps a Revit Connector together with its Origin, which is read once in the constructor and
 * kept, so XYZ holds the position at wrapping time.
 */
using Autodesk.Revit.DB;

namespace WelviVio.HVAC
{
    public class HYConnector
    {
        private XYZ xyz;
        private Connector connector;
        public HYConnector(Connector connector)
        {
            this.connector = connector;
            this.xyz = connector.Origin;
        }

        public XYZ XYZ
        {
            get { return this.xyz; }
        }

        public Connector Connector
        {
            get { return this.connector; }
        }
    }
}
