/*
 * Builds a rectangular set of Revit grids from dialog spacing data. CreateAxis asks the user for
 * an insertion point, then CreateXAxis and CreateYAxis turn cumulative millimetre spacings into
 * two sets of perpendicular grid lines. SortTopDownData and SortLeftRightData merge each
 * direction's two spacing lists into one sorted offset list, and each entry's Type decides past
 * which edges its line overhangs. CreateAxis then gives every grid a type with the requested end
 * symbols, duplicating grid types inside subtransactions when needed. It also renames the grids
 * from the dialog start labels, rotates them about the picked point and can add dimensions. The
 * static overhang field and the two offset lists are refilled by each creation method before it
 * reads them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.Creation;
using Autodesk.Revit.DB;
using Assist;
using CydaRio.Assist;
using BuiltInParameter = Autodesk.Revit.DB.BuiltInParameter;
using Document = Autodesk.Revit.DB.Document;

namespace CydaRio.AxisModule
{
    /// <summary>
    ///     构造矩形轴网
    /// </summary> 
    public class RectAxisCreator
    {
        /// <summary>
        /// Caches the UI application, the active document, both creation helpers and the dialog
        /// data; application.ActiveUIDocument must not be null, since its Document is read at once.
        /// </summary>
        public RectAxisCreator(Autodesk.Revit.UI.UIApplication application, RectAxisDataFromDlg data)
        {
            m_uiApplication = application;
            m_document = application.ActiveUIDocument.Document;
            m_appCreator = application.Application.Create;
            m_docCreator = application.ActiveUIDocument.Document.Create;
            m_dataFromDlg = data;

        }

        /// <summary>
        /// Maps the whole build to a Revit result: Succeeded when every step finishes, Cancelled
        /// when the point pick is aborted, and Failed with message set to the exception text for
        /// any other exception. Grid creation and the SubTransaction objects in the type helpers
        /// can only run while a Transaction is open on the document, so the caller has to open one
        /// first; doc is the document the type helpers use for their subtransactions and lookups.
        /// </summary>
        public Autodesk.Revit.UI.Result CreateAxis(ref string message, Document doc)
        {
            try
            {
                XYZ pt1 = new XYZ(0, 0, 0);
                // The picked point replaces the initial origin; pressing Esc during PickPoint
                // throws OperationCanceledException, which the first catch turns into Cancelled.
                pt1 = m_uiApplication.ActiveUIDocument.Selection.PickPoint("请点取轴网插入点：");

                // Either call returns null when both of its spacing lists are empty, and every
                // later block checks for null before touching that set.
                ElementSet gridSetX = CreateXAxis(pt1);
                ElementSet gridSetY = CreateYAxis(pt1);

                double angleRadian = global::Assist.AssistFunc.AngleToRadian(m_dataFromDlg.Angle);     //获取旋转的弧度值
                // The rotation axis is a vertical line from z 0 to z 1 through the picked point,
                // so RotateElement turns each grid in plan about that point by the dialog angle in
                // radians.
                XYZ ptRotateAxis = new XYZ(pt1.X, pt1.Y, 0);
                XYZ ptRotateAxisOther = new XYZ(pt1.X, pt1.Y, 1);
                Line rotateAxis = m_appCreator.NewLineBound(ptRotateAxis, ptRotateAxisOther);
                

                if (gridSetX != null)       //横向轴网不为空
                {
                    ElementSetIterator itr = null;
                    // Reversing the iterator only changes which grid receives XStart and the
                    // labels after it; geometry and type assignment are the same either way.
                    if (m_dataFromDlg.XReverse == true)              //如果横向轴网标号需要反转
                    {
                        itr = gridSetX.ReverseIterator();
                    }
                    else
                    {
                        itr = gridSetX.ForwardIterator();
                    }

                    // Each label feeds GetNextLable to make the next one, so labels run from
                    // XStart in iteration order.
                    string sText = m_dataFromDlg.XStart;      //横向开始的名字
                    while (itr.MoveNext())
                    {
                        Grid pGrid = itr.Current as Grid;

                        // The base type is looked up again for every grid, but all grids in this
                        // loop use the same Up and Down flags, so at most the first grid causes a
                        // duplicate and later grids find that copy through FindType.
                        GridType gridType = global::Assist.AssistFunc.GetGridTypeByName(m_document, m_dataFromDlg.GridType);      //该对话框洗涤的类型 
                        pGrid.GridType = ChangeUpOrDownGridType(gridType, m_dataFromDlg.Up, m_dataFromDlg.Down, doc);      //获取相应的类型

                        // This name replaces the AAAAA-series name given in CreateXAxis.
                        pGrid.Name = sText;
                        sText = AxisAssistFunc.GetNextLable(sText);       //下一个标号

                        // Each grid is rotated after its type and name are set, always about the
                        // same axis.
                        ElementTransformUtils.RotateElement(m_document, pGrid.Id, rotateAxis, angleRadian);
                    }
                }

                if ( gridSetY != null )       //纵向轴网不为空
                {
                    ElementSetIterator itr = null;
                    if (m_dataFromDlg.YReverse == true)              //如果纵向轴网标号需要反转
                    {
                        itr = gridSetY.ReverseIterator();
                    }
                    else
                    {
                        itr = gridSetY.ForwardIterator();
                    }

                    string sText = m_dataFromDlg.YStart;      //纵向开始的名字
                    while (itr.MoveNext())
                    {
                        Grid pGrid = itr.Current as Grid; 
                        
                        GridType gridType = global::Assist.AssistFunc.GetGridTypeByName(m_document, m_dataFromDlg.GridType);      //该对话框洗涤的类型 
                        // Grids in this set take their end-symbol choice from the Left and Right
                        // flags through ChangeLeftOrRightGridType; the other steps match the X
                        // loop.
                        pGrid.GridType = ChangeLeftOrRightGridType(gridType, m_dataFromDlg.Left, m_dataFromDlg.Right, doc);      //获取相应的类型

                        pGrid.Name = sText;
                        sText = AxisAssistFunc.GetNextLable(sText);       //下一个标号
                        ElementTransformUtils.RotateElement(m_document, pGrid.Id, rotateAxis, angleRadian);
                    }
                }

                // Dimensions come after rotation, so CreateAxisDim reads the rotated grid curves
                // and places the dimension lines along them.
                if (m_dataFromDlg.WithDim == true)
                {
                    if (gridSetX != null)
                        CreateAxisDim(gridSetX);
                    if (gridSetY != null)
                        CreateAxisDim(gridSetY);
                }
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                // This handler sits before the general Exception handler, so an aborted pick is
                // reported as Cancelled and not as a failure.
                return Autodesk.Revit.UI.Result.Cancelled;
            }
            catch (Exception ex)			                //捕获异常
            {
                message = ex.Message;
                return Autodesk.Revit.UI.Result.Failed;
            }
            return Autodesk.Revit.UI.Result.Succeeded;
        }

        /// <summary>
        ///     通常情况下轴网始末符号是没有的，但是可能需要因为用户的需要而添加
        /// </summary>
        /// <param name="gt"></param>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <param name="doc"></param>
        /// <returns></returns>
        private GridType ChangeLeftOrRightGridType(GridType gt, bool left, bool right, Document doc)
        {
            // Returns a grid type whose two end-symbol parameters match the flags: left only gives
            // suffix _Start with values 1 and 0, right only _End with 0 and 1, both _Both with 1
            // and 1, neither _None with 0 and 0, the first value going to
            // GRID_END_SYMBOL_TOP_THEN_LEFT_PARAM and the second to
            // GRID_END_SYMBOL_BOTTOM_THEN_RIGHT_PARAM. For a base type named G with left true and
            // right false it looks for G_Start and, if absent, duplicates G under that name.
            SubTransaction st = new SubTransaction(doc);
            // The four branches cover every flag combination, so exactly one of them replaces this
            // starting value.
            GridType newGt = gt;
            try
            {
                st.Start();
                if (left == true && right == false)
                {
                    newGt = FindType(doc, typeof(GridType), gt.Name, gt.Name + "_Start", BuiltInCategory.OST_Grids) as GridType;
                    // An existing type with the suffixed name is reused as found; its end-symbol
                    // parameters are neither checked nor rewritten.
                    if (null == newGt)
                    {
                        // Duplicate copies gt's settings under the new name, and only the two
                        // end-symbol values are changed afterward.
                        newGt = gt.Duplicate(gt.Name + "_Start") as GridType;
                        Parameter lP = newGt.get_Parameter(BuiltInParameter.GRID_END_SYMBOL_TOP_THEN_LEFT_PARAM);
                        Parameter rP = newGt.get_Parameter(BuiltInParameter.GRID_END_SYMBOL_BOTTOM_THEN_RIGHT_PARAM);
                        lP.Set(1);
                        rP.Set(0);
                    }                   
                }
                else if (left == false && right == true)
                {
                    newGt = FindType(doc, typeof(GridType), gt.Name, gt.Name + "_End", BuiltInCategory.OST_Grids) as GridType;
                    if (null == newGt)
                    {
                        newGt = gt.Duplicate(gt.Name + "_End") as GridType;
                        Parameter lP = newGt.get_Parameter(BuiltInParameter.GRID_END_SYMBOL_TOP_THEN_LEFT_PARAM);
                        Parameter rP = newGt.get_Parameter(BuiltInParameter.GRID_END_SYMBOL_BOTTOM_THEN_RIGHT_PARAM);
                        lP.Set(0);
                        rP.Set(1);
                    }
                }
                else if (left == true && right == true)
                {
                    newGt = FindType(doc, typeof(GridType), gt.Name, gt.Name + "_Both", BuiltInCategory.OST_Grids) as GridType;
                    if (null == newGt)
                    {
                        newGt = gt.Duplicate(gt.Name + "_Both") as GridType;
                        Parameter lP = newGt.get_Parameter(BuiltInParameter.GRID_END_SYMBOL_TOP_THEN_LEFT_PARAM);
                        Parameter rP = newGt.get_Parameter(BuiltInParameter.GRID_END_SYMBOL_BOTTOM_THEN_RIGHT_PARAM);
                        lP.Set(1);
                        rP.Set(1);
                    }
                }
                else if (left == false && right == false)
                {
                    newGt = FindType(doc, typeof(GridType), gt.Name, gt.Name + "_None", BuiltInCategory.OST_Grids) as GridType;
                    if (null == newGt)
                    {
                        newGt = gt.Duplicate(gt.Name + "_None") as GridType;
                        Parameter lP = newGt.get_Parameter(BuiltInParameter.GRID_END_SYMBOL_TOP_THEN_LEFT_PARAM);
                        Parameter rP = newGt.get_Parameter(BuiltInParameter.GRID_END_SYMBOL_BOTTOM_THEN_RIGHT_PARAM);
                        lP.Set(0);
                        rP.Set(0);
                    }
                }
                st.Commit();
            }
            catch
            {
                // An exception in any branch rolls back this subtransaction, undoing a duplicate
                // made in it, and is not passed on to CreateAxis.
                st.RollBack();
            }
            return newGt;
        }

        /// <summary>
        /// Scans the elements that ElementFiltering.FindSpecialElements returns for targetType in
        /// the given category and returns the first whose Name and whose ALL_MODEL_TYPE_NAME
        /// parameter text both equal typeName, or null when none match. string.Equals is ordinal
        /// and case-sensitive, so G_start does not match G_Start.
        /// </summary>
        public static Element FindType(Document doc, Type targetType, string familyName, string typeName, BuiltInCategory catagory)
        {
            IList<Element> element = ElementFiltering.FindSpecialElements(doc, targetType, catagory);

            Element pElement = null;
            foreach (Element elem in element)
            {
                if (elem.Name.Equals(typeName) && elem.get_Parameter(BuiltInParameter.ALL_MODEL_TYPE_NAME).AsString().Equals(typeName))
                {
                    pElement = elem;
                    // Stopping at the first match means that, with repeated names, the earliest
                    // element in the filtered list wins.
                    break;
                }
            }
            return pElement;
        }

        /// <summary>
        ///     通常情况下轴网上下是都有的，但是可能需要因为用户的需要而删除某一端
        /// </summary>
        /// <param name="gt"></param>
        /// <param name="up"></param>
        /// <param name="down"></param>
        /// <param name="doc"></param>
        /// <returns></returns>
        private GridType ChangeUpOrDownGridType(GridType gt, bool up, bool down, Document doc)
        {
            // Same lookup-or-duplicate scheme as ChangeLeftOrRightGridType, keyed by up and down:
            // up only gives _Start (1, 0), down only _End (0, 1), both _Both (1, 1), neither _None
            // (0, 0). Since both helpers use the same suffixes and values, a type made by one is
            // found and reused by the other when the flags correspond.
            SubTransaction st = new SubTransaction(doc);
            GridType newGt = gt;
            try
            {
                st.Start();
                if (up == true && down == false)
                {
                    newGt = FindType(doc, typeof(GridType), gt.Name, gt.Name + "_Start", BuiltInCategory.OST_Grids) as GridType;
                    if (null == newGt)
                    {
                        newGt = gt.Duplicate(gt.Name + "_Start") as GridType;
                        Parameter lP = newGt.get_Parameter(BuiltInParameter.GRID_END_SYMBOL_TOP_THEN_LEFT_PARAM);
                        Parameter rP = newGt.get_Parameter(BuiltInParameter.GRID_END_SYMBOL_BOTTOM_THEN_RIGHT_PARAM);
                        lP.Set(1);
                        rP.Set(0);
                    }                   
                }
                else if (up == false && down == true)
                {
                    newGt = FindType(doc, typeof(GridType), gt.Name, gt.Name + "_End", BuiltInCategory.OST_Grids) as GridType;
                    if (null == newGt)
                    {
                        newGt = gt.Duplicate(gt.Name + "_End") as GridType;
                        Parameter lP = newGt.get_Parameter(BuiltInParameter.GRID_END_SYMBOL_TOP_THEN_LEFT_PARAM);
                        Parameter rP = newGt.get_Parameter(BuiltInParameter.GRID_END_SYMBOL_BOTTOM_THEN_RIGHT_PARAM);
                        lP.Set(0);
                        rP.Set(1);
                    }                   
                }
                else if (up == true && down == true)
                {
                    newGt = FindType(doc, typeof(GridType), gt.Name, gt.Name + "_Both", BuiltInCategory.OST_Grids) as GridType;
                    if (null == newGt)
                    {
                        newGt = gt.Duplicate(gt.Name + "_Both") as GridType;
                        Parameter lP = newGt.get_Parameter(BuiltInParameter.GRID_END_SYMBOL_TOP_THEN_LEFT_PARAM);
                        Parameter rP = newGt.get_Parameter(BuiltInParameter.GRID_END_SYMBOL_BOTTOM_THEN_RIGHT_PARAM);
                        lP.Set(1);
                        rP.Set(1);
                    }                    
                }
                else if (up == false && down == false)
                {
                    newGt = FindType(doc, typeof(GridType), gt.Name, gt.Name + "_None", BuiltInCategory.OST_Grids) as GridType;
                    if (null == newGt)
                    {
                        newGt = gt.Duplicate(gt.Name + "_None") as GridType;
                        Parameter lP = newGt.get_Parameter(BuiltInParameter.GRID_END_SYMBOL_TOP_THEN_LEFT_PARAM);
                        Parameter rP = newGt.get_Parameter(BuiltInParameter.GRID_END_SYMBOL_BOTTOM_THEN_RIGHT_PARAM);
                        lP.Set(0);
                        rP.Set(0);
                    }
                    
                }
                st.Commit();
            }
            catch
            {
                // As in the left/right helper, a failure rolls back only this subtransaction and
                // the method still returns newGt.
                st.RollBack();
            }

            return newGt;
        }

        /// <summary>
        ///     构造横向轴网
        /// </summary>
        private ElementSet CreateXAxis(XYZ ptBase)
        {
            // Null here tells CreateAxis that there are no grids in this direction.
            if(m_dataFromDlg.TopData.Count == 0 && m_dataFromDlg.DownData.Count == 0)
            {
                return null;
            }

            // m_dExtend is static, so it is set to the Y-direction overhang before any line is
            // built; CreateYAxis later overwrites it with ExtendX.
            m_dExtend = m_dataFromDlg.ExtendY;

            CurveArray curves = new CurveArray();
            XYZ ptBegin, ptEnd;
            XYZ ptBaseOne = ptBase;

            // The offset list is rebuilt and sorted on every call; each entry gives an X offset
            // from the base point and a Type for the overhangs.
            m_TopDownDistArray = new List<RectDistData>();        //重新创建对象
            SortTopDownData();       //统计上下距离列表，并排序

            //增加第一根轴网
            ptBegin = new XYZ(ptBaseOne.X, ptBaseOne.Y - (AssistFunc.mmToFeet(m_dExtend)), ptBaseOne.Z);
            // The first grid sits on the base point's X and overhangs both ends: with a Left/Right
            // total of 8000 and m_dExtend 3000 it runs from base Y minus 3000 mm to base Y plus
            // 11000 mm.
            ptEnd = new XYZ(ptBaseOne.X, ptBaseOne.Y + (AssistFunc.mmToFeet(GetAllYDistLen() + m_dExtend)), ptBaseOne.Z);
            Line line = m_appCreator.NewLineBound(ptBegin, ptEnd);
            curves.Append(line);


            //轴网标记
            RectDistData distData = new RectDistData();            //单个距离数据
            // Each offset becomes a vertical line at base X plus Dist. Type 0 (TopData only)
            // starts at base Y and overhangs past the far edge. Type 1 (DownData only) overhangs
            // below base Y and stops at the far edge. Type 2 (shared or last) overhangs at both
            // ends. With length 8000 and overhang 3000, Type 0 spans 0 to 11000 mm and Type 1
            // spans -3000 to 8000 mm, relative to base Y.
            for (int i = 0; i < m_TopDownDistArray.Count; i++)
            {
                distData = m_TopDownDistArray.ElementAt(i);

                if (distData.Type == 0)           //如果是底部的点
                {
                    ptBegin = new XYZ(ptBaseOne.X + (AssistFunc.mmToFeet(distData.Dist)), ptBaseOne.Y, ptBaseOne.Z);
                    ptEnd = new XYZ(ptBegin.X, ptBaseOne.Y + (AssistFunc.mmToFeet(GetAllYDistLen() + m_dExtend)), ptBegin.Z);
                }
                else if (distData.Type == 1)      //如果是顶部的点
                {
                    ptBegin = new XYZ(ptBaseOne.X + (AssistFunc.mmToFeet(distData.Dist)), ptBaseOne.Y - (AssistFunc.mmToFeet(m_dExtend)), ptBaseOne.Z);
                    ptEnd = new XYZ(ptBegin.X, ptBaseOne.Y + (AssistFunc.mmToFeet(GetAllYDistLen())), ptBegin.Z);
                }
                else if (distData.Type == 2)                       //如果既是底部又是顶部的点
                {
                    ptBegin = new XYZ(ptBaseOne.X + (AssistFunc.mmToFeet(distData.Dist)), ptBaseOne.Y - (AssistFunc.mmToFeet(m_dExtend)), ptBaseOne.Z);
                    ptEnd = new XYZ(ptBegin.X, ptBaseOne.Y + (AssistFunc.mmToFeet(GetAllYDistLen() + m_dExtend)), ptBegin.Z);
                }
                line = m_appCreator.NewLineBound(ptBegin, ptEnd);
                curves.Append(line);
            }

            // NewGrids makes one grid per curve; the returned set is what CreateAxis renames and
            // rotates and what CreateAxisDim measures.
            ElementSet arOutput = m_docCreator.NewGrids(curves);      //创建网格

            List<string> allAxisLables = AxisAssistFunc.GetAllAxisLables(m_document);        //获取已有轴网标签
            string sNextLable = AxisAssistFunc.GetLargestNumber(allAxisLables).ToString();        //设置数字最大的标签
            // Names start at AAAAA and advance through GetNextLable, one per grid in set order.
            sNextLable = "AAAAA";       //强行初始化为A的大写，再往后就自动分配规则的名字了
            foreach (Element elem in arOutput)          //重新设置名字，且设置无限延长
            {
                Grid pGrid = elem as Grid;
                pGrid.Name = sNextLable;
                sNextLable = AxisAssistFunc.GetNextLable(sNextLable);
                // ExtendToAllLevels makes each grid's extents reach every level, not only the
                // current one.
                pGrid.ExtendToAllLevels();             //无限延长轴网
            }

            return arOutput;
        }

        /// <summary>
        ///     构造纵向轴网
        /// </summary>
        private ElementSet CreateYAxis(XYZ ptBase)
        {
            // Mirror of CreateXAxis with the axes swapped: null when LeftData and RightData are
            // both empty, horizontal lines at base Y plus each offset, lengths from GetAllXDistLen
            // (TopData and DownData totals) and overhang ExtendX.
            if(m_dataFromDlg.LeftData.Count == 0 && m_dataFromDlg.RightData.Count == 0)
            {
                return null;
            }

            m_dExtend = m_dataFromDlg.ExtendX;

            CurveArray curves = new CurveArray();
            AxisListItem item = new AxisListItem();
            XYZ ptBegin, ptEnd;
            XYZ ptBaseOne = ptBase;

            m_LeftRightDistArray = new List<RectDistData>();        //重新创建对象
            SortLeftRightData();       //统计左右距离列表，并排序

            ptBegin = new XYZ(ptBaseOne.X - (AssistFunc.mmToFeet(m_dExtend)), ptBaseOne.Y, ptBaseOne.Z);
            ptEnd = new XYZ(ptBaseOne.X + (AssistFunc.mmToFeet(GetAllXDistLen() + m_dExtend)), ptBaseOne.Y, ptBaseOne.Z);
            // Lines here run from ptEnd to ptBegin, that is from the +X end to the -X end, the
            // opposite of CreateXAxis, which builds its lines from low Y to high Y.
            Line line = m_appCreator.NewLineBound(ptEnd, ptBegin);
            curves.Append(line);

            RectDistData distData = new RectDistData();            //单个距离数据
            for (int i = 0; i < m_LeftRightDistArray.Count; i++)
            {
                distData = m_LeftRightDistArray.ElementAt(i);

                // Type 0 (LeftData only) overhangs on the -X side and stops at the far +X edge.
                // Type 1 (RightData only) starts at base X and overhangs on the +X side. Type 2
                // overhangs on both.
                if (distData.Type == 0)           //如果是左侧的点
                {
                    ptBegin = new XYZ(ptBaseOne.X - (AssistFunc.mmToFeet(m_dExtend)), ptBaseOne.Y + (AssistFunc.mmToFeet(distData.Dist)), ptBaseOne.Z);
                    ptEnd = new XYZ(ptBaseOne.X + (AssistFunc.mmToFeet(GetAllXDistLen())), ptBegin.Y, ptBegin.Z);
                }
                else if (distData.Type == 1)      //如果是右侧的点
                {
                    ptBegin = new XYZ(ptBaseOne.X, ptBaseOne.Y + (AssistFunc.mmToFeet(distData.Dist)), ptBaseOne.Z);
                    ptEnd = new XYZ(ptBaseOne.X + (AssistFunc.mmToFeet(GetAllXDistLen() + m_dExtend)), ptBegin.Y, ptBegin.Z);
                }
                else if (distData.Type == 2)                       //如果既是右侧又是左侧的点
                {
                    ptBegin = new XYZ(ptBaseOne.X - (AssistFunc.mmToFeet(m_dExtend)), ptBaseOne.Y + (AssistFunc.mmToFeet(distData.Dist)), ptBaseOne.Z);
                    ptEnd = new XYZ(ptBaseOne.X + (AssistFunc.mmToFeet(GetAllXDistLen() + m_dExtend)), ptBegin.Y, ptBegin.Z);
                }
                line = m_appCreator.NewLineBound(ptEnd, ptBegin);
                curves.Append(line);
            }

            ElementSet arOutput = m_docCreator.NewGrids(curves);      //创建网格

            List<string> allAxisLables = AxisAssistFunc.GetAllAxisLables(m_document);        //获取已有轴网标签
            string sNextLable = AxisAssistFunc.GetLargestNumber(allAxisLables).ToString();        //设置数字最大的标签
            // Same naming step as CreateXAxis, with BBBBB as the first name; CreateAxis replaces
            // these names with labels from YStart.
            sNextLable = "BBBBB";       //强行初始化为B的大写，再往后就自动分配规则的名字了
            foreach (Element elem in arOutput)          //重新设置名字，且设置无限延长
            {
                Grid pGrid = elem as Grid;
                pGrid.Name = sNextLable;
                sNextLable = AxisAssistFunc.GetNextLable(sNextLable);
                pGrid.ExtendToAllLevels();                  //无限延长轴网
            }

            return arOutput;
        }

        #region 辅助函数
        /// <summary>
        ///     生成轴网标注
        /// </summary>
        /// <param name="arAxis"></param>
        private void CreateAxisDim(ElementSet arAxis)
        {
            // Offsets in millimetres along each grid line: the chain dimension lines sit 1500 mm
            // from the grid ends and the overall ones 800 mm.
            double dExtend = 1500;
            double dTextExtend = 800;
            XYZ pt1 = null;
            XYZ pt2 = null;
            XYZ pt3 = null;
            XYZ pt4 = null;
            
            XYZ pt1Text = null;
            XYZ pt2Text = null;
            XYZ pt3Text = null;
            XYZ pt4Text = null;
            
            ReferenceArray arRA1 = new ReferenceArray();
            ReferenceArray arRA2 = new ReferenceArray();
            int i = 0;
            // Every grid with a Line curve adds its reference to arRA1, while only the first and
            // last add theirs to arRA2. For three grids, arRA1 holds three references and arRA2
            // holds two.
            foreach (Element elem in arAxis)
            {
                Grid pGrid = elem as Grid;
                Line line = pGrid.Curve as Line;
                if (line != null)
                {
                    XYZ vec = LineAssistFunc.GetVector(line);      //线段方向
                    vec = vec.Normalize();          //归一化变为单位向量
                    // The first grid supplies pt1/pt3 and the last supplies pt2/pt4, one point
                    // near each end of its line. A set of one grid never reaches the last-grid
                    // branch and leaves pt2 and pt4 null.
                    if (i == 0)
                    {
                        pt1 = line.get_EndPoint(0) + vec * AssistFunc.mmToFeet(dExtend);
                        pt3 = line.get_EndPoint(1) - vec * AssistFunc.mmToFeet(dExtend);

                        pt1Text = line.get_EndPoint(0) + vec * AssistFunc.mmToFeet(dTextExtend);
                        pt3Text = line.get_EndPoint(1) - vec * AssistFunc.mmToFeet(dTextExtend);
                        arRA2.Append(pGrid.Curve.Reference);
                    }
                    else if ((arAxis.Size - 1) == i)
                    {
                        pt2 = line.get_EndPoint(0) + vec * AssistFunc.mmToFeet(dExtend);
                        pt4 = line.get_EndPoint(1) - vec * AssistFunc.mmToFeet(dExtend);

                        pt2Text = line.get_EndPoint(0) + vec * AssistFunc.mmToFeet(dTextExtend);
                        pt4Text = line.get_EndPoint(1) - vec * AssistFunc.mmToFeet(dTextExtend);
                        arRA2.Append(pGrid.Curve.Reference);
                    }
                    arRA1.Append(pGrid.Curve.Reference);
                    ++i;
                }
            }

            // When no dimension type matches the dialog's name, a message is shown and no
            // dimensions are made, but the grids already built stay and CreateAxis still returns
            // Succeeded.
            DimensionType dimT = global::Assist.AssistFunc.GetDimTypeByName(m_document, m_dataFromDlg.DimType);
            if (dimT == null) 
            {
                Autodesk.Revit.UI.TaskDialog.Show("Error", "没有找到标注样式！");
                return; 
            }

            //上下标注
            Line lineDim = m_appCreator.NewLineBound(pt1, pt2);
            // Two chain dimensions, one near each grid end, measure every gap using all references
            // in arRA1; both are placed in the active view.
            m_docCreator.NewDimension(m_document.ActiveView, lineDim, arRA1, dimT);
            Line lineDim1 = m_appCreator.NewLineBound(pt3, pt4);
            m_docCreator.NewDimension(m_document.ActiveView, lineDim1, arRA1, dimT);

            //左右标注文字
            Line lineDim2 = m_appCreator.NewLineBound(pt1Text, pt2Text);
            // Two overall dimensions, 800 mm from the ends, use only the first and last references
            // to show the total span.
            m_docCreator.NewDimension(m_document.ActiveView, lineDim2, arRA2, dimT);
            Line lineDim3 = m_appCreator.NewLineBound(pt3Text, pt4Text);
            m_docCreator.NewDimension(m_document.ActiveView, lineDim3, arRA2, dimT);
        }

        /// <summary>
        ///     获取横向的轴网占的距离
        /// </summary>
        /// <returns></returns>
        private double GetAllXDistLen()
        {
            // Sums Dist times Number over TopData and over DownData separately and returns the
            // larger total in millimetres. For example, Top {3000 ×2} gives 6000 and Down {6000
            // ×1, 2000 ×1} gives 8000, so 8000 is returned. CreateYAxis uses it as the span of its
            // horizontal grids; an item with Number 0 or less adds nothing.
            double dLen = 0;

            double dTopLen = 0;
            double dDownLen = 0;

            AxisListItem item = new AxisListItem();
            for (int i = 0; i < m_dataFromDlg.TopData.Count; ++i)
            {
                item = m_dataFromDlg.TopData.ElementAt(i);
                int nNum = item.Number;
                for (int j = 0; j < nNum; ++j)
                {
                    dTopLen += item.Dist;
                }
            }

            for (int i = 0; i < m_dataFromDlg.DownData.Count; ++i)
            {
                item = m_dataFromDlg.DownData.ElementAt(i);
                int nNum = item.Number;
                for (int j = 0; j < nNum; ++j)
                {
                    dDownLen += item.Dist;
                }
            }

            if (dTopLen > dDownLen)
            {
                dLen = dTopLen;
            }
            else
            {
                dLen = dDownLen;
            }
            return dLen;
        }

        /// <summary>
        ///     获取纵向的轴网占的距离
        /// </summary>
        /// <returns></returns>
        private double GetAllYDistLen()
        {
            // Same as GetAllXDistLen over LeftData and RightData, with dTopLen holding the left
            // total and dDownLen the right. CreateXAxis uses the result as the length of its
            // vertical grids; with both lists empty it returns 0.
            double dLen = 0;

            double dTopLen = 0;
            double dDownLen = 0;

            AxisListItem item = new AxisListItem();
            for (int i = 0; i < m_dataFromDlg.LeftData.Count; ++i)
            {
                item = m_dataFromDlg.LeftData.ElementAt(i);
                int nNum = item.Number;
                for (int j = 0; j < nNum; ++j)
                {
                    dTopLen += item.Dist;
                }
            }

            for (int i = 0; i < m_dataFromDlg.RightData.Count; ++i)
            {
                item = m_dataFromDlg.RightData.ElementAt(i);
                int nNum = item.Number;
                for (int j = 0; j < nNum; ++j)
                {
                    dDownLen += item.Dist;
                }
            }
            if (dTopLen > dDownLen)
            {
                dLen = dTopLen;
            }
            else
            {
                dLen = dDownLen;
            }

            return dLen;
        }
   
        /// <summary>
        ///     从左向右生成轴网的数据      
        /// </summary>
        private void SortLeftRightData()
        {
            // Builds m_LeftRightDistArray as ascending cumulative offsets. LeftData items are
            // expanded into running sums tagged Type 0. RightData running sums are then merged in
            // through needAddLeftRightDist, tagged Type 1 unless they match an existing offset.
            // The largest offset is then set to Type 2; Last throws on an empty list, as when
            // every item has Number 0, and CreateAxis reports that as Failed.
            m_LeftRightDistArray.Clear();
            AxisListItem hMath = new AxisListItem();
            double dDist = 0;
            for (int i = 0; i < m_dataFromDlg.LeftData.Count; ++i)
            {
                hMath = m_dataFromDlg.LeftData.ElementAt(i);
                for (int j = 0; j < hMath.Number; ++j)
                {
                    dDist += hMath.Dist;
                    RectDistData hTmp = new RectDistData();
                    hTmp.Type = 0;
                    hTmp.Dist = dDist;
                    m_LeftRightDistArray.Add(hTmp);
                }
            }

            // Right-side offsets restart from the base point instead of continuing from the left
            // total, so equal positions on both sides produce equal sums.
            dDist = 0;
            for (int i = 0; i < m_dataFromDlg.RightData.Count; ++i)
            {
                hMath = m_dataFromDlg.RightData.ElementAt(i);
                for (int j = 0; j < hMath.Number; ++j)
                {
                    dDist += hMath.Dist;
                    RectDistData hTmp = new RectDistData();
                    hTmp.Type = 1;
                    hTmp.Dist = dDist;
                    if (needAddLeftRightDist(dDist, hTmp) == true)
                    {
                        m_LeftRightDistArray.Add(hTmp);
                    }
                }
            }

            //最后一个算作左右的公用点
            m_LeftRightDistArray.Last().Type = 2;

            //如果全部为左侧轴网或者全部为右侧轴网，为了能更正确生成标注，再讲全部转化为左右侧轴网的公用点
            if (m_dataFromDlg.LeftData.Count == 0 || m_dataFromDlg.RightData.Count == 0)
            {
                // With one side list empty, every entry becomes Type 2, so in CreateYAxis every
                // horizontal line overhangs at both ends.
                for (int i = 0; i < m_LeftRightDistArray.Count; ++i)
                {
                    m_LeftRightDistArray.ElementAt(i).Type = 2;
                }
            }
        }

        /// <summary>
        /// Merges one right-side offset into the sorted list and tells the caller whether it still
        /// has to append it. An equal Dist (exact double equality, no tolerance) turns the existing
        /// entry into Type 2 and returns false. Otherwise distData is inserted before the first
        /// larger Dist and false is returned. Reaching the end returns true. With a list of 3000
        /// and 6000, the value 4500 goes in at index 1, 6000 marks the existing entry shared, and
        /// 8000 returns true.
        /// </summary>
        private Boolean needAddLeftRightDist(double dDist, RectDistData distData)
        {
            for (int i = 0; i < m_LeftRightDistArray.Count; ++i)
            {
                double dData = m_LeftRightDistArray.ElementAt(i).Dist;
                if (dData.Equals(dDist) == true)               //如果头部距离的数据已经有了，则直接标识为公用点，且不需要再插入
                {
                    m_LeftRightDistArray.ElementAt(i).Type = 2;        //相同的都放在左侧数据中，去左侧公用点的属性
                    return false;
                }
                else if (dData > dDist)                      //插入排序
                {
                    m_LeftRightDistArray.Insert(i, distData);      //插入距离数据
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        ///     从上到下生成轴网的数据      
        /// </summary>
        private void SortTopDownData()
        {
            // Same merge as SortLeftRightData for the X set. Top {3000 ×2} and Down {6000, 2000}
            // give 3000 as Type 0, 6000 as Type 2 because it matched, and 8000 appended as Type 1,
            // then set to Type 2 as the last entry.
            m_TopDownDistArray.Clear();
            AxisListItem hMath = new AxisListItem();
            double dDist = 0;

            for (int i = 0; i < m_dataFromDlg.TopData.Count; ++i)
            {
                hMath = m_dataFromDlg.TopData.ElementAt(i);
                for (int j = 0; j < hMath.Number; ++j)
                {
                    dDist += hMath.Dist;
                    RectDistData hTmp = new RectDistData();
                    hTmp.Type = 0;
                    hTmp.Dist = dDist;
                    m_TopDownDistArray.Add(hTmp);
                }
            }

            dDist = 0;
            for (int i = 0; i < m_dataFromDlg.DownData.Count; ++i)
            {
                hMath = m_dataFromDlg.DownData.ElementAt(i);
                for (int j = 0; j < hMath.Number; ++j)
                {
                    dDist += hMath.Dist;
                    RectDistData hTmp = new RectDistData();
                    hTmp.Type = 1;
                    hTmp.Dist = dDist;
                    if (needAddTopDownDist(dDist, hTmp) == true)
                    {
                        m_TopDownDistArray.Add(hTmp);
                    }
                }
            }

            //最后一个算作上下的公用点
            m_TopDownDistArray.Last().Type = 2;

            //如果全部为上侧轴网或者全部为下侧轴网，为了能更正确生成标注，再讲全部转化为上下侧轴网的公用点
            if (m_dataFromDlg.TopData.Count == 0 || m_dataFromDlg.DownData.Count == 0)
            {
                // As on the left/right side, this makes every vertical line in CreateXAxis
                // overhang at both ends.
                for (int i = 0; i < m_TopDownDistArray.Count; ++i)
                {
                    m_TopDownDistArray.ElementAt(i).Type = 2;
                }
            }
        }

        /// <summary>
        /// Twin of needAddLeftRightDist on m_TopDownDistArray: a matching offset keeps the TopData
        /// entry object and only changes its Type, and the new object is dropped.
        /// </summary>
        private Boolean needAddTopDownDist(double dDist, RectDistData distData)
        {
            for (int i = 0; i < m_TopDownDistArray.Count; ++i)
            {
                double dData = m_TopDownDistArray.ElementAt(i).Dist;
                if (dData.Equals(dDist) == true)               //如果头部距离的数据已经有了，则直接标识为公用点，且不需要再插入
                {
                    m_TopDownDistArray.ElementAt(i).Type = 2;        //相同的都放在上侧数据中，去上侧公用点的属性
                    return false;
                }
                else if (dData > dDist)                      //插入排序
                {
                    m_TopDownDistArray.Insert(i, distData);      //插入距离数据
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region 数据成员
        /// <summary>
        /// Kept for the PickPoint call in CreateAxis.
        /// </summary>
        private Autodesk.Revit.UI.UIApplication m_uiApplication;
        private Document m_document;
        /// <summary>
        /// Builds every bound line here: grid curves, dimension lines and the rotation axis.
        /// </summary>
        private Autodesk.Revit.Creation.Application m_appCreator;
        /// <summary>
        /// Used for NewGrids and NewDimension.
        /// </summary>
        private Autodesk.Revit.Creation.Document m_docCreator;

        /// <summary>
        /// Dialog input read throughout: spacing lists, overhangs, start labels, reversal flags,
        /// end-symbol flags, angle and type names.
        /// </summary>
        private RectAxisDataFromDlg m_dataFromDlg;
     
        /// <summary>
        /// Static, so all instances share one value; CreateXAxis and CreateYAxis each assign it
        /// before reading it.
        /// </summary>
        private static double m_dExtend = 3000;     //数据超出的范围
        /// <summary>
        /// Sorted ascending by Dist, with Type 0 from TopData, 1 from DownData and 2 for shared or
        /// last entries; null until CreateXAxis builds it.
        /// </summary>
        private List<RectDistData> m_TopDownDistArray;         //上下轴网距离数据
        /// <summary>
        /// Same layout for LeftData (Type 0) and RightData (Type 1); null until CreateYAxis builds
        /// it.
        /// </summary>
        private List<RectDistData> m_LeftRightDistArray;       //左右轴网距离数据
        #endregion
    }
}
