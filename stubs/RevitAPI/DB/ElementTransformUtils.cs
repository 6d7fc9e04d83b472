// Stand-in for the CAD program's API: copying, moving and rotating elements.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public static partial class ElementTransformUtils
    {
        /// <summary>
        /// Returns only the copy's id; Revit can also return the ids of elements copied with it.
        /// </summary>
        public static ICollection<ElementId> CopyElement(Document document, ElementId elementToCopy, XYZ translation)
        {
            document.CheckModifiable();
            Element copy = document.GetElement(elementToCopy).Duplicate();
            copy.Location?.Move(translation);
            document.Add(copy);
            return new List<ElementId> { copy.Id };
        }

        public static void MoveElement(Document document, ElementId elementToMove, XYZ translation)
        {
            document.CheckModifiable();
            document.GetElement(elementToMove).Location.Move(translation);
        }

        public static void RotateElement(Document document, ElementId elementToRotate, Line axis, double angle)
        {
            document.CheckModifiable();
            document.GetElement(elementToRotate).Location.Rotate(axis, angle);
        }
    }
}
