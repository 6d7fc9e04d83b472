using Autodesk.Revit.DB;

namespace CydaRio.WallModule.Utils
{
    /// <summary>
    /// 边信息: one boundary edge of a wall, from its start to its end point; a bulge of zero is a
    /// line, otherwise an arc whose bulge is the tangent of a quarter of its angle (positive when
    /// it runs counter-clockwise).
    /// </summary>
    public class EdgeInfo
    {
        public XYZ StartPoint { get; private set; }
        public XYZ EndPoint { get; private set; }
        public double Bulge { get; private set; }

        public bool IsArc
        {
            get { return !Geometry.IsEqual(Bulge, 0.0); }
        }

        public EdgeInfo(XYZ startPoint, XYZ endPoint, double bulge)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
            Bulge = bulge;
        }
    }
}
