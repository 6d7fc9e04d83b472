// Stand-in for the CAD program's API: picking a box, as its two corners, the next two points of
// the pick queue.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI.Selection
{
    public enum PickBoxStyle { Crossing, Enclosing, Directional }

    public class PickedBox
    {
        internal PickedBox(XYZ min, XYZ max) { Min = min; Max = max; }
        public XYZ Min { get; }
        public XYZ Max { get; }
    }

    public partial class Selection
    {
        public PickedBox PickBox(PickBoxStyle style) { return new PickedBox(PickPoint(), PickPoint()); }
        public PickedBox PickBox(PickBoxStyle style, string prompt) { return PickBox(style); }
    }
}
