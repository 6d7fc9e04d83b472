using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI.Selection;

namespace WelviVio.HVAC
{
    /// <summary>
    /// Keeps the start of one picked pipe and sets its end elevation from the slope (a fraction):
    /// the end rises by slope × the pipe's length in plan.
    /// </summary>
    public class CalculateElevation
    {
        private double slope;

        public CalculateElevation(double slope)
        {
            this.slope = slope;
        }

        public void MovePipe(Autodesk.Revit.UI.UIDocument uiDoc)
        {
            // As in CalculateSlope, any failure, including a cancelled pick, ends the command
            // silently.
            try
            {
                Document doc = uiDoc.Document;
                Reference reference = uiDoc.Selection.PickObject(ObjectType.Element, new PipeSelectionFilter(), "选取一个管道");
                Pipe pipe = doc.GetElement(reference) as Pipe;

                LocationCurve locationCurve = pipe.Location as LocationCurve;
                XYZ ptStart = locationCurve.Curve.get_EndPoint(0);
                XYZ ptEnd = locationCurve.Curve.get_EndPoint(1);
                double planLength = new XYZ(ptEnd.X - ptStart.X, ptEnd.Y - ptStart.Y, 0).GetLength();
                XYZ newPtEnd = new XYZ(ptEnd.X, ptEnd.Y, ptStart.Z + slope * planLength);
                locationCurve.Curve = Line.get_Bound(ptStart, newPtEnd);
            }
            catch (Exception)
            {
            }
        }
    }
}
