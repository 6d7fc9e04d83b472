using Autodesk.Revit.DB;

namespace CydaRio.Ramp.Utils
{
    /// <summary>
    /// One ramp segment as three curves of the same direction: its centre line and its left and
    /// right edges, with the index of the segment it was made from.
    /// </summary>
    public class ThreeLine
    {
        public Curve LeftLine { get; set; }
        public Curve CenterLine { get; set; }
        public Curve RightLine { get; set; }
        public int RefObjectIndex { get; set; }

        public ThreeLine(Curve leftLine, Curve centerLine, Curve rightLine, int refObjectIndex)
        {
            LeftLine = leftLine;
            CenterLine = centerLine;
            RightLine = rightLine;
            RefObjectIndex = refObjectIndex;
        }

        public Curve GetReverseLeftLine(Autodesk.Revit.ApplicationServices.Application app)
        {
            return Reverse(LeftLine, app);
        }

        public Curve GetReverseCenterLine(Autodesk.Revit.ApplicationServices.Application app)
        {
            return Reverse(CenterLine, app);
        }

        private static Curve Reverse(Curve curve, Autodesk.Revit.ApplicationServices.Application app)
        {
            XYZ start = curve.get_EndPoint(0);
            XYZ end = curve.get_EndPoint(1);
            if (curve is Arc)
            {
                return app.Create.NewArc(end, start, curve.Evaluate(0.5, true));
            }
            return app.Create.NewLineBound(end, start);
        }
    }
}
