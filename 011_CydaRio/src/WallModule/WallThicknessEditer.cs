/*
 * Creates a copy of a basic wall's type with edited layer widths and assigns that copy to the
 * wall. NewWallType(ref message) picks a wall, checks that it is a basic wall and passes its type
 * to the overload. The overload lists each compound layer's function, label and width in
 * millimetres, and shows EditWallThicknessForm with those rows and all existing wall type names.
 * On OK it duplicates the type under the new name and writes the widths back layer by layer. No
 * transaction is opened here, so the caller must have one running before the document is changed.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Assist;
using CydaRio.Assist;

namespace CydaRio.WallModule
{
    public class WallThicknessEditer
    {
        private ExternalCommandData m_Revit;
        public WallThicknessEditer(ExternalCommandData cmdData)
        {
            m_Revit = cmdData;
        }

        public Result NewWallType(ref string message)
        {
            Selection pSel = m_Revit.Application.ActiveUIDocument.Selection;
            Reference pRef = pSel.PickObject(ObjectType.Element, "选择墙体");
            // A pick cancelled with Esc throws OperationCanceledException, which is not caught
            // here and goes to the caller.
            if (null == pRef)
            {
                return Result.Cancelled;
            }

            Document doc = m_Revit.Application.ActiveUIDocument.Document;
            Element element = doc.GetElement(pRef);
            Wall wallTarget = element as Wall;
            if (null == wallTarget)
            {
                message = "未选中或选择的不是一个墙实体";
                return Result.Cancelled;
            }
            // Only basic walls pass; any other kind is refused with a message and Cancelled.
            if (WallKind.Basic != wallTarget.WallType.Kind)
            {
                message = "本功能只适用于基本墙";
                return Result.Cancelled;
            }
            //create
            WallType newWallType = null;
            if (!NewWallType(wallTarget.WallType, ref newWallType, ref message))
            {
                return Result.Cancelled;
            }
            // Only the wall's type reference changes; the original type stays as it was.
            wallTarget.WallType = newWallType;

            return Result.Succeeded;
        }

        /// <summary>
        /// Returns false when the form is not closed with OK, when no type is produced, or when an
        /// exception occurs, in which case message is set to a naming error text.
        /// </summary>
        public bool NewWallType(WallType refWallType, ref WallType newWallType, ref string message)
        {
            // The same list object goes to the form and later to GetWallType, so the widths
            // written are whatever this list holds after the dialog closes.
            List<WallThicknessInfos> refWallThicknessInfos = GetWallThicknessInfos(refWallType);
            List<string> allWallNames = GetAllWallTypeNames();
            EditWallThicknessForm form = new EditWallThicknessForm(refWallType.Kind, refWallType.Name, refWallThicknessInfos, allWallNames);
            if (form.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return false;
            }

            try
            {
                newWallType = GetWallType(refWallType, form.NewWallTypeName, refWallThicknessInfos, ref message);
                if (null == newWallType)
                {
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                message = "新类型命名有误";
                return false;
            }
        }

        private List<WallThicknessInfos> GetWallThicknessInfos(WallType wallType)
        {
            List<WallThicknessInfos> wallThicknessInfoArray = new List<WallThicknessInfos>();
            CompoundStructure compoundStructure = wallType.GetCompoundStructure();
            // A single row labelled as structure then carries the full type width.
            if (null == compoundStructure)//这一种情况不应该发生，为了保险
            {
                //如有发生，那么只编辑厚度
                double width = AssistFunc.feetToMM(wallType.Width);
                WallThicknessInfos newInfo = new WallThicknessInfos(MaterialFunctionAssignment.Structure, "结构", width);
                wallThicknessInfoArray.Add(newInfo);
                return wallThicknessInfoArray;
            }

            IList<CompoundStructureLayer> arLayers = compoundStructure.GetLayers();
            foreach (CompoundStructureLayer layer in arLayers)
            {
                MaterialFunctionAssignment function = layer.Function;
                // Functions not named in the switch keep an empty label but still get a row, so
                // rows and layers stay one to one.
                string name = "";
                switch (function)
                {
                    case MaterialFunctionAssignment.Finish1:
                        {
                            name = "面层1";
                            break;
                        }
                    case MaterialFunctionAssignment.Finish2:
                        {
                            name = "面层2";
                            break;
                        }
                    case MaterialFunctionAssignment.Insulation:
                        {
                            name = "保温层/空气层";
                            break;
                        }
                    case MaterialFunctionAssignment.Membrane:
                        {
                            name = "涂膜层";
                            break;
                        }
                    case MaterialFunctionAssignment.StructuralDeck:
                        {
                            name = "结构装饰";
                            break;
                        }
                    case MaterialFunctionAssignment.Structure:
                        {
                            name = "结构";
                            break;
                        }
                    case MaterialFunctionAssignment.Substrate:
                        {
                            name = "衬底";
                            break;
                        }
                }

                // e.g. a layer 0.5 ft wide is listed as 152.4 mm.
                double width = AssistFunc.feetToMM(layer.Width);
                WallThicknessInfos newInfo = new WallThicknessInfos(function, name, width);
                wallThicknessInfoArray.Add(newInfo);
            }

            return wallThicknessInfoArray;
        }

        private List<string> GetAllWallTypeNames()
        {
            List<string> names = new List<string>();
            FilteredElementCollector fec = new FilteredElementCollector(m_Revit.Application.ActiveUIDocument.Document);
            IList<Element> elements = fec.OfClass(typeof(WallType)).ToElements();
            foreach (Element element in elements)
            {
                WallType type = element as WallType;

                if (null != type)
                {
                    names.Add(type.Name);
                }
            }
            return names;
        }

        private WallType GetWallType(WallType currentWallType, string newWallTypeName, List<WallThicknessInfos> wallThicknessInfos, ref string message)
        {
            // Duplicate adds the new type to the document; an exception here, such as for a name
            // already in use, is caught by NewWallType.
            WallType type = currentWallType.Duplicate(newWallTypeName) as WallType;
            CompoundStructure compoundStructure = type.GetCompoundStructure();
            // A copy without a compound structure is returned with its widths unchanged.
            if (null != compoundStructure)
            {
                IList<CompoundStructureLayer> arLayers = compoundStructure.GetLayers();
                // Layer i takes row i's width, so the list must match the copy's layers in count
                // and order, as it does when GetWallThicknessInfos built it from the same type.
                for (int i = 0; i < arLayers.Count; i++)
            	{
                    arLayers[i].Width = AssistFunc.mmToFeet(wallThicknessInfos[i].m_Width);
                }

                // The edited layers are written into the structure and the structure back onto the
                // type; the objects from GetLayers and GetCompoundStructure do not change the type
                // by themselves.
                compoundStructure.SetLayers(arLayers);
                type.SetCompoundStructure(compoundStructure);
            }

            return type;
        }

    }
}
