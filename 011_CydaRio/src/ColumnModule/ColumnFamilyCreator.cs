/*
 * Provides the shared base for column family builders that work on an already open family
 * document. The constructor looks up the template's standard views, levels, reference planes and
 * the depth and width parameters by their Chinese or English names and stores them in protected
 * fields for subclasses; any element whose name is not found leaves its field null. Subclasses
 * supply the build steps, from reference planes and extrusion through alignments, parameters,
 * dimensions and symbols, as abstract methods. Shared helpers turn the column's edge loops into
 * profile curves, find the planar face of an extrusion whose normal equals a given direction, and
 * add a dimension between two planar faces inside a sub-transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using CydaRio.AxisModule;
using CydaRio.ImportStructureProject;
using Autodesk.Revit.Creation;
using Autodesk.Revit.ApplicationServices;
using CydaRio.ColumnModule.DataDefine;

namespace CydaRio.ColumnModule
{
    /// <summary>
    /// Holds the family document, its creation factory and the template elements found by name as
    /// protected state, which the subclass steps read instead of searching the document again.
    /// </summary>
    public abstract class ColumnFamilyCreator
    {
        protected ExternalCommandData m_Revit;
        protected Autodesk.Revit.DB.Document m_FamilyDocument;
        protected ColumnFamily m_FamilyInfos;
        protected ElementId m_MaterialId;
        protected Autodesk.Revit.ApplicationServices.Application m_RevitApp;
        protected FamilyItemFactory m_FamilyItemFactory;

        /// <summary>
        /// 族文档模板中的前视图
        /// </summary>
        protected View m_FrontView = null;
        /// <summary>
        /// 族文档模板中的右视图
        /// </summary>
        protected View m_RightView = null;
        /// <summary>
        /// 族文档模板中的低于参照标高视图
        /// </summary>
        protected View m_LowerLevelView = null;
        /// <summary>
        /// 低于参照标高
        /// </summary>
        protected Level m_LowerLevel = null;
        /// <summary>
        /// 高于参照标高
        /// </summary>
        protected Level m_UpperLevel = null;
        /// <summary>
        /// 族文档模板中的中心（前/后）参照平面
        /// </summary>
        protected ReferencePlane m_MiddleFBRefPlane = null;
        /// <summary>
        /// 族文档模板中的中心（左／右）参照平面
        /// </summary>
        protected ReferencePlane m_MiddleLRFefPlace = null;
        /// <summary>
        /// 族文档模板中的左参照平面
        /// </summary>
        protected ReferencePlane m_LeftRefPlane = null;
        /// <summary>
        /// 族文档模板中的右参照平面
        /// </summary>
        protected ReferencePlane m_RightRefPlace = null;
        /// <summary>
        /// 族文档模板中的前参照平面
        /// </summary>
        protected ReferencePlane m_FrontRefPlane = null;
        /// <summary>
        /// 族文档模板中的后参照平面
        /// </summary>
        protected ReferencePlane m_BackRefPlane = null;
        /// <summary>
        /// 族文档模板中的底部参照平面
        /// </summary>
        protected ReferencePlane m_BottomRefPlane = null;

        /// <summary>
        /// 族文档中的深度参数
        /// </summary>
        protected FamilyParameter m_Depth = null;
        /// <summary>
        /// 族文档中的宽度参数
        /// </summary>
        protected FamilyParameter m_Width = null;

        /// <summary>
        /// 拉伸体集合
        /// </summary>
        protected List<Extrusion> m_ExtrusionList = new List<Extrusion>();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="cmdData">commandData参数</param>
        /// <param name="familyInfos">族数据</param>
        /// <param name="materialId">材质Id对象</param>
        /// <param name="familyDocument">族文档</param>
        public ColumnFamilyCreator(ExternalCommandData cmdData, ColumnFamily familyInfos, ElementId materialId, Autodesk.Revit.DB.Document familyDocument)
        {
            m_Revit = cmdData;
            m_RevitApp = m_Revit.Application.Application;
            m_FamilyDocument = familyDocument;
            m_FamilyInfos = familyInfos;
            m_MaterialId = materialId;

            m_FamilyItemFactory = m_FamilyDocument.FamilyCreate;

            // Template lookup runs in the base constructor, so the protected fields are filled
            // before any subclass step can run; its Result is not checked, and the method as
            // written returns Succeeded in every case.
            GetDocumentTemplateInfos();
        }

        /// <summary>
        /// 获取族文档模板中的视图、平面、深度和宽度信息
        /// </summary>
        /// <returns>返回执行结果</returns>
        protected Result GetDocumentTemplateInfos()
        {
            // Views are matched by exact name in either language; when more than one view has a
            // matching name, the one listed last overwrites the earlier ones.
            List<View> viewList = Utility.GetElements<View>(m_FamilyDocument);

            foreach (View view in viewList)
            {
                if (view.Name.CompareTo("前") == 0 || view.Name.CompareTo("Front") == 0)
                {
                    m_FrontView = view;
                }
                else if (view.Name.CompareTo("右") == 0 || view.Name.CompareTo("Right") == 0)
                {
                    m_RightView = view;
                }
                else if (view.Name.CompareTo("低于参照标高") == 0 || view.Name.CompareTo("Lower Ref. Level") == 0)
                {
                    // Only a floor plan view is taken for the lower level name; other view types
                    // that have the same name are skipped.
                    if (view.ViewType == ViewType.FloorPlan)
                    {
                        m_LowerLevelView = view;
                    }

                }
            }

            List<Level> levelList = Utility.GetElements<Level>(m_FamilyDocument);

            foreach (Level level in levelList)
            {
                // Each level is matched by its Chinese or English name, and continue moves on once
                // a level has been assigned.
                if (level.Name.CompareTo("低于参照标高") == 0 || level.Name.CompareTo("Lower Ref. Level") == 0)
                {
                    m_LowerLevel = level;
                    continue;
                }

                if (level.Name.CompareTo("高于参照标高") == 0 || level.Name.CompareTo("Upper Ref. Level") == 0)
                {
                    m_UpperLevel = level;
                    continue;
                }
            }

            List<ReferencePlane> refPlaneList = Utility.GetElements<ReferencePlane>(m_FamilyDocument);

            foreach (ReferencePlane refPlane in refPlaneList)
            {
                // Each reference plane is compared against the template names in turn; a plane
                // named 参照平面 or Reference Plane is stored as the bottom plane, and planes with no
                // listed name are ignored.
                if (refPlane.Name.CompareTo("参照平面") == 0 || refPlane.Name.CompareTo("Reference Plane") == 0)
                {
                    m_BottomRefPlane = refPlane;
                }
                else if (refPlane.Name.CompareTo("中心(前/后)") == 0 || refPlane.Name.CompareTo("Center (Front/Back)") == 0)
                {
                    m_MiddleFBRefPlane = refPlane;
                }
                else if (refPlane.Name.CompareTo("中心(左/右)") == 0 || refPlane.Name.CompareTo("Center (Left/Right)") == 0)
                {
                    m_MiddleLRFefPlace = refPlane;
                }
                else if (refPlane.Name.CompareTo("左") == 0 || refPlane.Name.CompareTo("Left") == 0)
                {
                    m_LeftRefPlane = refPlane;
                }
                else if (refPlane.Name.CompareTo("右") == 0 || refPlane.Name.CompareTo("Right") == 0)
                {
                    m_RightRefPlace = refPlane;
                }
                else if (refPlane.Name.CompareTo("前") == 0 || refPlane.Name.CompareTo("Front") == 0)
                {
                    m_FrontRefPlane = refPlane;
                }
                else if (refPlane.Name.CompareTo("后面") == 0 || refPlane.Name.CompareTo("Back") == 0)
                {
                    m_BackRefPlane = refPlane;
                }
            }

            // Each parameter is looked up by its Chinese name first and by its English name only
            // when that returns null, so a template in either language works; if neither name
            // exists, the field stays null.
            m_Depth = m_FamilyDocument.FamilyManager.get_Parameter("深度");
            if (null == m_Depth)
            {
                m_Depth = m_FamilyDocument.FamilyManager.get_Parameter("Depth");
            }
            m_Width = m_FamilyDocument.FamilyManager.get_Parameter("宽度");
            if (null == m_Width)
            {
                m_Width = m_FamilyDocument.FamilyManager.get_Parameter("Width");
            }

            return Result.Succeeded;
        }

        /// <summary>
        /// 创建扫描轮廓的轮廓线 --- 由定义的外部向内部的封闭多段线 ---
        /// </summary>
        /// <returns></returns>
        protected virtual List<CurveArrArray> CreateProfileShape()
        {
            // Profiles come from the column data's edge loops using the application's creation
            // services; the method is virtual so a subclass can build a different profile.
            return m_FamilyInfos.GetCurvesByEdgeLoops(m_RevitApp);
        }

        /// <summary>
        /// 获取拉伸体的与指定平面平行的面
        /// </summary>
        /// <param name="extrusion">拉伸体</param>
        /// <param name="view">族文档模板中的视图</param>
        /// <param name="planeFaceNormal">指定平面的法向</param>
        /// <param name="refPlane">指定平面</param>
        /// <returns>与指定平面平行的面</returns>
        protected Face GetExtrusionPlaneFace(Extrusion extrusion, View view, XYZ planeFaceNormal, ReferencePlane refPlane)
        {
            return GetExtrusionPlaneFace(extrusion, view, planeFaceNormal);
        }

        /// <summary>
        /// 获取拉伸体的与指定平面平行的面
        /// </summary>
        /// <param name="extrusion">拉伸体</param>
        /// <param name="view">族文档模板中的视图</param>
        /// <param name="planeFaceNormal">指定平面的法向</param>
        /// <returns>与指定平面平行的面</returns>
        protected Face GetExtrusionPlaneFace(Extrusion extrusion, View view, XYZ planeFaceNormal)
        {
            // Returns null when the extrusion is not solid (a void) or when no planar face of its
            // solid has the requested normal.
            Face extrusionFrontFace = null;
            FaceArray extrusionFaceArray = null;

            if (extrusion.IsSolid)
            {
                Autodesk.Revit.DB.Options geoOption = new Autodesk.Revit.DB.Options();
                // ComputeReferences makes the returned faces carry references, which AddDimension
                // needs in order to dimension to them; the geometry is taken as the given view
                // shows it.
                geoOption.ComputeReferences = true;
                geoOption.View = view;

                GeometryObjectArray geoArray = global::Assist.RevitVersionFuncs.GetGeometryObjectArray(extrusion.get_Geometry(geoOption));

                foreach (GeometryObject geoObj in geoArray)
                {
                    // If the geometry holds more than one solid, only the faces of the last one
                    // are kept for the search below.
                    if (geoObj is Solid)
                    {
                        Solid solid = geoObj as Solid;
                        extrusionFaceArray = solid.Faces;
                    }
                }

                foreach (Face face in extrusionFaceArray)
                {
                    // Only planar faces are tested, because the normal comparison below relies on
                    // a single normal per face.
                    if (face.GetType() != typeof(PlanarFace))
                    {
                        continue;
                    }

                    // A face matches when its normal minus the wanted normal has zero length
                    // within the tolerance of Geometry.IsEqual, so the direction must match and
                    // not just the line: for a wanted normal (0,-1,0), a face with (0,1,0) gives a
                    // difference of length 2 and is skipped, while (0,-1,0) gives 0 and is
                    // returned, ending the search.
                    XYZ normal = Utility.GetNormalWithFace(face) - planeFaceNormal;
                    if (Geometry.IsEqual(normal.GetLength(), 0.0))
                    {
                        extrusionFrontFace = face;
                        break;
                    }
                }
            }

            return extrusionFrontFace;
        }

        /// <summary>
        /// Each abstract step reports failure through its Result and puts the reason into message
        /// for the caller.
        /// </summary>
        public abstract Result AddReferencePlanes(ref string message);

        public abstract Result CreateExtrusion(ref string message);

        /// <summary>
        /// 拉伸体与参照平面对齐
        /// </summary>
        /// <param name="message">执行失败的错误信息</param>
        /// <returns>返回添加结果</returns>
        public abstract Result AddAlignments(ref string message);

        /// <summary>
        /// 添加族文档中的参数
        /// </summary>
        /// <param name="message">执行失败的错误信息</param>
        /// <returns>返回添加结果</returns>
        public abstract Result AddParameters(ref string message);

        /// <summary>
        /// 给拉伸体添加尺寸
        /// </summary>
        /// <param name="message">执行失败的错误信息</param>
        /// <returns>返回添加结果</returns>
        public abstract Result AddDimensions(ref string message);

        /// <summary>
        /// 创建族类型
        /// </summary>
        /// <param name="message">执行失败的错误信息</param>
        /// <returns>返回创建族类型的结果</returns>
        public abstract Result AddSymbols(ref string message);

        /// <summary>
        /// Dimensions the distance between two planar faces along the normal of the first face;
        /// both faces are cast to PlanarFace, so they must come from a search such as
        /// GetExtrusionPlaneFace.
        /// </summary>
        protected Autodesk.Revit.DB.Dimension AddDimension(View view, Face face1, Face face2)
        {
            ReferenceArray refArray = new ReferenceArray();

            PlanarFace pFace1 = face1 as PlanarFace;
            Reference r1 = pFace1.Reference;

            PlanarFace pFace2 = face2 as PlanarFace;
            Reference r2 = pFace2.Reference;
            if (r1 != null && r2 != null)
            {
                refArray.Append(r1);
                refArray.Append(r2);
            }

            XYZ startPoint = new XYZ(pFace1.Origin.X, pFace1.Origin.Y, pFace1.Origin.Z);
            XYZ faceNormal = Utility.GetNormalWithFace(pFace1);
            XYZ endPoint = startPoint + faceNormal * (pFace2.Origin - startPoint).DotProduct(faceNormal);

            // A SubTransaction can only start inside a transaction that is already open, so the
            // caller must have one running on the family document.
            SubTransaction transDim = new SubTransaction(m_FamilyDocument);
            transDim.Start();
            Line line = m_RevitApp.Create.NewLineBound(startPoint, endPoint);
            // The dimension is placed in the given view along the computed line and measures
            // between the two face references.
            Autodesk.Revit.DB.Dimension dimension = m_FamilyDocument.FamilyCreate.NewDimension(view, line, refArray);
            transDim.Commit();

            return dimension;
        }
    }
}
