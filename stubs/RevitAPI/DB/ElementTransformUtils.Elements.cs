// Stand-in for the CAD program's API: copying, mirroring, rotating and moving sets of elements.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public static partial class ElementTransformUtils
    {
        public static ICollection<ElementId> CopyElements(Document document, ICollection<ElementId> elementsToCopy, XYZ translation)
        {
            return elementsToCopy.SelectMany(id => CopyElement(document, id, translation)).ToList();
        }

        /// <summary>Mirrored copies of the elements about the plane, the originals kept (as in the 2012-2015 API).</summary>
        public static void MirrorElements(Document document, ICollection<ElementId> elementsToMirror, Plane plane)
        {
            document.CheckModifiable();
            Transform reflection = Transform.CreateReflection(plane);
            foreach (ElementId id in elementsToMirror.ToList())
            {
                Element copy = document.GetElement(id).Duplicate();
                // Unlike MirrorElement here, a family instance's copy keeps its Mirrored, hand and
                // facing as they were, while the program marks a mirrored instance's copy as
                // mirrored.
                if (copy.Location is LocationPoint point) point.Point = reflection.OfPoint(point.Point);
                if (copy.Location is LocationCurve curve) curve.Curve = curve.Curve.get_Transformed(reflection);
                document.Add(copy);
            }
        }

        public static void RotateElements(Document document, ICollection<ElementId> elementsToRotate, Line axis, double angle)
        {
            foreach (ElementId id in elementsToRotate) RotateElement(document, id, axis, angle);
        }

        public static void MoveElements(Document document, ICollection<ElementId> elementsToMove, XYZ translation)
        {
            foreach (ElementId id in elementsToMove) MoveElement(document, id, translation);
        }
    }
}
