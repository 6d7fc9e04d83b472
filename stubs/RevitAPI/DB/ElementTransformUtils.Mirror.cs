// Stand-in for the CAD program's API: a mirrored copy of one element about a plane, the original
// kept (as in the 2012-2015 API); a family instance's copy is mirrored, its hand or facing
// reversed where the plane cuts across it.
using System;

namespace Autodesk.Revit.DB
{
    public static partial class ElementTransformUtils
    {
        public static void MirrorElement(Document document, ElementId elementToMirror, Plane plane)
        {
            document.CheckModifiable();
            Transform reflection = Transform.CreateReflection(plane);
            Element copy = document.GetElement(elementToMirror).Duplicate();
            if (copy.Location is LocationPoint point) point.Point = reflection.OfPoint(point.Point);
            if (copy.Location is LocationCurve curve) curve.Curve = curve.Curve.get_Transformed(reflection);
            if (copy is FamilyInstance instance)
            {
                instance.Mirrored = !instance.Mirrored;
                if (Math.Abs(instance.HandOrientation.DotProduct(plane.Normal)) > 0.5) instance.flipHand();
                if (Math.Abs(instance.FacingOrientation.DotProduct(plane.Normal)) > 0.5) instance.flipFacing();
            }
            document.Add(copy);
        }
    }
}
