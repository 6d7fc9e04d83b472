// Stand-in for the CAD program's API: one segment of a line pattern (dash, space or dot, with its length).
namespace Autodesk.Revit.DB
{
    public enum LinePatternSegmentType { Dash, Space, Dot }

    public class LinePatternSegment
    {
        public LinePatternSegment(LinePatternSegmentType type, double length) { Type = type; Length = length; }
        public LinePatternSegmentType Type { get; set; }
        public double Length { get; set; }
    }
}
