// Stand-in for the CAD program's API: the geometry a picked reference names. A reference of the
// stand-in holds the element and the picked point, so it names the element's face nearest that point.
namespace Autodesk.Revit.DB
{
    public partial class Element
    {
        public GeometryObject GetGeometryObjectFromReference(Reference reference)
        {
            Face nearest = null;
            double best = double.MaxValue;
            foreach (GeometryObject o in get_Geometry(new Options()))
            {
                Solid solid = o as Solid;
                if (solid == null) continue;
                foreach (Face face in solid.Faces)
                {
                    PlanarFace planar = face as PlanarFace;
                    double distance = planar == null || reference.GlobalPoint == null ? 0 : System.Math.Abs(planar.Normal.DotProduct(reference.GlobalPoint - planar.Origin));
                    if (distance < best)
                    {
                        best = distance;
                        nearest = face;
                    }
                }
            }
            return nearest;
        }
    }
}
