// Stand-in for the CAD program's API: a line pattern, a name and its repeating segments.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public class LinePattern
    {
        private List<LinePatternSegment> m_segments = new List<LinePatternSegment>();

        public LinePattern(string name) { Name = name; }

        public string Name { get; set; }

        public void SetSegments(IList<LinePatternSegment> segments) { m_segments = new List<LinePatternSegment>(segments); }
    }
}
