// Stand-in for the CAD program's API: what the load export and import read of a space: its closed
// shell (the prism over its footprint, one plane face per side, floor and ceiling), its
// constructions and its zone; the shared parameters bound to spaces are found by name as well.
using System.Collections.Generic;

namespace Autodesk.Revit.DB.Mechanical
{
    public partial class Space
    {
        /// <summary>Stand-in only: the height from the footprint to the ceiling.</summary>
        public double Height { get; set; }

        public GeometryElement ClosedShell
        {
            get
            {
                if (Boundary == null || Boundary.Count < 3 || Height <= 0) return null;
                XYZ up = new XYZ(0, 0, Height);
                Solid solid = new Solid();
                List<XYZ> top = new List<XYZ>(), bottom = new List<XYZ>();
                double area = 0;
                for (int i = 0; i < Boundary.Count; i++)
                {
                    XYZ a = Boundary[i], b = Boundary[(i + 1) % Boundary.Count];
                    solid.Faces.Append(new PlanarFace((b - a).CrossProduct(XYZ.BasisZ), new List<XYZ> { a, b, b + up, a + up }) { Area = a.DistanceTo(b) * Height });
                    area += a.X * b.Y - b.X * a.Y;
                    top.Add(a + up);
                    bottom.Insert(0, a);
                }
                solid.Faces.Append(new PlanarFace(XYZ.BasisZ, top) { Area = area / 2 });
                solid.Faces.Append(new PlanarFace(XYZ.BasisZ.Negate(), bottom) { Area = area / 2 });
                GeometryElement shell = new GeometryElement();
                shell.Add(solid);
                return shell;
            }
        }
        public MEPBuildingConstruction SpaceConstruction { get; set; } = new MEPBuildingConstruction();
        public Zone Zone { get; set; }

        public new Parameter get_Parameter(string name)
        {
            return base.get_Parameter(name) ?? BoundParameter(d => d.Name == name);
        }
    }

    /// <summary>Collects the spaces, as the program's space filter does.</summary>
    public class SpaceFilter : ElementFilter
    {
        public override bool PassesFilter(Element element) { return element is Space; }
    }
}
