// Stand-in for the CAD program's API: a box in a plane's UV coordinates.
namespace Autodesk.Revit.DB
{
    public class BoundingBoxUV
    {
        public BoundingBoxUV() { }
        public BoundingBoxUV(double minU, double minV, double maxU, double maxV)
        {
            Min = new UV(minU, minV);
            Max = new UV(maxU, maxV);
        }
        public UV Min { get; set; }
        public UV Max { get; set; }
    }
}
