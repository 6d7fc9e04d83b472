// Stand-in for the CAD program's API: the creation calls of a family document (sketch planes,
// extrusions, alignments, reference planes); each adds its element to the family document.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.Creation
{
    public class FamilyItemFactory : Document
    {
        public FamilyItemFactory(Autodesk.Revit.DB.Document document) : base(document) { }

        public SketchPlane NewSketchPlane(Plane plane)
        {
            return Doc.Add(new SketchPlane { Plane = plane });
        }

        /// <summary>The profile swept along the sketch plane's normal from it to the given end.</summary>
        public Extrusion NewExtrusion(bool isSolid, CurveArrArray profile, SketchPlane sketchPlane, double end)
        {
            return Doc.Add(new Extrusion(isSolid, profile, sketchPlane, end));
        }

        /// <summary>An alignment: a dimension between the two references, locked.</summary>
        public Dimension NewAlignment(View view, Reference reference1, Reference reference2)
        {
            Dimension alignment = new Dimension();
            alignment.References.Append(reference1);
            alignment.References.Append(reference2);
            return Doc.Add(alignment);
        }

        public ReferencePlane NewReferencePlane(XYZ bubbleEnd, XYZ freeEnd, XYZ cutVec, View pView)
        {
            return Doc.Add(new ReferencePlane
            {
                BubbleEnd = bubbleEnd,
                FreeEnd = freeEnd,
                ThirdPoint = bubbleEnd + cutVec,
                Category = new Category(BuiltInCategory.OST_CLines)
            });
        }
    }
}
