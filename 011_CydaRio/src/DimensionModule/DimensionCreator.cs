/*
 * Creates Revit dimensions interactively. Each public command asks the user to pick walls, points
 * or edges in the active view, then builds a dimension line and a ReferenceArray and calls
 * NewDimension on the document creator. The constructor caches the UI application, the active UI
 * document, the document and both creation factories, and the methods work through those cached
 * fields. Door and window dimensions gather wall end points and opening points, sort them along
 * the wall and dimension them through short helper model curves. Thickness dimensions instead
 * cross the wall with a short line and keep the solid faces it meets. A cancelled pick ends a
 * command through OperationCanceledException.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Creation;

using Autodesk.Revit.UI.Selection;

using CydaRio.Assist;
using CydaRio.WallModule;
using Assist;

namespace CydaRio.DimensionModule
{
    /// <summary>
    /// Holds the dimension commands. Each public method returns a Revit Result, and on failure it
    /// sets or extends the ref message with the error text.
    /// </summary>
    public class DimensionCreator
    {
        //虚拟精度值
        private const double precision = 0.0000001;
        // Revit Application class instance
        protected Autodesk.Revit.UI.UIApplication m_uiApplication;
        protected Autodesk.Revit.UI.UIDocument m_uiDocument;

        // Revit application services instance
        protected Autodesk.Revit.ApplicationServices.Application m_application;
        // Revit document instance
        protected Autodesk.Revit.DB.Document m_document;
        // Revit application Creator class instance
        protected Autodesk.Revit.Creation.Application m_appCreator;
        // Revit document Creator class instance
        protected Autodesk.Revit.Creation.Document m_docCreator;

        /// <summary>
        /// Needs an open active UI document, since ActiveUIDocument.Document is read straight away
        /// and a null ActiveUIDocument would throw here.
        /// </summary>
        public DimensionCreator(UIApplication application)
        {
            // The values are captured once, so this instance stays bound to the document that was
            // active when it was built.
            m_uiApplication = application;
            m_uiDocument = application.ActiveUIDocument;

            m_application = application.Application;
            m_document = m_uiDocument.Document;

            m_appCreator = application.Application.Create;
            m_docCreator = application.ActiveUIDocument.Document.Create;
        }

        /// <summary>
        /// Picks one wall through WallFilter and computes its sorted door and window points.
        /// Straight walls then go through the point-list overload and arc walls through
        /// CreateArcDoorWinDim. A cancelled pick gives Cancelled, and any other exception gives
        /// Failed with its message.
        /// </summary>
        public Result DoorWinDim(ref string message)
        {
            try
            {
                //设置过滤器
                WallFilter wallFilter = new WallFilter();

                //选中Wall
                Reference wallRef = m_uiDocument.Selection.PickObject(Autodesk.Revit.UI.Selection.ObjectType.Element, wallFilter, "请选择门窗所在的墙体：");
                // The as-cast yields null when the picked element is not a Wall, which returns
                // Failed below.
                Wall wall = m_document.GetElement(wallRef) as Wall;

                //若wall为空
                if (wall == null)
                {
                    return Result.Failed;
                }

                //一、首先判断墙体类型是直线墙还是弧形墙，并提取门窗位置

                //转折点
                //直线墙
                List<XYZ> arPtDim = GetLinearWallDoorWinDimPts(wall);
                // The points are computed before the curve type is checked, but only the
                // straight-wall branch uses them.
                if (WallAssistFunc.GetWallCurveType(wall) == WallCurveType.eLineWall)
                {
                    // This resolves to the List<XYZ> overload. It draws the dimension and then
                    // prompts for more walls to merge into it.
                    CreateLinearDoorWinDim(arPtDim);
                }
                //弧形墙
                else if (WallAssistFunc.GetWallCurveType(wall) == WallCurveType.eArcWall)
                {
                    CreateArcDoorWinDim(wall);
                }
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return Result.Cancelled;
            }
            catch (Exception e)
            {
                message = e.Message;
                return Result.Failed;
            }
            // Reached for straight walls, arc walls and walls of any other curve type alike.
            return Result.Succeeded;
        }

        /// <summary>
        /// Repeats until the user cancels. Each round picks two points and forms a line between
        /// them. For every wall whose location curve that line crosses, it adds a thickness
        /// dimension at the crossing. Cancelling a pick rolls back the open round and returns
        /// Succeeded, so dimensions from earlier rounds stay committed.
        /// </summary>
        public Result WallThickDim(ref string message)
        {
            //获取当前楼层
            Level level = AssistFunc.GetCurrentViewLevel(m_document);
            // Needs a view whose level AssistFunc can find; otherwise no transaction is started
            // and the command fails with a message.
            if (level == null)
            {
                message = "当前激活的View不是平面的View！";
                return Result.Failed;
            }
            while (true)
            {
                // A new transaction per round means each committed round is kept even if a later
                // round fails or is cancelled.
                Transaction t = new Transaction(m_document, "wallThickDim");
                t.Start();
                try
                {
                    XYZ pt1 = m_uiDocument.Selection.PickPoint("起点：");
                    XYZ pt2 = m_uiDocument.Selection.PickPoint("终点：");
                    Line line = m_application.Create.NewLineBound(pt1, pt2);

                    IntersectionResultArray resultArray = null;

                    //一、根据拾取的两点生成的线去找最近的墙（与墙有交点的）
                    IList<Element> arWall = ElementFiltering.FindSpecialElements(m_document, typeof(Wall), BuiltInCategory.OST_Walls);
                    foreach (Element element in arWall)
                    {
                        Wall wall = element as Wall;
                        LocationCurve lc = wall.Location as LocationCurve;
                        Curve curve = lc.Curve;
                        // resultArray is an out argument, so each wall's test overwrites it. A
                        // non-null result marks a crossing, and its first item is taken as the
                        // click position on that wall.
                        line.Intersect(curve, out resultArray);
                        if (resultArray != null)
                        {
                            XYZ pt = resultArray.get_Item(0).XYZPoint;
                            //获取点击位置的最近点
                            XYZ closestPt = pt;
                            // Moves the crossing onto the wall's location curve so the dimension
                            // is placed on the wall line. A null result ends the command with
                            // Failed.
                            closestPt = m_uiApplication.GetClosestPointTo(curve, closestPt, false);
                            if (closestPt == null)
                            {
                                message = "未能获得标注位置点！";
                                return Result.Failed;
                            }
                            // Walls that are neither straight nor arc get no dimension.
                            if (wall.GetWallCurveType() == WallCurveType.eLineWall)
                            {
                                CreateLinearWallThickDim(wall, closestPt);
                            }
                            else if (wall.GetWallCurveType() == WallCurveType.eArcWall)
                            {
                                CreateArcWallThickDim(wall, closestPt);
                            }
                        }
                    }

                    t.Commit();
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {
                    // Rolls back only if the round is still open, so a cancel during picking
                    // discards that round's transaction.
                    if (t.GetStatus() == TransactionStatus.Started)
                    {
                        t.RollBack();
                    }
                    return Result.Succeeded;
                }
                catch (Exception e)
                {
                    if (t.GetStatus() == TransactionStatus.Started)
                    {
                        t.RollBack();
                    }
                    message = e.Message;
                    return Result.Failed;
                }
            }
        }


        /// <summary>
        /// Picks two points and finds every straight wall whose location line the picked line
        /// crosses. The first such wall sets the direction, and later straight walls are kept only
        /// when parallel to it. Each kept wall gets a model curve along its location line, and all
        /// of them go into one dimension drawn across the first wall through its crossing point.
        /// </summary>
        public Result WallCenterDim(ref string message)
        {
            //获取当前楼层
            Level level = AssistFunc.GetCurrentViewLevel(m_document);
            if (level == null)
            {
                message = "当前激活的View不是平面的View！";
                return Result.Failed;
            }
            try
            {
                XYZ pt1 = m_uiDocument.Selection.PickPoint("起点：");
                XYZ pt2 = m_uiDocument.Selection.PickPoint("终点：");
                Line line = m_application.Create.NewLineBound(pt1, pt2);

                IntersectionResultArray resultArray = null;

                //一、根据拾取的两点生成的线去找最近的墙（与墙有交点的）
                IList<Element> arWall = ElementFiltering.FindSpecialElements(m_document, typeof(Wall), BuiltInCategory.OST_Walls);
                //标注参照边个数
                int dimLineCount = 0;
                //标注位置点
                XYZ dimPos = null;
                //标注线（一）
                Line line1 = null;
                //标注线（二）
                Line line2 = null;

                // Direction of the dimension line: the first wall's direction rotated 90 degrees
                // about Z, so the dimension measures across the parallel walls.
                XYZ dimDirect = null;
                ReferenceArray ar = new ReferenceArray();
                //1.找出所有的标注线，存入ReferenceArray
                foreach (Element element in arWall)
                {
                    Wall wall = element as Wall;
                    LocationCurve lc = wall.Location as LocationCurve;
                    Curve curve = lc.Curve;
                    line.Intersect(curve, out resultArray);
                    if (resultArray != null)
                    {
                        XYZ pt = resultArray.get_Item(0).XYZPoint;
                        //获取点击位置的最近点
                        dimPos = pt;
                        dimPos = m_uiApplication.GetClosestPointTo(curve, dimPos, false);
                        if (dimPos == null)
                        {
                            message = "未能获得标注位置点！";
                            return Result.Failed;
                        }
                        // Arc walls crossed by the picked line are ignored for centre dimensions.
                        if (curve.GetCurveType() == CurveType.eLine)
                        {
                            //取得第一条标注参照边
                            if (dimLineCount == 0)
                            {
                                line1 = curve as Line;
                                // The model curve lies on the active view's sketch plane, and its
                                // GeometryCurve reference is what the dimension measures to.
                                ar.Append(m_docCreator.NewModelCurve(curve, m_document.ActiveView.SketchPlane).GeometryCurve.Reference);
                                dimDirect = line1.GetVector();
                                // Rotating by PI/2 about Z through the origin turns a direction
                                // (x, y, z) into (-y, x, z). For example, a wall along (1,0,0)
                                // gives a dimension direction of (0,1,0).
                                Transform rotation = Transform.get_Rotation(XYZ.Zero, XYZ.BasisZ, System.Math.PI / 2);
                                dimDirect = rotation.OfVector(dimDirect);
                                pt1 = dimPos;
                                // The dimension line starts at the first crossing and runs 10000
                                // internal units (feet) along that direction. It is built only for
                                // the first wall, so later crossings do not move it.
                                pt2 = pt1 + dimDirect.Normalize() * 10000;
                                line2 = m_application.Create.NewLineBound(pt1, pt2);
                                dimLineCount++;
                            }
                            else
                            {
                                Line currLine = curve as Line;
                                // A later wall counts only when GeoUtil.IsParallel reports its
                                // vector parallel to the first wall's vector.
                                if (GeoUtil.IsParallel(line1.GetVector(), currLine.GetVector()))
                                {
                                    ar.Append(m_docCreator.NewModelCurve(curve, m_document.ActiveView.SketchPlane).GeometryCurve.Reference);
                                }
                            }
                        }
                    }
                }
                // Document changes here need an open transaction, which this method does not start
                // itself.
                m_docCreator.NewDimension(m_document.ActiveView, line2, ar);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return Result.Cancelled;
            }
            catch (Exception e)
            {
                message = e.Message;
                return Result.Failed;
            }

            return Result.Succeeded;
        }

        //逐点标注不需要事先拾取墙体
        public Result PtByPtDim(ref string message)
        {
            // Document changes in this method need an open transaction, which it does not start
            // itself.
            try
            {
                //一、拾取点
                XYZ pt1 = m_uiDocument.Selection.PickPoint("点取第一标注点：");
                XYZ pt2 = m_uiDocument.Selection.PickPoint("点取第二标注点：");
                XYZ pt3 = m_uiDocument.Selection.PickPoint("点取标注位置点：");
                m_uiDocument.Selection.PickObject(ObjectType.Edge, "点取第一标注参照边");
                m_uiDocument.Selection.PickObject(ObjectType.Edge, "点取第二标注参照边");

                //二、调整引出点方向，合成引出线，创建标注
                Line line = m_appCreator.NewLineBound(pt1, pt2);
                // pt is what GetClosestPointTo returns for pt3 on the pt1-pt2 line. For a
                // perpendicular foot, pt1 (0,0,0), pt2 (10,0,0) and pt3 (4,3,0) give pt (4,0,0),
                // offset 3 and dimDir (0,1,0).
                XYZ pt = m_uiApplication.GetClosestPointTo(line, pt3, true);
                //标注位置距离
                double offset = pt.DistanceTo(pt3);
                //2.1 根据标注位置点，调整标注线方向,标注线的方向与标注位置点垂直

                //标注方向
                XYZ dimDir = (pt3 - pt).Normalize();

                //2.2拾取第一标注线
                ReferenceArray ar = new ReferenceArray();
                SketchPlane sp = m_document.ActiveView.SketchPlane;
                // Each measured point gets a model curve 0.1 ft long pointing along dimDir, and
                // that curve supplies the reference the dimension needs at the point.
                Line ln1 = m_appCreator.NewLineBound(pt1, pt1 + dimDir * 0.1);
                ModelCurve mc1 = m_docCreator.NewModelCurve(ln1, sp);
                Reference ref1 = mc1.GeometryCurve.Reference;
                ar.Append(ref1);

                //2.3拾取第二标注线
                Line ln2 = m_appCreator.NewLineBound(pt2, pt2 + dimDir * 0.1);
                ModelCurve mc2 = m_docCreator.NewModelCurve(ln2, sp);
                Reference ref2 = mc2.GeometryCurve.Reference;
                ar.Append(ref2);

                //2.4创建标注
                Line dimLine1 = m_appCreator.NewLineBound(pt1 + dimDir * offset, pt2 + dimDir * offset);
                // The dimension line is the pt1-pt2 segment shifted by offset along dimDir, so it
                // passes through the placement point in the example above.
                Dimension dim = m_docCreator.NewDimension(m_document.ActiveView, dimLine1, ar);

                // The loop ends only through an exception. Cancelling the next pick is the normal
                // exit and returns Succeeded, which keeps the dimension built so far.
                while (true)
                {
                    //3.循环拾取其他标注位置点，标注

                    XYZ ptOtherDimPos = m_uiDocument.Selection.PickPoint("点取其他标注点：");
                    Line lnOther = m_appCreator.NewLineBound(ptOtherDimPos, ptOtherDimPos + dimDir * 0.1);
                    ModelCurve mcOther = m_docCreator.NewModelCurve(lnOther, sp);
                    Reference refOther = mcOther.GeometryCurve.Reference;
                    ar.Append(refOther);
                    // The previous dimension is deleted and rebuilt on the same line with the
                    // enlarged reference array, so one dimension holds all points. The helper
                    // model curves stay in the document.
                    m_document.Delete(dim);
                    dim = m_docCreator.NewDimension(m_document.ActiveView, dimLine1, ar);
                }
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return Result.Succeeded;
            }
            catch (Exception e)
            {
                // Appends to, rather than replaces, the caller's message.
                message += e.Message;
                return Result.Failed;
            }
        }

        //创建直线墙标注
        private void CreateLinearDoorWinDim(Wall wall)
        {
            //一、直线长度筛选标注
            //生成偏移量
            double offset = AssistFunc.mmToFeet(1500);

            //生成向量,提前平移生成的向量，创建标注
            XYZ startPt = wall.GetStartPt();
            XYZ endPt = wall.GetEndPt();
            XYZ dimVec = (endPt - startPt).Normalize();
            Transform rotation = Transform.get_Rotation(XYZ.Zero, XYZ.BasisZ, System.Math.PI / 2);
            dimVec = rotation.OfVector(dimVec);
            // Both ends move 1500 mm, converted to feet, along the rotated direction, so the
            // dimension line runs beside the wall.
            startPt += dimVec * offset;
            endPt += dimVec * offset;

            //二、创建线
            Line dimLine = m_appCreator.NewLineBound(startPt, endPt);

            ReferenceArray arrRef = new ReferenceArray();
            // ComputeReferences must be set before get_Geometry so that the returned curves carry
            // references a dimension can use. Setting View returns the geometry as drawn in the
            // active view.
            Options opt = m_appCreator.NewGeometryOptions();
            opt.ComputeReferences = true;
            opt.View = m_document.ActiveView;
            GeometryElement ge = wall.get_Geometry(opt);
            GeometryObjectArray arrGo = RevitVersionFuncs.GetGeometryObjectArray(ge);
            for (int i = 0; i < arrGo.Size; i++)
            {
                GeometryObject go = arrGo[i];
                Autodesk.Revit.DB.Curve curve = go as Autodesk.Revit.DB.Curve;
                if (curve != null)
                {
                    // Keeps only geometry lines perpendicular to the dimension line with a
                    // matching Z slope. The cast yields null for non-line curves, and Validata
                    // rejects null.
                    if (Validata(dimLine, curve as Line, 1))
                    {
                        arrRef.Append(curve.Reference);
                    }
                }
            }
            //创建标注
            m_docCreator.NewDimension(m_document.ActiveView, dimLine, arrRef);
        }

        //创建弧形墙标注
        private void CreateArcDoorWinDim(Wall wall)
        {
            //一、直线长度筛选标注
            //生成偏移量
            double offset = AssistFunc.mmToFeet(1500);

            //生成向量,提前平移生成的向量，创建标注
            XYZ startPt = wall.GetStartPt();
            XYZ endPt = wall.GetEndPt();
            LocationCurve lc = wall.Location as LocationCurve;
            Arc arc = lc.Curve as Arc;
            if (arc == null)
            {
                // Returns without change when the location curve is not an Arc.
                return;
            }
            XYZ center = arc.Center;
            SketchPlane sp = m_document.ActiveView.SketchPlane;
            Line ln1 = m_appCreator.NewLineBound(startPt, center);
            Line ln2 = m_appCreator.NewLineBound(endPt, center);
        }

        //生成墙梁式标注
        private void CreateLinearWallThickDim(Wall wall, XYZ dimPos)
        {
            //提前平移生成的向量，创建标注
            XYZ startPt = wall.GetStartPt();
            XYZ endPt = wall.GetEndPt();
            XYZ dimVec = (endPt - startPt).Normalize();
            Transform rotation = Transform.get_Rotation(XYZ.Zero, XYZ.BasisZ, System.Math.PI / 2);
            // dimVec is the wall direction turned 90 degrees about Z, pointing across the wall.
            dimVec = rotation.OfVector(dimVec);

            // The measuring line spans the wall thickness centred on dimPos. GetWallThick is
            // halved and passed through mmToFeet, so it is treated as millimetres. For example, a
            // 200 mm wall gives ends 100 mm (about 0.328 ft) either side of dimPos.
            startPt = dimPos - dimVec * AssistFunc.mmToFeet(WallAssistFunc.GetWallThick(m_document, wall) / 2);
            endPt = dimPos + dimVec * AssistFunc.mmToFeet(WallAssistFunc.GetWallThick(m_document, wall) / 2);

            // A zero thickness makes both ends coincide, and the wall is skipped before a
            // zero-length line is built.
            if (startPt.DistanceTo(endPt) < precision)
            {
                return;
            }
            Line line = m_appCreator.NewLineBound(startPt, endPt);

            ReferenceArray arrRef = new ReferenceArray();
            Options opt = m_appCreator.NewGeometryOptions();
            opt.ComputeReferences = true;
            opt.View = m_document.ActiveView;
            GeometryElement ge = wall.get_Geometry(opt);
            GeometryObjectArray arrGo = RevitVersionFuncs.GetGeometryObjectArray(ge);
            for (int i = 0; i < arrGo.Size; i++)
            {
                GeometryObject go = arrGo[i];
                Solid solid = go as Solid;
                if (solid != null)
                {
                    FaceArray arFace = solid.Faces;
                    for (int j = 0; j < arFace.Size; j++)
                    {
                        Face face = arFace[j];
                        IntersectionResultArray resultArray = null;
                        // Faces the line misses, or meets other than at a single point, are left
                        // out, so the references are the faces the line crosses.
                        face.Intersect(line, out resultArray);
                        if ((resultArray != null) && resultArray.Size == 1)
                        {
                            arrRef.Append(face.Reference);
                        }
                    }
                }
            }
            //创建标注
            m_docCreator.NewDimension(m_document.ActiveView, line, arrRef);
        }

        //生成弧形墙梁式标注
        private void CreateArcWallThickDim(Wall wall, XYZ dimPos)
        {
            //得到墙体外侧切线，从而得到墙梁式标注
            LocationCurve lc = wall.Location as LocationCurve;
            Arc arc = lc.Curve as Arc;
            if (arc == null)
            {
                return;
            }
            XYZ center = arc.Center;
            // For an arc wall the measuring direction is radial, from the arc centre through
            // dimPos. For example, centre (0,0,0) and dimPos (3,4,0) give dir (0.6,0.8,0).
            XYZ dir = (dimPos - center).Normalize();
            XYZ startPt = dimPos - dir * AssistFunc.mmToFeet(WallAssistFunc.GetWallThick(m_document, wall) / 2);
            XYZ endPt = dimPos + dir * AssistFunc.mmToFeet(WallAssistFunc.GetWallThick(m_document, wall) / 2);
            Line line = m_appCreator.NewLineBound(startPt, endPt);

            ReferenceArray arrRef = new ReferenceArray();
            Options opt = m_appCreator.NewGeometryOptions();
            opt.ComputeReferences = true;
            opt.View = m_document.ActiveView;
            GeometryElement ge = wall.get_Geometry(opt);
            GeometryObjectArray arrGo = RevitVersionFuncs.GetGeometryObjectArray(ge);
            for (int i = 0; i < arrGo.Size; i++)
            {
                GeometryObject go = arrGo[i];
                Solid solid = go as Solid;
                if (solid != null)
                {
                    FaceArray arFace = solid.Faces;
                    for (int j = 0; j < arFace.Size; j++)
                    {
                        Face face = arFace[j];
                        IntersectionResultArray resultArray = null;
                        face.Intersect(line, out resultArray);
                        // Uses the same single-intersection face test as the straight-wall
                        // version.
                        if ((resultArray != null) && resultArray.Size == 1)
                        {
                            arrRef.Append(face.Reference);
                        }
                    }
                }
            }
            //创建标注
            m_docCreator.NewDimension(m_document.ActiveView, line, arrRef);
        }

        //给定线段，创建房图标注
        private void CreateLinearDoorWinDim(List<XYZ> arPtDim)
        {
            // An empty list returns at once. First and Last are treated as the two ends, so the
            // list is expected to be sorted along the wall.
            if (arPtDim.Count <= 0)
            {
                return;
            }

            //一、偏移量偏移，并创建线
            XYZ dimVector = (arPtDim.Last() - arPtDim.First()).Normalize();
            Transform rotation = Transform.get_Rotation(XYZ.Zero, XYZ.BasisZ, System.Math.PI / 2);
            // dimVector is the wall direction turned 90 degrees about Z. The steps below subtract
            // it, so curves and the dimension line go to the side opposite that rotation.
            dimVector = rotation.OfVector(dimVector);

            //二、创建参照区域,标注门窗
            double ext = 0.1;
            SketchPlane sp = m_document.ActiveView.SketchPlane;
            //2.1标注门窗区域
            XYZ startPt, endPt;
            // wallLine joins the first and last points. It is used later to project points from
            // other walls onto this wall's line.
            Line wallLine = m_appCreator.NewLineBound(arPtDim.First(), arPtDim.Last());
            ReferenceArray arFirst = new ReferenceArray();
            Line dimLine1;
            for (int i = 0; i < arPtDim.Count; i++)
            {
                startPt = arPtDim.ElementAt(i);
                // Each point gets a model curve 0.1 ft long stepping along -dimVector, whose
                // reference marks that point for the dimension.
                endPt = startPt - dimVector * ext;
                dimLine1 = m_appCreator.NewLineBound(startPt, endPt);
                ModelCurve mcFirst = m_docCreator.NewModelCurve(dimLine1, sp);
                Reference refFirst = mcFirst.GeometryCurve.Reference;
                arFirst.Append(refFirst);
            }
            //2.2标注门窗上方墙体

            double offset = AssistFunc.mmToFeet(1500);
            // The dimension line is the first-to-last segment moved 1500 mm along -dimVector, on
            // the same side as the helper curves.
            startPt = arPtDim.First() - dimVector * offset;
            endPt = arPtDim.Last() - dimVector * offset;
            Line dimLine2 = m_appCreator.NewLineBound(startPt, endPt);
            Dimension dim = m_docCreator.NewDimension(m_document.ActiveView, dimLine2, arFirst);

            //3.循环拾取其他标注 墙体标注
            WallFilter wallFilter = new WallFilter();

            // After the first dimension is drawn, the user picks more walls. A cancel here
            // propagates to DoorWinDim, which returns Cancelled.
            IList<Reference> arRef = m_uiDocument.Selection.PickObjects(ObjectType.Element, wallFilter, "选择其他要标注的墙体：");
            List<XYZ> arPtAppend = new List<XYZ>();
            foreach (Reference ref1 in arRef)
            {
                Wall wall = m_document.GetElement(ref1) as Wall;
                if (wall != null)
                {
                    LocationCurve lc = wall.Location as LocationCurve;
                    Line line = lc.Curve as Line;
                    // Only straight walls parallel to the dimension line, in the same or opposite
                    // direction with a matching Z slope, add their door and window points.
                    if (line != null && Validata(line, dimLine2, 2))
                    {
                        List<XYZ> arAppend = GetLinearWallDoorWinDimPts(wall);
                        arPtAppend.AddRange(arAppend);
                    }
                }
            }

            // If no parallel wall added points, the first dimension is kept as it is.
            if (arPtAppend.Count <= 0)
            {
                return;
            }

            //创建标注
            m_document.Delete(dim);
            // The original points are merged in, and CompressArray removes repeated coordinates
            // such as shared wall ends.
            arPtAppend.AddRange(arPtDim);
            arPtAppend.CompressArray();

            //拾取线
            ReferenceArray ar = new ReferenceArray();
            for (int i = 0; i < arPtAppend.Count; i++)
            {
                // Every point is projected onto this wall's line so all references sit on one
                // line. New 0.1 ft curves are built for the merged set, and the earlier curves
                // remain.
                startPt = m_uiApplication.GetClosestPointTo(wallLine, arPtAppend.ElementAt(i), true);
                endPt = startPt - dimVector * ext;
                dimLine1 = m_appCreator.NewLineBound(startPt, endPt);
                ModelCurve mc = m_docCreator.NewModelCurve(dimLine1, sp);
                Reference ref1 = mc.GeometryCurve.Reference;
                ar.Append(ref1);
            }
            // The replacement reuses dimLine2, so it sits where the deleted dimension was.
            m_docCreator.NewDimension(m_document.ActiveView, dimLine2, ar);
        }


        //验证
        //0-共线，相反，相同
        //1-垂直
        //2-平行
        private bool Validata(Line line1, Line line2, int option)
        {
            // Null lines, such as a failed cast to Line, return false.
            if (line1 == null || line2 == null)
            {
                return false;
            }

            bool isValidate = false;

            //a.限制线（线1）的z方向必须与要找的线线（线2）的z方向相同
            XYZ vec1 = (line1.get_EndPoint(1) - line1.get_EndPoint(0)).Normalize();
            XYZ vec2 = (line2.get_EndPoint(1) - line2.get_EndPoint(0)).Normalize();
            if (System.Math.Abs(vec1.Z - vec2.Z) > precision)
            {
                return false;
            }

            // Option 1 tests perpendicularity. The dot product of unit vectors is the cosine of
            // their angle, so (1,0,0) and (0,1,0) give 0 and pass.
            if (option == 1)
            {
                //b.点乘判断两线垂直
                double value = vec2.DotProduct(vec1);
                if (System.Math.Abs(value) < precision)
                {
                    isValidate = true;
                }
            }
            else if (option == 2)
            {
                // Option 2 accepts directions that are equal or opposite, as compared by
                // GeoUtil.IsPointEqual.
                if (GeoUtil.IsPointEqual(vec1, vec2) || GeoUtil.IsPointEqual(vec1, vec2.Negate()))
                {
                    isValidate = true;
                }
            }
            // Any option other than 1 or 2 returns false.
            return isValidate;
        }

        //获取与墙体关联的门窗的标注点
        private List<XYZ> GetLinearWallDoorWinDimPts(Wall wall)
        {
            // Collects the wall ends plus the two points each door and window on the current
            // view's level gives through GetBoundPt.
            List<XYZ> arrPtDim = new List<XYZ>();

            //获取当前楼层
            Level level = AssistFunc.GetCurrentViewLevel(m_document);
            // Without a level the list is empty, which makes the point-list dimension method
            // return at once.
            if (level == null)
            {
                return arrPtDim;
            }
            ElementId levelId = level.get_Parameter(BuiltInParameter.DATUM_TEXT).AsElementId();

            //获取门窗
            IList<FamilyInstance> arDoor = WallAssistFunc.GetWallAssoDoorWins(m_document, wall, BuiltInCategory.OST_Doors, level);
            IList<FamilyInstance> arWin = WallAssistFunc.GetWallAssoDoorWins(m_document, wall, BuiltInCategory.OST_Windows, level);
            XYZ startPt = wall.GetStartPt();
            XYZ endPt = wall.GetEndPt();
            // The wall ends are added first, so the list always has points before compression.
            arrPtDim.Add(startPt);
            arrPtDim.Add(endPt);
            if (arDoor != null && arDoor.Count > 0)
            {
                foreach (FamilyInstance fi in arDoor)
                {
                    // Each opening adds the points GetBoundPt returns for indices 0 and 1 on this
                    // wall.
                    arrPtDim.Add(fi.GetBoundPt(wall, 0));
                    arrPtDim.Add(fi.GetBoundPt(wall, 1));
                }
            }
            if (arWin != null && arWin.Count > 0)
            {
                foreach (FamilyInstance fi in arWin)
                {
                    arrPtDim.Add(fi.GetBoundPt(wall, 0));
                    arrPtDim.Add(fi.GetBoundPt(wall, 1));
                }
            }
            //对所有点进行压缩，去掉相同坐标
            arrPtDim.CompressArray();
            // The sort direction is the vector between the list's current first and last points.
            // For a straight wall, any two distinct points on it give the wall direction or its
            // reverse.
            XYZ dimVec = arrPtDim.Last() - arrPtDim.First();

            //排序arPtDim的点
            GeoUtil.SortPointByDirect(m_uiApplication, arrPtDim, dimVec);

            // Callers rely on this order, using First and Last as the extreme points along the
            // wall.
            return arrPtDim;
        }

    }
}
