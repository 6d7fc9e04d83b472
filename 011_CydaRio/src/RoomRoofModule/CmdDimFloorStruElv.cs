/*
 * Tags floors in the current plan view with their structural and finished elevations. After the
 * dialog returns OK, a tag family matching the chosen kind is loaded from a SQLite family library.
 * Floors are then gathered in one of three ways: all floors at the view's level, one pick at a
 * time, or repeated multi-picks. Each floor goes to DimFloor, which computes both elevations,
 * writes them as text into the floor's Comments and Mark parameters, deletes the floor's old tags
 * and places a new one. Each floor runs in its own transaction, and the pick loops end only when
 * the user cancels, which the command counts as success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Attributes;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Exceptions;
using CydaRio.Assist;
using Assist;
using SolneRio.DataManager;
using System.Collections;

namespace CydaRio.RoomRoofModule
{ 
    /// <summary>
    /// 标注楼板ArchStructElv垂直标高命令
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdDimFloorStruElv : HYCommandManual 
    { 


        /// <summary>
        /// 获取标注族
        /// </summary>
        private FamilySymbol getDimSymbol(string ver,DimType dType)
        {
            // Stays null when no family matches; an error in any step goes on to the caller.
            FamilySymbol dimSymbol = null;
            try
            {
                // Opens the structure family library for the running Revit version number, then
                // reaches the tag category through two fixed category-name keys.
                FamilyLibDatabase m_FamilyLibDatabase = FamilyLibDatabase.GetSqliteDB(SubjectType.结构, ver);
                DbCategory m_DbCategory = m_FamilyLibDatabase.CategoryTable["建筑标记"]["楼板标记"];
                if (m_DbCategory == null)
                {
                    throw new Exception("未能在族库中找到楼板标记族，请检查系统族库！");
                }
                List<DbFamily> lstFamily = m_DbCategory.GetAllFamilies(false); //将所有族实例查出放入集合
                string dimTypeFamilyName = "";
                // Only ArchStruct and Arch choose a family name; any other DimType leaves the name
                // empty, which only a family with an empty name would match.
                if (dType == DimType.ArchStruct)
                {
                    dimTypeFamilyName = "标高标记—标高1";
                }
                else if (dType == DimType.Arch)
                {
                    dimTypeFamilyName = "标高标记—标高2";
                }
                foreach (DbFamily m_DbFamily in lstFamily)
                {
                    // Only the first family with a matching name is loaded; the outer loop breaks
                    // right after it.
                    if (m_DbFamily.Name == dimTypeFamilyName)
                    {
                        //1.3 加载族和符号并添加注释元素
                        Family m_Family = m_DbFamily.Load(m_doc);
                        // The loop takes the first symbol in the family and exits, so any other
                        // types in that family are ignored.
                        FamilySymbolSetIterator m_FamilySymbolSetIterator = m_Family.Symbols.ForwardIterator();
                        m_FamilySymbolSetIterator.Reset();
                        while (m_FamilySymbolSetIterator.MoveNext())
                        {
                            dimSymbol = m_FamilySymbolSetIterator.Current as FamilySymbol;
                            break;
                        }
                        // The message only warns: null is still returned, and the caller goes on
                        // with it.
                        if (dimSymbol == null)
                        {
                            MessageBox.Show("未能在族库中找到楼板标记族，请检查！");
                        }
                        break;
                    }
                }

                return dimSymbol;
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Returns Succeeded when the user ends the picking (Esc); an error fails the command with
        /// its message.
        /// </summary>
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements) 
        { 
            try
            {
                DlgDimFloor m_DlgDimFloor = DlgDimFloor.GetInstance();

                DialogResult dr = m_DlgDimFloor.ShowDialog();
                // Any other dialog result skips all work and the command returns Succeeded.
                if (dr == DialogResult.OK)
                {
                    DimFloorData m_DimFloorData = m_DlgDimFloor.DimFloorData;
                    // The symbol is looked up once and reused for every floor. If it is null,
                    // DimFloor throws when it reads dim.Id, that floor's transaction is rolled
                    // back, and the command fails with the exception's message.
                    FamilySymbol dimSymbol = getDimSymbol(cmdData.Application.Application.VersionNumber, m_DimFloorData.DimType);
                    if (m_DimFloorData.SelectType == SelectType.All)
                    {
                        //0.0 获取在当前标高的楼板图元
                        List<Floor> lstFloor = SearchFloor();

                        // This exception ends the command through the outer catch, which reports
                        // it as the command's failure.
                        if (lstFloor.Count <= 0)
                        {
                            throw new Exception("当前视图中没有找到楼板对象，请检查！");
                        }

                        // Each floor is committed separately, so a failure on a later floor leaves
                        // the tags of earlier floors in place.
                        foreach (Floor floor in lstFloor)
                        {
                            DimFloor(floor, dimSymbol);
                        }
                    }
                    else if (m_DimFloorData.SelectType == SelectType.Single)
                    {
                        //0.1 选择对象
                        try
                        {
                            // This loop has no exit of its own. It ends when PickObject throws
                            // OperationCanceledException on Esc, which passes through the inner
                            // catch to the outer handler and returns Succeeded.
                            while (true)
                            {
                                FloorFilter filter = new FloorFilter();

                                Reference reference = m_uiDoc.Selection.PickObject(Autodesk.Revit.UI.Selection.ObjectType.Element, filter, "请选择楼板对象。");

                                Floor floor = m_doc.GetElement(reference) as Floor;
                                // The pick's global point becomes the tag head position, so the
                                // tag lands where the user clicked on the floor.
                                DimFloor(floor, dimSymbol, reference.GlobalPoint);

                            }


                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                    }
                    else if (m_DimFloorData.SelectType == SelectType.Multi)
                    {
                        try
                        {

                            // Each round lets the user select a set of floors and finish, then
                            // starts another selection; only cancelling ends the loop.
                            while (true)
                            {
                                FloorFilter filter = new FloorFilter();

                                List<Reference> lstFloor = m_uiDoc.Selection.PickObjects(Autodesk.Revit.UI.Selection.ObjectType.Element, filter, "请选择楼板对象。").ToList();

                                foreach (Reference reference in lstFloor)
                                {
                                    Floor floor = m_doc.GetElement(reference) as Floor;
                                    //判断楼板标高是否当前平面标高
                                    Level l = AssistFunc.GetCurrentViewLevel(m_doc);

                                    // Floors whose level elevation differs from the current view's
                                    // level are skipped without notice in this mode. In
                                    // single-pick mode, by contrast, any picked floor is tagged.
                                    if (GeoUtil.IsEqual(floor.Level.Elevation,
                                        l.Elevation))
                                    {
                                        DimFloor(floor, dimSymbol);
                                    }
                                }
                            }

                        }
                        catch (Exception ex)
                        {
                            throw ex;
                        }
                    }

                }
                return Result.Succeeded;
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                // Cancellation from either pick loop arrives here as success, and tags from floors
                // already committed stay.
                return Result.Succeeded ;
            }
            catch (Exception ex)
            {
                // Any other error, including the empty-view case above, fails the command and
                // shows its message.
                message = ex.Message;
                return Result.Failed;
            }

        }

        /// <summary>
        /// 搜集文档中所有楼板
        /// </summary>
        /// <returns></returns>
        private List<Floor> SearchFloor()
        {
            //0.0 获得所有的楼板
            FilteredElementCollector m_FilteredElementCollector = new FilteredElementCollector(m_doc);
            // Collects every Floor in the whole document, not only those visible in the active
            // view, then narrows them by level elevation.
            m_FilteredElementCollector.OfClass(typeof(Floor));

            IList<Element> lstFloor = m_FilteredElementCollector.ToElements();

            List<Floor> lstfloor2 = new List<Floor>();

            //0.1 获得当前Level标高
            Level l = AssistFunc.GetCurrentViewLevel(m_doc);

            // The comparison is by elevation, not by level Id, so a floor on a different level at
            // the same elevation also passes.
            foreach (Element ele in lstFloor)
            {
                Floor floor = ele as Floor;
                if (floor != null)
                {
                    //判断楼板标高是否当前平面标高
                    
                    if (GeoUtil.IsEqual(floor.Level.Elevation ,
                        l.Elevation))
                    {
                        lstfloor2.Add(floor);
                    }
                }
            }

            return lstfloor2;
        }

               /// <summary>
        /// 标注楼板
        /// </summary>
        /// <param name="floor"></param>
        /// <param name="dim"></param>
        private void DimFloor(Floor floor, FamilySymbol dim, XYZ location)
        {
            // Starts one transaction per call. On any exception it is rolled back, so this floor's
            // parameter text and tag changes are all undone, and the exception is rethrown.
            Transaction t = new Transaction(m_doc, this.ToString());
            try 
            {
                
                t.Start();

                //0.1 标高偏移
                double offset = 0;

                // A null floor leaves the transaction empty, and it is committed without changes.
                if (floor != null)
                {

                    //2.1楼板对象底标高
                    double dbase = floor.Level.Elevation;

                    //2.2楼板对象上标高偏移 (mm)

                    double uOffsetView = floor.get_Parameter(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM).AsDouble();

                    FloorType ftype = floor.FloorType;
                    CompoundStructure cs = ftype.GetCompoundStructure();
                    IList<CompoundStructureLayer> csLayers = cs.GetLayers();
                    // Sums the widths of layers, in the order GetLayers returns them, up to but
                    // not including the first Structure layer. For example, layers of 30 mm and 20
                    // mm before it give an offset of 50 mm. If no layer has the Structure
                    // function, every layer is summed.
                    foreach (CompoundStructureLayer csLayer in csLayers)
                    {
                        if (csLayer.Function == MaterialFunctionAssignment.Structure)
                        {
                            break;
                        }
                        // Widths are in the same internal feet as the elevations, so feetToMM
                        // converts the total only once, when the text is built.
                        offset += csLayer.Width;
                    }

                    //2.5 计算结构标高
                    double dStruct = dbase + uOffsetView - offset;

                    //2.6 将标高加入标注

                    string sElStruct = "("+AssistFunc.feetToMM(dStruct).ToString("0") + ")";

                    // The finished text includes the height offset, as does the structural value.
                    string sElArch = " " + AssistFunc.feetToMM(dbase + uOffsetView).ToString("0") + " ";


                    // The structural value goes into Comments inside parentheses, and the finished
                    // value into Mark padded with spaces. For example, a top at 3000 mm with 50 mm
                    // of layers above the structure writes "(2950)" and " 3000 ".
                    Parameter UpperElevPara = floor.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);

                    UpperElevPara.Set(sElStruct);

                    Parameter BaseElevPara = floor.get_Parameter(BuiltInParameter.ALL_MODEL_MARK);

                    BaseElevPara.Set(sElArch);

                    //2.7定位点 保存开始设置过的定位点，如果存在就删除
                    XYZ m_XYZ = GetFloorCenter(floor, dbase + uOffsetView);

                    //2.8 更改标记类型

                    FilteredElementCollector dimCol = new FilteredElementCollector(m_doc);

                    // Existing floor tags that point at this floor are deleted first, so running
                    // the command again replaces the tag instead of adding a second one.
                    IList<Element> dimColElements = dimCol.OfClass(typeof(IndependentTag)).OfCategory(BuiltInCategory.OST_FloorTags).ToElements();

                    foreach (Element ele in dimColElements)
                    {
                        IndependentTag tag = ele as IndependentTag;

                        // Tags whose tagged local element is null are skipped.
                        if(tag.GetTaggedLocalElement()!=null)
                        {
                            if (tag.GetTaggedLocalElement().Id.IntegerValue == floor.Id.IntegerValue)
                            {
                                m_doc.Delete(tag);
                            }
                        }

                        
                    }


                    // The tag is created by category at the centre from GetFloorCenter and then
                    // switched to the loaded symbol.
                    IndependentTag m_IndependentTag = m_doc.Create.NewTag(m_uiDoc.ActiveView, floor, false, TagMode.TM_ADDBY_CATEGORY, TagOrientation.Horizontal, m_XYZ);
                    m_IndependentTag.ChangeTypeId(dim.Id);

                    // The head is then moved to the picked point, overriding the centre used to
                    // create the tag.
                    m_IndependentTag.TagHeadPosition = location;
                }

                t.Commit();
            }
            catch (Exception ex)
            {
                t.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// 标注楼板
        /// </summary>
        /// <param name="floor"></param>
        /// <param name="dim"></param>
        private void DimFloor(Floor floor, FamilySymbol dim)
        {
            // Follows the same steps as the overload above, except that the tag head stays at the
            // computed floor centre; the All and Multi modes use this version.
            Transaction t = new Transaction(m_doc, this.ToString());
          
            try
            {
                t.Start();

               
                //0.1 标高偏移
                double offset = 0;

                if (floor != null)
                {

                    //2.1楼板对象底标高
                    double dbase = floor.Level.Elevation;

                    //2.2楼板对象上标高偏移 (mm)
                    double uOffsetView = floor.get_Parameter(BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM).AsDouble();

                    FloorType ftype = floor.FloorType;
                    CompoundStructure cs = ftype.GetCompoundStructure();
                    IList<CompoundStructureLayer> csLayers = cs.GetLayers();
                    foreach (CompoundStructureLayer csLayer in csLayers)
                    {
                        if (csLayer.Function == MaterialFunctionAssignment.Structure)
                        {
                            break;
                        }
                        offset += csLayer.Width;
                    }

                    //2.5 计算结构标高
                    double dStruct = dbase + uOffsetView - offset;

                    //2.6 将标高加入标注

                    string sElStruct = "(" + AssistFunc.feetToMM(dStruct).ToString("0") + ")";

                    // As in the other overload, both texts include the height offset; only the
                    // structural value subtracts the layer widths.
                    string sElArch = " " + AssistFunc.feetToMM(dbase + uOffsetView).ToString("0") + " ";

                    Parameter UpperElevPara = floor.get_Parameter(BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);

                    UpperElevPara.Set(sElStruct);

                    Parameter BaseElevPara = floor.get_Parameter(BuiltInParameter.ALL_MODEL_MARK);

                    BaseElevPara.Set(sElArch);

                    //2.7定位点 保存开始设置过的定位点，如果存在就删除
                    XYZ m_XYZ = GetFloorCenter(floor, dbase + uOffsetView);

                    //2.8 更改标记类型

                    FilteredElementCollector dimCol = new FilteredElementCollector(m_doc);

                    IList<Element> dimColElements = dimCol.OfClass(typeof(IndependentTag)).OfCategory(BuiltInCategory.OST_FloorTags).ToElements();

                    foreach (Element ele in dimColElements)
                    {
                        IndependentTag tag = ele as IndependentTag;

                        if (tag.GetTaggedLocalElement() != null)
                        {
                            if (tag.GetTaggedLocalElement().Id.IntegerValue == floor.Id.IntegerValue)
                            {
                                m_doc.Delete(tag);
                            }
                        }
                    }

                    // Without a picked point, the head stays at the centroid passed to NewTag.
                    IndependentTag m_IndependentTag = m_doc.Create.NewTag(m_uiDoc.ActiveView, floor, false, TagMode.TM_ADDBY_CATEGORY, TagOrientation.Horizontal, m_XYZ);
                    m_IndependentTag.ChangeTypeId(dim.Id);
                }

                t.Commit();
            }
            catch (Exception ex)
            {
                t.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// 获取楼板中心点
        /// </summary>
        /// <param name="f"></param>
        /// <returns></returns>
        private XYZ GetFloorCenter(Floor f, double dElevation)
        {
             XYZ sum = null ;
             double area = 0;
             double perimeter = 0;

            List<XYZ> lstXYZVertex = new List<XYZ>();

            XYZ xyzTemp = null;

            // Keeps the endpoints of the floor's edges whose Z equals the elevation passed in;
            // callers pass the level elevation plus the height offset.
            List<Line> lstlines = ElementAssistFunc.GetElementEdges(m_uiApp,m_doc, f);

            //底部标高点
            foreach (Line l in lstlines)
            {

                //底高
                xyzTemp = l.GetEndPoint(0);
                if (GeoUtil.IsEqual(dElevation, xyzTemp.Z))
                {
                    lstXYZVertex.Add(xyzTemp);
                }

                xyzTemp = l.GetEndPoint(1);
                if (GeoUtil.IsEqual(dElevation, xyzTemp.Z))
                {
                    lstXYZVertex.Add(xyzTemp);
                }
            }

            //去除重复
            AssistFunc.CompressArray(lstXYZVertex);

            // Returns null when no edge endpoint lies at that elevation.
            if (lstXYZVertex.Count == 0)
            {
                return null;
            }
            else
            {
                // sum is seeded with the first vertex, and polyCentriod writes the result back
                // through ref; its area and perimeter outputs are not used here.
                sum = lstXYZVertex.First();
                GeoUtil.polyCentriod(lstXYZVertex, ref sum, ref area, ref perimeter);
                return sum;
            }

        }

    }



}
