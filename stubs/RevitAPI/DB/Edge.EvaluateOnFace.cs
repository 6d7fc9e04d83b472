// Stand-in for the CAD program's API: a point of an edge in its face's UV coordinates, and a face's
// normal there (a plane face's normal is the same everywhere).
namespace Autodesk.Revit.DB
{
    public partial class Edge
    {
        public UV EvaluateOnFace(double parameter, Face face)
        {
            return face.Project(AsCurve().Evaluate(parameter, true));
        }
    }

    public partial class Face
    {
        /// <summary>The point in the face's UV coordinates.</summary>
        public virtual UV Project(XYZ point)
        {
            return new UV(point.X, point.Y);
        }

        public virtual XYZ ComputeNormal(UV point)
        {
            return XYZ.BasisZ;
        }
    }

    public partial class PlanarFace
    {
        public override UV Project(XYZ point)
        {
            XYZ u = Normal.CrossProduct(XYZ.BasisZ).GetLength() < 1e-9 ? XYZ.BasisX : Normal.CrossProduct(XYZ.BasisZ).Normalize();
            XYZ v = Normal.CrossProduct(u);
            return new UV(u.DotProduct(point - Origin), v.DotProduct(point - Origin));
        }

        public override XYZ ComputeNormal(UV point)
        {
            return Normal;
        }
    }
}
