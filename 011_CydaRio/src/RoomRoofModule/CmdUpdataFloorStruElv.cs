/*
 * Rewrites the elevation text on every floor in the document, using the same calculation as the
 * floor tagging command. The finished value is the level elevation plus the floor's height offset.
 * The structural value subtracts the widths of the compound layers that come before the first
 * Structure layer. The results go into each floor's Comments, as a structural value in
 * parentheses, and its Mark, as a finished value padded with spaces. No tags are created, moved or
 * deleted here.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using CydaRio.Assist;
using Assist;



namespace CydaRio.RoomRoofModule
{
    /// <summary>
    /// 更新上下标高
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdUpdataFloorStruElv : HYCommandAuto
    {
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {

            //1 获取当前文档内所有楼板
            FilteredElementCollector col = new FilteredElementCollector(m_doc);

            // Takes all floors in the document, whatever their level or view.
            IList<Element> lst = col.OfClass(typeof(Floor)).ToElements();

            //0.1 标高偏移
            double offset;

            foreach (Element ele in lst)
            {
                // The offset is reset for each floor so that layer widths do not carry over from
                // the floor before.
                offset = 0;

                Floor floor = ele as Floor;
                if (floor != null)
                {
                    //2.1楼板对象底标高
                    double dbase = floor.Level.Elevation;

                    //2.2楼板对象上标高偏移 (mm)
                    double uOffsetView = floor.get_Parameter(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM).AsDouble();

                    //3.0计算偏移高度 
                    FloorType ftype = floor.FloorType;
                    CompoundStructure cs = ftype.GetCompoundStructure();
                    IList<CompoundStructureLayer> csLayers = cs.GetLayers();
                    // The loop stops at the first Structure layer; if there is none, the widths of
                    // all layers are summed.
                    foreach (CompoundStructureLayer csLayer in csLayers)
                    {
                        if (csLayer.Function == MaterialFunctionAssignment.Structure)
                        {
                            break;
                        }
                        offset += csLayer.Width;
                    }
                    //3.1 计算结构标高 mm
                    double dStruct = dbase + uOffsetView - offset;

                    string sElStruct = "(" + AssistFunc.feetToMM(dStruct).ToString("0") + ")";

                    // The finished text includes the height offset, as does the structural text.
                    // Example: level 0, offset 100 mm, 30 mm finish gives "(70)" and
                    // " 100 ".
                    string sElArch = " " + AssistFunc.feetToMM(dbase + uOffsetView).ToString("0")+" ";


                    // Both parameters are overwritten on each run, so any earlier text in Comments
                    // or Mark is replaced.
                    Parameter UpperElevPara = floor.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);

                    UpperElevPara.Set(sElStruct);

                    Parameter BaseElevPara = floor.get_Parameter(BuiltInParameter.ALL_MODEL_MARK);

                    BaseElevPara.Set(sElArch);
                }
            }


            // Nothing here catches exceptions, so an error on any floor leaves the method before
            // it reaches this return.
            return Result.Succeeded;
        }
    }
}
