/*
 * Builds a ramp as two sloped floors, one between the left edge and the centre line and one
 * between the centre line and the right edge. CalculaterDoubleLine turns the segment list into
 * ThreeLine records of left, centre and right curves. CreateFloorBySegementDataList then assembles
 * a closed boundary loop and a list of elevated corner points for each side. CreateSingleRamp
 * creates each floor from its loop and raises its shape points to the segment elevations. It then
 * rejects the floor if it meets another floor, and otherwise stores the side's width list in
 * extensible storage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Windows;
using System.Windows.Forms;

using CydaRio.Ramp.Utils;
using Common = CydaRio.BalAndStepModule.CreateFootstep.Utils.Common;

namespace CydaRio.Ramp
{
    public class RampCreater
    {
        /// <summary>
        /// Command data supplying the application, the active document and the active view's level
        /// for every call in this class.
        /// </summary>
        private Autodesk.Revit.UI.ExternalCommandData m_Revit;

        public RampCreater(Autodesk.Revit.UI.ExternalCommandData cmdData)
        {
            m_Revit = cmdData;
        }

        /// <summary>
        /// Returns false if no ThreeLine can be computed, no floor type is given, or either side's
        /// floor fails, so a true result means both halves were created.
        /// </summary>
        public bool CreateFloorBySegementDataList(List<SegmentData> segmentDataList, FloorType floorType)
        {
            List<ThreeLine> thrLines = new List<ThreeLine>();
            if (!CalculaterDoubleLine(segmentDataList, ref thrLines))
            {
                return false;
            }

            Autodesk.Revit.DB.Level level = m_Revit.Application.ActiveUIDocument.ActiveView.GenLevel;
            if (null == floorType)
            {
                return false;
            }
            CurveArray loop = new CurveArray();
            CurveArray loop2 = new CurveArray();

            List<double> leftWidthList = new List<double>();
            List<double> rightWidthList = new List<double>();

            List<List<XYZ>> pointListLeft = new List<List<XYZ>>();
            List<List<XYZ>> pointListRight = new List<List<XYZ>>();
            // Segment elevations are in millimetres; they are compared here as given and converted
            // to feet per segment further down.
            double startEvelation = segmentDataList[0].StartElevation;
            double endEvelation = segmentDataList[segmentDataList.Count - 1].EndElevation;

            for (int n = 0; n < thrLines.Count; n++)
            {

                ThreeLine thrLine = thrLines[n];

                // A rising ramp keeps the widths in segment order, while a falling one prepends
                // each width so the list ends up reversed. With widths 1, 2, 3 falling, the stored
                // list is 3, 2, 1.
                if (Utils.Geometry.LessThan(startEvelation, endEvelation))
                {
                    leftWidthList.Add(segmentDataList[thrLine.RefObjectIndex].LeftWidth);
                    rightWidthList.Add(segmentDataList[thrLine.RefObjectIndex].RightWidth);
                }
                else
                {
                    leftWidthList.Insert(0, segmentDataList[thrLine.RefObjectIndex].LeftWidth);
                    rightWidthList.Insert(0, segmentDataList[thrLine.RefObjectIndex].RightWidth);
                }

                // Z values go into the 3D shape points only; the boundary curves stay as
                // DoubleLineCliper returned them.
                double startZ = global::Assist.AssistFunc.mmToFeet(segmentDataList[n].StartElevation);
                double endZ = global::Assist.AssistFunc.mmToFeet(segmentDataList[n].EndElevation);

                XYZ leftStartPoint = thrLine.LeftLine.get_EndPoint(0);
                XYZ rightStartPoint = thrLine.RightLine.get_EndPoint(0);
                XYZ centerStartPoint = thrLine.CenterLine.get_EndPoint(0);

                XYZ leftStartPoint3d = new XYZ(leftStartPoint.X, leftStartPoint.Y, startZ);
                XYZ rightStartPoint3d = new XYZ(rightStartPoint.X, rightStartPoint.Y, startZ);
                XYZ centerStartPoint3d = new XYZ(centerStartPoint.X, centerStartPoint.Y, startZ);

                // Corner order is fixed and CreateSingleRamp indexes into it: left list is centre
                // start, left start, left end, centre end; right list is right start, centre
                // start, centre end, right end.
                List<XYZ> leftPointlist = new List<XYZ>();
                leftPointlist.Add(centerStartPoint3d);
                leftPointlist.Add(leftStartPoint3d);
                List<XYZ> rightPointlist = new List<XYZ>();
                rightPointlist.Add(rightStartPoint3d);
                rightPointlist.Add(centerStartPoint3d);

                // The first segment adds the start cap of each outline, from left edge to centre
                // and from centre to right edge.
                if (n == 0)
                {
                    loop.Append(Line.get_Bound(leftStartPoint, centerStartPoint));
                    loop2.Append(Line.get_Bound(centerStartPoint, rightStartPoint));
                }
                if (n > 0)
                {
                    // Index 2 is the previous segment's left end point. If this segment's left
                    // start differs from it in plan, a joining line closes the gap in the left
                    // outline.
                    XYZ lastLeft = pointListLeft[n - 1][2];
                    if (!IsEqualWidth2dPoint(leftStartPoint, lastLeft))
                    {
                        loop.Insert(Line.get_Bound(leftStartPoint, new XYZ(lastLeft.X, lastLeft.Y, 0)), 0);
                    }

                    // Index 3 is the previous segment's right end point, used the same way for the
                    // right outline.
                    XYZ lastRight = pointListRight[n - 1][3];
                    if (!IsEqualWidth2dPoint(rightStartPoint, lastRight))
                    {
                        loop2.Append(Line.get_Bound(new XYZ(lastRight.X, lastRight.Y, 0), rightStartPoint));
                    }
                }
                // Centre lines are appended forward while reversed left lines are prepended, so
                // the left loop runs back along the left edge and forward along the centre. The
                // right loop mirrors this, with right lines forward and reversed centre lines in
                // front.
                loop.Append(thrLine.CenterLine);
                loop2.Append(thrLine.RightLine);
                loop.Insert(thrLine.GetReverseLeftLine(m_Revit.Application.Application), 0);
                loop2.Insert(thrLine.GetReverseCenterLine(m_Revit.Application.Application), 0);



                XYZ rightEndPoint = thrLine.RightLine.get_EndPoint(1);
                XYZ leftEndPoint = thrLine.LeftLine.get_EndPoint(1);
                XYZ centerEndPoint = thrLine.CenterLine.get_EndPoint(1);

                XYZ rightEndPoint3d = new XYZ(rightEndPoint.X, rightEndPoint.Y, endZ);
                XYZ leftEndPoint3d = new XYZ(leftEndPoint.X, leftEndPoint.Y, endZ);
                XYZ centerEndPoint3d = new XYZ(centerEndPoint.X, centerEndPoint.Y, endZ);

                leftPointlist.Add(leftEndPoint3d);
                leftPointlist.Add(centerEndPoint3d);
                pointListLeft.Add(leftPointlist);

                rightPointlist.Add(centerEndPoint3d);
                rightPointlist.Add(rightEndPoint3d);
                pointListRight.Add(rightPointlist);

                // The last segment closes each loop with its end cap, from centre to left edge and
                // from right edge to centre.
                if (n == thrLines.Count - 1)
                {
                    loop.Append(Line.get_Bound(centerEndPoint, leftEndPoint));
                    loop2.Append(Line.get_Bound(rightEndPoint, centerEndPoint));
                }
            }
            // The left floor is built before the right; if it fails, the right floor is never
            // attempted.
            if (!CreateSingleRamp(floorType, level, loop, true, pointListLeft, leftWidthList))
            {
                return false;
            }
            if (!CreateSingleRamp(floorType, level, loop2, false, pointListRight, rightWidthList))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Compares only X and Y, with a tolerance of 1e-9 feet, so points at different heights
        /// above the same plan position count as equal.
        /// </summary>
        private bool IsEqualWidth2dPoint(XYZ pt1, XYZ pt2)
        {
            XYZ pt1_ = new XYZ(pt1.X, pt1.Y, 0);
            XYZ pt2_ = new XYZ(pt2.X, pt2.Y, 0);

            if (pt1_.IsAlmostEqualTo(pt2_, 0.000000001))
                return true;

            return false;
        }
        /// <summary>
        /// create single ramp
        /// <paramref name="isLeft"/> indicate the tpye of ramp is left or true and false;
        /// </summary>
        /// <returns></returns>
        private bool CreateSingleRamp(FloorType floorType, Autodesk.Revit.DB.Level level, CurveArray loop, bool isLeft, List<List<XYZ>> segmentPointList, List<double> widthList)
        {
            // The floor is created flat on the active view's level with the given loop; slab shape
            // points then lift it to the segment elevations.
            Floor floor = m_Revit.Application.ActiveUIDocument.Document.Create.NewFloor(loop, floorType, level, false, XYZ.BasisZ);
            if (null == floor)
            {
                return false;
            }
            // Regenerates the document so the new floor's SlabShapeEditor reflects its geometry
            // before points are drawn.
            Common.UpdateModel(m_Revit.Application.ActiveUIDocument, false);
            SlabShapeEditor slabShapeEditor = floor.SlabShapeEditor;

            if (null != slabShapeEditor)
            {

                // Draws each segment's start-edge points at the start elevation. From the second
                // segment on, a split line between them creates a crease at each joint.
                for (int n = 0; n < segmentPointList.Count; n++)
                {
                    List<XYZ> pointList = segmentPointList[n];
                    SlabShapeVertex vertex1 = slabShapeEditor.DrawPoint(pointList[0]);
                    SlabShapeVertex vertex2 = slabShapeEditor.DrawPoint(pointList[1]);

                    if (n > 0)
                    {
                        slabShapeEditor.DrawSplitLine(vertex1, vertex2);
                    }
                    // Only the last segment draws both end points. Earlier ones draw the outer end
                    // point only when the next segment's outer start point lies elsewhere, so a
                    // shared corner is not drawn twice.
                    if (n == segmentPointList.Count - 1)
                    {
                        slabShapeEditor.DrawPoint(pointList[2]);
                        slabShapeEditor.DrawPoint(pointList[3]);
                    }
                    else
                    {
                        if (isLeft)
                        {
                            // For the left side, the outer end is index 2 (left end), compared
                            // with the next segment's index 1 (left start).
                            XYZ lastEndPt = segmentPointList[n + 1][1];
                            if (!lastEndPt.IsAlmostEqualTo(pointList[2]))
                            {
                                slabShapeEditor.DrawPoint(pointList[2]);
                            }
                        }
                        else
                        {
                            // For the right side, the outer end is index 3 (right end), compared
                            // with the next segment's index 0 (right start).
                            XYZ lastEndPt = segmentPointList[n + 1][0];
                            if (!lastEndPt.IsAlmostEqualTo(pointList[3]))
                            {
                                slabShapeEditor.DrawPoint(pointList[3]);
                            }
                        }
                    }
                }
            }

            if (!CollisionDetection(floor))
            {
                return false;
            }
            // Width storage is written only after the collision check passes.
            ExtensibleStorageManager.WriteRampExtensibleStorage(floor, widthList);
            return true;

        }


        /// <summary>
        /// Returns false and shows a message box when any other element of the Floors category
        /// intersects the new floor. Elements of other categories are ignored.
        /// </summary>
        private bool CollisionDetection(Floor newFloor)
        {
            Document doc = m_Revit.Application.ActiveUIDocument.Document;
            
            FilteredElementCollector elementCollector = new FilteredElementCollector(doc);
            // The collector finds elements whose geometry intersects the new floor, and the floor
            // itself is excluded so it does not match itself.
            ElementIntersectsElementFilter intersectFilter = new ElementIntersectsElementFilter(newFloor, false);
            elementCollector.WherePasses(intersectFilter);
            List<ElementId> exclude = new List<ElementId>();
            exclude.Add(newFloor.Id);
            elementCollector.Excluding(exclude);

            foreach (Element ele in elementCollector)
            {
                if (ele.Category.Id.IntegerValue == (int)Autodesk.Revit.DB.BuiltInCategory.OST_Floors)
                {
                    System.Windows.Forms.MessageBox.Show("插入点已有其他坡道存在！");
                    return false;
                }
            }
            return true;

        }

        /// <summary>
        /// Converts every segment's left and right widths from millimetres to feet and builds one
        /// curve per segment. DoubleLineCliper then returns the ThreeLine list.
        /// </summary>
        private bool CalculaterDoubleLine(List<SegmentData> segmentDataList, ref List<ThreeLine> thrLines)
        {
            List<double> listData1 = new List<double>();
            List<double> listData2 = new List<double>();
            List<Autodesk.Revit.DB.Curve> ListCurve = new List<Autodesk.Revit.DB.Curve>();
            foreach (SegmentData data in segmentDataList)
            {
                listData1.Add(global::Assist.AssistFunc.mmToFeet(data.LeftWidth));
                listData2.Add(global::Assist.AssistFunc.mmToFeet(data.RightWidth));
                ListCurve.Add(data.GetCurve(m_Revit.Application.Application.Create));
            }
            DoubleLineCliper pDoubleLine = new DoubleLineCliper(m_Revit.Application.Application);
            thrLines = pDoubleLine.CalculaterDoubleLine(ListCurve, listData1, listData2);
            // An empty result means no usable geometry, so the caller stops before creating
            // anything.
            if (thrLines.Count < 1)
            {
                return false;
            }
            return true;

        }
    }



}
