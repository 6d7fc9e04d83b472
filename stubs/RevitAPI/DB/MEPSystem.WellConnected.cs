// Stand-in for the CAD program's API: whether an MEP system is well connected.
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class MEPSystem
    {
        /// <summary>
        /// Stand-in: a system is well connected when it holds elements and every connector of its
        /// curves is joined to another one (no open end).
        /// </summary>
        public bool IsWellConnected
        {
            get
            {
                if (Elements.IsEmpty)
                {
                    return false;
                }
                return Elements.Cast<Element>().OfType<MEPCurve>()
                    .All(curve => curve.ConnectorManager.Connectors.Cast<Connector>().All(c => c.IsConnected));
            }
        }
    }
}
