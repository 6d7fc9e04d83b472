// Stand-in for the CAD program's API: the creation calls of a family document (forms and
// reference planes), beside those it shares with a project's (sketch planes, dimensions...).
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Creation
{
    public class FamilyItemFactory : Document
    {
        public FamilyItemFactory(Autodesk.Revit.DB.Document document) : base(document) { }

        public Extrusion NewExtrusion(bool isSolid, CurveArrArray profile, SketchPlane sketchPlane, double end)
        {
            return Doc.Add(new Extrusion { IsSolid = isSolid, Profile = profile, SketchPlane = sketchPlane, EndOffset = end });
        }

        public ReferencePlane NewReferencePlane(XYZ bubbleEnd, XYZ freeEnd, XYZ cutVec, View pView)
        {
            return NewReferencePlane2(bubbleEnd, freeEnd, bubbleEnd + cutVec, pView);
        }
    }
}
