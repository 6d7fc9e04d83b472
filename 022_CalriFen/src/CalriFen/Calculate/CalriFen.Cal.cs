/*
 * Turns the geometry of a Revit space into a lighting layout grid and two spacing-to-height
 * ratios. CalRoomLayRowAndCol reads the active row's room-type text and maps it to a ROOMTYPE with
 * GetRoomTypeByString. It then hands the row's stored key points, luminaire count and installation
 * height to the rectangle, polygon or arc routine. That routine writes the row and column counts
 * and the two ratios back into the row's layout and result fields by ref. GetRoomKeyPoint builds a
 * key-point list from a space's boundary segments, and the instance routines use the Revit
 * creation application captured by the constructor to build helper arcs.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Autodesk.Revit;
using Autodesk.Revit.Creation;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Assist;
using System.Windows.Forms;
namespace CalriFen.Calculate
{
    partial class CalUtility
    {
        protected Autodesk.Revit.UI.UIApplication m_uiApplication;
        /// <summary>
        /// Taken from the application in the constructor; CalArcLayCol uses it to build three-point
        /// arcs.
        /// </summary>
        protected Autodesk.Revit.Creation.Application m_appCreator;
        public CalUtility(Autodesk.Revit.UI.UIApplication application)
        {
            m_uiApplication = application;
            m_appCreator = m_uiApplication.Application.Create;
        }
        public static ROOMTYPE GetRoomTypeByString(string sFJLX)
        {
            // Any text that matches none of the five names falls back to the rectangle type; a
            // null sFJLX throws at the first CompareTo.
            ROOMTYPE eRoomtype = ROOMTYPE.eRect;
            if (0 == sFJLX.CompareTo("矩形"))
            {
                eRoomtype = ROOMTYPE.eRect;
            }
            else if (0 == sFJLX.CompareTo("多边形"))
            {
                eRoomtype = ROOMTYPE.ePoly;
            }
            else if (0 == sFJLX.CompareTo("弧形"))
            {
                eRoomtype = ROOMTYPE.eArc;
            }
            else if (0 == sFJLX.CompareTo("弓形"))
            {
                eRoomtype = ROOMTYPE.eBow;
            }
            else if (0 == sFJLX.CompareTo("扇形"))
            {
                eRoomtype = ROOMTYPE.eSector;
            }
            return eRoomtype;
        }
        public static List<XYZ> GetRoomKeyPoint(UIApplication uiApp, Space room, string sFJLX)
        {
            List<XYZ> ptLst = new List<XYZ>();
            // A null space shows a message and returns null rather than an empty list, so callers
            // must check for null.
            if (null == room)
            {
                System.Windows.Forms.MessageBox.Show("空间对象为空，请检查");
                return null;
            }
            // Every loop returned for the space is walked, using default boundary options.
            IList<IList<BoundarySegment>> boundarySegmentsLst = room.GetBoundarySegments(new SpatialElementBoundaryOptions());
            foreach (IList<BoundarySegment> boundarySegments in boundarySegmentsLst)
            {
                foreach (BoundarySegment segment in boundarySegments)
                {
                    Curve curve = segment.Curve;
                    IList<XYZ> ptAry = curve.Tessellate();
                    // Each segment adds its first and last tessellated points, so the list holds
                    // two points per segment and a corner shared by adjacent segments appears
                    // twice; a space with no boundary yields an empty list.
                    ptLst.Add(ptAry[0]);
                    ptLst.Add(ptAry[ptAry.Count - 1]);
                }
            }
            return ptLst;
        }

        public void CalRoomLayRowAndCol(IllCalData data)
        {
            DGVRowData dgvRD = data.activeDGVRowData;
            LayoutData layD = dgvRD.layoutData;
            CalResultData calD = dgvRD.calResultData;
            ROOMTYPE eRoomtpye = GetRoomTypeByString(dgvRD.sFJLX);
            switch (eRoomtpye)
            {
                case ROOMTYPE.eRect:
                    // The ref arguments are the row's own fields, so the results land directly in
                    // layD and calD.
                    CalRecLayRowAndCol(ref dgvRD.arPtRoom, layD.nDJNum, layD.dBJB, dgvRD.dAZGD, ref layD.nRowNum, ref layD.nColNum, ref calD.dAA, ref calD.dBB);
                    break;
                case ROOMTYPE.ePoly:
                    CalPolyLayRowAndCol(ref dgvRD.arPtRoom, layD.nDJNum, layD.dBJB, dgvRD.dAZGD, ref layD.nRowNum, ref layD.nColNum, ref calD.dAA, ref calD.dBB);
                    break;
                case ROOMTYPE.eArc:
                case ROOMTYPE.eBow:
                case ROOMTYPE.eSector:
                    // The arc-shaped types only produce a column count; nRowNum is left as it was.
                    CalArcLayCol(eRoomtpye, ref dgvRD.arPtRoom, layD.nDJNum, dgvRD.dAZGD, ref layD.nColNum, ref calD.dAA, ref calD.dBB);
                    break;
            }
        }
        private void CalRecLayRowAndCol(ref List<XYZ> ptAry,int nSum, double dBDis, double dInstallH, ref int nRow, ref int nCol,ref double aa,ref double bb)//布灯行列数计算矩形
        {
            // With fewer than four points the method returns before writing any output, so the ref
            // values keep what they held.
            if (ptAry.Count < 4)
            {
                return;
            }
            if (nSum != 1)
            {
                // Example: side 0-3 of 20 and side 0-1 of 15 give dK 1.333, and nSum 12 gives
                // sqrt(12 / 1.333) = 3, so nCol is 3 and nRow is 12 / 3 = 4; nSum 0 gives nCol 0,
                // nRow 0 and both ratios 0.
                double dK = ptAry[0].DistanceTo(ptAry[3]) / ptAry[0].DistanceTo(ptAry[1]);
                double dNewNum = System.Math.Sqrt(nSum / dK);
                double dCha = dNewNum - Math.Floor(dNewNum);
                {
                    // A fraction above 0.5 rounds up and exactly 0.5 rounds down; the row count
                    // below uses the same rule.
                    if (dCha > 0.5)
                    {
                        nCol = (int)System.Math.Ceiling(dNewNum);
                    }
                    else
                    {
                        nCol = (int)System.Math.Floor(dNewNum);
                    }
                }
                if (nCol > 0)
                {
                    dCha = nSum / (double)nCol - Math.Floor(nSum / (double)nCol);
                    if (dCha > 0.5)
                    {
                        nRow = (int)System.Math.Ceiling(nSum / (double)nCol);
                    }
                    else
                    {
                        nRow = (int)System.Math.Floor(nSum / (double)nCol);
                    }
                }
                else
                {
                    nRow = 0;
                }
            }
            else
            {
                // A single luminaire is a 1 x 1 grid whatever the side lengths.
                nCol = 1;
                nRow = 1;
            }
            if (nRow > 0 && nCol > 0 && dInstallH > 0d)
            {
                // The side from point 0 to point 3 is split into nRow - 1 gaps plus a margin of
                // dBDis gaps at each end; e.g. dBDis 0.5 and nRow 4 give 4 gaps, so a 6000 mm side
                // gives 1500, then 1.5 after /1000, and 0.5 for dInstallH 3.
                double dZIndex = 2d * dBDis + nRow - 1d;
                if (dZIndex > 0d)
                {
                    aa = AssistFunc.feetToMM(ptAry[0].DistanceTo(ptAry[3])) / dZIndex / 1000d / dInstallH;
                }
                else
                {
                    aa = 0d;
                }
                // The same rule for the side from point 0 to point 1 uses nCol.
                dZIndex = 2d * dBDis + nCol - 1d;
                if (dZIndex > 0d)
                {
                    bb = AssistFunc.feetToMM(ptAry[0].DistanceTo(ptAry[1])) / dZIndex / 1000d / dInstallH;
                }
                else
                {
                    bb = 0d;
                }
            }
            else
            {
                // No rows, no columns or a non-positive height leaves both ratios at 0.
                aa = 0d;
                bb = 0d;
            }
        }
        private void CalArcLayCol(ROOMTYPE eRoomtype,ref List<XYZ> ptAry, int nSum, double dInstallH, ref int nCol, ref double aa, ref double bb)
        {
            // Ratios are cleared first, so an early return on a bad point count leaves them 0
            // while nCol keeps its old value.
            aa = 0d;
            bb = 0d;
            // The edge margin is fixed at half a spacing here rather than taken from the row's
            // layout data.
            double dBDis = 0.5d;
            double dRa = 0d, dRb = 0d, dRad = 0d, dRlength = 0d;
            double dRlength1 = 0d;
            double dCrad = 0d;
            switch (eRoomtype)
            {
                case ROOMTYPE.eArc:
                    // Arc rooms need six points, forming two helper arcs of three points each.
                    if (ptAry.Count != 6)
                    {
                        System.Windows.Forms.MessageBox.Show("空间关键点获取错误！");
                        return;
                    }
                    try//计算弧形
                    {
                        //获取角边辅助圆弧长度
                        Arc litterArcFirst = m_appCreator.NewArc(ptAry[0], ptAry[1], ptAry[2]);
                        dRad = litterArcFirst.Length;
                        //获取角边辅助圆弧长度
                        Arc litterArcSecond = m_appCreator.NewArc(ptAry[3], ptAry[4], ptAry[5]);
                        dRlength = litterArcSecond.Length;
                        //两个辅助圆弧直线距离
                        XYZ ptM10 = ptAry[0] + (ptAry[2] - ptAry[0]) / 2;
                        XYZ ptM20 = ptAry[3] + (ptAry[5] - ptAry[3]) / 2;
                        XYZ ptM1 = global::Assist.ArcAssistFunc.GetArcMidPoint(litterArcFirst);
                        XYZ ptM2 = global::Assist.ArcAssistFunc.GetArcMidPoint(litterArcSecond);
                        dRlength1 = ptM1.DistanceTo(ptM2);
                        //获取外半径长度
                        dRa = litterArcFirst.Radius;
                        ////获取弧心角度
                        dCrad = litterArcFirst.GetEndParameter(1) - litterArcFirst.GetEndParameter(0);
                        //获取内半径长度
                        dRb = ptM10.DistanceTo(ptM20);
                    }
                    catch (Exception)
                    {
                        // After the message the method does not return; the later math uses
                        // whatever values were set before the failure.
                        System.Windows.Forms.MessageBox.Show("未能正确获取辅助圆弧，请检查空间类型设置是否正确");
                    }
                    break;
                case ROOMTYPE.eBow:
                    if (ptAry.Count != 4 )
                    {
                        System.Windows.Forms.MessageBox.Show("空间关键点获取错误！");
                        return;
                    }
                    try//计算弓形
                    {
                        //获取角边辅助圆弧长度
                        Arc litterArc = m_appCreator.NewArc(ptAry[0], ptAry[1], ptAry[2]);
                        dRad = litterArc.Length;
                        // A bow has one arc, so the second arc length is 0; dRlength1 runs from
                        // the chord midpoint to the arc midpoint and dRb is half the chord.
                        dRlength = 0d;
                        //两个辅助圆弧直线距离
                        XYZ ptM10 = ptAry[0] + (ptAry[2] - ptAry[0]) / 2;
                        XYZ ptM = global::Assist.ArcAssistFunc.GetArcMidPoint(litterArc);
                        dRlength1 = ptM10.DistanceTo(ptM);
                        //获取外半径长度
                        dRb = ptM10.DistanceTo(ptAry[0]);
                        dRa = litterArc.Radius;
                        ////获取弧心角度
                        dCrad = litterArc.GetEndParameter(1) - litterArc.GetEndParameter(0);
                    }
                    catch (Exception)
                    {
                        System.Windows.Forms.MessageBox.Show("未能正确获取辅助圆弧，请检查空间类型设置是否正确");
                    }
                    break;
                case ROOMTYPE.eSector:
                    if (ptAry.Count != 4)
                    {
                        System.Windows.Forms.MessageBox.Show("空间关键点获取错误！");
                        return;
                    }
                    try//计算扇形
                    {
                        //获取角边辅助圆弧长度
                        Arc litterArc = m_appCreator.NewArc(ptAry[0], ptAry[1], ptAry[2]);
                        dRad = litterArc.Length;
                        // A sector uses the distance from point 0 to point 3 as dRlength1 and the
                        // arc radius for both dRa and dRb.
                        dRlength = 0d;
                        //两个辅助圆弧直线距离
                        dRlength1 = ptAry[0].DistanceTo(ptAry[3]);
                        //获取外半径长度
                        dRb = litterArc.Radius;
                        dRa = litterArc.Radius;
                        ////获取弧心角度
                        dCrad = litterArc.GetEndParameter(1) - litterArc.GetEndParameter(0);
                    }
                    catch (Exception)
                    {
                        System.Windows.Forms.MessageBox.Show("未能正确获取辅助圆弧，请检查空间类型设置是否正确");
                    }
                    break;
            }
            //单位统一为mm
            dRa = AssistFunc.feetToMM(dRa);
            dRb = AssistFunc.feetToMM(dRb);
            dRad = AssistFunc.feetToMM(dRad);
            dRlength = AssistFunc.feetToMM(dRlength);
            dRlength1 = AssistFunc.feetToMM(dRlength1);
            
            double dK = dRad / dRlength1;
            double dK1 = dRlength / dRlength1;
            // Example: a sector with arc length 6000 mm and dRlength1 3000 mm gives dK 2 and dK1
            // 0, so nSum 8 gives dKz = sqrt(16 / 2) = 2.83.
            double dKz = System.Math.Sqrt(2 * nSum / (dK + dK1));
            // The column count is always floored here, unlike the rectangle case, so 2.83 gives
            // nCol 2, and nTempR is ceil(2 x 2.83) = 6.
            nCol = (int)System.Math.Floor(dKz);
            int nTempR = (int)System.Math.Ceiling(dK * dKz);//设置同心圆辅助圆弧尺寸
            // nCol of 0 with the 0.5 margin makes this divisor 0, so both ratios are then left at 0.
            double dZIndex = dRb / (2d * dBDis + nCol - 1d);//计算相邻灯具间距
            if (dInstallH > 0d && nCol > 0)
            {
                double dZNum = 0d;
                dZNum = 2d * dBDis + nTempR - 1d;
                if (dZNum > 0d)
                {
                    // Continuing the example with dRb 3000, dZIndex is 3000 / 2 = 1500; radius
                    // 3000 and angle 2 give (3000 - 750) x 2 / 6 = 750, so aa is 0.75 / dInstallH
                    // and bb is 1.5 / dInstallH.
                    aa = (dRa - dZIndex * dBDis) * System.Math.Abs(dCrad) / (2d * dBDis + nTempR - 1d) / 1000d / dInstallH;
                }
                bb = dZIndex / 1000d / dInstallH;
            }
        }
    }
}
