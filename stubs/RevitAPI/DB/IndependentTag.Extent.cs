// Stand-in for the CAD program's API: a tag's extent in a view is what its family draws, at the
// view's scale, placed at the tag's head.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class IndependentTag
    {
        public override BoundingBoxXYZ get_BoundingBox(View view)
        {
            FamilySymbol type = Document?.GetElement(TypeId) as FamilySymbol;
            List<XYZ> points = type?.Family == null ? new List<XYZ>()
                : type.Family.Drawing.Select(e => (e.Location as LocationCurve)?.Curve).Where(c => c != null)
                    .SelectMany(c => new[] { c.GetEndPoint(0), c.GetEndPoint(1) }).ToList();
            if (points.Count == 0 || TagHeadPosition == null) return base.get_BoundingBox(view);
            double scale = (view ?? Document.ActiveView)?.Scale ?? 1;
            XYZ head = TagHeadPosition;
            return new BoundingBoxXYZ
            {
                Min = head + new XYZ(points.Min(p => p.X), points.Min(p => p.Y), points.Min(p => p.Z)) * scale,
                Max = head + new XYZ(points.Max(p => p.X), points.Max(p => p.Y), points.Max(p => p.Z)) * scale
            };
        }
    }
}
