// Stand-in for the CAD program's API: 3D views, view family types, colours and graphic overrides.
// Views' graphics are not rebuilt: overrides are kept by element id.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public enum ViewFamily { Invalid, ThreeDimensional, FloorPlan, CeilingPlan, Elevation, Section, Drafting, Schedule, Sheet, Legend }

    public class ViewFamilyType : ElementType
    {
        public ViewFamily ViewFamily { get; set; }
    }

    public partial class View3D : View
    {
        public static View3D CreateIsometric(Document document, ElementId viewFamilyTypeId)
        {
            // Only the element's class is checked: a ViewFamilyType whose ViewFamily is not
            // ThreeDimensional is accepted here, while the program throws for it.
            if (!(document.GetElement(viewFamilyTypeId) is ViewFamilyType))
                throw new Autodesk.Revit.Exceptions.ArgumentException("viewFamilyTypeId is not a 3D view family type.");
            return document.Add(new View3D { ViewType = ViewType.ThreeD, TypeId = viewFamilyTypeId, Name = "{3D}" });
        }

        /// <summary>A new isometric view looks from the south-east, above, as the program's default 3D view does.</summary>
        private ViewOrientation3D m_orientation = new ViewOrientation3D(new XYZ(1, -1, 1), new XYZ(-1, 1, 2).Normalize(), new XYZ(-1, 1, -1).Normalize());
        public ViewOrientation3D GetOrientation() { return m_orientation; }
        public void SetOrientation(ViewOrientation3D orientation) { m_orientation = orientation; }
    }

    public class ViewOrientation3D
    {
        public ViewOrientation3D(XYZ eyePosition, XYZ upDirection, XYZ forwardDirection) { EyePosition = eyePosition; UpDirection = upDirection; ForwardDirection = forwardDirection; }
        public XYZ EyePosition { get; }
        public XYZ UpDirection { get; }
        public XYZ ForwardDirection { get; }
    }

    public partial class Color
    {
        public Color(byte red, byte green, byte blue) { Red = red; Green = green; Blue = blue; }
        public byte Red { get; }
        public byte Green { get; }
        public byte Blue { get; }
    }

    public class OverrideGraphicSettings
    {
        public Color ProjectionFillColor { get; private set; }
        public Color ProjectionLineColor { get; private set; }
        public OverrideGraphicSettings SetProjectionFillColor(Color color) { ProjectionFillColor = color; return this; }
        public OverrideGraphicSettings SetProjectionLineColor(Color color) { ProjectionLineColor = color; return this; }
    }
}
