/*
 * Builds a column family whose cross-section comes from profile loops instead of width and depth
 * parameters. The constructor removes the inherited width and depth parameters. CreateExtrusion
 * extrudes every profile loop set from the bottom reference plane, AddAlignments locks the first
 * extrusion's top and bottom faces to the upper and lower levels, and AddSymbols adds one family
 * type per symbol. Reference planes, parameters and dimensions are accepted as no-op successes.
 * AddAlignments reads m_ExtrusionList[0], so CreateExtrusion must already have produced at least
 * one extrusion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using CydaRio.AxisModule;
using CydaRio.ImportStructureProject;
using Autodesk.Revit.UI;
using CydaRio.ColumnModule.DataDefine;

namespace CydaRio.ColumnModule
{
    /// <summary>
    /// create irregular column famiy file
    /// </summary>
    public class IrregularColumnFamilyCreator : ColumnFamilyCreator
    {
        public IrregularColumnFamilyCreator(ExternalCommandData cmdData, ColumnFamily familyInfos, ElementId materialId, Autodesk.Revit.DB.Document familyDocument)
            : base(cmdData, familyInfos, materialId, familyDocument)
        {
            // The shape is driven by profile curves, and no reference plane or dimension here uses
            // these parameters, so they are dropped right after the base constructor has set the
            // family up.
            m_FamilyDocument.FamilyManager.RemoveParameter(m_Width);
            m_FamilyDocument.FamilyManager.RemoveParameter(m_Depth);
        }
        public override Result AddReferencePlanes(ref string message)
        {
            return Result.Succeeded;
        }

        /// <summary>
        /// A loop set whose extrusion throws is skipped and the next one is tried, but a null
        /// result stops the method with Failed. If every set throws, the list stays empty and the
        /// count check below reports Failed.
        /// </summary>
        public override Result CreateExtrusion(ref string message)
        {
            List<Autodesk.Revit.DB.CurveArrArray> theCurveArray = CreateProfileShape();
            foreach (CurveArrArray curves in theCurveArray)
            {
                    // Each loop set gets its own sketch plane on the bottom reference plane.
                    SketchPlane plane = m_FamilyDocument.FamilyCreate.NewSketchPlane(m_BottomRefPlane.Plane);
                    // This fixed height is only the starting extent; AddAlignments then locks the
                    // top and bottom faces to the levels.
                    double height =  Common.MMtoIntch(4000);
                    bool isSolid = true;
                    Extrusion extrusion = null;
                    try
                    {
                        extrusion = m_FamilyDocument.FamilyCreate.NewExtrusion(isSolid, curves, plane, height);
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    
                    if (extrusion == null)
                    {
                        message = "create extrusion failed";
                        return Result.Failed;
                    }
                    m_ExtrusionList.Add(extrusion);
            }
            if (m_ExtrusionList.Count < 1)
            {
                return Result.Failed;
            }
            return Result.Succeeded;
        }

        public override Result AddAlignments(ref string message)
        {
            // Only the first extrusion is aligned. Its faces are picked in the front view by
            // normal: +Z for the face locked to the upper level, -Z for the lower one.
            Face planefaceUp = GetExtrusionPlaneFace(m_ExtrusionList[0], m_FrontView, XYZ.BasisZ);
            Reference referenceUp = m_UpperLevel.PlaneReference;
            m_FamilyDocument.FamilyCreate.NewAlignment(m_FrontView, referenceUp, planefaceUp.Reference);

            Face planefaceLow = GetExtrusionPlaneFace(m_ExtrusionList[0], m_FrontView, -XYZ.BasisZ);
            Reference referenceLower = m_LowerLevel.PlaneReference;
            m_FamilyDocument.FamilyCreate.NewAlignment(m_FrontView, referenceLower, planefaceLow.Reference);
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
        /// Each symbol name becomes a new family type and is made current. The first exception
        /// stops the loop and returns its message with Failed, and types added before it stay in
        /// the document.
        /// </summary>
        public override Result AddSymbols(ref string message)
        {
            List<ColumnSymbol> symbols = m_FamilyInfos.Symbols;
            foreach (ColumnSymbol symbol in symbols)
            {
                string name = symbol.Name;
                FamilyManager familyManager;
                DisplayUnit displayUnit = m_FamilyDocument.DisplayUnitSystem;
                try
                {
                    familyManager = m_FamilyDocument.FamilyManager;
                    FamilyType newcolumnType = familyManager.NewType(name);
                    familyManager.CurrentType = newcolumnType;
                }
                catch (Exception ex)
                {
                    message = ex.Message;
                    return Result.Failed;
                }
            }
            return Result.Succeeded;
        }
    }
}
