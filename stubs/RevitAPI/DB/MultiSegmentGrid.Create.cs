// Stand-in for the CAD program's API: a multi-segment grid made from an open chain of lines and
// arcs in a horizontal sketch plane, one grid per segment, all under one text.
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class MultiSegmentGrid
    {
        private string m_text = "";

        public string Text
        {
            get { return m_text; }
            set { Document?.CheckModifiable(); m_text = value; }
        }

        public override string Name
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>The box around its segments.</summary>
        public override BoundingBoxXYZ get_BoundingBox(View view)
        {
            BoundingBoxXYZ[] boxes = SegmentIds.Select(id => Document.GetElement(id)?.get_BoundingBox(view)).Where(b => b != null).ToArray();
            if (boxes.Length == 0) return null;
            return new BoundingBoxXYZ
            {
                Min = new XYZ(boxes.Min(b => b.Min.X), boxes.Min(b => b.Min.Y), boxes.Min(b => b.Min.Z)),
                Max = new XYZ(boxes.Max(b => b.Max.X), boxes.Max(b => b.Max.Y), boxes.Max(b => b.Max.Z))
            };
        }

        /// <summary>Lines and arcs, head to tail, open, level (all points at one height).</summary>
        public static bool IsValidCurveLoop(CurveLoop curveLoop)
        {
            Curve[] curves = curveLoop.ToArray();
            if (curves.Length == 0 || !curveLoop.IsOpen()) return false;
            double z = curves[0].get_EndPoint(0).Z;
            for (int i = 0; i < curves.Length; i++)
            {
                if (!(curves[i] is Line) && !(curves[i] is Arc)) return false;
                if (System.Math.Abs(curves[i].get_EndPoint(0).Z - z) > 1e-9 || System.Math.Abs(curves[i].get_EndPoint(1).Z - z) > 1e-9) return false;
                if (i > 0 && !curves[i - 1].get_EndPoint(1).IsAlmostEqualTo(curves[i].get_EndPoint(0), 1e-6)) return false;
            }
            return true;
        }

        public static ElementId Create(Document document, ElementId typeId, CurveLoop curveLoop, ElementId sketchPlaneId)
        {
            // This stub never reads sketchPlaneId and takes typeId unchecked, unlike Revit, which
            // rejects a type that is not a grid type or a sketch plane that cannot hold the grid.
            if (!IsValidCurveLoop(curveLoop))
                throw new Autodesk.Revit.Exceptions.ArgumentException("The curve loop is not valid for a multi-segment grid.");
            MultiSegmentGrid multi = document.Add(new MultiSegmentGrid { TypeId = typeId, Category = document.Settings.Categories.get_Item(BuiltInCategory.OST_Grids) });
            foreach (Curve curve in curveLoop)
            {
                Grid segment = document.Add(new Grid { Location = new LocationCurve(curve), Category = multi.Category, TypeId = typeId, IsSegment = true });
                multi.SegmentIds.Add(segment.Id);
            }
            return multi.Id;
        }
    }
}
