/*
 * Provides an abstract base for building a massing family inside an already open family document.
 * The constructor stores the command data, the material id and the document. It then finds the
 * template's standard views, levels and reference planes by their Chinese or English names, so
 * subclasses can use them when they implement the abstract steps. Subclasses also share two
 * helpers: one finds the planar face of a solid extrusion whose normal matches a given direction,
 * and the other places a dimension between two such faces inside a sub-transaction. Any template
 * element whose name matches none of the known names leaves its field null.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CydaRio.BalAndStepModule.CreateFootstep.Utils;
using Geometry = CydaRio.Ramp.Utils.Geometry;


namespace CydaRio.BalAndStepModule.CreateFootstep
{
    public abstract class MassingFamilyCreator
    {
        /// <summary>
        /// This is kept so the application object can be read from it; m_RevitApp is taken from it
        /// and then supplies NewLineBound in AddDimension.
        /// </summary>
        protected ExternalCommandData m_Revit;
        protected Document m_FamilyDocument;
        protected ElementId m_MaterialId;
        protected Autodesk.Revit.ApplicationServices.Application m_RevitApp;
        protected Autodesk.Revit.Creation.FamilyItemFactory m_FamilyItemFactory;

        // view
        protected View m_FrontView;
        protected View m_RightView;
        protected View m_LowerLevelView;

        //genericFrom list 
        protected List<GenericForm> m_GenericFormList = new List<GenericForm>();



        //Level
        protected Level m_LowerLevel;
        protected Level m_UpperLevel;

        //ReferencePlane
        protected ReferencePlane m_MiddleFBRefPlane;
        protected ReferencePlane m_MiddleLRFefPlace;
        protected ReferencePlane m_LeftRefPlane;
        protected ReferencePlane m_RightRefPlace;
        protected ReferencePlane m_FrontRefPlane;
        protected ReferencePlane m_BackRefPlane;

        // bottom reference plane
        protected ReferencePlane m_BottomRefPlane;




        /// <summary>
        /// Each abstract step returns a Result and can write error text into the message passed by
        /// reference.
        /// </summary>
        public abstract Result AddReferencePlanes(ref string message);
        public abstract Result CreateExtrusion(List<List<LoopEdge>> hierarchicalLoopEdge, double stepHeight, ref String message);
        public abstract Result AddAlignments(ref string message);
        public abstract Result AddParameters(ref string message);
        public abstract Result AddDimensions(ref string message);
        public abstract Result AddSymbols(ref string symbolName, ref string message);

        //ctor
        public MassingFamilyCreator(ExternalCommandData cmdData, ElementId materialId, Document familyDocument)
        {
            m_Revit = cmdData;
            m_RevitApp = m_Revit.Application.Application;
            m_FamilyDocument = familyDocument;
            m_MaterialId = materialId;
            m_FamilyItemFactory = m_FamilyDocument.FamilyCreate;

            // The lookup runs once, at construction. Elements added to the family later are not
            // picked up into these fields.
            GetDocumentTemplateInfos();
        }

        /// <summary>
        /// Names are matched with CompareTo(...) == 0 against a Chinese and an English spelling. If
        /// several elements carry a matching name, the last one enumerated wins. The method returns
        /// Succeeded even when nothing was found.
        /// </summary>
        protected Result GetDocumentTemplateInfos()
        {
            //--------------------> 获取视图对象
            List<View> views = UtilityKit.GetElements<View>(m_FamilyDocument);
            foreach (View v in views)
            {
                //--> 前视图
                if (v.Name.CompareTo("前") == 0 || v.Name.CompareTo("Front") == 0)
                {
                    m_FrontView = v;
                }

                //--> 右视图
                else if (v.Name.CompareTo("右") == 0 || v.Name.CompareTo("Right") == 0)
                {
                    m_RightView = v;
                }

                //--> 低于参照标高视图
                else if (v.Name.CompareTo("低于参照标高") == 0 || v.Name.CompareTo("Lower Ref. Level") == 0)
                {
                    // A view with the lower-level name that is not a floor plan is ignored. In
                    // that case m_LowerLevelView stays null unless some floor plan carries the
                    // name.
                    if (v.ViewType == ViewType.FloorPlan)
                    {
                        m_LowerLevelView = v;
                    }
                }
            }

            //--------------------> 获取标高对象
            List<Level> levels = UtilityKit.GetElements<Level>(m_FamilyDocument);
            foreach (Level lvl in levels)
            {
                //--> 低于参照标高
                if (lvl.Name.CompareTo("低于参照标高") == 0 || lvl.Name.CompareTo("Lower Ref. Level") == 0)
                {
                    m_LowerLevel = lvl;
                }

                //--> 高于参照标高
                else if (lvl.Name.CompareTo("高于参照标高") == 0 || lvl.Name.CompareTo("Upper Ref Level") == 0)
                {
                    m_UpperLevel = lvl;
                }
            }

            //--------------------> 获取参照平面对象
            List<ReferencePlane> refPlanes = UtilityKit.GetElements<ReferencePlane>(m_FamilyDocument);
            // Each name test below is an independent if rather than else-if, so every plane is
            // checked against all seven names.
            foreach (ReferencePlane refPlane in refPlanes)
            {
                //--> 底部参照平面
                if (refPlane.Name.CompareTo("参照平面") == 0 || refPlane.Name.CompareTo("Reference Plane") == 0)
                {
                    m_BottomRefPlane = refPlane;
                }

                //--> 中心(前/后) 参照平面
                if (refPlane.Name.CompareTo("中心(前/后)") == 0 || refPlane.Name.CompareTo("Center (Front/Back)") == 0)
                {
                    m_MiddleFBRefPlane = refPlane;
                }

                //--> 中心(左/右) 参照平面
                if (refPlane.Name.CompareTo("中心(左/右)") == 0 || refPlane.Name.CompareTo("Center (Left/Right)") == 0)
                {
                    m_MiddleLRFefPlace = refPlane;
                }

                //--> 左 参照平面
                if (refPlane.Name.CompareTo("左") == 0 || refPlane.Name.CompareTo("Left") == 0)
                {
                    m_LeftRefPlane = refPlane;
                }

                //--> 右 参照平面
                if (refPlane.Name.CompareTo("右") == 0 || refPlane.Name.CompareTo("Right") == 0)
                {
                    m_RightRefPlace = refPlane;
                }

                //--> 前 参照平面
                if (refPlane.Name.CompareTo("前") == 0 || refPlane.Name.CompareTo("Front") == 0)
                {
                    m_FrontRefPlane = refPlane;
                }

                //--> 后 参照平面
                if (refPlane.Name.CompareTo("后面") == 0 || refPlane.Name.CompareTo("Back") == 0)
                {
                    m_BackRefPlane = refPlane;
                }
            }

            return Result.Succeeded;
        }

        //--> 获取Extrusion拉伸面
        protected Face GetExtrusionPlaneFace(Extrusion extrusion, View view, XYZ planeFaceNormal, ReferencePlane refPlane)
        {
            return GetExtrusionPlaneFace(extrusion, view, planeFaceNormal);
        }

        /// <summary>
        /// Returns null when the extrusion is not solid or when no planar face matches. Geometry is
        /// read with ComputeReferences set, so the faces returned carry references that
        /// AddDimension can use.
        /// </summary>
        protected Face GetExtrusionPlaneFace(Extrusion extrusion, View view, XYZ planeFaceNormal)
        {
            //--> 获取Extrusion拉伸面
            Face planeFace = null;
            FaceArray faces = null;
            if (extrusion.IsSolid)
            {
                Options opt = new Options();
                opt.ComputeReferences = true;
                opt.View = view;
                GeometryObjectArray geometryObjects = global::Assist.RevitVersionFuncs.GetGeometryObjectArray(extrusion.get_Geometry(opt));
                // If the geometry holds more than one Solid, only the faces of the last one are
                // searched.
                foreach (GeometryObject geometryObj in geometryObjects)
                {
                    if (geometryObj is Solid)
                    {
                        Solid solid = geometryObj as Solid;
                        faces = solid.Faces;
                    }
                }

                foreach (Face face in faces)
                {
                    if (face.GetType() != typeof(PlanarFace))
                       continue;
                    // The match requires the same direction, not just a parallel one. For example,
                    // a normal of (0,0,1) tested against (0,0,-1) gives a difference of length 2
                    // and is rejected.
                    XYZ vt = UtilityKit.GetNormalWithFace(face) - planeFaceNormal;
                    if (Geometry.IsEqual(vt.GetLength(), 0))
                    {
                        planeFace = face;
                        // The first matching face wins.
                        break;
                    }
                }
            }
            return planeFace;
        }

        //--> 标注
        protected Dimension AddDimension(View view, Face face1, Face face2)
        {
            ReferenceArray refArray = new ReferenceArray();
            PlanarFace face_0 = face1 as PlanarFace;
            Reference ref0 = face_0.Reference;
            PlanarFace face_1 = face2 as PlanarFace;
            Reference ref1 = face_1.Reference;
            if (ref0 != null && ref1 != null)
            {
                refArray.Append(ref0);
                refArray.Append(ref1);
            }


            // The dimension line starts at face_0's origin with its Y and Z swapped, and it ends
            // at the same X and Z with face_1's origin Z as its Y. For origins (1,2,0) and
            // (1,2,3), the line runs from (1,0,2) to (1,3,2), a length of 3. The two origin Z
            // values must differ or the endpoints coincide.
            XYZ ptStart = new XYZ(face_0.Origin.X, face_0.Origin.Z, face_0.Origin.Y);
            XYZ ptEnd = new XYZ(ptStart.X, face_1.Origin.Z, ptStart.Z);
            // A SubTransaction needs an open Transaction on the family document, so callers must
            // start one before calling this.
            SubTransaction subTx = new SubTransaction(m_FamilyDocument);
            subTx.Start();
            Autodesk.Revit.DB.Line line = m_RevitApp.Create.NewLineBound(ptStart, ptEnd);
            Dimension dim = m_FamilyDocument.FamilyCreate.NewDimension(view, line, refArray);
            subTx.Commit();

            return dim;
        }


        


    }
}
