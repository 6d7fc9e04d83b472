/*
 * Both sections come from SectionPoints, and their text height is the section's length over 40.
 * CreateSecotionCurves only fills the caller's preview lists. CreateExpandedView makes real detail
 * curves, notes and dimensions in the view. CreateProfileCurves turns the widths into feet, has
 * DoubleLineCliper offset and join the edges, and adds white edges, a gray centre line and a
 * yellow segment number per ThreeLine. Every path needs at least one segment, because the first
 * and last section points are read without a check.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using CydaRio.Ramp.Utils;

namespace CydaRio.Ramp
{
    /// <summary>
    /// 坡道绘图: the ramp's plan (each segment's centre line and edges, numbered) and its section
    /// unfolded along the centre line (distance across, height up: one sloped line a segment over
    /// the ground line), for the window's previews and, as detail lines, text and dimensions, for
    /// the expanded view drawn in the plan. Widths and elevations of the segments are millimetres.
    /// </summary>
    public class DrawingKit
    {
        public static void CreateProfileCurves(List<SegmentData> segmentDataList, Autodesk.Revit.ApplicationServices.Application app, ref List<CurveInfo> curves, ref List<TextNoteInfo> texts)
        {
            // These lists run in step with the segments: index i of each belongs to segment i,
            // which is how RefObjectIndex finds the widths again below.
            List<Curve> centerCurves = new List<Curve>();
            List<double> leftWidths = new List<double>();
            List<double> rightWidths = new List<double>();
            foreach (SegmentData data in segmentDataList)
            {
                centerCurves.Add(data.GetCurve(app.Create));
                // The widths are stored in millimetres but the curves are in the host's internal
                // feet, so they are converted before offsetting.
                leftWidths.Add(global::Assist.AssistFunc.mmToFeet(data.LeftWidth));
                rightWidths.Add(global::Assist.AssistFunc.mmToFeet(data.RightWidth));
            }
            List<ThreeLine> thrLines = new DoubleLineCliper(app).CalculaterDoubleLine(centerCurves, leftWidths, rightWidths);
            foreach (ThreeLine thrLine in thrLines)
            {
                curves.Add(new CurveInfo(thrLine.LeftLine, PenColor.PC_White, 1.0f));
                curves.Add(new CurveInfo(thrLine.RightLine, PenColor.PC_White, 1.0f));
                curves.Add(new CurveInfo(thrLine.CenterLine, PenColor.PC_Gray, 1.0f));
                // The number's height is a quarter of the full width: left 1500 mm plus right 1500
                // mm gives 3000 mm, so a 750 mm high label.
                double height = (leftWidths[thrLine.RefObjectIndex] + rightWidths[thrLine.RefObjectIndex]) / 4.0;
                string text = (thrLine.RefObjectIndex + 1).ToString();
                // The label sits at the middle of the centre curve (normalized parameter 0.5), and
                // its box is estimated as one height per character wide.
                texts.Add(new TextNoteInfo(text, PenColor.PC_Yellow, height, thrLine.CenterLine.Evaluate(0.5, true), height * text.Length, height));
            }
        }

        public static void CreateSecotionCurves(List<SegmentData> segmentDataList, Autodesk.Revit.ApplicationServices.Application app, ref List<CurveInfo> curves, ref List<TextNoteInfo> texts)
        {
            List<XYZ> points = SectionPoints(segmentDataList, XYZ.Zero);
            // Text scales with the section's horizontal extent: a section 20 ft long gets 0.5 ft
            // text.
            double textHeight = SectionLength(points) / 40.0;
            // Each pair of neighbouring points is one segment, so line i-1 to i carries segment
            // i-1's slope one text height above its middle.
            for (int i = 1; i < points.Count; i++)
            {
                curves.Add(new CurveInfo(app.Create.NewLineBound(points[i - 1], points[i]), PenColor.PC_White, 1.0f));
                string slope = SlopeText(segmentDataList[i - 1]);
                texts.Add(new TextNoteInfo(slope, PenColor.PC_Yellow, textHeight, (points[i - 1] + points[i]) / 2.0 + new XYZ(0, textHeight, 0), textHeight * slope.Length, textHeight));
            }
            // In the preview, the ground line runs level from the first point, at the first
            // segment's start height.
            XYZ groundEnd = new XYZ(points[points.Count - 1].X, points[0].Y, 0);
            curves.Add(new CurveInfo(app.Create.NewLineBound(points[0], groundEnd), PenColor.PC_Gray, 1.0f));
        }

        /// <summary>
        /// The section drawn at the point (its lower left) in the view: returns the ids of what it
        /// made, so that the next drawing can replace it.
        /// </summary>
        public static List<ElementId> CreateExpandedView(List<SegmentData> segmentDataList, XYZ ptBase, DimensionType dimType, TextNoteType noteType,
            double bottomElevation, Autodesk.Revit.Creation.Document creDoc, View view, bool drawLeftDimension, bool drawTopDimension)
        {
            List<ElementId> ids = new List<ElementId>();
            // Because SectionPoints measures heights above the lowest end, ptBase is the height of
            // the lowest end.
            List<XYZ> points = SectionPoints(segmentDataList, ptBase);
            double textHeight = SectionLength(points) / 40.0;
            for (int i = 1; i < points.Count; i++)
            {
                ids.Add(creDoc.NewDetailCurve(view, Line.CreateBound(points[i - 1], points[i])).Id);
                TextNote note = creDoc.NewTextNote(view, (points[i - 1] + points[i]) / 2.0 + new XYZ(0, textHeight, 0), XYZ.BasisX, XYZ.BasisY, 0.0, TextAlignFlags.TEF_ALIGN_CENTER, SlopeText(segmentDataList[i - 1]));
                note.TextNoteType = noteType;
                ids.Add(note.Id);
            }
            // In the expanded view, the ground line runs at ptBase.Y, the lowest end, across the
            // full unfolded length.
            XYZ groundEnd = new XYZ(points[points.Count - 1].X, ptBase.Y, 0);
            DetailCurve ground = creDoc.NewDetailCurve(view, Line.CreateBound(ptBase, groundEnd));
            ids.Add(ground.Id);
            // The base label sits two text heights below the base and shows bottomElevation in
            // metres to three places: an elevation equal to -3000 mm reads -3.000.
            TextNote bottomNote = creDoc.NewTextNote(view, ptBase - new XYZ(0, textHeight * 2, 0), XYZ.BasisX, XYZ.BasisY, 0.0, TextAlignFlags.TEF_ALIGN_LEFT,
                (global::Assist.AssistFunc.feetToMM(bottomElevation) / 1000.0).ToString("f3"));
            bottomNote.TextNoteType = noteType;
            ids.Add(bottomNote.Id);

            // Ticks up from each segment's end: their references carry the dimensions of the
            // lengths along the top.
            List<DetailCurve> verticalTicks = new List<DetailCurve>();
            // There is a tick at every point, the first included, so n segments give n+1
            // references and an n-part length dimension.
            foreach (XYZ point in points)
            {
                DetailCurve tick = creDoc.NewDetailCurve(view, Line.CreateBound(point, point + new XYZ(0, textHeight, 0)));
                ids.Add(tick.Id);
                verticalTicks.Add(tick);
            }
            // top is the highest section point and is never below the base.
            double top = ptBase.Y;
            foreach (XYZ point in points) top = System.Math.Max(top, point.Y);
            if (drawTopDimension)
            {
                ReferenceArray references = new ReferenceArray();
                foreach (DetailCurve tick in verticalTicks) references.Append(new Reference(tick));
                // The length dimension runs three text heights above the highest point, from the
                // base to the end of the ground line.
                Line dimLine = Line.CreateBound(new XYZ(ptBase.X, top + textHeight * 3, 0), new XYZ(groundEnd.X, top + textHeight * 3, 0));
                ids.Add(creDoc.NewDimension(view, dimLine, references, dimType).Id);
            }
            if (drawLeftDimension)
            {
                // The height dimension measures between the ground line and a short helper line at
                // the top, which starts four text heights left of the base. The dimension line
                // itself sits three text heights left.
                ReferenceArray references = new ReferenceArray();
                references.Append(new Reference(ground));
                DetailCurve topLine = creDoc.NewDetailCurve(view, Line.CreateBound(new XYZ(ptBase.X - textHeight * 4, top, 0), new XYZ(ptBase.X, top, 0)));
                ids.Add(topLine.Id);
                references.Append(new Reference(topLine));
                Line dimLine = Line.CreateBound(new XYZ(ptBase.X - textHeight * 3, ptBase.Y, 0), new XYZ(ptBase.X - textHeight * 3, top, 0));
                ids.Add(creDoc.NewDimension(view, dimLine, references, dimType).Id);
            }
            return ids;
        }

        /// <summary>The section's points from the base: distance along the centre line across, height above the lowest end up.</summary>
        private static List<XYZ> SectionPoints(List<SegmentData> segmentDataList, XYZ ptBase)
        {
            // The lowest of every start and end elevation, in mm, becomes the section's zero
            // height.
            double lowest = double.MaxValue;
            foreach (SegmentData data in segmentDataList)
            {
                lowest = System.Math.Min(lowest, System.Math.Min(data.StartElevation, data.EndElevation));
            }
            List<XYZ> points = new List<XYZ>();
            double distance = 0.0;
            foreach (SegmentData data in segmentDataList)
            {
                // Only the first segment contributes its start; after that each point is a
                // segment's end, so segments are taken to start where the previous one ended.
                // Example: 0 to -1500 mm over 30 ft, then -1500 to -3000 mm over 20 ft. The lowest
                // is -3000, giving points (0, 3000 mm), (30, 1500 mm) and (50, 0).
                if (points.Count == 0)
                {
                    points.Add(ptBase + new XYZ(0, global::Assist.AssistFunc.mmToFeet(data.StartElevation - lowest), 0));
                }
                distance += data.Length();
                points.Add(ptBase + new XYZ(distance, global::Assist.AssistFunc.mmToFeet(data.EndElevation - lowest), 0));
            }
            return points;
        }

        private static double SectionLength(List<XYZ> points)
        {
            return points[points.Count - 1].X - points[0].X;
        }

        /// <summary>坡度: the rise over the segment's length, in percent.</summary>
        private static string SlopeText(SegmentData data)
        {
            // The rise is put in feet to match Length(), and its absolute value shows rising and
            // falling ramps alike. A 1500 mm rise (about 4.92 ft) over 49.2 ft reads i=10.0%.
            double rise = global::Assist.AssistFunc.mmToFeet(data.EndElevation - data.StartElevation);
            return "i=" + (System.Math.Abs(rise) / data.Length() * 100.0).ToString("f1") + "%";
        }
    }
}
