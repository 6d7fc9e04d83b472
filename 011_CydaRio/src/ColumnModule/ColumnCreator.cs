/*
 * Places column family instances at points chosen in one of three ways: a single picked point, the
 * crossings of one picked grid with every grid from AxisAssistFunc.GetAllAxis, or the crossings
 * among grids boxed with a rectangle. Plain and multi-segment grids are reduced to curves, and
 * only intersections yielding exactly one point are kept. The point list goes through
 * AssistFunc.CompressArray before use. InsertColumn places, rotates and sets the top level of each
 * column from m_data and warns when the new column overlaps a column, door or window. No
 * transaction is started here, so callers must have one open before any placement.
 */
using System;
using System.Collections.Generic;

using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;

using System.Windows.Forms;
using System.Xml.Serialization;
using System.Linq;


using System.Data.OleDb;
using Autodesk.Revit.Exceptions;
using CydaRio;


namespace CydaRio.ColumnModule
{
    /// <summary>
    /// The document and creation objects are captured from the active document when the instance is
    /// constructed.
    /// </summary>
    public class ColumnCreator
    {
        //数据精度
        private const double precision = 0.0000001;

        //选择的构件数据
        protected UIApplication m_uiApplication;
        protected UIDocument m_uiDocument;
        protected Autodesk.Revit.ApplicationServices.Application m_application;
        protected Document m_document;
        protected Autodesk.Revit.Creation.Application m_appCreator;
        protected Autodesk.Revit.Creation.Document m_docCreator;

        //相关柱下标信息
        private ColumnDatum m_data = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="application"></param>
        public ColumnCreator(UIApplication application, ColumnDatum data)
        {
            m_uiApplication = application;
            m_uiDocument = application.ActiveUIDocument;
            m_application = application.Application;
            m_document = m_uiDocument.Document;
            m_appCreator = application.Application.Create;
            m_docCreator = application.ActiveUIDocument.Document.Create;
            // Every placement reads offsets, type, levels, angle and autoRotate from m_data, so it
            // must be set here or through SetColumnDatum before InsertColumn runs.
            m_data = data;
        }

        /// <summary>
        /// 设置布置需要的相关参数内容
        /// </summary>
        public void SetColumnDatum(ColumnDatum data)
        {
            // Lets one creator be reused with new settings; later insertions use the replaced
            // datum.
            m_data = data;
        }

        /// <summary>
        /// 获取点或者面上所有的插入点
        /// </summary>
        /// <param name="arPts">点集</param>
        /// <returns>选择点是否成功</returns>
        public Result GetPointPts(ref List<XYZ> arPts)
        {
            // Appends one picked point to the caller's list without clearing it; Esc at the prompt
            // returns Cancelled and leaves the list as it was.
            try
            {
                XYZ pt = new XYZ(0.0f, 0.0f, 0.0f);
                pt = m_uiApplication.ActiveUIDocument.Selection.PickPoint("请点取插入点：");
                arPts.Add(pt);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return Result.Cancelled;
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                return Result.Failed;
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// 获取选中的轴线
        /// </summary>
        /// <param name="arPts">点集</param>
        /// <returns>是否选择成功</returns>
        public Result GetAxisPts(ref List<XYZ> arPts)
        {
            // Collects the same points as CreateAxisColumn without placing anything: the picked
            // grid's curves are intersected with every grid, and the crossings are appended to
            // arPts.
            try
            {
                //创建过滤器，只允许拾取网格
                Assist.AxisFilter axisFilter = new Assist.AxisFilter();
                Reference axisRef = m_uiDocument.Selection.PickObject(ObjectType.Element, axisFilter, "请选择轴网");

                List<Curve> axisPts = new List<Curve>();
                
                //获取网格曲线
                Grid axis = m_document.GetElement(axisRef) as Grid;
                if (null != axis)
                {
                    axisPts.Add(axis.Curve);
                }

                // A multi-segment grid replaces the list with its segment curves, so each segment
                // is tested on its own.
                MultiSegmentGrid msAxis = m_document.GetElement(axisRef) as MultiSegmentGrid;
                if (null != msAxis)
                {
                    axisPts = global::Assist.AxisAssistFunc.GetLocationCurves(m_uiApplication, m_document, msAxis);
                }

                //获取描图中的所有轴网
                List<Element> ariAxis = new List<Element>();
                // Every element returned here is tried against each picked curve.
                ariAxis = global::Assist.AxisAssistFunc.GetAllAxis(m_uiApplication);
                 
                IntersectionResultArray results = null;
                IntersectionResult result = null;
                
                foreach (Curve ptXL in axisPts)
                {
                    foreach (Element e in ariAxis)
                    {
                        Grid grid = e as Grid;
                        if (null != grid)
                        {
                            Curve ptZZ = null;
                            ptZZ = grid.Curve;
                            ptXL.Intersect(ptZZ, out results);
                            if (null != results)
                            {
                                // Only a single crossing point is kept; curves meeting in more
                                // than one point, such as an arc crossing a line twice, add
                                // nothing.
                                if (results.Size == 1)
                                {
                                    result = results.get_Item(0);
                                    XYZ xyz = result.XYZPoint;
                                    arPts.Add(xyz);
                                }
                            }
                        }

                        MultiSegmentGrid mSGrid = e as MultiSegmentGrid;
                        if (null != mSGrid)
                        {
                            // Each segment of a multi-segment partner is intersected separately,
                            // so one bent grid can contribute several points.
                            List<Curve> multiPts = new List<Curve>();
                            multiPts = global::Assist.AxisAssistFunc.GetLocationCurves(m_uiApplication, m_document, mSGrid);
                            foreach (Curve line in multiPts)
                            {
                                ptXL.Intersect(line, out results);
                                if (null != results)
                                {
                                    if (results.Size == 1)
                                    {
                                        result = results.get_Item(0);
                                        XYZ xyz = result.XYZPoint;
                                        arPts.Add(xyz);
                                    }
                                }
                            }
                        }
                    }
                }
                // The same spot can be reached from several partners, so the collected points go
                // through CompressArray before returning.
                global::Assist.AssistFunc.CompressArray(arPts);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return Result.Cancelled;
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                return Result.Failed;
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// Collects crossings among plain grids selected by a rectangle; multi-segment grids fail
        /// the Grid cast and are skipped. Each pair is visited in both orders, so every crossing is
        /// appended twice: two vertical grids and one horizontal grid give two crossings and four
        /// entries before CompressArray.
        /// </summary>
        public Result GetRectPts(ref List<XYZ> arPts)
        {
            try
            {
                Assist.AxisFilter axisFilter = new Assist.AxisFilter();
                IList<Element> ariAxis = m_uiDocument.Selection.PickElementsByRectangle(axisFilter, "请选择轴网");

                Grid grid1 = null;
                Grid grid2 = null;

                Curve ptZZ1 = null;
                Curve ptZZ2 = null;

                IntersectionResultArray results = null;
                IntersectionResult result = null;
                
                foreach (Element e1 in ariAxis)
                {
                    grid1 = e1 as Grid;
                    if (null == grid1)
                    {
                        continue;
                    }
                    ptZZ1 = grid1.Curve;
                    foreach (Element e2 in ariAxis)
                    {
                        // Keeps a grid from being intersected with itself.
                        if (!e1.Equals(e2))
                        {
                            grid2 = e2 as Grid;
                            if (null == grid2)
                            {
                                continue;
                            }
                            ptZZ2 = grid2.Curve;
                            ptZZ1.Intersect(ptZZ2, out results);
                            if (results != null)
                            {
                                if (results.Size == 1)
                                {
                                    result = results.get_Item(0);
                                    XYZ xyz = result.XYZPoint;
                                    arPts.Add(xyz);
                                }
                            }
                        }
                    }
                }
                global::Assist.AssistFunc.CompressArray(arPts);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                // Esc during the rectangle pick returns Cancelled here, while CreateRectColumn
                // treats the same case as success.
                return Result.Cancelled;
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                return Result.Failed;
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// 插入柱子(矩形布置,轴线，指定点均会调用)
        /// </summary>
        /// <param name="pt">插入点</param>
        public bool InsertColumn(XYZ pt)
        {
            //考虑偏移值
            XYZ tmpPT = pt + XYZ.BasisX * m_data.xOffset + XYZ.BasisY * m_data.yOffset;

            //布置新构件
            FamilyInstance column = m_document.Create.NewFamilyInstance(tmpPT, m_data.colSym, m_data.level,
                Autodesk.Revit.DB.Structure.StructuralType.NonStructural);

            // The column is placed at pt shifted by xOffset and yOffset, and it turns about a
            // vertical unbound line through that shifted point: pt (10,5,0) with offsets 1 and -2
            // places and rotates it at (11,3,0).
            Line axis = m_application.Create.NewLineUnbound(tmpPT, XYZ.BasisZ);
            // The stored angle is converted to radians, which is what Rotate takes.
            double radNum  = global::Assist.AssistFunc.AngleToRadian(m_data.angle);

            // With autoRotate the angle comes from a straight grid through the unshifted pt rather
            // than the placed point, and it falls back to 0 when no grid qualifies.
            if (m_data.autoRotate)
            {
                //计算偏移的角度
                radNum = GetAxisXDirection(pt);
            }

            //旋转构件
            column.Location.Rotate(axis, radNum);


            //柱子顶面
            column.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM).Set(m_data.idTopLevel);

            // Finds elements whose geometry intersects the new column, excluding the column
            // itself; false keeps the filter from being inverted.
            FilteredElementCollector collector = new FilteredElementCollector(m_document);
            ElementIntersectsElementFilter elementIntersectsElementFilter = new ElementIntersectsElementFilter(column, false);
            collector.WherePasses(elementIntersectsElementFilter);
            List<ElementId> idsToExclude = new List<ElementId>();
            idsToExclude.Add(column.Id);
            collector.Excluding(idsToExclude);

            // The first intersecting column, door or window triggers the dialog; the new column is
            // already in the document and is not removed here whichever link is chosen.
            foreach (Element e in collector)
            {
                //柱 or 门 or 窗
                if (e.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Columns ||
                    e.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Doors ||
                    e.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Windows)
                {
                    TaskDialog mainDialog = new TaskDialog("Error");
                    mainDialog.MainInstruction = "X有插入点已有其他不允许相交的设备存在，可能会导致对象重叠，请检查";
                    mainDialog.AddCommandLink(TaskDialogCommandLinkId.CommandLink1, "继续插入");
                    mainDialog.AddCommandLink(TaskDialogCommandLinkId.CommandLink2, "取消插入");
                    mainDialog.DefaultButton = TaskDialogResult.CommandLink1;
                    TaskDialogResult tResult = mainDialog.Show();
                    // Continue returns true so the caller keeps placing; Cancel returns false so
                    // the callers stop. Any other result moves on to the next intersecting element
                    // and finally to true.
                    if (tResult == TaskDialogResult.CommandLink1)
                    {
                        return true;
                    }
                    else if (tResult == TaskDialogResult.CommandLink2)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 布置矩形柱子
        /// </summary>
        /// <returns>布置是否成功</returns>
        public Result CreateRectColumn()
        {
            // Unlike GetRectPts, this flattens plain grids and every segment of multi-segment
            // grids into one curve list, so crossings involving segments are found too.
            try
            {
                Assist.AxisFilter axisFilter = new Assist.AxisFilter();
                IList<Element> axisEle = m_uiDocument.Selection.PickElementsByRectangle(axisFilter, "请选择轴网");

                List<XYZ> arPts = new List<XYZ>();

                Grid grid1 = null;

                IntersectionResultArray results = null;
                IntersectionResult result = null;

                //统一位置
                List<Curve> axisCurves = new List<Curve>();
                List<Curve> icePts = new List<Curve>();

                //获取曲线，处理单段轴网和多段轴网
                foreach (Element e in axisEle)
                {
                    grid1 = e as Grid;

                    if (null != grid1)
                    {
                        axisCurves.Add(grid1.Curve);
                    }

                    MultiSegmentGrid mSGrid = e as MultiSegmentGrid;
                    if (null != mSGrid)
                    {
                        // icePts is replaced for each multi-segment grid; its curves are copied
                        // into axisCurves before the next one.
                        icePts = global::Assist.AxisAssistFunc.GetLocationCurves(m_uiApplication, m_document, mSGrid);
                        foreach (Curve iceCurve in icePts)
                        {
                            axisCurves.Add(iceCurve);
                        }
                    }
                }

                // Every ordered pair of curves that are not Equal is intersected, so each crossing
                // is added twice and left to CompressArray; segments of the same multi-segment
                // grid are also paired with each other.
                foreach (Curve mAxis in axisCurves)
                {
                    foreach (Curve vAxis in axisCurves)
                    {
                        if (!mAxis.Equals(vAxis))
                        {
                            mAxis.Intersect(vAxis, out results);

                            if (results != null)
                            {
                                if (results.Size == 1)
                                {
                                    result = results.get_Item(0);
                                    XYZ pt = result.XYZPoint;
                                    arPts.Add(pt);
                                }
                            }
                        }
                    }
                }

                global::Assist.AssistFunc.CompressArray(arPts);

                foreach (XYZ pt in arPts)
                {
                    // The first Cancel in the overlap dialog stops the loop with Failed; columns
                    // placed before it stay in the document.
                    if (!InsertColumn(pt))
                    {
                        return Result.Failed;
                    }
                }
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                // Esc at the rectangle prompt counts as a normal finish.
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                return Result.Failed;
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// 选择插入点，布置构件
        /// </summary>
        /// <param name="dlg">命令窗口自动刷新布置后关闭唤醒</param>
        public Result CreatePointColumn(DlgColumnInsert dlg)
        {
            // Keeps asking for points until Esc, which returns Succeeded, or Cancel in the overlap
            // dialog, which returns Failed. The dialog's insert types are disabled after each pick
            // and re-enabled on every exit.
            try
            {
                XYZ pt = new XYZ(0.0f, 0.0f, 0.0f);
                do
                {
                    pt = m_uiApplication.ActiveUIDocument.Selection.PickPoint("请点取插入点：");
                    dlg.EnableInsertTypes(false);
                } while (InsertColumn(pt));

                dlg.EnableInsertTypes(true);
                return Result.Failed;
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                dlg.EnableInsertTypes(true);
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                dlg.EnableInsertTypes(true);
                return Result.Failed;
            }
        }

        /// <summary>
        /// 在轴线交点布置柱子
        /// </summary>
        /// <returns>布置柱子是否成功</returns>
        public Result CreateAxisColumn()
        {
            // Gathers points the same way as GetAxisPts and places a column at each one; Esc at
            // the grid pick returns Succeeded.
            try
            {
                //获取轴网
                Assist.AxisFilter axisFilter = new Assist.AxisFilter();
                Reference axisRef = m_uiDocument.Selection.PickObject(ObjectType.Element, axisFilter, "请选择轴网");

                List<XYZ> arPts = new List<XYZ>();
                List<Curve> axisCurves = new List<Curve>();

                //提取Grid曲线
                Grid axis = m_document.GetElement(axisRef) as Grid;
                if (null != axis)
                {
                    axisCurves.Add(axis.Curve);
                }

                //提取MultiSegmentsGrid曲线
                MultiSegmentGrid msAxis = m_document.GetElement(axisRef) as MultiSegmentGrid;
                if (null != msAxis)
                {
                    // For a multi-segment grid, its segment curves replace the list, and each is
                    // tested separately below.
                    axisCurves = global::Assist.AxisAssistFunc.GetLocationCurves(m_uiApplication, m_document, msAxis);
                }

                //获取描图文件中的所有轴网
                List<Element> allAxis = new List<Element>();
                allAxis = global::Assist.AxisAssistFunc.GetAllAxis(m_uiApplication);

                IntersectionResultArray results = null;
                IntersectionResult result = null;

                //获取交点
                foreach (Curve newAxis in axisCurves)
                {
                    foreach (Element e in allAxis)
                    {
                        Grid grid = e as Grid;
                        if (null != grid)
                        {
                            Curve slAxis = null;
                            slAxis = grid.Curve;
                            newAxis.Intersect(slAxis, out results);
                            if (null != results)
                            {
                                // Single-point results only, as in GetAxisPts.
                                if (results.Size == 1)
                                {
                                    result = results.get_Item(0);
                                    XYZ tempXyz = result.XYZPoint;
                                    arPts.Add(tempXyz);
                                }
                            }
                        }

                        MultiSegmentGrid mSGrid = e as MultiSegmentGrid;
                        if (null != mSGrid)
                        {
                            List<Curve> multiPts = new List<Curve>();
                            multiPts = global::Assist.AxisAssistFunc.GetLocationCurves(m_uiApplication, m_document, mSGrid);
                            foreach (Curve curve in multiPts)
                            {
                                newAxis.Intersect(curve, out results);
                                if (null != results)
                                {
                                    if (results.Size == 1)
                                    {
                                        result = results.get_Item(0);
                                        XYZ tempXyz = result.XYZPoint;
                                        arPts.Add(tempXyz);
                                    }
                                }
                            }
                        }
                    }
                }

                // Points go through CompressArray before any column is placed.
                global::Assist.AssistFunc.CompressArray(arPts);
                foreach (XYZ pt in arPts)
                {
                    // The first Cancel in the overlap dialog ends placement with Failed; earlier
                    // columns remain.
                    if (!InsertColumn(pt))
                    {
                        return Result.Failed;
                    }
                }
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                return Result.Failed;
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// 获取插入点所在轴线的旋转角度
        /// </summary>
        /// <param name="ptPos">插入点</param>
        /// <returns>返回柱子的旋转角度</returns>
        private double GetAxisXDirection(XYZ ptPos)
        {
            // Returns a rotation in radians from the first straight grid through ptPos whose angle
            // is not within precision (1e-7) of π/2, π, 3π/2 or 2π. If no grid qualifies, it
            // returns 0.
            double angle = 0.0f;

            //获取选中插入点所在位置的轴线
            List<Element> axisPts = global::Assist.AxisAssistFunc.GetAxisByPoint(m_uiApplication, ptPos);
            bool isFound = false;

            // Elements come from GetAxisByPoint; plain grids and multi-segment grids are tested,
            // and the search stops at the first match.
            foreach (Element axis in axisPts)
            {
                Grid ptZZ = axis as Grid;
                if (null != ptZZ)
                {
                    Line line = ptZZ.Curve as Line;
                    //轴线既可以是直线也可以是曲线，此处只计算轴线是直线的情况
                    if (null == line)
                    {
                        continue;
                    }

                    // The direction runs from start point to end point, so swapping a grid's ends
                    // changes the angle by half a turn.
                    XYZ  tmpXYZ = line.get_EndPoint(1) - line.get_EndPoint(0);
                    // Measured around -Z from the grid direction to the X axis, in [0, 2π): a grid
                    // from (0,0) to (1,1) gives π/4.
                    angle = tmpXYZ.AngleOnPlaneTo(XYZ.BasisX, -XYZ.BasisZ);
                    // Directions at a quarter, half, three-quarter or full turn are skipped; 2π
                    // can show up for values just under a full turn.
                    if (Math.Abs(angle - Math.PI / 2) < precision ||
                        Math.Abs(angle - Math.PI) < precision ||
                        Math.Abs(angle - Math.PI * 3 / 2) < precision ||
                        Math.Abs(angle - Math.PI * 2) < precision)
                    {
                        continue;
                    }
                    // A match for a plain grid breaks the outer loop at the isFound check below,
                    // since a Grid never passes the multi-segment cast.
                    isFound = true;
                }

                MultiSegmentGrid mSGrid = axis as MultiSegmentGrid;
                if (null != mSGrid)
                {
                    List<Curve> multiPts = new List<Curve>();
                    multiPts = global::Assist.AxisAssistFunc.GetLocationCurves(m_uiApplication, m_document, mSGrid);
                    foreach (Curve curve in multiPts)
                    {
                        // Curved segments are ignored; the first qualifying straight segment ends
                        // the search.
                        Line mLine = curve as Line;
                        //轴线既可以是直线也可以是曲线，此处只计算轴线是直线的情况
                        if (null != mLine)
                        {
                            XYZ tmpXYZ = mLine.get_EndPoint(1) - mLine.get_EndPoint(0);
                            angle = tmpXYZ.AngleOnPlaneTo(XYZ.BasisX, -XYZ.BasisZ);
                            if (Math.Abs(angle - Math.PI / 2) < precision ||
                                Math.Abs(angle - Math.PI) < precision ||
                                Math.Abs(angle - Math.PI * 3 / 2) < precision ||
                                Math.Abs(angle - Math.PI * 2) < precision)
                            {
                                continue;
                            }
                            isFound = true;
                            break;
                        }
                    }
                }

                if (isFound)
                {
                    break;
                }
            }
            // angle may still hold a skipped line's value, so it is returned only when isFound is
            // set.
            return isFound ? angle : 0.0;
        }
    }
}
