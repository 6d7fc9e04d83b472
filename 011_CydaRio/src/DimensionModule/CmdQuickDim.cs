/*
 * Provides quick dimensioning as a Revit command. It shows a modeless DlgQuickDim owned by Revit's
 * main window and then loops, with each pass in its own transaction. In each pass the user picks a
 * straight grid or wall as the reference line, then the elements to dimension, then a location.
 * References are gathered from grids parallel to the reference, from faces of straight walls and
 * from faces of column instances, and a dimension perpendicular to the reference line is created
 * in the mode and type set in the dialog. Pressing Escape rolls back, closes the dialog and ends
 * the command; any other exception rolls back only that pass.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Assist;
using CydaRio.Assist;
using HYTools;
using System.Runtime.InteropServices;


namespace CydaRio.DimensionModule
{
    #region 图墙标注 OK !!!
    [RegenerationAttribute( Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    [TransactionAttribute( Autodesk.Revit.Attributes.TransactionMode.Manual )]
    public class CmdQuickDim : HYCommandManual
    {
        /// <summary>
        /// This is static, so the handle made on the first run is reused by every later run in the
        /// same session.
        /// </summary>
        public static WindowHandle _hWndRevit;
        //--> 引用DLL
        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

        //--> 外部执行 OK
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            //--> 初始化  
            if (_hWndRevit == null)
            {
                #region 设置窗口父类为Revit窗口
                System.Diagnostics.Process rvitPross = System.Diagnostics.Process.GetCurrentProcess();
                IntPtr rvtPtr = rvitPross.MainWindowHandle;
                _hWndRevit = new WindowHandle(rvtPtr);
                #endregion 
            }

            #region 建立窗口并提供Revit文档操作对象
            //--------------------> 激活窗口
            DlgQuickDim dlg = new DlgQuickDim(m_doc);
            dlg.Show(_hWndRevit);
            #endregion


            //弹出窗口  模拟其他方式进入 解决第一次进入鼠标状态没有改变的问题
            int WM_SETFOCUS = 0x0007;
            // WM_SETFOCUS is sent to Revit's main window right after the modeless dialog is shown.
            SendMessage(_hWndRevit.Handle, WM_SETFOCUS, System.IntPtr.Zero, System.IntPtr.Zero);

            //--------------------> 操作设计
            while (true)
            {
                //--> 开启事务操作
                Transaction tx = new Transaction(m_doc, "quickdim");
                // Every pass gets a new transaction. A non-straight reference or an exception
                // rolls it back, and a successful pass regenerates and commits it.
                tx.Start();

                #region 过滤器建立
                //--------------------> 选择墙体或轴线
                AxisFilter af = new AxisFilter();
                //--------------------# 选择标注参照对象（基准直线）
                List<Element> referenceElements = new List<Element>();
                #endregion

                #region 选取元素 
                try
                {
                    #region 选择标注参考对象
                    //--------------------> 添加选择过滤器
                    AxisAndWallFilter sf = new AxisAndWallFilter();
                    // AxisAndWallFilter limits this first pick. The resulting element is expected
                    // to be a Grid or a Wall.
                    Reference refFirst = m_uiDoc.Selection.PickObject(Autodesk.Revit.UI.Selection.ObjectType.Element, 
                        sf, "请选择参照【直线型】轴线或墙体：");
                    Element elmtFirst = m_doc.GetElement(refFirst);
                    
                    //-->提取参照线
                    Autodesk.Revit.DB.Line lineFirst = null;
                    if (elmtFirst is Autodesk.Revit.DB.Grid)
                    {
                        Grid g = elmtFirst as Grid;
                        Curve c = g.Curve;
                        lineFirst = c as Autodesk.Revit.DB.Line;
                    }
                    else if (elmtFirst is Wall)
                    {
                        Wall w = elmtFirst as Wall;
                        Curve c = global::Assist.WallAssistFunc.GetWallCurve(w);
                        lineFirst = c as Autodesk.Revit.DB.Line;
                    }
                    // Reaching here means the reference curve could not be cast to a Line, for
                    // example an arc grid or a curved wall, so the pass is rolled back and the
                    // loop asks again.
                    if (lineFirst == null)
                    {
                        MessageBox.Show("请选择【直线型】参照轴线或墙体！");
                        tx.RollBack();
                        continue;
                    }

                    XYZ ptStart = lineFirst.get_EndPoint(0);
                    XYZ ptEnd = lineFirst.get_EndPoint(1);
                    // This direction drives the parallel tests on grids and faces and also sets
                    // the direction of the dimension line.
                    XYZ vtRelationVector = ptEnd - ptStart;
                    #endregion

                    #region 选择标注对象
                    // No filter is applied here. Picked elements that are not grids, straight
                    // walls or columns add no references.
                    IList<Reference> referList = m_uiDoc.Selection.PickObjects(Autodesk.Revit.UI.Selection.ObjectType.Element,
                        "请选择需要进行标注的对象（只支持直线型对象）：");
                    foreach (Reference elemRefer in referList)
                    {
                        referenceElements.Add(m_doc.GetElement(elemRefer));
                    }
                    #endregion

                    #region 选择标注位置
                    XYZ ptSelected = m_uiDoc.Selection.PickPoint("请选择标注位置：");
                    #endregion

                    #region 由标注参考对象获取标注的参考对象(注意平台和从墙体中取向)
                    //--------->对象数组
                    ReferenceArray arDimRefs = new ReferenceArray();
                    //->y用于记录剔除重复相交点集，比如圆柱柱子
                    DoubleArray arDist = new DoubleArray();

                    foreach (Element elem in referenceElements)
                    {
                        #region 轴线
                        Grid gd = elem as Grid;
                        if (gd!=null)
                        {
                            GetGridDimRef(gd, vtRelationVector,ref arDimRefs);
                        }
                        #endregion

                        #region 墙体
                        Wall wall = elem as Wall;
                        if(wall!= null)
                        {
                            GetWallDimRefs(wall, ptStart, ptEnd,ref arDimRefs,ref arDist);
                        }
                        #endregion

                        #region 族实例按照面标注
                        FamilyInstance fi = elem as FamilyInstance;
                        if (fi != null)
                        {
                            GetFamilyInstanceDimRefs(fi, ptStart, ptEnd, ref arDimRefs,ref arDist);
                        }
                        #endregion
                    }
                    #endregion

                    #region 创建标注对象
                    //旋转90度
                    Transform tf = Transform.get_Rotation(XYZ.Zero, XYZ.BasisZ, Math.PI / 2);
                    //代码的标注创建需要考虑点的偏移位置
                    XYZ pt_0 = ptSelected;
                    XYZ pt_1 = pt_0 + tf.OfVector(vtRelationVector);
                    Autodesk.Revit.DB.Line line = m_app.Create.NewLineBound(pt_0, pt_1);
                    // The dimension type is looked up by the name chosen in the dialog.
                    DimensionType dt = AssistFunc.GetDimTypeByName(m_doc, dlg.m_sDimType);

                  //判断类型 0 需要考虑偏移
                  if (dlg.m_nDimType == 0)
                  {
                      Dimension dim = m_doc.Create.NewDimension(m_doc.ActiveView, line, arDimRefs, dt);
                      ReferenceArray arfinal = dim.References;
                      //只需要保留首尾两个标注
                      ReferenceArray arFinal = new ReferenceArray();
                      arFinal.Append(arfinal[0]);
                      arFinal.Append(arfinal[arfinal.Size - 1]);
                      //计算偏移
                      XYZ ptClosest = CurveAssistFunc.GetClosestPointTo(m_uiApp, line, ptStart, true);
                      // The unit vector runs from the reference start toward its closest point on
                      // the dimension line, so moving along it pushes the overall dimension away
                      // from the reference.
                      XYZ vtOffset = (ptClosest - ptStart).Normalize();
                      // The offset is the text size times 300. A 2.5 mm text size, about 0.0082
                      // ft, gives about 2.46 ft, which is 750 mm.
                      double dOffset = dt.get_Parameter(BuiltInParameter.TEXT_SIZE).AsDouble() * 300;
                    
                      pt_0 = pt_0+vtOffset*dOffset;
                      pt_1 = pt_1+vtOffset*dOffset;
                      line = m_app.Create.NewLineBound(pt_0, pt_1);
                      //create 3
                      m_doc.Create.NewDimension(m_doc.ActiveView, line, arFinal, dt);
                  }
                  else if (dlg.m_nDimType == 1)
                  {
                      //create 1
                      Dimension dim = m_doc.Create.NewDimension(m_doc.ActiveView, line, arDimRefs, dt);
                      ReferenceArray arfinal = dim.References;
                      ReferenceArray arFinal = new ReferenceArray();
                      arFinal.Append(arfinal[0]);
                      arFinal.Append(arfinal[arfinal.Size - 1]);
                      //create 2 : delete 1
                      m_doc.Create.NewDimension(m_doc.ActiveView, line, arFinal, dt);
                      m_doc.Delete(dim);
                  }
                  else if (dlg.m_nDimType == 2)
                  {
                      // In mode 2 only the full chain of references is dimensioned.
                      m_doc.Create.NewDimension(m_doc.ActiveView, line, arDimRefs, dt);
                  }
                    #endregion
                }
                #region 异常处理
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {
                    // Cancelling any pick ends the whole command and rolls back only the pass in
                    // progress; passes already committed stay in place.
                    tx.RollBack();
                    dlg.Close();
                    return Result.Succeeded;
                }
                catch (Exception e)
                {
                    // Each failure overwrites message, and the loop starts a fresh pass.
                    message = e.Message;
                    tx.RollBack();
                    continue; 
                }
                #endregion
                #endregion

                //--------------------> 刷新文档
                m_doc.Regenerate();
                //--> 事务提交
                tx.Commit();
            }
        //end function   
        }
        #region 私有成员函数
        //--> 获取轴线参考
        private Boolean GetGridDimRef(Grid g, XYZ vtRef, ref ReferenceArray arDimRefs)
        {
            Autodesk.Revit.DB.Line ln = g.Curve as Autodesk.Revit.DB.Line;
            if (ln != null)
            {
                XYZ vt = ln.get_EndPoint(1) - ln.get_EndPoint(0);
                if (GeoUtil.IsParallel(vtRef,vt))
                {
                    arDimRefs.Append(g.Curve.Reference);
                }
            }
            return true;

        }

        //--> 获取墙体参考
        private Boolean GetWallDimRefs(Wall w, XYZ ptStart, XYZ ptEnd, ref ReferenceArray arDimRefs, ref DoubleArray arDist)
        {
            //--------------------> 墙类型判断
            if (WallAssistFunc.GetWallCurveType(w) == WallCurveType.eLineWall)
            {
                GetElementFaceDimRefs(w, ptStart, ptEnd, ref arDimRefs, ref arDist);
            }
            return true;
        }
        
        //--> 获取柱族实例的参考
        private Boolean GetFamilyInstanceDimRefs(FamilyInstance f, XYZ ptStart, XYZ ptEnd, ref ReferenceArray arDimRefs, ref DoubleArray arDist)
        {
            Category c = f.Category;
            BuiltInCategory bic = (BuiltInCategory)c.Id.IntegerValue;
            // Only Columns and StructuralColumns instances contribute faces; other family
            // instances are skipped.
            Boolean bIsComponent = (bic == BuiltInCategory.OST_Columns || bic == BuiltInCategory.OST_StructuralColumns);
            if (bIsComponent)
            {
                GetElementFaceDimRefs(f, ptStart, ptEnd, ref arDimRefs, ref arDist);
            }
            return true;
        }

        //--> 获取元素面参照OK
        private Boolean GetElementFaceDimRefs (Element e, XYZ ptStart, XYZ ptEnd, 
            ref ReferenceArray arDimRefs, ref DoubleArray arDist)
        {
             //旋转90度
            Transform tf = Transform.get_Rotation(XYZ.Zero, XYZ.BasisZ, Math.PI / 2);

            //--------------------> 获取对象表面参照
            FaceArray fa = ElementAssistFunc.GetElementFaces(m_uiApp, m_doc, e);

            //--------------------> 求方向向量
            XYZ vtRelationVector = ptEnd - ptStart;
            // This is a far point 1,000,000 mm to one side of the reference line. Measuring every
            // face from the same far point makes faces lying in one plane give equal distances.
            XYZ ptConvert = ptStart - tf.OfVector(vtRelationVector).Normalize() * AssistFunc.mmToFeet(1000000);


            //--------------------> 准备值
            foreach (Autodesk.Revit.DB.Face f in fa)
            {
                EdgeArray ea = f.EdgeLoops[0];
                Edge ed = ea[0];
                XYZ pt_0 = ed.AsCurve().get_EndPoint(0);
                // The normal is sampled at the midpoint of the first edge of the first edge loop,
                // which stands for the whole face; that is exact only for planar faces.
                UV uvPoint = ed.EvaluateOnFace(0.5, f);
                XYZ vector = f.ComputeNormal(uvPoint);

                vector = tf.OfVector(vector);
                //平行即表示面
                if (GeoUtil.IsParallel(vtRelationVector, vector))
                {
                    double dist = GetPointDistaceToFace(f, ptConvert);
                  
                    //角点去重
                    Boolean bFound = false;
                    foreach (double ds in arDist)
                    {
                      // Two distances within 0.1 mm count as the same position, so for example a
                      // face shared at a corner is referenced only once.
                      if (GeoUtil.IsEqual(ds, dist, AssistFunc.mmToFeet(0.1)))
                      {
                         bFound = true;
                         break;
                      }
                    }
                    if(!bFound)
                    {
                        arDimRefs.Append(f.Reference);
                        arDist.Append(ref dist);
                    }
                }
            }
            return true;
        }
        

        //--> 获取直线上与标点的最近点
        private XYZ GetClosestPointTo(Autodesk.Revit.DB.Line l, XYZ ptSrc)
        {
            XYZ ptResult = null;
            XYZ sp = l.get_EndPoint(0);
            XYZ ep = l.get_EndPoint(1);

            double nu = (ep.X - sp.X) * (sp.X - ptSrc.X) + (ep.Y - sp.Y) * (sp.Y - ptSrc.Y) +
                        (ep.Z - sp.Z) * (sp.Z - ptSrc.Z);
            double de = Math.Pow(ep.X - sp.X, 2) + Math.Pow(ep.Y - sp.Y, 2) + Math.Pow(ep.Z - sp.Z, 2);

            double dGradValue = nu / de;
            ptResult = new XYZ((dGradValue * (ep.X - sp.X) + sp.X), (dGradValue * (ep.Y - sp.Y) + sp.Y),
                (dGradValue * (ep.Z - sp.Z) + sp.Z));

            return ptResult;
        }

        //--> 计算任一点到面的距离值
        private double GetPointDistaceToFace(Autodesk.Revit.DB.Face face, XYZ ptSrc)
        {

            EdgeArray ea = face.EdgeLoops[0];
            Edge ed = ea[0];
            XYZ pt_0 = ed.AsCurve().get_EndPoint(0);
            UV uvPoint = ed.EvaluateOnFace(0.5, face);
            XYZ vector = face.ComputeNormal(uvPoint);
            XYZ vt = ptSrc - pt_0;

            return Math.Abs(vt.DotProduct(vector));
        }
        #endregion

    }
    #endregion

}
