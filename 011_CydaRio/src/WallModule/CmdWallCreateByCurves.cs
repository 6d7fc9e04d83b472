/*
 * Turns picked model or detail lines and arcs into walls while a modeless dialog stays open,
 * repeating until the user ends a pick without the dialog's ESC flag. Each round reads the allowed
 * line styles and wall settings from the dialog and lets the user pick curves. The curves are
 * split at their mutual intersections by FormatCurve, and LoopSearcher sorts the pieces into two
 * lists. WallCreatorByCurve then builds walls from both lists inside one transaction, dropping
 * straight walls that overlap existing ones. A second pick mode reads a line style from a picked
 * curve and passes it back to the dialog.
 */
using Assist;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using HYTools;
using Autodesk.Revit.UI.Selection;
using CydaRio.Assist;
using CydaRio.WallModule.SearchExternalLoop;
using CydaRio.WallModule.Utils;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;

namespace CydaRio.WallModule
{
    /// <summary>
    /// 线生墙
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdWallCreateByCurves : HYCommandManual
    {
        /// <summary>
        /// Static, so the Revit main-window handle is looked up from the current process once and
        /// reused by later runs of the command.
        /// </summary>
        public static WindowHandle _hWndRevit = null;
        public WallData m_data;
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            m_data = new WallData();
            #region 获取窗口句柄
            if (_hWndRevit == null)
            {
                var current = Process.GetCurrentProcess();
                IntPtr mainWindowHandle = current.MainWindowHandle;
                _hWndRevit = new WindowHandle(mainWindowHandle);
            }
            #endregion
            // The dialog is modeless, so its settings can change between picks; the loop below
            // reads them again every round.
            DlgCurvesToWall form = new DlgCurvesToWall(cmdData);
            try
            {
                form.Show(_hWndRevit);
                // 0x07 is the Win32 WM_SETFOCUS message, sent so that focus returns to Revit after
                // the form is shown and picking can start at once.
                int WM_SETFOCUS = 0x07;
                SendMessage(_hWndRevit.Handle, WM_SETFOCUS, IntPtr.Zero, IntPtr.Zero);//激活Revit窗口
                while (true)
                {
                    // Re-read each round so a style chosen through SetLayerStyle in the previous
                    // round limits the next pick.
                    List<string> lineStyleName = form.LayerStyleName();
                    IList<Reference> selRefs = new List<Reference>();
                    // A failed pick means the user cancelled it. The dialog's SendESC flag tells a
                    // cancel the dialog asked for, which keeps the loop running, apart from one by
                    // the user, which ends it.
                    if (!SelectCurves(lineStyleName, ref selRefs))
                    {
                        if (!form.SendESC)
                        {
                            break;
                        }
                        else
                        {
                            // The flag is cleared so the next cancel is judged afresh; PickBotton
                            // switches this round to picking a sample curve for its line style.
                            form.SendESC = false;
                            if (form.PickBotton)
                            {
                                string styleName = "";
                                if (SelectLineStyleName(ref styleName))
                                {
                                    form.SetLayerStyle(styleName);
                                }
                            }
                            continue;
                        }
                    }
                    // Filled every round, so wall types, levels and offset edited in the dialog
                    // apply to the next batch.
                    form.GetWallData(ref m_data);
                    List<Curve> curveList = new List<Curve>();
                    foreach (Reference item in selRefs)
                    {
                        Element element = m_doc.GetElement(item);
                        // Exact type comparison: only these four element classes give curves, and
                        // any other picked element adds nothing.
                        if (element.GetType() == typeof(ModelLine))
                        {
                            var el = element as ModelLine;
                            curveList.Add(el.GeometryCurve);
                        }
                        else if (element.GetType() == typeof(ModelArc))
                        {
                            var el = element as ModelArc;
                            curveList.Add(el.GeometryCurve);
                        }
                        else if (element.GetType() == typeof(DetailLine))
                        {
                            var el = element as DetailLine;
                            curveList.Add(el.GeometryCurve);
                        }
                        else if (element.GetType() == typeof(DetailArc))
                        {
                            var el = element as DetailArc;
                            curveList.Add(el.GeometryCurve);
                        }
                    }
                    List<Curve> formatedCurves = new List<Curve>();
                    foreach (Curve curve in curveList)
                    {
                        // Each curve is split against the whole picked set, including curves it
                        // later meets again, so shared crossings become common segment ends.
                        var newCurveList = WallCreatorByCurve.FormatCurve(curve, curveList, m_doc);
                        formatedCurves.AddRange(newCurveList);
                    }
                    LoopSearcher searcher = new LoopSearcher(cmdData);
                    List<Curve> outcurves = new List<Curve>();
                    // The returned list gets the outer wall type, level and offset below; the list
                    // filled through ref gets the inner type and a zero offset.
                    List<Curve> incurves = searcher.GetEdgeLoopsByEdgeList(formatedCurves, ref outcurves);
                    Transaction trans = new Transaction(m_doc, "curve to wall");
                    trans.Start();
                    try
                    {
                        WallCreatorByCurve creator = new WallCreatorByCurve(m_uiApp, m_doc);
                        List<Wall> outWalls = creator.CreateWallByCurve(incurves, m_data.OutType, m_data.IdOutLevel, m_data.OutOffset);
                        List<Wall> inWalls = creator.CreateWallByCurve(outcurves, m_data.InType, m_data.IdInLevel, 0);
                        // Only a notice: the transaction is still committed even when no wall was
                        // made.
                        if (outWalls.Count == 0 && inWalls.Count == 0)
                        {
                            MessageBox.Show("所选区域无法生成墙体！");
                        }
                    }
                    catch (Exception)
                    {
                        // Any failure while creating walls closes the dialog, rolls the whole
                        // batch back and ends the command as failed.
                        form.Close();
                        trans.RollBack();
                        return Result.Failed;
                    }
                    // The model is regenerated before Commit so the new walls' geometry is up to
                    // date at the end of the batch.
                    m_doc.Regenerate();
                    trans.Commit();
                }
                form.Close();
            }
            catch (Exception e)
            {
                form.Close();
                message = e.Message;
                return Result.Failed;
            }
            // Reached only when the user ends picking outside the dialog's ESC path; the base
            // class supplies the final result.
            return base.HYExcute(cmdData, ref message, elements);
        }
        #region 从工程拾取或附着到线图元

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern int SendMessage(
    IntPtr hwnd,//handle to destination window
    int wMsg,//message
    IntPtr wParam,//first message parameter
    IntPtr lParam //second message parameter
    );

        /// <summary>
        /// Returns false instead of throwing, so the caller can treat a cancelled pick as a loop
        /// signal.
        /// </summary>
        private bool SelectCurves(
            List<string> lineStyleName,
            ref IList<Reference> selRefs)
        {
            try
            {
                selRefs = m_uiDoc.Selection.PickObjects(
                                         ObjectType.Element,
                                         new ModelCurveFilter(lineStyleName),
                                        "请选择生成墙的参考线：");
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// The style name is set only when the picked element is one of the four curve classes;
        /// otherwise it keeps its incoming value but true is still returned.
        /// </summary>
        private bool SelectLineStyleName(ref string lineStyleName)
        {
            Document doc = m_uiApp.ActiveUIDocument.Document;
            Reference selRef = null;
            Selection sel = m_uiApp.ActiveUIDocument.Selection;
            try
            {
                selRef = sel.PickObject(ObjectType.Element, new ModelCurveFilter(), "选择模型线或详图线");
            }
            catch (Exception)
            {
                return false;
            }
            Element el = doc.GetElement(selRef);
            if (el.GetType() == typeof(ModelLine))
            {
                var element = el as ModelLine;
                lineStyleName = element.LineStyle.Name;
            }
            else if (el.GetType() == typeof(ModelArc))
            {
                var element = el as ModelArc;
                lineStyleName = element.LineStyle.Name;
            }
            else if (el.GetType() == typeof(DetailLine))
            {
                var element = el as DetailLine;
                lineStyleName = element.LineStyle.Name;
            }
            else if (el.GetType() == typeof(DetailArc))
            {
                var element = el as DetailArc;
                lineStyleName = element.LineStyle.Name;
            }
            return true;
        }
        #endregion
    }
    /// <summary>
    /// Builds walls on the current view's level from lines and arcs, optionally moved sideways by
    /// an offset, and splits curves at their intersections.
    /// </summary>
    public class WallCreatorByCurve
    {
        private UIApplication m_uiApp;
        private Document m_doc;
        public WallCreatorByCurve(UIApplication uiApp, Document doc)
        {
            m_uiApp = uiApp;
            m_doc = doc;
        }
        #region 根据线绘制墙体
        /// <summary>
        /// 根据线绘制墙体
        /// </summary>
        public List<Wall> CreateWallByCurve(
            List<Curve> curveList,
            WallType wallType,
            ElementId levelId,
            double offset)
        {
            List<Wall> walls = new List<Wall>();
            // Walls are always created on the current view's level; with no such level the list
            // comes back empty and nothing is built.
            Level currlevel = AssistFunc.GetCurrentViewLevel(m_doc);
            if (currlevel == null)
            {
                return walls;
            }
            foreach (Curve curve in curveList)
            {
                Wall wall = null;
                if (curve.GetType() == typeof(Line))
                {
                    Line line = curve as Line;
                    if (offset.IsEqual(0))
                    {
                        wall = RevitVersionFuncs.NewWall(m_doc, line, currlevel, false);
                    }
                    else
                    {
                        // A nonzero offset shifts the whole line sideways: its unit direction is
                        // turned a quarter turn about Z and scaled, e.g. a line along X with
                        // offset 2 moves 2 units perpendicular to X.
                        var pt1 = line.get_EndPoint(0);
                        var pt2 = line.get_EndPoint(1);
                        var pt3 = (pt2 - pt1).Normalize();
                        pt3 = pt3.RotateTo(Math.PI * 0.5, XYZ.BasisZ);
                        pt3 *= offset;
                        pt1 = pt1 + pt3;
                        pt2 = pt2 + pt3;
                        Line line2 = Line.get_Bound(pt1, pt2);
                        wall = RevitVersionFuncs.NewWall(m_doc, line2, currlevel, false);
                    }
                    // Only straight walls get this check; a wall that overlaps an existing one is
                    // deleted at once and neither retyped nor returned.
                    if (OverLapWithOtherWall(wall))
                    {
                        m_doc.Delete(wall);
                        continue;
                    }
                    else
                    {
                        walls.Add(wall);
                    }
                }
                else if (curve.GetType() == typeof(Arc))
                {
                    Arc arc = curve as Arc;
                    if (offset.IsEqual(0))
                    {
                        wall = RevitVersionFuncs.NewWall(m_doc, arc, currlevel, false);
                    }
                    else
                    {
                        // For arcs the offset moves both endpoints along the radius: norm vectors
                        // point from each endpoint toward the center. With center at the origin,
                        // radius 10, offset 2 and normal +Z, the endpoint (10,0,0) moves to
                        // (8,0,0); with any other normal it moves outward to (12,0,0).
                        var pt0 = arc.Center;
                        var pt1 = arc.get_EndPoint(0);
                        var pt2 = arc.get_EndPoint(1);

                        XYZ norm1 = (pt0 - pt1).Normalize() * offset;
                        XYZ norm2 = (pt0 - pt2).Normalize() * offset;
                        if (arc.Normal.IsAlmostEqualTo(XYZ.BasisZ))
                        {
                            pt1 = pt1 + norm1;
                            pt2 = pt2 + norm2;
                        }
                        else
                        {
                            pt1 = pt1 - norm1;
                            pt2 = pt2 - norm2;
                        }
                        // A third point from the center and normal fixes the three-point arc
                        // through the shifted endpoints.
                        var pt3 = Geometry.CalculatMidPoint(pt1, pt2, pt0, arc.Normal);
                        var arc2 = m_uiApp.Application.Create.NewArc(pt1, pt2, pt3);
                        wall = RevitVersionFuncs.NewWall(m_doc, arc2, currlevel, false);
                    }
                    walls.Add(wall);
                }
                else
                {
                    // Curves that are neither Line nor Arc create no wall.
                    continue;
                }
                // The base constraint is set only for a non-null level; the wall type is applied
                // after creation in either case.
                if (levelId != null)
                {
                    wall.get_Parameter(BuiltInParameter.WALL_BASE_CONSTRAINT).Set(levelId);
                }
                wall.WallType = wallType;
            }
            return walls;
        }
        #endregion

        #region 检查直线墙是否与已有墙体重叠
        /// <summary>
        /// Gathers walls whose solids intersect the new one, skips the wall itself, and reports
        /// true as soon as any location curve overlaps in any way that GetOverlapType does not
        /// report as None.
        /// </summary>
        private bool OverLapWithOtherWall(Wall curWall)
        {
            FilteredElementCollector collector = new FilteredElementCollector(m_doc);
            ElementIntersectsElementFilter filter = new ElementIntersectsElementFilter(curWall);
            var inters = collector.OfClass(typeof(Wall)).WherePasses(filter).ToElements();
            Curve curve1 = WallAssistFunc.GetWallCurve(curWall);
            foreach (Element el in inters)
            {
                var wall = el as Wall;
                if (wall.Id == curWall.Id || wall == null)
                {
                    continue;
                }
                Curve curve2 = WallAssistFunc.GetWallCurve(wall);
                var overlap = CurveAssistFunc.GetOverlapType(m_uiApp, curve1, curve2);
                if (overlap != OverlapType.None)
                {
                    return true;
                }
            }
            return false;
        }
        #endregion
        #region 将线图元截段
        /// <summary>
        /// Returns the pieces of curve between successive intersection points with the other
        /// curves. A curve with fewer than two points after CompressArray yields nothing, and any
        /// part beyond the first or last point is dropped.
        /// </summary>
        public static List<Curve> FormatCurve(Curve curve, List<Curve> curves, Document doc)
        {
            List<Curve> result = new List<Curve>();
            IntersectionResultArray array = null;
            List<XYZ> pts = new List<XYZ>();
            foreach (Curve curve2 in curves)
            {
                // Equals skips the curve itself; Intersect fills the array with the crossing
                // points of the pair.
                if (!curve.Equals(curve2))
                {
                    curve.Intersect(curve2, out array);
                    if (array != null)
                    {
                        for (int i = 0; i < array.Size; i++)
                        {
                            pts.Add(array[i].XYZPoint);
                        }
                    }
                }
            }
            pts.CompressArray();
            if (pts.Count <= 1)
            {
                return result;
            }
            Line line = curve as Line;
            if (line != null)
            {
                // Points are ordered by distance from the line's start. For a line from (0,0,0) to
                // (10,0,0) crossed at x=0, 4 and 10 this gives segments 0–4 and 4–10.
                pts.Sort(new DistanceComparer(line.get_EndPoint(0)));
                for (int i = 0; i < pts.Count - 1; i++)
                {
                    XYZ pt1 = pts.ElementAt(i);
                    XYZ pt2 = pts.ElementAt(i + 1);
                    // Coincident neighbours are skipped so no zero-length line is created.
                    if (!pt1.IsAlmostEqualTo(pt2))
                    {
                        Line newLine = doc.Application.Create.NewLine(pt1, pt2, true);
                        result.Add(newLine);
                    }
                }
            }
            Arc arc3 = curve as Arc;
            if (arc3 != null)
            {
                XYZ center = arc3.Center;
                XYZ beginPt = arc3.get_EndPoint(1);
                // Sorting starts from the start endpoint when the arc's normal is +Z and from the
                // other endpoint otherwise, so the points follow the arc in rotation order.
                if (arc3.Normal.IsAlmostEqualTo(XYZ.BasisZ))
                {
                    beginPt = arc3.get_EndPoint(0);
                }
                pts.Sort(new RotationComparer(beginPt, center));
                for (int i = 0; i < pts.Count - 1; i++)
                {
                    XYZ pt1 = pts.ElementAt(i);
                    XYZ pt2 = pts.ElementAt(i + 1);
                    if (!pt1.IsAlmostEqualTo(pt2))
                    {
                        // Each piece is rebuilt as a three-point arc through its ends and a middle
                        // point computed about the original center with the Z axis.
                        XYZ pt3 = Geometry.CalculatMidPoint(pt1, pt2, center, XYZ.BasisZ);
                        Arc newArc = doc.Application.Create.NewArc(pt1, pt2, pt3);
                        result.Add(newArc);
                    }
                }
            }
            return result;
        }
        #endregion
    }
}
