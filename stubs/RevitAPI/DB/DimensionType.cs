// Stand-in for the CAD program's API: a dimension type and its style (linear when the model gives
// none).
namespace Autodesk.Revit.DB
{
    public enum DimensionStyleType { Linear, Angular, Radial, ArcLength, LinearFixed, SpotElevation, SpotCoordinate, Diameter, SpotSlope, AlignmentStationLabel }

    public class DimensionType : ElementType
    {
        public DimensionStyleType StyleType { get; set; } = DimensionStyleType.Linear;
    }
}
