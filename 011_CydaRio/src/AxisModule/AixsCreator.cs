/*
 * Creates a new Revit grid from one the user picks, either by shifting it sideways by a distance
 * or by turning a straight grid about a centre point by an angle. Create drives the flow: it picks
 * the grid, shows AddAxisForm for the name and the distance or angle, then hands off to the
 * single-grid offset path, the single-grid rotate path or the multi-segment offset path. Each path
 * asks the user for a point that sets the side or the turning sense, builds the new geometry in
 * feet, and adds the grid inside a SubTransaction. The multi-segment path first chains the
 * segments end to end, then offsets each one, then trims neighbours to their shared intersection
 * so they form one CurveLoop. The rest of the members are plane geometry helpers: foot points,
 * side tests, rotation, arc angles and midpoints, curve reversal and curve extension.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;

namespace CydaRio.AxisModule
{
    /// <summary>
    /// Holds only the command data, so each call reaches the current application, active document,
    /// view and selection through it rather than caching them.
    /// </summary>
    public class AixsCreator
    {
        /// <summary>
        /// A tolerance of 1e-9; LessThan and IsEqual use the same value written as a literal.
        /// </summary>
        public const double _epsDouble = 1e-9;

        /// <summary>
        /// Source of the application, the active UI document, its selection and its active view for
        /// every method here.
        /// </summary>
        protected ExternalCommandData m_Revit;

        public AixsCreator(ExternalCommandData cmdData)
        {
            m_Revit = cmdData;
        }

        //由种子轴线偏移或旋转创建轴线
        public Result Create(ref string message)
        {
            // Any exception raised inside, including the one for an empty pick and any failure
            // from the creation helpers, becomes Result.Failed, with the exception text copied
            // into message.
            try
            {
                //选择轴线
                Element elem = SelectGrid();
                // SelectGrid returns null both when the pick is cancelled and when the picked
                // element is neither a Grid nor a MultiSegmentGrid.
                if (elem == null)
                {
                    throw new ArgumentNullException("not aixs");
                }

                //创建单段轴网
                if (elem.GetType() == typeof(Grid))
                {
                    // Stays true for a grid whose curve is not a Line, such as an arc, and turns
                    // false for a Line grid; the value is handed to AddAxisForm as its first
                    // argument.
                    bool isStraightAxis = true;
                    Grid grid = elem as Grid;
                    if (grid.Curve.GetType() == typeof(Line))//直线
                    {
                        isStraightAxis = false;
                    }
                    //显示用户界面 获取参数
                    AddAxisForm dlgGrid = new AddAxisForm(isStraightAxis, m_Revit);
                    // Closing the dialog without OK ends the command as Failed, not Cancelled.
                    if (dlgGrid.ShowDialog() != DialogResult.OK)
                    {
                        return Result.Failed;
                    }

                    // The dialog's IsOffset choice selects between shifting by OffsetLength and
                    // turning by RotateAngle.
                    if (dlgGrid.IsOffset)//偏移
                    {
                        OffsetCreateAxis(grid, dlgGrid.NewName, dlgGrid.OffsetLength);
                    }
                    else//旋转
                    {
                        RotateCreateAxis(grid, dlgGrid.NewName, dlgGrid.RotateAngle);
                    }
                }
                //创建多段轴网
                if (elem.GetType() == typeof(MultiSegmentGrid))
                {
                    // A multi-segment grid always opens the dialog with true as its first
                    // argument, and only OffsetLength is read back, so this kind of grid can only
                    // be offset.
                    AddAxisForm dlgGrid = new AddAxisForm(true, m_Revit);
                    if (dlgGrid.ShowDialog() != DialogResult.OK)
                    {
                        return Result.Failed;
                    }
                    MultiSegmentGrid msGrid = elem as MultiSegmentGrid;
                    // The exact-type checks above mean an element matches at most one of the two
                    // branches.
                    OffsetCreateMultiSegmentAxis(msGrid, dlgGrid.NewName, dlgGrid.OffsetLength);
                }
            }
            catch (Exception ex)
            {
                // Only the exception text is passed back, for Revit to show to the user.
                message = ex.Message;
                return Result.Failed;
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// 选择轴线
        /// </summary>
        /// <returns></returns>
        private Element SelectGrid()
        {
            // Picks happen in the active UI document, so an open document with an active view is
            // required.
            Autodesk.Revit.UI.Selection.Selection selection = m_Revit.Application.ActiveUIDocument.Selection;
            try
            {
                Assist.AxisFilter pickFilter = new Assist.AxisFilter();
                // The pick is restricted by Assist.AxisFilter and runs with the prompt shown in
                // the status bar.
                Reference refPick = selection.PickObject(
                    Autodesk.Revit.UI.Selection.ObjectType.Element,
                    pickFilter, "选择轴线");
                Element pickElem = m_Revit.Application.ActiveUIDocument.Document.GetElement(refPick);
                // An exact type comparison, so a subclass of Grid or MultiSegmentGrid would be
                // rejected here.
                if (pickElem.GetType() == typeof(MultiSegmentGrid) ||
                    pickElem.GetType() == typeof(Grid))//轴线类型
                {
                    return pickElem;
                }
            }
            catch (Exception)
            {
                // Pressing Esc during PickObject throws an OperationCanceledException; it, and any
                // other exception, ends here as null.
                return null;
            }
            return null;
        }

        /// <summary>
        /// 通过pick多组线偏移 创建多段轴线
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="name"></param>
        /// <param name="offsetLength"></param>
        /// <returns></returns>
        private Result OffsetCreateMultiSegmentAxis(MultiSegmentGrid grid, string name, double offsetLength)
        {
            // The dialog distance is put through mmToFeet because Revit geometry is in feet; the
            // sign is set later by EstimateDirection.
            offsetLength = global::Assist.AssistFunc.mmToFeet(offsetLength);
            // This pick has no try block, so cancelling it throws out to Create's catch and the
            // command ends as Failed.
            XYZ ptPickOffset = m_Revit.Application.ActiveUIDocument.Selection.PickPoint("点选偏移方向");

            //获取所有的轴线对象
            List<Curve> locationCurves = GetLocationCurves(grid);
            //计算所有轴线的偏移长度
            CurveLoop offsetCurveLoop = GetOffsetCurveLoopWithMSGrid(locationCurves, offsetLength, ptPickOffset);


            // A Revit SubTransaction can only start while a Transaction is open on the document,
            // so this method needs an enclosing transaction.
            SubTransaction subTrans = new SubTransaction(m_Revit.Application.ActiveUIDocument.Document);
            subTrans.Start();
            
            AxisNameManager nameManager = new AxisNameManager(m_Revit);
            nameManager.AddNewName(name);

            // The trimmed offset segments must join end to end into a valid loop; a gap left by an
            // unmatched segment or a missing intersection would be rejected here.
            if (!MultiSegmentGrid.IsValidCurveLoop(offsetCurveLoop))
            {
                throw new Exception("Create a new straight grid failed.");
            }
            ElementId typeId = grid.GetTypeId();
            // The new multi-segment grid is placed on the active view's sketch plane and uses the
            // source grid's type.
            SketchPlane sketchPlane = m_Revit.Application.ActiveUIDocument.ActiveView.SketchPlane;
            ElementId idMutGrid = MultiSegmentGrid.Create(m_Revit.Application.ActiveUIDocument.Document, typeId, offsetCurveLoop, sketchPlane.Id);
            Element eMulGrid = global::Assist.RevitVersionFuncs.GetElement(
                m_Revit.Application.ActiveUIDocument.Document, idMutGrid);
            subTrans.Commit();

            if (eMulGrid == null)
            {
                throw new Exception("Create a new straight grid failed.");
            }

            // Both the multi-segment element's Text and the Name of every child grid are given the
            // dialog name.
            MultiSegmentGrid newGrid = eMulGrid as MultiSegmentGrid;
            newGrid.Text = name;
            ICollection<ElementId> gridIds = newGrid.GetGridIds();
            foreach (ElementId id in gridIds)
            {
                Element element = global::Assist.RevitVersionFuncs.GetElement(
                    m_Revit.Application.ActiveUIDocument.Document, id);
                element.Name = name;
            }
            // Regenerates the document so that the new grid and its renamed segments show up
            // before control returns.
            m_Revit.Application.ActiveUIDocument.Document.Regenerate();
            return Result.Succeeded;
        }

        /// <summary>
        /// Orders the child grid curves head to tail. For example, A (0,0)-&gt;(10,0) and B
        /// (10,10)-&gt;(10,0): A's end meets B's end, so A is kept and the chain end is (10,0); B's
        /// start does not match it but B's end does, so B is reversed to (10,0)-&gt;(10,10).
        /// </summary>
        private List<Curve> GetLocationCurves(MultiSegmentGrid grid)
        {
            List<Curve> locationCurves = new List<Curve>();
            ICollection<ElementId> gridIds = grid.GetGridIds();

            XYZ startPoint = null;
            // Walks consecutive id pairs; with fewer than two ids the loop body never runs and the
            // list comes back empty.
            for (int i = 1; i < gridIds.Count; i++)
            {
                Element preGrid  = global::Assist.RevitVersionFuncs.GetElement(
                    m_Revit.Application.ActiveUIDocument.Document,
                    gridIds.ElementAt(i - 1));
                Grid gridPre   = preGrid as Grid;
                Curve preCurve = gridPre.Curve;
                XYZ ptPreStart = preCurve.get_EndPoint(0);
                XYZ ptPreEnd   = preCurve.get_EndPoint(1);

                Element nextGrid  = global::Assist.RevitVersionFuncs.GetElement(
                    m_Revit.Application.ActiveUIDocument.Document,
                    gridIds.ElementAt(i));
                Grid gridNext   = nextGrid as Grid;
                Curve nextCurve = gridNext.Curve;
                XYZ ptNextStart = nextCurve.get_EndPoint(0);
                XYZ ptNextEnd   = nextCurve.get_EndPoint(1);
                // Only the first pair decides the first curve's direction: if its end touches the
                // second curve at either end it is kept, otherwise it is assumed to join at its
                // start and is reversed.
                if (i == 1)
                {
                    if (global::Assist.GeoUtil.IsPointEqual(ptPreEnd, ptNextStart)
                        || global::Assist.GeoUtil.IsPointEqual(ptPreEnd, ptNextEnd))
                    {
                        locationCurves.Add(preCurve);
                        startPoint = ptPreEnd;
                    }
                    else
                    {
                        // After reversal the old start is the free end of the chain, so startPoint
                        // becomes ptPreStart.
                        Curve rvsCurve = CalculateReverseCurve(preCurve);
                        locationCurves.Add(rvsCurve);
                        startPoint = ptPreStart;
                    }
                }

                // The next curve is kept if its start continues the chain and reversed if its end
                // does; a curve touching at neither end is not added and the chain end stays where
                // it was.
                if (global::Assist.GeoUtil.IsPointEqual(startPoint, ptNextStart))
                {
                    locationCurves.Add(nextCurve);
                    startPoint = ptNextEnd;
                }
                else if (global::Assist.GeoUtil.IsPointEqual(startPoint, ptNextEnd))
                {
                    Curve rvsCurve = CalculateReverseCurve(nextCurve);
                    locationCurves.Add(rvsCurve);
                    startPoint = ptNextStart;
                }

            }
            
            // Each curve in the list ends where the next one starts, which is what the offset and
            // trim steps that follow depend on.
            return locationCurves;
        }

        /// <summary>
        /// Builds the offset outline in three steps: fix the sign of the offset from the picked
        /// point, offset each segment, then trim neighbours so that they meet.
        /// </summary>
        private CurveLoop GetOffsetCurveLoopWithMSGrid(List<Curve> locationCurves, double offset, XYZ ptOffsetDir)
        {
            // offset is passed by ref and may come back negated, so every segment below is shifted
            // by the same signed amount.
            EstimateDirection(locationCurves, ref offset, ptOffsetDir);

            List<Curve> offsetCurves = new List<Curve>();
            foreach (Curve curve in locationCurves)
            {
                // Only Line and Arc segments are offset; a curve of any other type is left out of
                // the result.
                if (curve.GetType() == typeof(Line))
                {
                    offsetCurves.Add(OffsetLine(curve as Line, offset));
                }
                else if (curve.GetType() == typeof(Arc))
                {
                    offsetCurves.Add(OffsetArc(m_Revit.Application.Application, curve as Arc, offset));
                }
            }

            // Offsetting parallel copies leaves gaps or overlaps at the joints; each neighbouring
            // pair is cut at their intersection, with the first curve's end and the second curve's
            // start moved onto it.
            for (int i = 1; i < offsetCurves.Count; i++)
            {
                Curve preCurve = offsetCurves[i - 1];
                Curve nextCurve = offsetCurves[i];
                // The intersection comes from the extended curves, so it may lie beyond the
                // current ends of either segment.
                XYZ intersectPoint = IntersectWithTwoCurves(preCurve, nextCurve, m_Revit.Application.Application);

                offsetCurves[i - 1] = ChangeEndsWithCurve(preCurve, intersectPoint, false,
                                                          m_Revit.Application.Application);
                offsetCurves[i] = ChangeEndsWithCurve(nextCurve, intersectPoint, true,
                                                          m_Revit.Application.Application);
            }

            // The curves are appended in chain order, which CurveLoop requires to be contiguous.
            CurveLoop offsetCurveLoop = new CurveLoop();
            foreach (Curve curve in offsetCurves)
            {
                offsetCurveLoop.Append(curve);
            }
            return offsetCurveLoop;
        }

        /// <summary>
        /// Sets the sign of offset from the segment nearest to the picked point, so that the whole
        /// outline moves toward the pick. A positive offset moves lines to the right of their
        /// direction and arcs to that same side, so only a left pick, or an inside or outside test
        /// on an arc, negates it.
        /// </summary>
        private void EstimateDirection(List<Curve> locationCurves, ref double offset, XYZ ptOffsetDir)
        {
            double minDis = double.MaxValue;
            int index = 0;
            int srcIndex = 0;
            // Linear search for the minimum distance; on a tie the lower index wins because the
            // comparison is strict.
            for (; index < locationCurves.Count; index++)
            {
                double dis = locationCurves[index].Distance(ptOffsetDir);
                if (dis < minDis)
                {
                    minDis = dis;
                    srcIndex = index;
                }
            }

            // Only this one nearest segment decides the sign used for every segment.
            Curve curve = locationCurves[srcIndex];
            if (curve.GetType() == typeof(Line))
            {
                // OffsetLine shifts lines to the right of start->end, so a pick on the left flips
                // the offset.
                if (PointAtLineLeft(ptOffsetDir, curve.get_EndPoint(0), curve.get_EndPoint(1)))
                {
                    offset = -offset;
                }
            }
            else if (curve.GetType() == typeof(Arc))
            {
                Arc arc = curve as Arc;
                double radius = arc.Radius;
                double dis = arc.Center.DistanceTo(ptOffsetDir);
                // With an upward normal a positive offset grows the radius in OffsetArc, so a pick
                // inside the circle, for example at distance 4 from the centre of a radius-10 arc,
                // negates it.
                if (arc.Normal.Z > 0)
                {
                    if (dis < radius)
                    {
                        offset = -offset;
                    }
                }
                else
                {
                    // With a downward normal OffsetArc negates the offset again, so a pick outside
                    // is flipped here and the two flips combine to give a larger radius.
                    if (dis > radius)
                    {
                        offset = -offset;
                    }
                }
               
            }
        }

        #region 偏移创建轴线
        /// <summary>
        /// 获得偏移方向 直线方向
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="ptPick"></param>
        /// <returns></returns>
        private XYZ GetOffsetDirection_Line(Grid grid, XYZ ptPick)
        {
            // Returns the horizontal vector from the pick's foot on the grid line to the pick. For
            // example, a line along X and a pick at (3,4,0) give the foot (3,0,0) and the vector
            // (0,4,0).
            XYZ ptPickCalc = ptPick;
            Curve curve = grid.Curve;
            XYZ ptOnLine = null;
            Line line = curve as Line;
            if (line != null)
            {
                ptOnLine = CalculateFootPoint(line, ptPickCalc);
            }

            // Z is dropped so that the new grid is shifted only in plan, even if the pick and the
            // line differ in height.
            ptPickCalc = ptPickCalc - ptOnLine;
            //设置直线偏移方向
            return new XYZ(ptPickCalc.X, ptPickCalc.Y, 0);
        }

        /// <summary>
        /// 获得偏移方向 圆弧向内向外
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="ptPick"></param>
        /// <returns></returns>
        private double GetOffsetDirection_Arc(Grid grid, XYZ ptPick)
        {
            // Returns -1 when the pick lies inside the arc's circle and +1 when it lies outside.
            Curve curve = grid.Curve;
            XYZ ptOnLine = null;
            Arc arcBase = curve as Arc;
            if (arcBase != null)
            {
                ptOnLine = CalculateFootPoint(arcBase, ptPick);
            }

            double radius = arcBase.Radius;
            XYZ ptCenter = arcBase.Center;
            double dis1 = ptCenter.DistanceTo(ptPick);
            double dis2 = ptOnLine.DistanceTo(ptPick);

            double scale = 1;
            // Inside the circle the centre, pick and foot lie in order along one ray, so
            // centre-to-pick plus pick-to-foot equals the radius. Radius 10 with a pick at 4 gives
            // 4+6=10, so -1; a pick at 14 gives 14+4=18, so +1. The test uses a tolerance of 0.001
            // feet.
            if (System.Math.Abs(dis1 + dis2 - radius) < 0.001)
            {
                scale = -1;
            }

            return scale;
        }

        /// <summary>
        /// A pick gives the side of the offset; line grids are moved by a vector and arc grids get
        /// a changed radius, with offsetLength entered in millimetres.
        /// </summary>
        public Result OffsetCreateAxis(Grid axis, string name, double offsetLength)
        {
            XYZ ptPickOffset = null;

            try
            {
                ptPickOffset = m_Revit.Application.ActiveUIDocument.Selection.PickPoint("点选偏移方向");
            }
            catch (Exception)
            {
                // A cancelled pick ends here as Cancelled before any geometry is made.
                return Result.Cancelled;
            }

            ElementId typeId = axis.GetTypeId();
            ElementType eType = global::Assist.RevitVersionFuncs.GetElement(m_Revit.Application.ActiveUIDocument.Document,
                                                                    typeId) as ElementType;
            GridType type = eType as GridType;

            Curve curve = axis.Curve;
            Line crvLine = curve as Line;
            if (crvLine != null)    //直线轴线
            {
                // The foot-to-pick vector is normalized and scaled to the offset in feet, so only
                // its direction matters. The (0,4,0) example with a 1000 mm offset becomes (0,
                // about 3.28, 0).
                XYZ ptDirConvert_Line = GetOffsetDirection_Line(axis, ptPickOffset);
                if (ptDirConvert_Line == null)
                {
                    return Result.Failed;
                }
                //偏移长度
                ptDirConvert_Line = ptDirConvert_Line.Normalize() *
                    global::Assist.AssistFunc.mmToFeet(offsetLength);
                OffsetCreateLineAxis(type, crvLine, name, ptDirConvert_Line);
            }

            // Kept as a separate check rather than an else, so exactly one branch runs for a Line
            // or Arc grid and neither runs for other curve types.
            Arc arcBase = curve as Arc; //基于圆弧的轴线 外边
            if (arcBase != null)
            {
                //偏移方向
                double scale = GetOffsetDirection_Arc(axis, ptPickOffset);
                //毫米转 feet Revit中使用
                double OffsetLengthConvert = scale * global::Assist.AssistFunc.mmToFeet(offsetLength);

                // A negative value from the -1 scale shrinks the radius, so the new arc is drawn
                // inside the original.
                OffsetCreateArcAxis(type, arcBase, name, OffsetLengthConvert);
            }

            // Regenerate makes the new grid's geometry current before the result is returned.
            m_Revit.Application.ActiveUIDocument.Document.Regenerate();
            return Result.Succeeded;
        }

        /// <summary>
        /// 以线偏移方式新建轴线
        /// </summary>
        /// <param name="type"></param>
        /// <param name="axisLine"></param>
        /// <param name="name"></param>
        /// <param name="ptDirection">偏移向量</param>
        private void OffsetCreateLineAxis(GridType type, Line axisLine, string name, XYZ ptDirection)
        {
            // Both endpoints are moved by the same vector, so the copy stays parallel and keeps
            // its original length.
            XYZ startPoint = axisLine.get_EndPoint(0);
            XYZ endPoint = axisLine.get_EndPoint(1);

            startPoint = startPoint + ptDirection;
            endPoint = endPoint + ptDirection;

            //SubTransaction对原子性操作进行封装
            SubTransaction subTrans = new SubTransaction(m_Revit.Application.ActiveUIDocument.Document);
            // The name registration and the grid creation happen inside the SubTransaction, while
            // the name and type are set after it is committed.
            subTrans.Start();

            AxisNameManager nameManager = new AxisNameManager(m_Revit);
            nameManager.AddNewName(name);
            
            Line newLine = m_Revit.Application.Application.Create.NewLine(startPoint, endPoint, true);
            Grid newGrid = m_Revit.Application.ActiveUIDocument.Document.Create.NewGrid(newLine);
            // Extends the new grid to all levels.
            newGrid.ExtendToAllLevels();
            subTrans.Commit();
            if (newGrid == null)
            {
                throw new Exception("Create a new straight grid failed.");
            }
            newGrid.Name = name;

            // The source grid's type is copied only when it resolved to a GridType.
            if (type != null)
            {
                newGrid.GridType = type;
            }
        }

        /// <summary>
        ///  以圆弧偏移方式新建轴线
        /// </summary>
        /// <param name="type"></param>
        /// <param name="axisArc"></param>
        /// <param name="name"></param>
        /// <param name="offset"></param>
        private void OffsetCreateArcAxis(GridType type, Arc axisArc, string name, double offset)
        {
            // Keeps the centre and the start and end angles and changes only the radius, so the
            // new arc spans the same angle as the original.
            XYZ center = axisArc.Center;
            XYZ startPoint = axisArc.get_EndPoint(0);
            XYZ endPoint = axisArc.get_EndPoint(1);

            double startAngle = 0;
            double endAngle = 0;
            // The angles are measured in the XY plane and normalised so that start < end for a
            // counter-clockwise sweep.
            GetArcAngles(axisArc, ref startAngle, ref endAngle);

            // A negative offset gives a smaller radius; the new radius must stay positive for
            // NewArc to build the arc.
            double radius = axisArc.Radius + offset;

            //SubTransaction对原子性操作进行封装
            SubTransaction subTrans = new SubTransaction(m_Revit.Application.ActiveUIDocument.Document);
            subTrans.Start();

            AxisNameManager nameManager = new AxisNameManager(m_Revit);
            nameManager.AddNewName(name);

            // The arc is built from the centre, the radius and the angles on the world X and Y
            // axes, so it always runs counter-clockwise in plan and lies at the centre's height.
            Arc newArc = m_Revit.Application.Application.Create.NewArc(center, radius, startAngle, endAngle, XYZ.BasisX,
                                                                        XYZ.BasisY);
            Grid newGrid = m_Revit.Application.ActiveUIDocument.Document.Create.NewGrid(newArc);
            newGrid.ExtendToAllLevels();

            subTrans.Commit();

            if (newGrid == null)
            {
                throw new Exception("Create a new straight grid failed.");
            }
            newGrid.Name = name;

            if (type != null)
            {
                newGrid.GridType = type;
            }
        }

        #endregion

        #region 旋转创建轴线
        /// <summary>
        /// 得到轴线旋转点
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="isAnticlockwise"></param>
        /// <param name="ptCenter"></param>
        /// <returns></returns>
        private bool GetRotateDirection(Grid grid, ref bool isAnticlockwise, ref XYZ ptCenter)
        {
            // Finds the pivot and asks for a second pick, which sets the turning direction;
            // returns false for a non-line grid or when no pivot is found.
            Curve curve = grid.Curve;
            Line line = curve as Line;
            if (line == null)
            {
                return false;
            }
            ptCenter = GetRotatePoint(line);
            if (ptCenter == null)
            {
                return false;
            }
            //选取旋转方向
            XYZ ptPick = m_Revit.Application.ActiveUIDocument.Selection.PickPoint("点选偏移方向");
            XYZ lineStart = line.get_EndPoint(0);
            XYZ lineEnd = line.get_EndPoint(1);
            // The midpoint stands for the grid's position relative to the pivot.
            XYZ lineMidPoint = lineStart + (lineEnd - lineStart) / 2;
            // A pick to the left of the ray from the pivot to the midpoint means anticlockwise;
            // for example, with the pivot at (0,0) and the midpoint at (10,0), a pick at (5,3)
            // gives anticlockwise.
            if (PointAtLineLeft(ptPick, ptCenter, lineMidPoint))
            {
                isAnticlockwise = true;
            }
            else
            {
                isAnticlockwise = false;
            }
            return true;
        }

        /// <summary>
        /// Only straight grids can be turned; the dialog angle is in degrees and gets its sign from
        /// the pick.
        /// </summary>
        private Result RotateCreateAxis(Grid axis, string name, double rotateAngle)
        {
            XYZ ptCenter = null;

            bool isAnticlockwise = true;
            if (!GetRotateDirection(axis, ref isAnticlockwise, ref ptCenter))
            {
                return Result.Failed;
            }
            // A clockwise turn is a negative angle about +Z.
            if (!isAnticlockwise)  //顺时针
            {
                rotateAngle = -rotateAngle;
            }

            ElementId typeId = axis.GetTypeId();
            ElementType eType = global::Assist.RevitVersionFuncs.GetElement(m_Revit.Application.ActiveUIDocument.Document,
                                                                    typeId) as ElementType;
            GridType type = eType as GridType;

            Curve curve = axis.Curve;
            Line crvLine = curve as Line;
            if (crvLine == null)    //非直线轴线
            {
                return Result.Failed;
            }

            RotateCreateLineAxis(type, crvLine, name, ptCenter, rotateAngle);

            m_Revit.Application.ActiveUIDocument.Document.Regenerate();
            return Result.Succeeded;
        }

        private void RotateCreateLineAxis(GridType type, Line axisLine, string name, 
                                          XYZ ptCenter, double rotateAngle)
        {
            // The pivot is flattened to Z=0; the endpoints keep their own Z, because rotating
            // about Z leaves the Z part of each vector unchanged.
            ptCenter = new XYZ(ptCenter.X, ptCenter.Y, 0);

            XYZ startPoint = axisLine.get_EndPoint(0);
            XYZ endPoint = axisLine.get_EndPoint(1);

            //计算偏移角度
            rotateAngle = rotateAngle / 180 * Math.PI;
            // Each endpoint is turned as a vector from the pivot. For example, start (10,0,0) with
            // the pivot at the origin and 90 degrees (pi/2) becomes (0,10,0).
            XYZ startRotated = startPoint - ptCenter;
            startRotated = RotateTo(startRotated, rotateAngle, XYZ.BasisZ);
            XYZ endRotated = endPoint - ptCenter;
            endRotated = RotateTo(endRotated, rotateAngle, XYZ.BasisZ);

            // Adding the pivot back moves the turned vectors back to world coordinates.
            startPoint = ptCenter + startRotated;
            endPoint = ptCenter + endRotated;

            SubTransaction subTrans = new SubTransaction(m_Revit.Application.ActiveUIDocument.Document);
            subTrans.Start();

            // The new grid has the same length as the original, because rotation keeps the
            // distance from each point to the pivot.
            Line newLine = m_Revit.Application.Application.Create.NewLine(startPoint, endPoint, true);
            Grid newGrid = m_Revit.Application.ActiveUIDocument.Document.Create.NewGrid(newLine);
            newGrid.ExtendToAllLevels();

            subTrans.Commit();

            if (newGrid == null)
            {
                throw new Exception("Create a new straight grid failed.");
            }

            // In this path the name is registered after the SubTransaction commits, not inside it
            // as in the offset paths.
            AxisNameManager nameManager = new AxisNameManager(m_Revit);
            nameManager.AddNewName(name);

            newGrid.Name = name;

            if (type != null)
            {
                newGrid.GridType = type;
            }
        }

        /// <summary>
        /// 获得轴线旋转点(从视图上获得样点 其他圆弧切线 都没有控制点)
        /// </summary>
        /// <param name="line"></param>
        /// <returns></returns>
        private XYZ GetRotatePoint(Line line)
        {
            // Looks for an arc grid in the active view that the line crosses and whose centre lies
            // on the line's infinite extension, that is, a radial line; the first match is used,
            // otherwise the user picks the pivot.
            XYZ lineStart = line.get_EndPoint(0);
            XYZ lineEnd = line.get_EndPoint(1);

            XYZ ptCenter = null;
            // Collect all the grids in the view
            FilteredElementCollector collector = 
                new FilteredElementCollector(m_Revit.Application.ActiveUIDocument.Document, m_Revit.Application.ActiveUIDocument.ActiveView.Id);
            // Only grids visible in the active view are checked.
            ICollection<Element> curves = collector.OfClass(typeof(Grid)).ToElements();

            foreach (Element curve in curves)
            {
                Grid grid = curve as Grid;
                //非直线
                Arc arc = grid.Curve as Arc;
                if (arc == null)
                {
                    continue;
                }
                //轴线和圆弧是否相交
                IntersectionResultArray results = null;
                // Overlap is the result Intersect gives when the bounded line and arc share at
                // least one point.
                SetComparisonResult result = line.Intersect(arc, out results);
                if (result == SetComparisonResult.Overlap) //若相交
                {
                    //圆心
                    XYZ gridCenter = arc.Center;
                    //三点共线 即垂线和直线相交
                    if (Is_Points_Collinear(lineStart, lineEnd, gridCenter))
                    {
                        ptCenter = gridCenter;
                        return ptCenter;
                    }
                }
            }
            // This fallback pick is not guarded, so cancelling it throws out to Create's catch.
            ptCenter = m_Revit.Application.ActiveUIDocument.Selection.PickPoint("点选旋转轴点");
            return ptCenter;
        }

        /// <summary>
        /// Returns true only when val1 is below val2 by more than 1e-9; closer values count as not
        /// less.
        /// </summary>
        private bool LessThan(double val1, double val2)
        {
            if (val1 - val2 < -1e-9)
            {
                return true;
            }
            return false;
        }

        private bool IsEqual(double val1, double val2)
        {
            // Equal when neither is less than the other by more than 1e-9, so 1 and 1+1e-10
            // compare equal.
            return (!LessThan(val1,val2)) && (!LessThan(val2, val1));
        }

        //三点共线
        private bool Is_Points_Collinear(XYZ pt1,XYZ pt2,XYZ pt3)
        {
            // Forms AB and AC and takes their cross product; it is zero exactly when the three
            // points lie on one line.
            double fAB_x = pt2.X - pt1.X;
            double fAB_y = pt2.Y - pt1.Y;
            double fAB_z = pt2.Z - pt1.Z;

            double fAC_x = pt3.X - pt1.X;
            double fAC_y = pt3.Y - pt1.Y;
            double fAC_z = pt3.Z - pt1.Z;



            // For A (0,0,0), B (1,0,0), C (5,0,0) every component is 0, so the points are
            // collinear.
            double vec_x = fAB_y * fAC_z - fAC_y * fAB_z;
            double vec_y = fAC_x * fAB_z - fAB_x * fAC_z;
            double vec_z = fAB_x * fAC_y - fAC_x * fAB_y;
            double length = vec_x * vec_x + vec_y * vec_y + vec_z * vec_z;
            
            // The squared length grows with both vector lengths, so the 1e-9 threshold is an
            // absolute value, not an angle.
            return IsEqual(length, 0);
        }

        /// <summary>
        /// Returns angles measured from world X about +Z, each in [0, 2pi), adjusted so that start
        /// &lt; end describes the arc counter-clockwise.
        /// </summary>
        private void GetArcAngles(Arc arc, ref double startAngle, ref double endAngle)
        {
            XYZ startPoint = arc.get_EndPoint(0);
            XYZ endPoint = arc.get_EndPoint(1);
            XYZ center = arc.Center;

            //修改角度变化范围
            startAngle = XYZ.BasisX.AngleOnPlaneTo(startPoint - center, XYZ.BasisZ);
            endAngle = XYZ.BasisX.AngleOnPlaneTo(endPoint - center, XYZ.BasisZ);
            //倒置
            if (IsEqual(arc.Normal.Z, -1))  //轴线朝下
            {
                // With a downward normal the arc runs clockwise, so swapping the ends gives the
                // same arc seen counter-clockwise; these values go through a float cast.
                endAngle = (float)XYZ.BasisX.AngleOnPlaneTo(startPoint - center, XYZ.BasisZ);
                startAngle = (float)XYZ.BasisX.AngleOnPlaneTo(endPoint - center, XYZ.BasisZ);
            }
            // An arc that crosses the X axis, for example from 300 to 60 degrees, gets its start
            // moved to -60 degrees, giving a 120-degree counter-clockwise sweep.
            if (startAngle > endAngle)
            {
                startAngle = startAngle - 2 * Math.PI;
            }
        }

        /// <summary>
        /// 通过Transform 来对微元中的长度进行修改
        /// </summary>
        /// <param name="point"></param>
        /// <param name="transform"></param>
        /// <returns></returns>
        private XYZ TransformPoint(XYZ point, Transform transform)
        {
            // Applies the full affine map, each coordinate times its basis plus the origin.
            double x0 = point.X;
            double y0 = point.Y;
            double z0 = point.Z;
            XYZ basisX = transform.get_Basis(0);
            XYZ basisY = transform.get_Basis(1);
            XYZ basisZ = transform.get_Basis(2);
            XYZ origin = transform.Origin;
            
            //对坐标变化
            double x1 = x0 * basisX.X + y0 * basisY.X + z0 * basisZ.X + origin.X;
            // Each output coordinate sums the matching component of the three scaled basis
            // vectors, plus the origin.
            double y1 = x0 * basisX.Y + y0 * basisY.Y + z0 * basisZ.Y + origin.Y;
            double z1 = x0 * basisX.Z + y0 * basisY.Z + z0 * basisZ.Z + origin.Z; 
            
            return new XYZ(x1, y1, z1);
        }

        private XYZ RotateTo(XYZ vector , double angle , XYZ axis)
        {
            // The rotation is about an axis through the world origin, so the origin term is zero
            // and a direction vector stays a direction; for example, (1,0,0) turned pi/2 about Z
            // gives (0,1,0).
            Transform tf = Transform.get_Rotation(new XYZ(0,0,0) , axis , angle);
            return TransformPoint(vector , tf);
        }
        #endregion



        private XYZ CalculateFootPoint(Line line,XYZ point)
        {
            // Projects onto the infinite line through the two endpoints, so the foot may fall
            // outside the segment.
            XYZ ptStart = line.get_EndPoint(0);
            XYZ ptEnd = line.get_EndPoint(1);

            return CalculateFootPoint(ptStart, ptEnd, point);
        }

        private XYZ CalculateFootPoint(XYZ ptStart, XYZ ptEnd, XYZ point)
        {
            XYZ ptOnline = null;
            //折点距离不会大于轴线长度
            double dis = Math.Sqrt((ptEnd.X - ptStart.X) * (ptEnd.X - ptStart.X)
                       + (ptEnd.Y - ptStart.Y) * (ptEnd.Y - ptStart.Y)
                       + (ptEnd.Z - ptStart.Z) * (ptEnd.Z - ptStart.Z));

            // Dot product of (end-start) with (point-start); divided below by the squared length,
            // this gives the parameter t along the segment.
            double disOnLine = (ptEnd.X - ptStart.X)*(point.X - ptStart.X)
                             + (ptEnd.Y - ptStart.Y)*(point.Y - ptStart.Y)
                             + (ptEnd.Z - ptStart.Z)*(point.Z - ptStart.Z);
            // Example: start (0,0,0), end (10,0,0), point (3,4,0): the dot product is 30, the
            // squared length is 100, so t=0.3 and the foot is (3,0,0).
            dis = disOnLine/(dis * dis);
            double x = ptStart.X + (ptEnd.X - ptStart.X)*dis;
            double y = ptStart.Y + (ptEnd.Y - ptStart.Y)*dis;
            double z = ptStart.Z + (ptEnd.Z - ptStart.Z)*dis;
            ptOnline = new XYZ(x,y,z);
            return ptOnline;                
        }

        /// <summary>
        /// Uses the full circle through the arc, so the returned point may lie outside the arc's
        /// span.
        /// </summary>
        private XYZ CalculateFootPoint(Arc arc, XYZ point)
        {
            XYZ center = arc.Center;
            XYZ ptStart = arc.get_EndPoint(0);
            XYZ ptEnd = arc.get_EndPoint(1);

            return CalculateFootPoint(ptStart, ptEnd, center, point);
        }

        //得到弧线上的垂足
        private XYZ CalculateFootPoint(XYZ ptStart, XYZ ptEnd, XYZ ptCenter, XYZ point)
        {
            //求半径
            double radius = ptCenter.DistanceTo(ptStart);
            // The point is moved to the centre's height so that the direction is measured in the
            // arc's horizontal plane.
            XYZ someOnCirclePoint = new XYZ(point.X, point.Y, ptCenter.Z);
            XYZ dirCenterEnd = someOnCirclePoint - ptCenter;
            dirCenterEnd = dirCenterEnd.Normalize();
            dirCenterEnd = dirCenterEnd * radius;

            // The closest point on the circle lies on the ray from the centre through the point,
            // at radius distance; a point exactly at the centre gives no direction.
            return ptCenter + dirCenterEnd;
        }

        //创建新轴线必须跟点选的方向在一侧 
        private bool PointAtLineLeft(XYZ pt, XYZ ptStart, XYZ ptEnd)
        {
            // Line equation a*x + b*y + c = 0 through start and end in plan; Z is ignored.
            double a = ptEnd.Y - ptStart.Y;
            double b = ptStart.X - ptEnd.X;
            double c = ptEnd.X * ptStart.Y - ptStart.X * ptEnd.Y;

            // Example: start (0,0), end (10,0), pt (3,4) gives a=0, b=-10, c=0, d=-40, so the
            // result is true: a negative d means the point is left of the start->end direction.
            double d = a * pt.X + b * pt.Y + c;
            //如果 d < 0, 点C和原点B在线段AB的两侧。d > 0, 点C和原点B在线段AB的同侧。 
            //如果d = 0, 点C在线段AB的上面。d > 0, 代表点C在线段AB的下面, d < 0, 代表点C在线段AB的上面。

            if (d < 0)
            {
                return true;
            }
            return false;
        }


        private Curve CalculateReverseCurve(Curve curve)
        {
            Curve rvsCurve = null;
            // Lines and arcs are rebuilt with swapped ends; any other curve type returns null.
            if (curve.GetType() == typeof(Line))
            {
                Line crvLine = curve as Line;
                rvsCurve = Line.get_Bound(crvLine.get_EndPoint(1), crvLine.get_EndPoint(0));
            }
            else if (curve.GetType() == typeof(Arc))
            {
                Arc crvArc = curve as Arc;

                XYZ ptCenter = crvArc.Center;
                XYZ ptStart = crvArc.get_EndPoint(0);
                XYZ ptEnd = crvArc.get_EndPoint(1);
                XYZ ptNormal = crvArc.Normal;

                // The arc's own midpoint is the third point, so the reversed arc keeps the same
                // path.
                XYZ ptMid = CalculatMidPoint(ptStart, ptEnd, ptCenter, ptNormal);
                // A three-point arc from end to start through the midpoint covers the same points
                // with the direction reversed.
                rvsCurve = m_Revit.Application.Application.Create.NewArc(ptEnd, ptStart, ptMid);               
            }

            return rvsCurve;
        }


        private Line OffsetLine(Line line, double offset)
        {
            // Shifts both endpoints by the same vector at right angles to the line.
            XYZ startPoint = line.get_EndPoint(0);
            XYZ endPoint = line.get_EndPoint(1);
            XYZ lineDir = line.Direction;

            // Turning the direction by -90 degrees about Z points to its right: (1,0,0) becomes
            // (0,-1,0), so a positive offset moves the line toward -Y.
            XYZ direction = RotateTo(lineDir, Math.PI/2*(-1), XYZ.BasisZ) * offset;

            XYZ newStart = startPoint + direction;
            XYZ newEnd = endPoint + direction;

            return Line.get_Bound(newStart, newEnd);
        }

        private Arc OffsetArc(Autodesk.Revit.ApplicationServices.Application app, Arc arc, double offset)
        {
            //圆弧朝下时offset取负值
            if (arc.Normal.Z < 0)
            {
                // With a downward normal the arc runs clockwise and its right side is the inside,
                // so the sign is flipped to keep every segment moving toward the same side.
                offset = -offset;
            }

            XYZ startPoint = arc.get_EndPoint(0);
            XYZ endPoint = arc.get_EndPoint(1);
            XYZ ptCenter = arc.Center;

            //由直线来计算偏移后的圆弧 第三个中点需要计算
            XYZ ptMid = CalculatMidPoint(startPoint, endPoint, ptCenter, arc.Normal);
            double radius = arc.Radius;
            double newRadius = radius + offset;

            // The start, end and midpoint are each pushed along their radius to the new radius;
            // for example, radius 10 with offset 2 places all three at 12.
            XYZ width = (startPoint - ptCenter).Normalize() * newRadius;
            XYZ height = (endPoint - ptCenter).Normalize() * newRadius;
            XYZ widMid = (ptMid - ptCenter).Normalize() * newRadius;

            //偏移后的起点
            XYZ newStart = ptCenter + width;
            XYZ newEnd = ptCenter + height;
            XYZ newMid = ptCenter + widMid;

            // A three-point arc through the moved points keeps the original centre and sweep.
            return app.Create.NewArc(newStart, newEnd, newMid);
        }

        private XYZ CalculatMidPoint(XYZ ptStart,XYZ ptEnd,XYZ ptCenter,XYZ normal)
        {
            XYZ temp;
            // For a downward normal the ends are swapped so that start->end runs
            // counter-clockwise, matching the angle measure below.
            if(normal.Z<0)
            {
                temp = ptStart;
                ptStart = ptEnd;
                ptEnd = temp;           
            }
            //求出半径
            XYZ dir = ptStart - ptCenter;
            double length = dir.GetLength();
            dir = dir.Normalize();
            
            // The angles are measured from world X about +Z in [0, 2pi); a start above the end is
            // moved back by 2pi so that the sweep is positive.
            double startAngle = XYZ.BasisX.AngleOnPlaneTo(ptStart - ptCenter, XYZ.BasisZ);
            double endAngle = XYZ.BasisX.AngleOnPlaneTo(ptEnd - ptCenter, XYZ.BasisZ);
            if (startAngle > endAngle)
            {
                startAngle -= 2 * Math.PI;
            }

            // Half the sweep; for example, from 0 to 90 degrees the direction is turned 45
            // degrees, giving radius*(cos45, sin45) from the centre.
            double angle = (endAngle - startAngle)/2;
            XYZ ptMidDirect = RotateTo(dir, angle, XYZ.BasisZ);
            ptMidDirect = ptMidDirect.Normalize();

            return ptCenter + ptMidDirect*length;
        }

        //此功能旨在延长曲线的ends，这样两个延长的曲线相交
        private List<Curve> ExtendEndsWithCurve(Curve curve, Autodesk.Revit.ApplicationServices.Application revitApp)
        {
            // Extends a curve to its full carrier so that two trimmed curves can be intersected: a
            // line becomes unbounded and an arc becomes its whole circle.
            List<Curve> extendedCurves = new List<Curve>();
            
            // A curve that is already unbounded is returned as it is.
            if (!curve.IsBound) //无界曲线
            {
                extendedCurves.Add(curve);
                return extendedCurves;
            }

            Line crvLine = curve as Line;
            if(crvLine != null)
            {
                XYZ startPoint = crvLine.get_EndPoint(0);
                XYZ endPoint = crvLine.get_EndPoint(1);

                // With bound false the start acts as the origin and end-minus-start as the
                // direction, giving a line unbounded both ways.
                Line newLine = revitApp.Create.NewLine(startPoint, endPoint - startPoint, false);
                extendedCurves.Add(newLine);
                
                return extendedCurves;
            }

            Arc crvArc = curve as Arc;
            if(crvArc != null)
            {
                //找到圆弧
                XYZ ptCenter = crvArc.Center;
                //圆弧顶点
                double radius = crvArc.Radius;
                // The four quarter points of the circle lie in the horizontal plane at the
                // centre's height.
                XYZ ptRight = ptCenter + XYZ.BasisX * radius;
                XYZ ptTop = ptCenter + XYZ.BasisY * radius;
                XYZ ptLeft = ptCenter + -XYZ.BasisX * radius;
                XYZ ptBottom = ptCenter + -XYZ.BasisY * radius;

                // Two three-point half-circles, through the top and through the bottom, together
                // cover the whole circle.
                Arc newCurve1 = revitApp.Create.NewArc(ptRight, ptLeft, ptTop);
                extendedCurves.Add(newCurve1);
                Arc newCurve2 = revitApp.Create.NewArc(ptLeft, ptRight, ptBottom);
                extendedCurves.Add(newCurve2);
                return extendedCurves;
            }
            return extendedCurves;
        }

        private XYZ IntersectWithTwoCurves(Curve curve1, Curve curve2, Autodesk.Revit.ApplicationServices.Application revitApp)
        {
            // Intersects every extended piece of one curve with every piece of the other and keeps
            // the hit closest to the gap between curve1's end and curve2's start.
            List<Curve> curve1List = ExtendEndsWithCurve(curve1, revitApp);
            List<Curve> curve2List = ExtendEndsWithCurve(curve2, revitApp);

            List<XYZ> intersectionList = new List<XYZ>();
            foreach (Curve c1 in curve1List)
            {
                foreach (Curve c2 in curve2List)
                {
                    IntersectionResultArray results;
                    SetComparisonResult result = c1.Intersect(c2, out results);
                    if (result == SetComparisonResult.Overlap)
                    {
                        //可能有两个交点
                        foreach (IntersectionResult res in results)
                        {
                            // A line and a circle, or two circles, can meet twice, so all points
                            // are collected before one is chosen.
                            intersectionList.Add(res.XYZPoint);
                        }
                    }
                }
            }
            XYZ curve1End = curve1.get_EndPoint(1);
            XYZ curve2Start = curve2.get_EndPoint(0);
            //两个交点取个近的
            XYZ ptCurve1221 = curve1End + (curve2Start - curve1End) / 2;
            // The reference point is halfway between curve1's end and curve2's start, so the hit
            // nearest to the joint is chosen; if nothing meets, the result is null.
            double distance = Double.MaxValue;
            XYZ intersectionPoint = null;
            foreach (XYZ p in intersectionList)
            {
                double dis = ptCurve1221.DistanceTo(p);
                if (dis < distance)
                {
                    distance = dis;
                    intersectionPoint = p;
                }
            }
            return intersectionPoint;
        }

        private Curve ChangeEndsWithCurve(Curve curve, XYZ ptNew, bool changeStartPoint, Autodesk.Revit.ApplicationServices.Application revitApp)
        {
            // Rebuilds a line or an arc with one end moved to ptNew and the other end kept.
            Curve newCurve = null;
            Line crvLine = curve as Line;
            if (crvLine != null)
            {
                XYZ startPoint = crvLine.get_EndPoint(0);
                XYZ endPoint = crvLine.get_EndPoint(1);

                Line newLine = null;
                if (changeStartPoint == true)
                {
                    // changeStartPoint true replaces the start and keeps the end; false replaces
                    // the end.
                    newLine = Line.get_Bound(ptNew, endPoint);
                }
                else
                {
                    newLine = Line.get_Bound(startPoint, ptNew);
                }
                newCurve = newLine;
            }

            Arc crvArc = curve as Arc;
            if (crvArc != null)
            {
                XYZ ptCenter = crvArc.Center;
                XYZ startPoint = crvArc.get_EndPoint(0);
                XYZ endPoint = crvArc.get_EndPoint(1);
                Arc newArc = null;

                if (changeStartPoint)
                {
                    // The new arc's midpoint is computed on the original centre and normal, so the
                    // trimmed arc stays on the same circle.
                    XYZ ptMid = CalculatMidPoint(ptNew, endPoint, ptCenter, crvArc.Normal);
                    newArc = revitApp.Create.NewArc(ptNew, endPoint, ptMid);
                }
                else
                {
                    XYZ ptMid = CalculatMidPoint(startPoint, ptNew, ptCenter, crvArc.Normal);
                    newArc = revitApp.Create.NewArc(startPoint, ptNew, ptMid);
                }
                newCurve = newArc;
            }
            return newCurve;
        }
    }
}
