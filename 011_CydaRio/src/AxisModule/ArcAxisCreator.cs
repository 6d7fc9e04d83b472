/*
 * Builds a radial-and-arc grid system in a Revit document from dialog settings held in an
 * ArcAxisDataFromDlg, with lengths entered in millimetres and angles in degrees and converted to
 * feet and radians where used. CreateByNormal asks for an insertion point. CreateLineAxis then
 * lays straight radial grids at cumulative angles, and CreateArcAxis lays concentric arcs at
 * cumulative radii. Both sets are renamed from the dialog's start labels and the arcs can be
 * dimensioned. CreateByPublic instead picks an existing straight grid and measures where other
 * grids cross it. It rewrites the dialog's start angle and spacings from that, then rebuilds the
 * crossing grids as multi-segment grids joined to new arcs. Bubble-variant grid types are found or
 * duplicated inside sub-transactions, so every entry point must run while a transaction is open on
 * the document.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System;
using System.Collections.Generic;
using System.Linq;
using Assist;
using CydaRio.Assist;

namespace CydaRio.AxisModule
{
    /// <summary>
    /// One instance serves one run: it keeps the application, the document, the two creation
    /// factories and the dialog data. CreateArcAxisByQuadrant writes back into that dialog data,
    /// and later steps of the same run read the values it wrote.
    /// </summary>
    public class ArcAxisCreator
    {
        #region Constructor

        /// <summary>
        /// Requires an active UI document when called. m_document and m_docCreator are fixed to it
        /// here, while several methods read ActiveUIDocument again at call time.
        /// </summary>
        public ArcAxisCreator(UIApplication application, ArcAxisDataFromDlg data)
        {
            m_uiApplication = application;
            m_document = application.ActiveUIDocument.Document;
            m_appCreator = application.Application.Create;
            m_docCreator = application.ActiveUIDocument.Document.Create;

            m_dataFromDlg = data;
        }

        #endregion

        /// <summary>
        /// Maps the two bubble flags to a suffix: left only gives "_Start" (end 1 on, end 2 off),
        /// right only gives "_End" (0/1), both gives "_Both" (1/1) and neither gives "_None" (0/0).
        /// It reuses a type already named gt.Name plus that suffix, or duplicates gt under that
        /// name and sets the two bubble parameters. If any step throws, the sub-transaction is
        /// rolled back and whatever gtX held at that moment is returned.
        /// </summary>
        private GridType ChangeLeftOrRightGridType(GridType gt, bool left, bool right, Document doc)
        {
            // A SubTransaction can only start inside an already open Transaction on doc, so the
            // caller must hold one.
            SubTransaction sub = new SubTransaction(doc);
            // The four branches below cover every flag combination, so this initial value is
            // returned only when an exception occurs before the first assignment.
            GridType gtX = gt;
            try
            {
                sub.Start();
                if (left && !right)
                {
                    // FindType returns null when no type of that exact name exists, which is what
                    // triggers the duplicate below.
                    gtX = FindType(doc, typeof(GridType), gt.Name, gt.Name + "_Start", BuiltInCategory.OST_Grids) as GridType;
                    if (gtX == null)
                    {
                        // The duplicate is made only on first need, so repeated runs reuse one
                        // "_Start" type instead of multiplying types.
                        gtX = gt.Duplicate(gt.Name + "_Start") as GridType;
                        Parameter start = gtX.get_Parameter(BuiltInParameter.GRID_BUBBLE_END_1);
                        Parameter end = gtX.get_Parameter(BuiltInParameter.GRID_BUBBLE_END_2);
                        start.Set(1);
                        end.Set(0);
                    }
                }
                else if (!left && right)
                {
                    gtX = FindType(doc, typeof(GridType), gt.Name, gt.Name + "_End", BuiltInCategory.OST_Grids) as GridType;
                    if (gtX == null)
                    {
                        gtX = gt.Duplicate(gt.Name + "_End") as GridType;
                        Parameter start = gtX.get_Parameter(BuiltInParameter.GRID_BUBBLE_END_1);
                        Parameter end = gtX.get_Parameter(BuiltInParameter.GRID_BUBBLE_END_2);
                        start.Set(0);
                        end.Set(1);
                    }
                }
                else if (left && right)
                {
                    gtX = FindType(doc, typeof(GridType), gt.Name, gt.Name + "_Both", BuiltInCategory.OST_Grids) as GridType;
                    if (gtX == null)
                    {
                        gtX = gt.Duplicate(gt.Name + "_Both") as GridType;
                        Parameter start = gtX.get_Parameter(BuiltInParameter.GRID_BUBBLE_END_1);
                        Parameter end = gtX.get_Parameter(BuiltInParameter.GRID_BUBBLE_END_2);
                        start.Set(1);
                        end.Set(1);
                    }
                }
                else if (!left && !right)
                {
                    gtX = FindType(doc, typeof(GridType), gt.Name, gt.Name + "_None", BuiltInCategory.OST_Grids) as GridType;
                    if (gtX == null)
                    {
                        gtX = gt.Duplicate(gt.Name + "_None") as GridType;
                        Parameter start = gtX.get_Parameter(BuiltInParameter.GRID_BUBBLE_END_1);
                        Parameter end = gtX.get_Parameter(BuiltInParameter.GRID_BUBBLE_END_2);
                        start.Set(0);
                        end.Set(0);
                    }
                }
                // Committing keeps any duplicated type and its bubble settings in the enclosing
                // transaction.
                sub.Commit();
            }
            catch
            {
                // Rolling back discards a type duplicated in this call along with any partial
                // parameter changes.
                sub.RollBack();
            }
            return gtX;
        }

        /// <summary>
        /// Collects candidates through ElementFiltering.FindSpecialElements by class and category.
        /// It returns the first element whose Name and whose ALL_MODEL_TYPE_NAME parameter string
        /// both equal typeName, or null when none matches. Matching compares only typeName.
        /// </summary>
        public static Element FindType(Document doc, Type targetType, string familyName, string typeName, BuiltInCategory catagory)
        {
            IList<Element> elements = global::Assist.ElementFiltering.FindSpecialElements(doc, targetType, catagory);
            Element e = null;
            foreach (Element ele in elements)
            {
                if (ele.Name.Equals(typeName) && ele.get_Parameter(BuiltInParameter.ALL_MODEL_TYPE_NAME).AsString().Equals(typeName))
                {
                    e = ele;
                    break;
                }
            }
            return e;
        }

        /// <summary>
        /// Applies the same suffix and parameter mapping as ChangeLeftOrRightGridType, with up in
        /// the role of left. Because both methods share the suffixes, up-only and left-only
        /// requests on the same base type resolve to the same "_Start" type.
        /// </summary>
        private GridType ChangeUpOrDownGridType(GridType gt, bool up, bool down, Document doc)
        {
            SubTransaction sub = new SubTransaction(doc);
            GridType gtX = gt;
            try
            {
                sub.Start();
                if (up && !down)
                {
                    gtX = FindType(doc, typeof(GridType), gt.Name, gt.Name + "_Start", BuiltInCategory.OST_Grids) as GridType;
                    if (gtX == null)
                    {
                        gtX = gt.Duplicate(gt.Name + "_Start") as GridType;
                        Parameter start = gtX.get_Parameter(BuiltInParameter.GRID_BUBBLE_END_1);
                        Parameter end = gtX.get_Parameter(BuiltInParameter.GRID_BUBBLE_END_2);
                        start.Set(1);
                        end.Set(0);
                    }
                }
                else if (!up && down)
                {
                    gtX = FindType(doc, typeof(GridType), gt.Name, gt.Name + "_End", BuiltInCategory.OST_Grids) as GridType;
                    if (gtX == null)
                    {
                        gtX = gt.Duplicate(gt.Name + "_End") as GridType;
                        Parameter start = gtX.get_Parameter(BuiltInParameter.GRID_BUBBLE_END_1);
                        Parameter end = gtX.get_Parameter(BuiltInParameter.GRID_BUBBLE_END_2);
                        start.Set(0);
                        end.Set(1);
                    }
                }
                else if (up && down)
                {
                    gtX = FindType(doc, typeof(GridType), gt.Name, gt.Name + "_Both", BuiltInCategory.OST_Grids) as GridType;
                    if (gtX == null)
                    {
                        gtX = gt.Duplicate(gt.Name + "_Both") as GridType;
                        Parameter start = gtX.get_Parameter(BuiltInParameter.GRID_BUBBLE_END_1);
                        Parameter end = gtX.get_Parameter(BuiltInParameter.GRID_BUBBLE_END_2);
                        start.Set(1);
                        end.Set(1);
                    }
                }
                else if (!up && !down)
                {
                    gtX = FindType(doc, typeof(GridType), gt.Name, gt.Name + "_None", BuiltInCategory.OST_Grids) as GridType;
                    if (gtX == null)
                    {
                        gtX = gt.Duplicate(gt.Name + "_None") as GridType;
                        Parameter start = gtX.get_Parameter(BuiltInParameter.GRID_BUBBLE_END_1);
                        Parameter end = gtX.get_Parameter(BuiltInParameter.GRID_BUBBLE_END_2);
                        start.Set(0);
                        end.Set(0);
                    }
                }
                sub.Commit();
            }
            catch
            {
                sub.RollBack();
            }
            return gtX;
        }

        #region Create Method

        /// <summary>
        /// Runs the normal placement. Radial grids are named from XStart and arc grids from YStart,
        /// each in forward or reverse creation order. Radial grids also get the left/right bubble
        /// type. Dimensions are placed only when WithDim is set. If the user cancels the point
        /// pick, the method returns Cancelled. Any other exception puts its text into message and
        /// returns Failed.
        /// </summary>
        public Result CreateByNormal(ref string message, Document doc)
        {
            try
            {
                XYZ ptBase = new XYZ(0, 0, 0);
                // The picked point replaces the zero point and becomes the shared centre of both
                // the radial lines and the arcs.
                ptBase = m_uiApplication.ActiveUIDocument.Selection.PickPoint("请点取轴网插入点：");

                // Both builders read the same dialog data, so StartAngle, AngleData and DistData
                // must already be filled before this call.
                ElementSet lineAxis = CreateLineAxis(ptBase);
                ElementSet arAxis = CreateArcAxis(ptBase);

                double angleStart = AssistFunc.AngleToRadian(m_dataFromDlg.StartAngle);
                XYZ ptF = new XYZ(ptBase.X, ptBase.Y, 0 );
                XYZ ptE = new XYZ( ptBase.X, ptBase.Y, 1 );
                Line baseL = m_appCreator.NewLineBound(ptF, ptE);

                if (lineAxis != null)
                {
                    ElementSetIterator it = null;

                    // Reverse iteration makes XStart label the last-created radial grid first.
                    if (m_dataFromDlg.XReverse)
                    {
                        it = lineAxis.ReverseIterator();
                    }
                    else
                    {
                        it = lineAxis.ForwardIterator();
                    }
                    string str = m_dataFromDlg.XStart;
                    while (it.MoveNext())
                    {
                        Grid grid = it.Current as Grid;
                        // The type is looked up per grid, and each pass opens its own
                        // sub-transaction. From the second grid on, FindType finds the suffixed
                        // type made by the first pass.
                        GridType orgGridType = AssistFunc.GetGridTypeByName(m_document, m_dataFromDlg.GridType);
                        grid.GridType = ChangeLeftOrRightGridType(orgGridType, m_dataFromDlg.Left, m_dataFromDlg.Right, doc);

                        // The names given inside CreateLineAxis are overwritten here.
                        grid.Name = str;
                        str = AxisAssistFunc.GetNextLable(str);

                        ElementTransformUtils.MoveElement(m_document, grid.Id, XYZ.Zero);
                    }
                }

                if (arAxis != null)
                {
                    ElementSetIterator itY= null;
                    if (m_dataFromDlg.YReverse)
                    {
                        itY= arAxis.ReverseIterator();
                    }
                    else
                    {
                        itY = arAxis.ForwardIterator();
                    }
                    string str = m_dataFromDlg.YStart;
                    
                    // Arc grids are multi-segment when ExtendA is positive and plain grids
                    // otherwise, so both casts are tried. The label advances once per element
                    // either way.
                    while (itY.MoveNext())
                    {
                        MultiSegmentGrid mGrid = itY.Current as MultiSegmentGrid;
                        if (mGrid != null)
                        {
                            mGrid.Name = str;
                            ElementTransformUtils.MoveElement(m_document, mGrid.Id, XYZ.Zero);
                        }
                        Grid grid = itY.Current as Grid;
                        if (grid != null)
                        {
                            grid.Name = str;
                            ElementTransformUtils.MoveElement(m_document, grid.Id, XYZ.Zero);
                        }

                        str = AxisAssistFunc.GetNextLable(str);
                    }
                }

                if (m_dataFromDlg.WithDim)
                {
                    // Only the arc set is dimensioned; CreateLinearAxisDim reads one arc from each
                    // of its elements.
                    CreateLinearAxisDim(arAxis);
                }

                return Result.Succeeded;
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return Result.Cancelled;
            }
            catch (System.Exception ex)
            {
                message = ex.Message;
                return Result.Failed;
            }

        }

        private void ChangeGridType(ref GridType gt, bool up, bool down, bool left, bool right)
        {

        }

        /// <summary>
        /// Reuses an existing straight grid as the shared radial axis. Every grid crossing it is
        /// collected, and the spacings between crossings become the arc spacings. A second pick
        /// chooses the side and orientation. The crossing grids are then replaced by multi-segment
        /// grids, and the new radial lines are renamed from XStart.
        /// </summary>
        public Result CreateByPublic(ref string message)
        {
            try
            {
                AxisFilter filter = new AxisFilter();
                // The AxisFilter instance is passed as the selection filter for the pick.
                Reference pickRef = m_uiApplication.ActiveUIDocument.Selection.PickObject(ObjectType.Element, filter, "请拾取公用的轴线：");
                Element pickEle = m_document.GetElement(pickRef);
                Grid baseG = pickEle as Grid;
                // A multi-segment grid fails this cast and is rejected with a message.
                if (baseG == null)
                {
                    TaskDialog.Show("error", "请拾取单段轴线对象，暂不支持复合轴线！");
                    return Result.Failed;
                }
                Line baseL = baseG.Curve as Line;
                if (baseL == null)
                {
                    TaskDialog.Show("error", "拾取的轴线不是直线轴线！");
                    return Result.Failed;
                }

                // Endpoint 1 is taken as the start and endpoint 0 as the end, so baseDir points
                // from endpoint 1 toward endpoint 0.
                XYZ ptStart = baseL.get_EndPoint(1);
                XYZ ptEnd = baseL.get_EndPoint(0);
                XYZ baseDir = ptEnd - ptStart;

                FilteredElementCollector fec = new FilteredElementCollector(m_uiApplication.ActiveUIDocument.Document);
                // Plain grids and multi-segment grids are gathered separately because their
                // geometry is read differently: Grid.Curve versus the location curves of each
                // segment.
                IList<Element> grids = fec.OfClass(typeof(Grid)).ToElements();
                IList<Element> filedGrids = new FilteredElementCollector(m_uiApplication.ActiveUIDocument.Document).OfClass(typeof(MultiSegmentGrid)).ToElements();
                IntersectionResultArray resultArray = null;
                List<XYZ> arIntersect = new List<XYZ>();
                List<Element> arGridConnect = new List<Element>();

                foreach (Element e in grids)
                {
                    // The picked grid is excluded so that it does not count as crossing itself.
                    if (e.Equals(baseG))
                    {
                        continue;
                    }
                    Grid g = e as Grid;
                    Curve c = g.Curve;
                    // resultArray holds the crossing points when the curves meet. Each point is
                    // kept, and the grid is recorded for rebuilding.
                    baseL.Intersect(c, out resultArray);
                    if (resultArray != null)
                    {
                        for (int i = 0; i < resultArray.Size; i++)
                        {
                            arIntersect.Add(resultArray.get_Item(i).XYZPoint);
                        }
                        arGridConnect.Add(e);
                        continue;
                    }
                }

                foreach (Element e in filedGrids)
                {
                    if (e.Equals(baseG))
                    {
                        continue;
                    }
                    MultiSegmentGrid g = e as MultiSegmentGrid;
                    List<Curve> arCurves = AxisAssistFunc.GetLocationCurves(m_uiApplication, m_document, g);
                    foreach (Curve c in arCurves)
                    {
                        // Each segment of a multi-segment grid is tested on its own. The continue
                        // only moves on to the next segment, so a grid crossed by several segments
                        // is added once per crossing segment.
                        baseL.Intersect(c, out resultArray);
                        if (resultArray != null)
                        {
                            for (int i = 0; i < resultArray.Size; i++)
                            {
                                arIntersect.Add(resultArray.get_Item(i).XYZPoint);
                            }
                            arGridConnect.Add(e);
                            continue;
                        }
                    }
                }
                //去掉相同点
                AssistFunc.CompressArray(arIntersect);
                // The same helper is applied to the list of crossing grids as to the points.
                AssistFunc.CompressArray(arGridConnect);
                // 根据参照轴线的方向对交点进行排序
                XYZ directRef = arIntersect.Last() - arIntersect.First();
                if (GeoUtil.IsOppositeDirection(baseDir, directRef))
                {
                    directRef = -directRef;
                }
                GeoUtil.SortPointByDirect(m_uiApplication, arIntersect, directRef);

                if (arIntersect.Count <= 0)
                {
                    return Result.Failed;
                }

                //获取参照轴线上的间距
                List<double> arDist = new List<double>();
                // For n crossing points this gives n−1 spacings in millimetres. Example: crossings
                // at 0, 6000 and 13500 mm along the axis give spacings 6000 and 7500.
                for (int i = 0; i < arIntersect.Count - 1; i++)
                {
                    XYZ ptA = arIntersect.ElementAt(i);
                    XYZ ptB = arIntersect.ElementAt(i + 1);
                    double len = ptA.DistanceTo(ptB);
                    arDist.Add(AssistFunc.feetToMM(len));
                }
                //根据点取点来判定象限
                XYZ ptPick = m_uiApplication.ActiveUIDocument.Selection.PickPoint("请点取一点以确定轴网生成的方位！");
                int quadrant = GeoUtil.GetPointQuadrant(ptStart, ptEnd, ptPick);
                // arGridConnect is passed by reference; the grids in it are deleted during the
                // rebuild.
                ElementSet arAxis = CreateArcAxisByQuadrant(ref arGridConnect, baseL, ptPick, quadrant, arIntersect, arDist, directRef, baseDir);

                // Only the new radial lines are renamed here. The rebuilt multi-segment grids take
                // the names of the grids they replace.
                if (arAxis != null)
                {
                    ElementSetIterator it = null;

                    if (m_dataFromDlg.XReverse)
                    {
                        it = arAxis.ReverseIterator();
                    }
                    else
                    {
                        it = arAxis.ForwardIterator();
                    }
                    string str = m_dataFromDlg.XStart;
                    
                        while (it.MoveNext())
                        {
                            Grid grid = it.Current as Grid;
                            // The dialog's grid type is applied as named, with no bubble variant.
                            grid.GridType = AssistFunc.GetGridTypeByName(m_document, m_dataFromDlg.GridType);
                            grid.Name = str;

                            str = AxisAssistFunc.GetNextLable(str);
                        }
    
                }
                else
                {
                    return Result.Failed;
                }
                return Result.Succeeded;
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return Result.Cancelled;
            }
            catch (System.Exception e)
            {
                message = e.Message;
                return Result.Failed;
            }

        }

        /// <summary>
        /// Turns the measured crossings into dialog data and builds from it. For quadrants 1 and 2
        /// the points and spacings are reversed and the direction flipped, so the centre lands
        /// beyond the other end of the axis. The start angle is the baseline's counter-clockwise
        /// angle from +X, plus π for quadrants 1 and 2, minus the total sweep for quadrants 2 and
        /// 4. It writes StartAngle and DistData back before building the radial lines and the
        /// joined arcs. Null is returned when the arc rebuild fails, although the radial lines
        /// already exist by then.
        /// </summary>
        private ElementSet CreateArcAxisByQuadrant(ref List<Element> arGridConnect,
            Line baseLine, XYZ ptPick,
            int quadrant, List<XYZ> pts, List<double> dists , XYZ dir,XYZ baseline)
        {
            XYZ ptBase;

            double angle = 0;
            List<XYZ> arPoints = new List<XYZ>();
            // The inputs are copied so that Reverse does not reorder the caller's lists.
            arPoints.AddRange(pts);
            List<double> arDist = new List<double>();
            arDist.AddRange(dists);
            XYZ checkD = dir;
            XYZ checkB = baseline;

            switch (quadrant)
            {
                case 1:
                    arPoints.Reverse();
                    arDist.Reverse();
                    checkD = -checkD;
                    // 选择的基础轴线方向比默认方向要大 180
                    angle = checkB.AngleOnPlaneTo(XYZ.BasisX, -XYZ.BasisZ)+Math.PI;
                    break;
                case 2:
                    // 选择的基础轴线方向比默认方向要大 180 加上总角度数
                    arPoints.Reverse();
                    arDist.Reverse();
                    checkD = -checkD;
                    angle = checkB.AngleOnPlaneTo(XYZ.BasisX, -XYZ.BasisZ)+Math.PI- 
                        AssistFunc.AngleToRadian(GetAllAngleLen());
                    break;
                case 3:
                    // Quadrant 3 starts the sweep exactly on the baseline's direction.
                    angle = checkB.AngleOnPlaneTo(XYZ.BasisX, -XYZ.BasisZ);
                    break;
                case 4:
                    // default
                    angle = checkB.AngleOnPlaneTo( XYZ.BasisX, -XYZ.BasisZ ) -
                        AssistFunc.AngleToRadian(GetAllAngleLen());
                    break;

            }
            // The centre sits InnerRadius behind the first crossing point along checkD, so the
            // innermost arc passes through that point. Example: first point at the origin, checkD
            // along +X, InnerRadius 3000 mm gives a centre about 9.84 ft along −X.
            ptBase = arPoints.First() - checkD.Normalize() * AssistFunc.mmToFeet(m_dataFromDlg.InnerRadius);
            // Stored in degrees, because CreateLineAxis and CreateConnectArcAxis convert
            // StartAngle with AngleToRadian.
            m_dataFromDlg.StartAngle = AssistFunc.RadianToAngle(angle);

            // DistData is replaced by one item per measured spacing, so the arcs later built from
            // DistData step through the real gaps between the crossing grids.
            m_dataFromDlg.DistData.Clear();
            for (int i = 0; i < arDist.Count; i++)
            {
                AxisListItem item = new AxisListItem(1, arDist.ElementAt(i));
                m_dataFromDlg.DistData.Add(item);
            }

            ElementSet lineSet =  CreateLineAxis(ptBase);
            // Its returned set is only tested for null. The multi-segment grids it creates stay in
            // the document without joining the returned set.
            if (CreateConnectArcAxis(ref arGridConnect, baseLine, ptPick, ptBase, quadrant ) == null)
            {
                return null;
            }
            ElementSet arAxis = new ElementSet();
            foreach (Element e in lineSet)
            {
                arAxis.Insert(e);
            }

            return arAxis;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Creates straight radial grids from ptBase. The first sits at StartAngle, and each
        /// AngleData item then adds Number further lines, each Dist degrees on; the step is
        /// subtracted when Clockwise is set and SameAxis is not. Every line runs from
        /// InnerRadius−ExtendL out to InnerRadius+ExtendL+total radial length. Each is checked
        /// against existing straight grids before creation: an independent line is kept, a line
        /// contained in an existing grid is skipped, and an intercrossing grid is deleted and
        /// replaced by the new line.
        /// </summary>
        private ElementSet CreateLineAxis(XYZ ptBase)
        {
            CurveArray arAxis = new CurveArray();
            // angles
            double angle = m_dataFromDlg.StartAngle;
            Transform t = Transform.get_Rotation(ptBase, XYZ.BasisZ, AssistFunc.AngleToRadian( angle ));

            XYZ dirBase = t.OfVector( XYZ.BasisX ).Normalize();
            // m_dExtend is static, so this assignment sets it for every instance until the next
            // call.
            m_dExtend = m_dataFromDlg.ExtendL;
            // Example: InnerRadius 3000, ExtendL 1000 and 12000 mm of total radial spacing put the
            // outer end 16000 mm and the inner end 2000 mm from ptBase.
            XYZ newA = ptBase + dirBase * AssistFunc.mmToFeet(m_dataFromDlg.InnerRadius + m_dExtend + GetAllRadiusLen());
            XYZ newB = ptBase + dirBase * AssistFunc.mmToFeet(m_dataFromDlg.InnerRadius - m_dExtend);

            // Like the lines in the loop below, which pass newB first, this line runs from the
            // outer end to the inner end.
            Line l = m_appCreator.NewLineBound(newA, newB);
            Grid g = null;
            // Overlaps are checked only against grids already in the document. All lines of this
            // call are created together at the end, so they are never compared with each other.
            OverlapType overType = GetOverlapGrid(l, out g);
            switch (overType)
            {
                case OverlapType.OT_Independent:
                    arAxis.Append(l);
                    break;
                case OverlapType.OT_Contain:
                    break;
                case OverlapType.OT_Intercross:
                    // The existing grid is removed and the new line takes its place.
                    m_uiApplication.ActiveUIDocument.Document.Delete(g);
                    arAxis.Append(l);
                    break;
                default:
                    break;
            }
            AxisListItem item = null;
            for (int i = 0; i < m_dataFromDlg.AngleData.Count; i++)
            {
                item = m_dataFromDlg.AngleData.ElementAt(i);
                // Example: StartAngle 0 and one item with Number 3 and Dist 30 give lines at 0°,
                // 30°, 60° and 90°. With Clockwise set and SameAxis clear they fall at 0°, −30°,
                // −60° and −90°.
                for (int j = 0; j < item.Number; j++)
                {
                    if (m_dataFromDlg.Clockwise && !m_dataFromDlg.SameAxis)
                    {
                        angle -= item.Dist;
                    }
                    else
                    {
                        angle += item.Dist;
                    }

                    t = Transform.get_Rotation(ptBase, XYZ.BasisZ, AssistFunc.AngleToRadian(angle));
                    dirBase = t.OfVector(XYZ.BasisX).Normalize();
                    newA = ptBase + dirBase * AssistFunc.mmToFeet(m_dataFromDlg.InnerRadius - m_dExtend);
                    newB = ptBase + dirBase * AssistFunc.mmToFeet(m_dataFromDlg.InnerRadius + m_dExtend + GetAllRadiusLen());

                    l = m_appCreator.NewLineBound(newB, newA);
                    overType = GetOverlapGrid(l, out g);
                    switch (overType)
                    {
                        case OverlapType.OT_Independent:
                            arAxis.Append(l);
                            break;
                        case OverlapType.OT_Contain:
                            break;
                        case OverlapType.OT_Intercross:
                            m_uiApplication.ActiveUIDocument.Document.Delete(g);
                            arAxis.Append(l);
                            break;
                        default:
                            break;
                    }

                }
            }
            // NewGrids creates one grid per curve left in arAxis; skipped, contained lines produce
            // no grid.
            ElementSet arNewAxis = m_docCreator.NewGrids(arAxis);

            List<string> lables = AxisAssistFunc.GetAllAxisLables(m_document);
            string str = AxisAssistFunc.GetLargestNumber(lables).ToString();
            str = "BBBBB";
            // These names are overwritten later by the renaming loops in CreateByNormal and
            // CreateByPublic.
            foreach (Element e in arNewAxis)
            {
                Grid grid = e as Grid;
                grid.Name = str;
                str = AxisAssistFunc.GetNextLable(str);
                grid.ExtendToAllLevels();

            }

            return arNewAxis;
        }

        /// <summary>
        /// Builds the same concentric arcs as CreateArcAxis, always as plain grids from NewGrids,
        /// with no tangent extensions and no bubble type change.
        /// </summary>
        private ElementSet CreateArcAxisOld(XYZ ptBase)
        {
            CurveArray arAxis = new CurveArray();
            // angles
            double radius = AssistFunc.mmToFeet(m_dataFromDlg.InnerRadius);
            double angleStart = AssistFunc.AngleToRadian(m_dataFromDlg.StartAngle);
            double angleEnd = AssistFunc.AngleToRadian(m_dataFromDlg.StartAngle + GetAllAngleLen());
            if (m_dataFromDlg.Clockwise && !m_dataFromDlg.SameAxis)
            {
                angleStart = AssistFunc.AngleToRadian(m_dataFromDlg.StartAngle - GetAllAngleLen());
                angleEnd = AssistFunc.AngleToRadian(m_dataFromDlg.StartAngle);
            }

            // create arc
            Arc arc = m_appCreator.NewArc(ptBase, radius, angleStart, angleEnd,
                XYZ.BasisX, XYZ.BasisY);
            arAxis.Append(arc);
            AxisListItem item = null;
            for (int i = 0; i < m_dataFromDlg.DistData.Count; i++)
            {
                item = m_dataFromDlg.DistData.ElementAt(i);
                radius += AssistFunc.mmToFeet(item.Dist) * item.Number;
                arc = m_appCreator.NewArc(ptBase, radius, angleStart,
                    angleEnd, XYZ.BasisX, XYZ.BasisY);
                arAxis.Append(arc);
            }
            ElementSet arNewAxis = m_docCreator.NewGrids(arAxis);

            List<string> lables = AxisAssistFunc.GetAllAxisLables(m_document);
            string str = AxisAssistFunc.GetLargestNumber(lables).ToString();
            str = "AAAAA";
            foreach (Element e in arNewAxis)
            {
                Grid grid = e as Grid;
                grid.Name = str;
                str = AxisAssistFunc.GetNextLable(str);
                grid.ExtendToAllLevels();

            }

            return arNewAxis;
        }

        /// <summary>
        /// Builds concentric arcs around ptBase. The first has InnerRadius, and each DistData item
        /// adds one further arc Dist×Number farther out. Example: InnerRadius 3000 and items
        /// {Number 2, Dist 1500} and {Number 1, Dist 2000} give arcs at 3000, 6000 and 8000 mm. The
        /// sweep runs from StartAngle to StartAngle plus the total angle, or ends at StartAngle
        /// when Clockwise is set and SameAxis is not. A positive ExtendA turns each arc into a
        /// multi-segment grid with a straight tangent extension at both ends.
        /// </summary>
        private ElementSet CreateArcAxis(XYZ ptBase)
        {
            CurveArray arAxis = new CurveArray();
            // angles
            double radius = AssistFunc.mmToFeet(m_dataFromDlg.InnerRadius);
            double angleStart = AssistFunc.AngleToRadian(m_dataFromDlg.StartAngle);
            double angleEnd = AssistFunc.AngleToRadian(m_dataFromDlg.StartAngle + GetAllAngleLen());
            if (m_dataFromDlg.Clockwise && !m_dataFromDlg.SameAxis)
            {
                angleStart = AssistFunc.AngleToRadian(m_dataFromDlg.StartAngle - GetAllAngleLen());
                angleEnd = AssistFunc.AngleToRadian(m_dataFromDlg.StartAngle);
            }

            // create arc
            Arc arc = m_appCreator.NewArc(ptBase, radius, angleStart, angleEnd,
                XYZ.BasisX, XYZ.BasisY);
            arAxis.Append(arc);
            AxisListItem item = null;
            for (int i = 0; i < m_dataFromDlg.DistData.Count; i++)
            {
                item = m_dataFromDlg.DistData.ElementAt(i);
                radius += AssistFunc.mmToFeet(item.Dist) * item.Number;
                arc = m_appCreator.NewArc(ptBase, radius, angleStart,
                    angleEnd, XYZ.BasisX, XYZ.BasisY);
                arAxis.Append(arc);
            }

            CurveArray arExtendLineStart = new CurveArray();
            CurveArray arExtendLineEnd = new CurveArray();

            double extendA = AssistFunc.mmToFeet(m_dataFromDlg.ExtendA);
            ElementSet arNewAxis = new ElementSet();
            GridType gt = AssistFunc.GetGridTypeByName(m_document, m_dataFromDlg.GridType);
            if (extendA > 0)
            {
                foreach (Curve c in arAxis)
                {
                    Arc a = c as Arc;
                    // Each arc gets a line of length extendA at endpoint 1, running against the
                    // tangent there, and another at endpoint 0, running along the tangent there.
                    XYZ dirS = ArcAssistFunc.GetArcTangentVector(a, a.get_EndPoint(1));
                    Line newLineS = m_appCreator.NewLineBound(a.get_EndPoint(1), a.get_EndPoint(1) - dirS * extendA);
                    arExtendLineStart.Append(newLineS);
                    XYZ dirE = ArcAssistFunc.GetArcTangentVector(a, a.get_EndPoint(0));
                    Line newLineE = m_appCreator.NewLineBound(a.get_EndPoint(0), a.get_EndPoint(0) + dirE * extendA);
                    arExtendLineEnd.Append(newLineE);
                }

                // MultiSegmentGrid.Create needs a sketch plane, taken from the active view.
                SketchPlane sketchPlane = m_uiApplication.ActiveUIDocument.ActiveView.SketchPlane;
                // The bubble type is resolved once and shared by all multi-segment grids of this
                // call.
                ElementId eType = ChangeUpOrDownGridType(gt, m_dataFromDlg.Up, m_dataFromDlg.Down, m_document).Id;
                for (int i = 0; i < arAxis.Size; i++)
                {
                    List<Curve> arCurves = new List<Curve>();
                    // Both extension arrays hold one line per arc in arc order, so index i pairs
                    // each arc with its own two extensions.
                    if (arExtendLineStart.Size > i)
                    {
                        arCurves.Add(arExtendLineStart[i]);
                    }
                    arCurves.Add(arAxis[i]);
                    if (arExtendLineEnd.Size > i)
                    {
                        arCurves.Add(arExtendLineEnd[i]);
                    }
                    // The start extension, the arc and the end extension are chained into the
                    // CurveLoop that MultiSegmentGrid.Create takes.
                    CurveLoop cvLoop = AxisAssistFunc.GetConCurvesLoop(m_uiApplication, arCurves);
                    ElementId id = MultiSegmentGrid.Create(m_document, eType, cvLoop, sketchPlane.Id);
                    Element newElement = RevitVersionFuncs.GetElement(m_document, id);
                    arNewAxis.Insert(newElement);
                }
            }
            else
            {
                arNewAxis = m_docCreator.NewGrids(arAxis);
            }

            List<string> lables = AxisAssistFunc.GetAllAxisLables(m_document);
            string str = AxisAssistFunc.GetLargestNumber(lables).ToString();
            str = "AAAAA";
            // Multi-segment grids only get a name. Plain grids also get the up/down bubble type
            // and are extended to all levels.
            foreach (Element e in arNewAxis)
            {
                MultiSegmentGrid mGrid = e as MultiSegmentGrid;
                if (mGrid != null)
                {
                    mGrid.Name = str;
                 }
                

                Grid grid = e as Grid;
                if (grid != null)
                {
                    grid.Name = str;
                    grid.GridType = ChangeUpOrDownGridType(gt, m_dataFromDlg.Up, m_dataFromDlg.Down, m_document);
                    grid.ExtendToAllLevels();
                }                
                str = AxisAssistFunc.GetNextLable(str);
            }

            return arNewAxis;
        }
       
        /// <summary>
        /// Replaces each crossing grid by a multi-segment grid. Every plain Grid is trimmed to the
        /// part beyond its crossing with baseLine, and its name and type are recorded before all
        /// crossing grids are deleted. New arcs are built at ptBase from StartAngle over the total
        /// sweep, without the clockwise option. Each trimmed curve is joined to the first new arc
        /// that shares one of its endpoints, and a tangent extension can be added depending on the
        /// quadrant. The type of the last grid visited is used for every new grid.
        /// </summary>
        private ElementSet CreateConnectArcAxis(ref List<Element> arGridConnect,
                 Line baseLine, XYZ ptPick, XYZ ptBase,int quadrant)
        {
            ElementId eType = null;
            CurveArray arGridSingleCur = new CurveArray();
            List<string> lableBase = new List<string>();

            foreach(Element gG in arGridConnect)
            {
                Grid g = gG as Grid;
                if (g != null)
                {
                    eType = g.GetTypeId();
                    GetSingleContinueGridCurves(ref arGridSingleCur, g, baseLine);
                    lableBase.Add(g.Name);
                }
                // A multi-segment grid adds its type and name here, but no trimmed curve.
                MultiSegmentGrid mg = gG as MultiSegmentGrid;
                if (mg != null)
                {
                    eType = mg.GetTypeId();
                    lableBase.Add(mg.Name);
                }
                // Deletion happens before the counts are compared, so an early null return below
                // still leaves these grids deleted in the open transaction.
                m_document.Delete(gG);
            }

            CurveArray arNewCur = new CurveArray();
            double radius = AssistFunc.mmToFeet(m_dataFromDlg.InnerRadius);
            double angleStart = AssistFunc.AngleToRadian(m_dataFromDlg.StartAngle);
            double angleEnd = AssistFunc.AngleToRadian(m_dataFromDlg.StartAngle + GetAllAngleLen());

            Arc arc = m_appCreator.NewArc(ptBase, radius, angleStart, angleEnd,
                XYZ.BasisX, XYZ.BasisY);
            arNewCur.Append(arc);
            AxisListItem item = null;
            for (int i = 0; i < m_dataFromDlg.DistData.Count; i++)
            {
                item = m_dataFromDlg.DistData.ElementAt(i);
                radius += AssistFunc.mmToFeet(item.Dist) * item.Number;
                arc = m_appCreator.NewArc(ptBase, radius, angleStart, angleEnd,
                    XYZ.BasisX, XYZ.BasisY);
                arNewCur.Append(arc);
            }

            // 如果新的弧线和老的轴线数量不相等
            if (arGridSingleCur.Size != arNewCur.Size)
            {
                return null;
            }
            SketchPlane sketchPlane = m_uiApplication.ActiveUIDocument.ActiveView.SketchPlane;
            ElementSet arResultGrid = new ElementSet();

            double extendA = AssistFunc.mmToFeet(m_dataFromDlg.ExtendA);

            for (int i = 0; i < arGridSingleCur.Size; i++)
            {
                List<Curve> arOri = new List<Curve>();
                Curve cv = arGridSingleCur[i];
                arOri.Add(cv);
                foreach (Curve cvNew in arNewCur)
                {
                    // Endpoints are compared with GeoUtil.IsPointEqual. The break statements keep
                    // only the first arc that shares an endpoint.
                    if (GeoUtil.IsPointEqual(cv.get_EndPoint(0), cvNew.get_EndPoint(0))
                        || GeoUtil.IsPointEqual(cv.get_EndPoint(0), cvNew.get_EndPoint(1))
                        || GeoUtil.IsPointEqual(cv.get_EndPoint(1), cvNew.get_EndPoint(0))
                        || GeoUtil.IsPointEqual(cv.get_EndPoint(1), cvNew.get_EndPoint(1)))
                    {
                        arOri.Add(cvNew);
                        if (extendA <= 0)
                        {
                            break;
                        }
                        Arc a = cvNew as Arc;
                        // Quadrants 1 and 3 add the extension at the arc's endpoint 1, and
                        // quadrants 2 and 4 add it at endpoint 0, against or along the tangent
                        // respectively.
                        if (quadrant == 1 || quadrant == 3)
                        {
                            XYZ dirS = ArcAssistFunc.GetArcTangentVector(a, a.get_EndPoint(1));
                            Line newLineS = m_appCreator.NewLineBound(a.get_EndPoint(1), a.get_EndPoint(1) - dirS * extendA);
                            arOri.Add(newLineS);
                            break;
                        }
                        else if (quadrant == 2 || quadrant == 4)
                        {
                            XYZ dirE = ArcAssistFunc.GetArcTangentVector(a, a.get_EndPoint(0));
                            Line newLineE = m_appCreator.NewLineBound(a.get_EndPoint(0), a.get_EndPoint(0) + dirE * extendA);
                            arOri.Add(newLineE);
                            break;
                        }
                        break;
                    }

                }

                CurveLoop cvLoop = AxisAssistFunc.GetConCurvesLoop(m_uiApplication, arOri);
                ElementId id = MultiSegmentGrid.Create(m_document, eType, cvLoop, sketchPlane.Id);
                Element newElement = RevitVersionFuncs.GetElement(m_document, id);

                MultiSegmentGrid m = newElement as MultiSegmentGrid;
                // Names are paired by position: the i-th trimmed curve gets the i-th recorded
                // name.
                m.Name = lableBase.ElementAt(i);
                arResultGrid.Insert(newElement);
            }

            return arResultGrid;
        }

        /// <summary>
        /// Appends the part of the grid's curve between its far endpoint and its first crossing
        /// with baseLine; nothing is appended when they do not cross. Example: a grid from (0,0) to
        /// (10,0) crossing at (2,0) has endpoint 0 nearer (2 &lt; 8), so the kept line runs from
        /// (10,0) to (2,0). An arc is rebuilt through the far endpoint, the crossing point and the
        /// original arc's midpoint.
        /// </summary>
        private void GetSingleContinueGridCurves(ref CurveArray oriCurves, Grid g, Line baseLine)
        {
            IntersectionResultArray results = null;

            Curve c = g.Curve;
            baseLine.Intersect(c, out results);
            if (results != null)
            {
                Line lineG = c as Line;
                if (lineG != null)
                {
                    Line newLine = null;
                    if (c.get_EndPoint(0).DistanceTo(results[0].XYZPoint) < c.get_EndPoint(1).DistanceTo(results[0].XYZPoint))
                    {
                        newLine = m_appCreator.NewLineBound(c.get_EndPoint(1), results[0].XYZPoint);
                    }
                    else
                    {
                        newLine = m_appCreator.NewLineBound(c.get_EndPoint(0), results[0].XYZPoint);
                    }

                    oriCurves.Append(newLine);
                }

                Arc arcG = c as Arc;
                if (arcG != null)
                {
                    Arc newLine = null;
                    if (c.get_EndPoint(0).DistanceTo(results[0].XYZPoint) < c.get_EndPoint(1).DistanceTo(results[0].XYZPoint))
                    {
                        newLine = m_appCreator.NewArc(c.get_EndPoint(1), results[0].XYZPoint, ArcAssistFunc.GetArcMidPoint(arcG));
                    }
                    else
                    {
                        newLine = m_appCreator.NewArc(c.get_EndPoint(0), results[0].XYZPoint, ArcAssistFunc.GetArcMidPoint(arcG));
                    }

                    oriCurves.Append(newLine);
                }
            }
        }

        private void GetMultiContinueGridCurves(ref CurveArray oriCurves, MultiSegmentGrid mg, Line baseLine)
        {

        }

        /// <summary>
        /// Same dimensioning as CreateLinearAxisDim, but it reads only plain Grid elements whose
        /// curve is an arc.
        /// </summary>
        private void CreateLinearAxisDimOld(ElementSet arAxis)
        {
            double d1 = 1500;
            double d2 = 800;
            XYZ startLine1 = null;
            XYZ endLine1 = null;
            XYZ startLine2 = null;
            XYZ endLine2 = null;
            XYZ startDim1 = null;
            XYZ endDim1 = null;
            XYZ startDim2 = null;
            XYZ endDim2 = null;

            ReferenceArray arLine = new ReferenceArray();
            ReferenceArray arDim = new ReferenceArray();
            int pos = 0;
            foreach (Element e in arAxis)
            {
                Grid grid = e as Grid;
                Arc a = grid.Curve as Arc;
                if (a != null)
                {
                    XYZ ptS = a.get_EndPoint(0);
                    XYZ ptE = a.get_EndPoint(1);
                    XYZ dirS = ArcAssistFunc.GetArcTangentVector(a, ptS);
                    XYZ dirE = ArcAssistFunc.GetArcTangentVector(a, ptE);
                    if (pos == 0)
                    {
                        startLine1 = ptS - dirS * AssistFunc.mmToFeet(d1);
                        endLine2 = ptE + dirE * AssistFunc.mmToFeet(d1);
                        startDim1 = ptS - dirS * AssistFunc.mmToFeet(d2);
                        endDim2 = ptE + dirE * AssistFunc.mmToFeet(d2);
                        arDim.Append(grid.Curve.Reference);
                    }
                    else if (arAxis.Size - 1 == pos)
                    {
                        endLine1 = ptS - dirS * AssistFunc.mmToFeet(d1);
                        startLine2 = ptE + dirE * AssistFunc.mmToFeet(d1);
                        endDim1 = ptS - dirS * AssistFunc.mmToFeet(d2);
                        startDim2 = ptE + dirE * AssistFunc.mmToFeet(d2);
                        arDim.Append(grid.Curve.Reference);
                    }
                    arLine.Append(grid.Curve.Reference);
                    pos++;

                }

            }

            DimensionType newType = AssistFunc.GetDimTypeByName(m_document, m_dataFromDlg.LineDimType);
            if (newType == null)
            {
                TaskDialog.Show("Error", "没有找到标注样式！");
                return;
            }
            if (arLine.Size > 0)
            {
                Line line1 = m_appCreator.NewLineBound(startLine1, endLine1);
                Line line2 = m_appCreator.NewLineBound(startLine2, endLine2);
                m_docCreator.NewDimension(m_document.ActiveView, line1, arLine, newType);
                m_docCreator.NewDimension(m_document.ActiveView, line2, arLine, newType);
            }

            if (arDim.Size > 0)
            {
                Line line3 = m_appCreator.NewLineBound(startDim1, endDim1);
                Line line4 = m_appCreator.NewLineBound(startDim2, endDim2);
                m_docCreator.NewDimension(m_document.ActiveView, line3, arDim, newType);
                m_docCreator.NewDimension(m_document.ActiveView, line4, arDim, newType);
            }

        }

        private void CreateLinearAxisDim(ElementSet arAxis)
        {
            // Offsets in millimetres from the arc ends along their tangents: d1 for the
            // per-spacing dimensions, d2 for the overall ones.
            double d1 = 1500;
            double d2 = 800;
            XYZ startLine1 = null;
            XYZ endLine1 = null;
            XYZ startLine2 = null;
            XYZ endLine2 = null;
            XYZ startDim1 = null;
            XYZ endDim1 = null;
            XYZ startDim2 = null;
            XYZ endDim2 = null;

            ReferenceArray arLine = new ReferenceArray();
            ReferenceArray arDim = new ReferenceArray();

            List<Curve> sgCurves = new List<Curve>();
            foreach (Element e in arAxis)
            {
                MultiSegmentGrid msGrid = e as MultiSegmentGrid;
                if( msGrid != null )
                {
                    List<Curve> msCurves = new List<Curve>();
                    msCurves = AxisAssistFunc.GetLocationCurves( m_uiApplication , m_document, msGrid );
                    foreach( Curve c in msCurves )
                    {
                        Arc a = c as Arc;
                        if( a != null)
                        {
                            sgCurves.Add( c );
                            break;
                        }
                    }
                }
                Grid grid = e as Grid;
                if( grid != null )
                {
                    sgCurves.Add( grid.Curve );
                }
            }
            int pos = 0;
            foreach( Curve cv in sgCurves)
            {
                Arc a = cv as Arc;
                if (a != null)
                {
                    XYZ ptS = a.get_EndPoint(0);
                    XYZ ptE = a.get_EndPoint(1);
                    XYZ dirS = ArcAssistFunc.GetArcTangentVector(a, ptS);
                    XYZ dirE = ArcAssistFunc.GetArcTangentVector(a, ptE);
                    // The first arc supplies one end of each dimension line, and the last arc
                    // supplies the other end.
                    if (pos == 0)
                    {
                        startLine1 = ptS - dirS * AssistFunc.mmToFeet(d1);
                        endLine2 = ptE + dirE * AssistFunc.mmToFeet(d1);
                        startDim1 = ptS - dirS * AssistFunc.mmToFeet(d2);
                        endDim2 = ptE + dirE * AssistFunc.mmToFeet(d2);
                        arDim.Append(cv.Reference);
                    }
                    else if (arAxis.Size - 1 == pos)
                    {
                        endLine1 = ptS - dirS * AssistFunc.mmToFeet(d1);
                        startLine2 = ptE + dirE * AssistFunc.mmToFeet(d1);
                        endDim1 = ptS - dirS * AssistFunc.mmToFeet(d2);
                        startDim2 = ptE + dirE * AssistFunc.mmToFeet(d2);
                        arDim.Append(cv.Reference);
                    }
                    arLine.Append(cv.Reference);
                    pos++;

                }

            }

            // Without a dimension type of that name, a message is shown and no dimension is
            // created.
            DimensionType newType = AssistFunc.GetDimTypeByName(m_document, m_dataFromDlg.LineDimType);
            if (newType == null)
            {
                TaskDialog.Show("Error", "没有找到标注样式！");
                return;
            }
            // arLine holds every arc, so each of these dimensions measures each spacing in turn.
            if (arLine.Size > 0)
            {
                Line line1 = m_appCreator.NewLineBound(startLine1, endLine1);
                Line line2 = m_appCreator.NewLineBound(startLine2, endLine2);
                m_docCreator.NewDimension(m_document.ActiveView, line1, arLine, newType);
                m_docCreator.NewDimension(m_document.ActiveView, line2, arLine, newType);
            }

            // arDim holds only the first and last arcs, giving the overall radial depth.
            if (arDim.Size > 0)
            {
                Line line3 = m_appCreator.NewLineBound(startDim1, endDim1);
                Line line4 = m_appCreator.NewLineBound(startDim2, endDim2);
                m_docCreator.NewDimension(m_document.ActiveView, line3, arDim, newType);
                m_docCreator.NewDimension(m_document.ActiveView, line4, arDim, newType);
            }

        }

        #endregion

        #region Get Info || compute

        /// <summary>
        /// Sums Dist×Number over DistData in millimetres. Example: {2, 1500} and {1, 2000} give
        /// 5000.
        /// </summary>
        private double GetAllRadiusLen()
        {
            double allLen = 0;
            AxisListItem item = null;
            for (int i = 0; i < m_dataFromDlg.DistData.Count; i++)
            {
                item = m_dataFromDlg.DistData.ElementAt(i);
                allLen += item.Dist * item.Number;
            }

            return allLen;
        }

        /// <summary>
        /// Sums Dist×Number over AngleData in degrees. Example: {3, 30} gives a 90° total sweep.
        /// </summary>
        private double GetAllAngleLen()
        {
            double allLen = 0;
            AxisListItem item = null;
            for (int i = 0; i < m_dataFromDlg.AngleData.Count; i++)
            {
                item = m_dataFromDlg.AngleData.ElementAt(i);
                allLen += item.Dist * item.Number;
            }

            return allLen;
        }

        #endregion
        /// <summary>
        /// Scans every Grid in the active document and considers only straight ones. It returns the
        /// first OverlapType from LineAssistFunc.GetOverlapType that is not OT_Independent, along
        /// with that grid. When nothing overlaps, it returns OT_Independent and overlapGrid stays
        /// null.
        /// </summary>
        private OverlapType GetOverlapGrid(Line newline, out Grid overlapGrid)
        {
            FilteredElementCollector fec = new FilteredElementCollector(m_uiApplication.ActiveUIDocument.Document);
            IList<Element> grids = fec.OfClass(typeof(Grid)).ToElements();
            overlapGrid = null;
            OverlapType oldRes = OverlapType.OT_Independent;
            foreach (Element e in grids)
            {
                Grid g = e as Grid;
                Line lineG = g.Curve as Line;
                if (lineG != null)
                {
                    oldRes = LineAssistFunc.GetOverlapType(m_uiApplication, newline, lineG);
                    if (oldRes != OverlapType.OT_Independent)
                    {
                        overlapGrid = g;
                        return oldRes;
                    }
                }
            }

            return oldRes;
        }
        #region Member variables

        private UIApplication m_uiApplication = null;
        private Document m_document = null;
        private Autodesk.Revit.Creation.Application m_appCreator = null;
        private Autodesk.Revit.Creation.Document m_docCreator = null;

        /// <summary>
        /// Read by most methods; CreateArcAxisByQuadrant rewrites its StartAngle and DistData.
        /// </summary>
        private ArcAxisDataFromDlg m_dataFromDlg = null;

        #endregion

        /// <summary>
        /// Static, so all instances share one value; CreateLineAxis overwrites it with ExtendL
        /// before using it.
        /// </summary>
        private static double m_dExtend = 3000;
    }
}
