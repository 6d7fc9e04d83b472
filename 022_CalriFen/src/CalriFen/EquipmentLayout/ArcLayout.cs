/*
 * Lays out equipment in Revit on a sector-shaped grid. Each placement point is where a concentric
 * arc meets a radial line, inside the band between two radii the user picks. The constructor opens
 * the settings form and starts the loop in CreateEquipments. Each round of that loop opens a
 * transaction and runs one placement routine for the current stagger mode. That routine first
 * calls GetArcInsertCurves, which takes the picks, copies the form's values into the static
 * settings and builds the arcs and lines. It then passes the intersection points, in groups, to
 * the inherited InsertLights. A false result, a cancelled pick or an exception ends the loop and
 * closes the form.
 */
#region 
using System;
using System.Collections.Generic;
using System.Linq;
using CalriFen.EquipmentPlace;
using WelviVio.Revit.Electric.Common;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Electrical;
#endregion

namespace CalriFen.EquipmentLayout
{
     /// <summary>
     /// Drives one interactive arc-layout session from construction to the end of the picking loop.
     /// The static settings below are shared by every instance and keep their values between
     /// sessions.
     /// </summary>
     public class ArcLayout : EquipmentLayoutBase
        {
            #region Formdata           
            public XYZ StartPoint;//起点
            public XYZ EndPoint;//终点
            public XYZ middlePointOnFirstArc;//第一个圆上的点
            public XYZ middlePointOnSecondArc;//第二个圆上的点
            public XYZ centerPoint;//圆中心
            public List<XYZ> positions;
            public ArcLayoutForm arcLayoutForm;
            /// <summary>
            /// Holds the int passed to the constructor. When it is zero, GetArcInsertCurves forces
            /// the elevation to 0; otherwise the elevation is read from the form's offset text box.
            /// </summary>
            public double selectTypeIndex;
            /// <summary>
            /// The Subject value cast to int. It is handed to the form, and the value 3 makes
            /// GetArcInsertCurves look up a ceiling before building any geometry.
            /// </summary>
            public int selectType;

            /// <summary>
            /// Assigned only in GetArcInsertCurves when selectType is 3, so for other types it
            /// stays null. It is passed unchanged to every InsertLights call.
            /// </summary>
            private CeilingAndFloor ceiling = null;
            

            #region
            /// <summary>
            /// The static settings below are rewritten from the form by GetArcInsertCurves in every
            /// round, after the user has picked the arc's three points.
            /// </summary>
            public static int RaDialNumber;//扇形线条的数量
            public static int CircleNumber;//同等大小微元弧的数量
            public static double MarginRatio;//两端缩进比例
            public static double Angle;//按设备旋转角度（弧度）
            /// <summary>
            /// CreateEquipments reads this value before GetArcInsertCurves refreshes it from the
            /// form. The routine chosen in a round therefore follows the value stored by the
            /// previous round, or by a previous session, since the field is static.
            /// </summary>
            public static int DislocationMode = 0;//设备点位布置对齐方式,0代表不错位;1代表圆环错位;2代表扇形错位
            public static int ConnectLineMode = 0;//导线连接方式,0代表无导线;1代表圆弧导线;2代表放射线导线
            public static int LineType = 0;//导线类型,0代表无导线;1代表4根导线;2代表8根导线;3以后类推
            #endregion
            #endregion

            #region 构造函数
            /// <summary>
            /// 构造函数
            /// </summary>
            public ArcLayout(ExternalCommandData cmdData, FamilySymbol colSym, Subject subType, int selectTypeIndex)
                : base(cmdData, colSym)
            {
                familySymbol = colSym;
                m_UIdoc = cmdData.Application.ActiveUIDocument;
                m_uiapp = cmdData.Application;
                selectType = (int)subType;
                // Form.Show with an owner window is modeless, so the user can change settings
                // while picking points in the model.
                arcLayoutForm = new ArcLayoutForm(selectType, cmdData.Application.ActiveUIDocument.Document);
                arcLayoutForm.Show(WindowHelper.HWndRevit);
                WindowHelper.SendMessageToWndRevit();
                this.selectTypeIndex = selectTypeIndex;
                // LayOut runs inside the constructor and returns only when the picking loop ends,
                // so creating the object carries out the whole session. The returned code is
                // discarded.
                LayOut();
            }
            #endregion

            /// <summary>
            /// 布局器
            /// </summary>
            protected override int LayOut()
            {
                // CreateEquipments can only leave its loop through a return of 1, so this method
                // returns 1 whenever it returns.
                int flag = 0;
                flag = CreateEquipments();
                return flag;
            }

            public void CalInsertPosition()
            {
                
            }

            public int CreateEquipments()
            {
                
                #region 生成灯具
                // Each pass is one complete placement: pick the points, build the grid and insert
                // the lights. The loop is left only through the returns below.
                while (true)
                {
                    // One transaction per round, so all the lights of a round are committed or
                    // rolled back together.
                    Transaction newTransaction1 = new Transaction(m_UIdoc.Document, "temp");
                    newTransaction1.Start();
                    try
                    {
                        bool blnResult = false;
                        // A mode outside 0 to 2 leaves blnResult false, which rolls the round back
                        // and ends the session.
                        if (DislocationMode == 0)
                        {
                            //无错位
                            blnResult = ArcInsertByNoMiss();
                        }
                        else if (DislocationMode == 1)
                        {
                            //半径错位
                            blnResult = ArcInsertByRMiss();//判断是否正常结束循环，如果非正常结束，删除已插入的族，返回1
                        }
                        else if (DislocationMode == 2)
                        {
                            //角度错位
                            blnResult = ArcInsertByAMiss();
                        }
                        // A false result means the routine found no points for the group it
                        // checked last, or the ceiling lookup failed. The round is rolled back and
                        // the loop ends.
                        if (blnResult)
                        { newTransaction1.Commit(); }
                        else
                        {
                            newTransaction1.RollBack();
                            arcLayoutForm.Close();
                            return 1;
                        }
                    }
                    catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                    {
                        // A cancelled pick, such as Esc during PickPoint, commits rather than
                        // rolls back, so whatever the current transaction already holds is kept
                        // before the session ends.
                        newTransaction1.Commit();
                        arcLayoutForm.Close();
                        return 1;
                    }
                    catch (System.Exception ex1)
                    {
                        // Any other exception is shown to the user, and the round's changes are
                        // rolled back before the session ends.
                        System.Windows.Forms.MessageBox.Show(ex1.Message, "鸿业提示！");
                        newTransaction1.RollBack();
                        arcLayoutForm.Close();
                        return 1;
                    }
                }
                #endregion
            }

            /// <summary>
            /// Places a plain grid in which every main ring is crossed with every main radial line.
            /// The offset curves are built but not used here.
            /// </summary>
            private bool ArcInsertByNoMiss()//无错位
            {
                //选出两个圆弧,四条直线
                List<Arc> arArc = new List<Arc>();
                List<Line> arLine = new List<Line>();
                List<Arc> arArcMiss = new List<Arc>();
                List<Line> arLineMiss = new List<Line>();
                bool blnGetCurve = GetArcInsertCurves(out arArc, out arLine,
                    out arArcMiss, out arLineMiss);

                // Failure here comes from the ceiling check; no geometry has been built and
                // nothing has been inserted.
                if (!blnGetCurve)
                    return false;

                List<EquipmentLocation> pts = new List<EquipmentLocation>();
                //无导线
                if (ConnectLineMode == 0)
                {
                    //用圆弧的交点来放置灯具
                    for (int i = 0; i < arArc.Count; i++)
                    {
                        for (int j = 0; j < arLine.Count; j++)
                        {
                            IntersectionResultArray ira = new IntersectionResultArray();
                            arArc.ElementAt(i).Intersect(arLine.ElementAt(j), out ira);
                            // Only single-point results are used. A radial line starting at the
                            // center crosses a ring at most once, and only when its direction lies
                            // within the ring's sweep.
                            if (ira.Size == 1)
                            {
                                EquipmentLocation eqLoc = new EquipmentLocation();
                                eqLoc.pt = ira[0].XYZPoint;
                                // The light's rotation comes from the radial line through the
                                // point, via GetLineAngle.
                                eqLoc.angle = GetLineAngle(arLine.ElementAt(j));
                                pts.Add(eqLoc);
                            }
                        }
                    }
                    // With no wires, all the points go to InsertLights in one call with the flag
                    // false.
                    InsertLights(pts, false, ArcLayoutForm.elevator,ceiling, arcLayoutForm.cmbWireType.SelectedItem.ToString(), Angle);
                }

                    //圆弧导线
                else if (ConnectLineMode == 1)
                {
                    //用圆弧与直线的交点来放置灯具形成连线
                    for (int i = 0; i < arLine.Count; i++)
                    {
                        // This mode sends one group per radial line, holding that line's points
                        // across the rings.
                        pts.Clear();
                        for (int j = 0; j < arArc.Count; j++)
                        {
                            IntersectionResultArray ira = new IntersectionResultArray();
                            arArc.ElementAt(j).Intersect(arLine.ElementAt(i), out ira);
                            if (ira.Size == 1)
                            {
                                EquipmentLocation eqLoc = new EquipmentLocation();
                                eqLoc.pt = ira[0].XYZPoint;
                                eqLoc.angle = GetLineAngle(arLine.ElementAt(i));
                                pts.Add(eqLoc);
                            }
                        }
                        InsertLights(pts, true, ArcLayoutForm.elevator,ceiling, arcLayoutForm.cmbWireType.SelectedItem.ToString(), Angle);
                    }

                    //放射导线
                }
                else if (ConnectLineMode == 2)
                {
                    // This mode sends one group per ring, holding that ring's points across the
                    // radial lines.
                    for (int i = 0; i < arArc.Count; i++)
                    {
                        pts.Clear();
                        //用圆弧与直线的交点来放置灯具形成连线
                        for (int j = 0; j < arLine.Count; j++)
                        {
                            IntersectionResultArray ira = new IntersectionResultArray();
                            arArc.ElementAt(i).Intersect(arLine.ElementAt(j), out ira);
                            if (ira.Size == 1)
                            {
                                EquipmentLocation eqLoc = new EquipmentLocation();
                                eqLoc.pt = ira[0].XYZPoint;
                                eqLoc.angle = GetLineAngle(arLine.ElementAt(j));
                                pts.Add(eqLoc);
                            }
                        }
                        InsertLights(pts, true, ArcLayoutForm.elevator, ceiling, arcLayoutForm.cmbWireType.SelectedItem.ToString(), Angle);
                    }
                }
                // In modes 1 and 2 the list is cleared at the start of each group, so the result
                // depends only on the last group. For example, with 3 rings and 4 lines in mode 2,
                // it checks the last ring's points.
                return (pts.Count > 0);
            }

            /// <summary>
            /// Staggers the grid by radius. Radial lines alternate between the main rings and the
            /// offset rings placed half a ring step between them.
            /// </summary>
            private bool ArcInsertByRMiss()  //半径错位
            {
                // Records whether any earlier group in mode 1 held points, because pts is cleared
                // before each new group.
                bool anyPlaced = false;
                //选出两个圆弧,四条直线
                List<Arc> arArc = new List<Arc>();
                List<Line> arLine = new List<Line>();
                List<Arc> arArcMiss = new List<Arc>();
                List<Line> arLineMiss = new List<Line>();
                bool blnGetCurve = GetArcInsertCurves(out arArc, out arLine,
                    out arArcMiss, out arLineMiss);

                if (!blnGetCurve)
                    return false;

                List<EquipmentLocation> pts = new List<EquipmentLocation>();
                //无导线
                if (ConnectLineMode == 0)
                {
                    //用圆弧的交点来放置灯具
                    for (int i = 0; i < arLine.Count; i++)
                    {
                        // Lines for which IsOdd is true cross the main rings, and the others cross
                        // the offset rings. With 4 lines and 3 rings, two lines get 3 points each
                        // and the other two get 2 points each on the half-step rings.
                        if (Assist.AssistFunc.IsOdd(i))//奇数
                        {
                            for (int j = 0; j < arArc.Count; j++)
                            {
                                IntersectionResultArray ira = new IntersectionResultArray();
                                arLine.ElementAt(i).Intersect(arArc.ElementAt(j), out ira);
                                if (ira.Size == 1)
                                {
                                    EquipmentLocation eqLoc = new EquipmentLocation();
                                    eqLoc.pt = ira[0].XYZPoint;
                                    eqLoc.angle = GetLineAngle(arLine.ElementAt(i));
                                    pts.Add(eqLoc);
                                }
                            }
                        }
                        else//偶数
                        {
                            for (int j = 0; j < arArcMiss.Count; j++)
                            {
                                IntersectionResultArray ira = new IntersectionResultArray();
                                arLine.ElementAt(i).Intersect(arArcMiss.ElementAt(j), out ira);
                                if (ira.Size == 1)
                                {
                                    EquipmentLocation eqLoc = new EquipmentLocation();
                                    eqLoc.pt = ira[0].XYZPoint;
                                    eqLoc.angle = GetLineAngle(arLine.ElementAt(i));
                                    pts.Add(eqLoc);
                                }
                            }
                        }
                    }
                    InsertLights(pts, false, ArcLayoutForm.elevator, ceiling, arcLayoutForm.cmbWireType.SelectedItem.ToString(), Angle);
                }

                    //圆弧导线
                else if (ConnectLineMode == 1)
                {
                    //用圆弧与直线的交点来放置灯具形成连线
                    for (int i = 0; i < arLine.Count; i++)
                    {
                        // Folds in the previous group's count before the list is cleared. The
                        // final group is checked through pts.Count at the return.
                        anyPlaced |= pts.Count > 0;
                        pts.Clear();
                        if (Assist.AssistFunc.IsOdd(i))
                        {
                            for (int j = 0; j < arArc.Count; j++)
                            {
                                IntersectionResultArray ira = new IntersectionResultArray();
                                arLine.ElementAt(i).Intersect(arArc.ElementAt(j), out ira);
                                if (ira.Size == 1)
                                {
                                    EquipmentLocation eqLoc = new EquipmentLocation();
                                    eqLoc.pt = ira[0].XYZPoint;
                                    eqLoc.angle = GetLineAngle(arLine.ElementAt(i));
                                    pts.Add(eqLoc);
                                }
                            }
                        }
                        else
                        {
                            for (int j = 0; j < arArcMiss.Count; j++)
                            {
                                IntersectionResultArray ira = new IntersectionResultArray();
                                arLine.ElementAt(i).Intersect(arArcMiss.ElementAt(j), out ira);
                                if (ira.Size == 1)
                                {
                                    EquipmentLocation eqLoc = new EquipmentLocation();
                                    eqLoc.pt = ira[0].XYZPoint;
                                    eqLoc.angle = GetLineAngle(arLine.ElementAt(i));
                                    pts.Add(eqLoc);
                                }
                            }
                        }
                        InsertLights(pts, true, ArcLayoutForm.elevator, ceiling, arcLayoutForm.cmbWireType.SelectedItem.ToString(), Angle);
                    }

                    //放射导线
                }
                else if (ConnectLineMode == 2)
                {
                    //用圆弧与直线的交点来放置灯具形成连线
                    for (int i = 0; i < arArc.Count; i++)
                    {
                        // Mode 2 makes two passes. First there is one group per main ring using
                        // only the lines for which IsOdd is true. Then there is one group per
                        // offset ring using the remaining lines.
                        pts.Clear();
                        for (int j = 0; j < arLine.Count; j++)
                        {
                            if (Assist.AssistFunc.IsOdd(j))
                            {
                                IntersectionResultArray ira = new IntersectionResultArray();
                                arLine.ElementAt(j).Intersect(arArc.ElementAt(i), out ira);
                                if (ira.Size == 1)
                                {
                                    EquipmentLocation eqLoc = new EquipmentLocation();
                                    eqLoc.pt = ira[0].XYZPoint;
                                    eqLoc.angle = GetLineAngle(arLine.ElementAt(j));
                                    pts.Add(eqLoc);
                                }
                            }

                        }
                        InsertLights(pts, true, ArcLayoutForm.elevator, ceiling, arcLayoutForm.cmbWireType.SelectedItem.ToString(), Angle);
                    }
                    for (int i = 0; i < arArcMiss.Count; i++)
                    {
                        pts.Clear();
                        //用圆弧与直线的交点来放置灯具形成连线
                        for (int j = 0; j < arLine.Count; j++)
                        {
                            if (!Assist.AssistFunc.IsOdd(j))
                            {
                                IntersectionResultArray ira = new IntersectionResultArray();
                                arLine.ElementAt(j).Intersect(arArcMiss.ElementAt(i), out ira);
                                if (ira.Size == 1)
                                {
                                    EquipmentLocation eqLoc = new EquipmentLocation();
                                    eqLoc.pt = ira[0].XYZPoint;
                                    eqLoc.angle = GetLineAngle(arLine.ElementAt(j));
                                    pts.Add(eqLoc);
                                }
                            }
                        }
                        InsertLights(pts, true, ArcLayoutForm.elevator, ceiling, arcLayoutForm.cmbWireType.SelectedItem.ToString(), Angle);
                    }
                }
                // anyPlaced is set only in mode 1. In mode 2 the result rests on the last
                // offset-ring group, or on the last main-ring group when there are no offset rings
                // because CircleNumber is 1.
                return (pts.Count > 0 || anyPlaced);
            }

            /// <summary>
            /// Staggers the grid by angle. Rings alternate between the main radial lines and the
            /// offset lines placed half an angle step between them.
            /// </summary>
            private bool ArcInsertByAMiss()//角度错位
            {
                //选出两个圆弧,四条直线
                List<Arc> arArc = new List<Arc>();
                List<Line> arLine = new List<Line>();
                List<Arc> arArcMiss = new List<Arc>();
                List<Line> arLineMiss = new List<Line>();
                bool blnGetCurve = GetArcInsertCurves(out arArc, out arLine,
                    out arArcMiss, out arLineMiss);

                if (!blnGetCurve)
                    return false;

                List<EquipmentLocation> pts = new List<EquipmentLocation>();
                //无连线
                if (ConnectLineMode == 0)
                {
                    //用圆弧的交点来放置灯具
                    for (int i = 0; i < arArc.Count; i++)
                    {
                        // Rings for which IsOdd is false use the main lines, and the others use
                        // the offset lines. The rotation is taken from whichever line produced the
                        // point.
                        if (!Assist.AssistFunc.IsOdd(i))//偶数
                        {
                            for (int j = 0; j < arLine.Count; j++)
                            {
                                IntersectionResultArray ira = new IntersectionResultArray();
                                arArc.ElementAt(i).Intersect(arLine.ElementAt(j), out ira);
                                if (ira.Size == 1)
                                {
                                    EquipmentLocation eqLoc = new EquipmentLocation();
                                    eqLoc.pt = ira[0].XYZPoint;
                                    eqLoc.angle = GetLineAngle(arLine.ElementAt(j));
                                    pts.Add(eqLoc);
                                }
                            }
                        }
                        else//奇数
                        {
                            for (int j = 0; j < arLineMiss.Count; j++)
                            {
                                IntersectionResultArray ira = new IntersectionResultArray();
                                arArc.ElementAt(i).Intersect(arLineMiss.ElementAt(j), out ira);
                                if (ira.Size == 1)
                                {
                                    EquipmentLocation eqLoc = new EquipmentLocation();
                                    eqLoc.pt = ira[0].XYZPoint;
                                    eqLoc.angle = GetLineAngle(arLineMiss.ElementAt(j));
                                    pts.Add(eqLoc);
                                }
                            }
                        }
                    }
                    InsertLights(pts, false, ArcLayoutForm.elevator, ceiling, arcLayoutForm.cmbWireType.SelectedItem.ToString(), Angle);
                    //圆弧导线
                }
                else if (ConnectLineMode == 1)
                {
                    //用圆弧与直线的交点来放置灯具形成连线
                    for (int i = 0; i < arLine.Count; i++)
                    {
                        pts.Clear();
                        // In this mode the main lines pair with rings for which IsOdd is true. The
                        // second pass pairs the offset lines with the remaining rings, one group
                        // per line.
                        for (int j = 0; j < arArc.Count; j++)
                        {
                            if (Assist.AssistFunc.IsOdd(j))
                            {
                                IntersectionResultArray ira = new IntersectionResultArray();
                                arArc.ElementAt(j).Intersect(arLine.ElementAt(i), out ira);
                                if (ira.Size == 1)
                                {
                                    EquipmentLocation eqLoc = new EquipmentLocation();
                                    eqLoc.pt = ira[0].XYZPoint;
                                    eqLoc.angle = GetLineAngle(arLine.ElementAt(i));
                                    pts.Add(eqLoc);
                                }
                            }
                        }
                        InsertLights(pts, true, ArcLayoutForm.elevator, ceiling, arcLayoutForm.cmbWireType.SelectedItem.ToString(), Angle);
                    }
                    for (int i = 0; i < arLineMiss.Count; i++)
                    {
                        pts.Clear();
                        for (int j = 0; j < arArc.Count; j++)
                        {
                            if (!Assist.AssistFunc.IsOdd(j))
                            {
                                IntersectionResultArray ira = new IntersectionResultArray();
                                arArc.ElementAt(j).Intersect(arLineMiss.ElementAt(i), out ira);
                                if (ira.Size == 1)
                                {
                                    EquipmentLocation eqLoc = new EquipmentLocation();
                                    eqLoc.pt = ira[0].XYZPoint;
                                    eqLoc.angle = GetLineAngle(arLineMiss.ElementAt(i));
                                    pts.Add(eqLoc);
                                }
                            }
                        }
                        InsertLights(pts, true, ArcLayoutForm.elevator, ceiling, arcLayoutForm.cmbWireType.SelectedItem.ToString(), Angle);
                    }

                    //放射导线
                }
                else if (ConnectLineMode == 2)
                {
                    //用圆弧与直线的交点来放置灯具形成连线
                    for (int i = 0; i < arArc.Count; i++)
                    {
                        pts.Clear();
                        // Each ring is one group. Rings for which IsOdd is true are crossed with
                        // the main lines, and the others with the offset lines.
                        if (Assist.AssistFunc.IsOdd(i))
                        {
                            for (int j = 0; j < arLine.Count; j++)
                            {
                                IntersectionResultArray ira = new IntersectionResultArray();
                                arArc.ElementAt(i).Intersect(arLine.ElementAt(j), out ira);
                                if (ira.Size == 1)
                                {
                                    EquipmentLocation eqLoc = new EquipmentLocation();
                                    eqLoc.pt = ira[0].XYZPoint;
                                    eqLoc.angle = GetLineAngle(arLine.ElementAt(j));
                                    pts.Add(eqLoc);
                                }
                            }
                        }
                        else
                        {
                            for (int j = 0; j < arLineMiss.Count; j++)
                            {
                                IntersectionResultArray ira = new IntersectionResultArray();
                                arArc.ElementAt(i).Intersect(arLineMiss.ElementAt(j), out ira);
                                if (ira.Size == 1)
                                {
                                    EquipmentLocation eqLoc = new EquipmentLocation();
                                    eqLoc.pt = ira[0].XYZPoint;
                                    eqLoc.angle = GetLineAngle(arLineMiss.ElementAt(j));
                                    pts.Add(eqLoc);
                                }
                            }
                        }
                        InsertLights(pts, true, ArcLayoutForm.elevator, ceiling, arcLayoutForm.cmbWireType.SelectedItem.ToString(), Angle);

                    }
                }
                // As in the other routines, pts holds only the last group in the wired modes, so
                // that group decides the result.
                return (pts.Count > 0);
            }
            #region PickPoints
            /// <summary>
            /// 绘制圆弧
            /// </summary>
            /// <param name="arArc">环形弧集合</param>
            /// <param name="arLine">半径线集合</param>
            /// <param name="arArcMiss">错位环形弧集合</param>
            /// <param name="arLineMiss">错位半径线集合</param>
            /// <returns>是否成功</returns>
            private bool GetArcInsertCurves
                (out List<Arc> arArc, out List<Line> arLine, out List<Arc> arArcMiss,
                 out List<Line> arLineMiss)
            {

                // Each PickPoint raises OperationCanceledException if the user cancels, and
                // CreateEquipments catches it.
                XYZ startPt = m_uiapp.ActiveUIDocument.Selection.PickPoint("请点取圆弧起点：");
                XYZ endPt = m_uiapp.ActiveUIDocument.Selection.PickPoint("请点取圆弧终点：");
                XYZ middlePt = m_uiapp.ActiveUIDocument.Selection.PickPoint("请点取圆弧上任意点：");
                // NewArc takes the start point, the end point and a point on the arc, so the
                // middle pick fixes both the center and which side of the chord the sector lies
                // on.
                Arc minArc = m_uiapp.Application.Create.NewArc(startPt, endPt, middlePt);
                // Revit arc parameters are angles in radians, so this gives the sweep; a quarter
                // circle gives π/2.
                double angle = Math.Abs(minArc.get_EndParameter(1) - minArc.get_EndParameter(0));//扇形弧度
                XYZ center = minArc.Center;//圆心
                XYZ vecStart = startPt - center;//向量起点
                XYZ vecEnd = endPt - center;//向量终点
                XYZ vecMiddle = middlePt - center;//中心向量


                List<Arc> ar=new List<Arc>();
                List<Arc> arMiss = new List<Arc>();
                List<Line> lineDivide = new List<Line>();
                List<Line> lineMiss = new List<Line>();

                //弧起始点与弧中心点的向量有逆时针得到起始点
                double angle1 = vecStart.AngleOnPlaneTo(vecMiddle, XYZ.BasisZ);
                // Puts the counterclockwise end in vecEnd. For a start at 0°, end at 90° and
                // middle at 45°, angle1 is 45° and angle2 is 315°, so there is no swap. Picking
                // the same arc in reverse gives 315° and 45°, and the vectors are swapped.
                double angle2 = vecEnd.AngleOnPlaneTo(vecMiddle, XYZ.BasisZ);
                XYZ pts;
                if (angle2 < angle1)
                {
                    pts = vecStart;
                    vecStart = vecEnd;
                    vecEnd = pts;
                }


                // The distance from this point to the center becomes the second radius bounding
                // the ring band.
                XYZ middlePt2 = m_uiapp.ActiveUIDocument.Selection.PickPoint
                    ("请点取第二个圆弧上任意一点：");//第二个点


                // The form is read only after the arc's three picks, so edits made up to that
                // moment apply to this round.
                RaDialNumber = Convert.ToInt32(arcLayoutForm.nudDiaNum.Value);
                CircleNumber = Convert.ToInt32(arcLayoutForm.nudArcNum.Value);
                Angle = Assist.AssistFunc.AngleToRadian(Convert.ToDouble(arcLayoutForm.nudEquipAngle.Value));//按设备旋转角度
                MarginRatio = Convert.ToDouble(arcLayoutForm.nudMarginRate.Value);
                if (arcLayoutForm.rbNoMiss.Checked)
                {
                    DislocationMode = 0;
                }
                else if (arcLayoutForm.rbRMiss.Checked)
                {
                    DislocationMode = 1;
                }
                else if (arcLayoutForm.rbAMiss.Checked)
                {
                    DislocationMode = 2;
                }

                if (arcLayoutForm.rbNoLine.Checked)
                {
                    ConnectLineMode = 0;
                }
                else if (arcLayoutForm.rbRLine.Checked)
                {
                    ConnectLineMode = 1;
                }
                else if (arcLayoutForm.rbALine.Checked)
                {
                    ConnectLineMode = 2;
                }
                LineType = arcLayoutForm.cmbWireType.SelectedIndex;
                if (selectTypeIndex == 0)//支持多层
                {
                    ArcLayoutForm.elevator = 0;
                }
                else
                {
                    try
                    {
                        // If the text does not parse, the exception is swallowed and the previous
                        // elevation stays in effect.
                        ArcLayoutForm.elevator = Convert.ToDouble(arcLayoutForm.tbLevelOffet.Text);
                    }
                    catch (Exception)
                    { }
                }


                //如果是吊顶平面的圆心落在天花板里可以放置
                if (selectType ==3)
                {
                    //startPt为起点
                    ceiling = CmdPlaceParent.FilterCeiling(m_UIdoc.Document, startPt, middlePt);
                    // No matching ceiling ends the round with empty lists. The caller then rolls
                    // back and closes the form.
                    if (ceiling == null)
                    {
                        arArc = ar;
                        arLine = lineDivide;
                        arArcMiss = arMiss;
                        arLineMiss = lineMiss;
                        return (false);
                    }
                }



                //*******************
                //画圆，目的是为了选二维图元，此功能无用
                double temp = center.DistanceTo(middlePt2);//半径
                // These points lie on the start and end directions at the second radius.
                XYZ point1 = center + vecStart.Normalize() * temp;
                XYZ point2 = center + vecEnd.Normalize() * temp;
                Arc tempArc = m_uiapp.Application.Create.NewArc(point1, point2, middlePt2);
                //*******************

                //对齐方式为半径
                XYZ tempStartVec = (point1 - center);
                XYZ tempEndVec = (point2 - center);
                //取向量长度较长的为起始点和终点，这样可以保证扇形区域不会超出圆弧的长度
                if (vecStart.GetLength() < tempStartVec.GetLength())
                    vecStart = tempStartVec;
                // Only the length of vecEnd matters later, because it is rotated without
                // normalising to build the radial lines. Taking the longer vector makes every line
                // reach the larger of the two radii, so it crosses every ring.
                if (vecEnd.GetLength() < tempEndVec.GetLength())
                    vecEnd = tempEndVec;

                //由起始点和终点计算半径
                double r1 = center.DistanceTo(middlePt);
                // temp now holds the inner radius, where the ring band begins.
                temp = (temp < r1 ? temp : r1);//小中取小

                // The band width. For radii 10 and 20 it is 10, in whichever order the two radii
                // were picked.
                double radius = Math.Abs(middlePt2.DistanceTo(center) - middlePt.DistanceTo(center));//半径差
                // The margin ratio leaves that many steps at each edge. With a width of 10, 3
                // rings and a ratio of 0.5, the step is 10/(2+1) ≈ 3.33, putting the rings at
                // about 11.67, 15 and 18.33.
                double radiusStep = radius / (CircleNumber - 1 + MarginRatio * 2);//同心圆间距

                #region 生成起点弧之后的环形弧
                for (int i = 0; i < CircleNumber; i++)
                {
                    // Ring i sits at inner radius + step × (i + margin), so the first and last
                    // rings are inset by margin steps from the band's edges.
                    double distCircle = temp + radiusStep * (i + MarginRatio);
                    point1 = center + vecStart.Normalize() * distCircle;
                    point2 = center + vecEnd.Normalize() * distCircle;
                    XYZ middlePointOnArc1 = center + vecMiddle.Normalize() * distCircle;
                    Arc arc1 = m_uiapp.Application.Create.NewArc(point1, point2, middlePointOnArc1);
                    ar.Add(arc1);
                }
                #endregion

                //扇形间隔
                double angleStep = angle / (RaDialNumber - 1 + MarginRatio * 2);
                #region 绘制起点半径线
                // The sweep is divided like the radius, with angleStep = sweep / (RaDialNumber − 1
                // + 2 × margin). For 90°, 4 lines and a margin of 0, the step is 30° and the lines
                // sit at 0°, 30°, 60° and 90° from vecEnd.
                for (int i = 0; i < RaDialNumber; i++)
                {
                    double a = angleStep * (i + MarginRatio);

                    // Rotating about −Z with a positive angle turns clockwise seen from above.
                    // Starting from the counterclockwise end vecEnd, this sweeps toward vecStart.
                    Transform trans = Transform.get_Rotation(center, -XYZ.BasisZ, a);

                    XYZ newPoint = center.Add(trans.OfVector(vecEnd));
                    // Each radial line is bounded from the center to the outer radius, so it can
                    // cross each ring at most once.
                    Line arLineDivide = m_uiapp.Application.Create.NewLineBound(center, newPoint);
                    lineDivide.Add(arLineDivide);
                }
                #endregion

                #region 生成起点弧之后的环形弧
                //绘制之后的环形错位弧
                for (int i = 0; i < CircleNumber - 1; i++)
                {
                    // Offset rings sit half a step beyond each main ring, one fewer than the main
                    // rings. With CircleNumber 1 there are none.
                    double distCircle = temp + radiusStep * (i + 0.5 + MarginRatio);
                    point1 = center + vecStart.Normalize() * distCircle;
                    point2 = center + vecEnd.Normalize() * distCircle;
                    XYZ middlePointOnArc1 = center + vecMiddle.Normalize() * distCircle;
                    Arc arc1 = m_uiapp.Application.Create.NewArc(point1, point2, middlePointOnArc1);
                    arMiss.Add(arc1);
                }
                #endregion


                //绘制之后的半径错位线
                for (int i = 0; i < RaDialNumber - 1; i++)
                {
                    // Offset lines sit half an angle step past each main line, one fewer than the
                    // main lines. With RaDialNumber 1 there are none.
                    double a = angleStep * (i + 0.5 + MarginRatio);

                    Transform trans = Transform.get_Rotation(center, -XYZ.BasisZ, a);

                    XYZ newPoint = center.Add(trans.OfVector(vecEnd));
                    Line arLineDivide = m_uiapp.Application.Create.NewLineBound(center, newPoint);
                    lineMiss.Add(arLineDivide);
                }

                // The out lists are assigned at the end because they are built through the local
                // lists.
                arArc = ar;
                arLine = lineDivide;
                arArcMiss = arMiss;
                arLineMiss = lineMiss;
                return (true);
            }
            #endregion

            /// <summary>
            /// 获取直线的角度（弧度）
            /// </summary>
            private double GetLineAngle(Line l)
            {
                double angle = 0.0;
                XYZ dirXYZ = l.get_EndPoint(1) - l.get_EndPoint(0);
                // Measures the angle from the line's direction to +Y, turning about −Z, which is
                // clockwise seen from above, in the range 0 to 2π. A line pointing along +Y gives
                // 0, and one pointing along +X gives 3π/2.
                angle = dirXYZ.AngleOnPlaneTo(XYZ.BasisY, -XYZ.BasisZ);
                return angle;
            }
        }
}
