// Stand-in for the CAD program's API: an extrusion of a family, its profile swept from its sketch
// plane to its end. Solids are not rebuilt: its geometry is a solid with its two end faces,
// referenced by the extrusion.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class Extrusion : GenericForm
    {
        /// <summary>Stand-in only: as a family file gives it (its shape is not kept in the file).</summary>
        public Extrusion() { }

        /// <summary>Stand-in only: as the family document's creation call gives it.</summary>
        public Extrusion(bool isSolid, CurveArrArray profile, SketchPlane sketchPlane, double end)
        {
            IsSolid = isSolid;
            Profile = profile;
            SketchPlane = sketchPlane;
            EndOffset = end;
        }

        public bool IsSolid { get; }
        public CurveArrArray Profile { get; }
        public SketchPlane SketchPlane { get; }
        public double StartOffset { get; set; }
        public double EndOffset { get; set; }

        public override GeometryElement get_Geometry(Options options)
        {
            XYZ normal = SketchPlane.GetPlane().Normal;
            Solid solid = new Solid();
            foreach (double offset in new[] { StartOffset, EndOffset })
            {
                List<XYZ> corners = new List<XYZ>();
                foreach (CurveArray curves in Profile)
                    foreach (Curve curve in curves)
                        corners.Add(curve.get_EndPoint(0) + normal * offset);
                solid.Faces.Append(new PlanarFace(offset == EndOffset ? normal : normal.Negate(), corners) { Reference = new Reference(this) });
            }
            GeometryElement g = new GeometryElement();
            g.Add(solid);
            return g;
        }
    }
}
