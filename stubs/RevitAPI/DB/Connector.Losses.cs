// Stand-in for the CAD program's API: the losses a connector carries (loss coefficient,
// pressure drop and velocity pressure, in internal units).
namespace Autodesk.Revit.DB
{
    public partial class Connector
    {
        public double Coefficient { get; set; }
        public double PressureDrop { get; set; }
        public double VelocityPressure { get; set; }
    }
}
