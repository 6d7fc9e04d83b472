/*
 * Builds a stepped solid inside a family document. CreateExtrusion turns each level of loop edges
 * into one closed profile and extrudes it upward from the bottom reference plane. The depth grows
 * by stepHeight per level, and the extrusions are then joined into one element. The family
 * document, bottom plane, form list and Revit data come from the MassingFamilyCreator base.
 * Reference planes, alignments, parameters and dimensions are no-ops returning Succeeded, and
 * AddSymbols only creates one family type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.ExtensibleStorage;

using System.Windows.Forms;

namespace CydaRio.BalAndStepModule.CreateFootstep
{
    //通过拉伸创建台阶
    public class ExtrusionFootstepFamilyCreator : MassingFamilyCreator
    {
        //创建实例
        public ExtrusionFootstepFamilyCreator(ExternalCommandData cmdData, ElementId materialId, Document familyDocument) :
            base(cmdData, materialId, familyDocument)
        {
        }


        //添加参照平面
        public override Result AddReferencePlanes(ref string message)
        {
            return Result.Succeeded;
        }


        //创建拉伸
        public override Result CreateExtrusion(List<List<LoopEdge>> hierarchicalLoopEdge, double stepHeight, ref string message)
        {
            // Create a list of profiles, one loop from each mass  创建多层的截面轮廓列表，每一层看作一个体量
            List<CurveArrArray> profileList = CreateProfileShape(hierarchicalLoopEdge);

            // 1-based level counter; it multiplies stepHeight, so each level is deeper than the
            // one before it.
            int heigth = 0;     //台阶层数

            foreach (CurveArrArray profileShape in profileList)
            {
                heigth++;
                // Every level is sketched on the same bottom plane, so all extrusions start at the
                // base rather than on top of the previous one.
                SketchPlane sketchPlane = m_FamilyDocument.FamilyCreate.NewSketchPlane(m_BottomRefPlane.Plane);

                // Example: with stepHeight 0.5, three levels get depths 0.5, 1.0 and 1.5.
                double height = stepHeight * heigth;
                bool isSolid = true;

                //排除因不能创建stepheight错误
                Extrusion extrusion = null;
                // A throw or a null result from NewExtrusion is reported with the same message,
                // and the remaining levels are not attempted.
                try
                {
                    extrusion = m_FamilyDocument.FamilyCreate.NewExtrusion(isSolid,
                        profileShape, sketchPlane, height);
                }
                catch (Exception)
                {
                    message = "创建台阶失败，截面无法拉伸";
                    return Result.Failed;
                }
                if (extrusion == null)
                {
                    message = "创建台阶失败，截面无法拉伸";
                    return Result.Failed;
                }
                // Collected so all forms can be combined once every level has been extruded.
                m_GenericFormList.Add(extrusion);
            }
            //所有创建的体量进行合并
            if (m_GenericFormList.Count < 1)
            {
                // An empty list, as when no loop levels were passed in, is reported as failure.
                message = "创建台阶失败，截面无法拉伸";
                return Result.Failed;
            }

            // A single form needs no combining; two or more are all merged by CombineElements into
            // one element.
            if (m_GenericFormList.Count > 1)
            {
                CombinableElementArray elemArray = new CombinableElementArray();
                foreach (GenericForm instance in m_GenericFormList)
                {
                    elemArray.Append(instance);
                }
                m_FamilyDocument.CombineElements(elemArray);
            }
            return Result.Succeeded;
        }


        //创建形状
        private List<CurveArrArray> CreateProfileShape(List<List<LoopEdge>> hierarchicalLoopEdge)
        {
            // Each inner list yields one CurveArray holding its edges in list order, wrapped alone
            // in a CurveArrArray, so every level gets exactly one loop.
            List<CurveArrArray> profileList = new List<CurveArrArray>();
            foreach (List<LoopEdge> loopEdges in hierarchicalLoopEdge)
            {
                CurveArrArray curveArray = new CurveArrArray();
                CurveArray curveArr = new CurveArray();

                foreach (LoopEdge loopEdge in loopEdges)
                {
                    // Edges are converted with the application's creation object; consecutive
                    // edges have to meet end to end for the loop to form a closed profile that can
                    // be extruded.
                    curveArr.Append(loopEdge.ConvertToCurve(m_Revit.Application.Application.Create));
                }

                curveArray.Append(curveArr);
                profileList.Add(curveArray);
            }

            return profileList;
        }


        public override Result AddAlignments(ref string message)
        {
            return Result.Succeeded;
        }


        public override Result AddParameters(ref string message)
        {
            return Result.Succeeded;
        }


        public override Result AddDimensions(ref string message)
        {
            return Result.Succeeded;
        }


        /// <summary>
        /// Creates a family type named type1, makes it current and returns the name through
        /// symbolName; any exception is passed back as its message with Failed.
        /// </summary>
        public override Result AddSymbols(ref string symbolName, ref string message)
        {
            try
            {
                FamilyManager familyManager = m_FamilyDocument.FamilyManager;

                symbolName = "type1";
                FamilyType symbol = familyManager.NewType(symbolName);
                familyManager.CurrentType = symbol;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return Result.Failed;
            }
            return Result.Succeeded;
        }

    }
}
