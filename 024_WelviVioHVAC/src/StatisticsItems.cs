/*
 * Collects HVAC and plumbing elements from the active Revit model and turns them into per-category
 * tables of attribute values with summed lengths or counts. TableInterface then draws these tables
 * in Revit or exports them. HYExcute drives the flow: it shows MaterialsStatisticsForm and loads
 * the chosen attribute combinations and filters. It then gathers elements either level by level
 * through searchSystemObject or from a rectangle pick through GetViewSetFilterElem.
 * MaterialTableStatistics builds a table per category with CreateDataTable, merges rows with
 * StatisticsAmount and flattens everything into ImportMaterialTableInfos. Read modes per attribute
 * come from HVACCategoryInfos.xml, parsed once into lis by the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;

using Assist;
using TableTools;
using System.Data;
using System.Xml;
using TableTools.DataDefine;
using SolneRio.DataManager;
using CalriFen.MaterialStatistics;

namespace WelviVio.HVAC
{
    /// <summary>
    /// Holds the command context, the parsed category mapping and all collection, filtering and
    /// aggregation steps; an instance is built once per command run and HYExcute is its entry
    /// point.
    /// </summary>
    public class StatisticsItems
    {
        /// <summary>
        /// Values for ElementDate.GetMode. With LINEAR, CreateDataTable fills the quantity column
        /// with the element's length in metres and the unit '米'; with NOLINEAR it fills 1 and '个'.
        /// The same "1" string is also passed as the read mode in FilterCondition, where it selects
        /// the instance-parameter branch of GetElementParameterStr.
        /// </summary>
        public const string LINEAR = "1";         //线性
        public const string NOLINEAR = "0";       //非线性
        /// <summary>
        /// Fixed column names that CreateDataTable appends after the user's attribute columns;
        /// _EQUIPMENTNUM holds the quantity that StatisticsAmount sums and keeps out of its
        /// matching key.
        /// </summary>
        public const string _EQUIPMENTNUM = "数量长度";
        /// <summary>
        /// CreateDataTable never fills this column, so it is empty while rows are merged;
        /// MaterialTableStatistics later writes a running number into it across all tables.
        /// </summary>
        public const string SEQUENCENUM = "序号";
        public const string LEGENDTYPE = "规格";
        public const string LEGENDVALUE = "0";
        public const string UINTATTRIBUTE = "单位";
        public const string SYSTEMTYPE = "系统分类";
        public const string SYSTEMNAME = "系统名称";

        private string itemName;

        /// <summary>
        /// Category-to-attribute mapping parsed from HVACCategoryInfos.xml by ReadXml in the
        /// constructor; GetMode looks up each attribute's read mode in it for CreateDataTable.
        /// </summary>
        List<XmlItems> lis;
        /// <summary>
        /// Taken from the command data so HYExcute can read the active document and let the user
        /// pick elements in the active view.
        /// </summary>
        UIDocument ui_doc;
        /// <summary>
        /// Passed on to the form, to TableInterface and to the draw or export call, which all
        /// receive the same command context.
        /// </summary>
        ExternalCommandData cmdData;

        /// <summary>
        /// Filled by the constructor's Load call and walked by ReadXml to build lis.
        /// </summary>
        private XmlDocument xmlDoc = new XmlDocument();

        public StatisticsItems(ExternalCommandData cmdData)
        {
            // The command data has to be stored before anything else, because the active UI
            // document and later the form both come from it.
            this.cmdData = cmdData;
            ui_doc = cmdData.Application.ActiveUIDocument;
            string xmlUrl1 = AssistFunc.GetAppRootPath() + "\\Data\\HVACData\\HVACCategoryInfos.xml";
            // A load failure is shown in a message box with the exception text instead of being
            // rethrown, and construction continues to ReadXml.
            try
            {
                xmlDoc.Load(xmlUrl1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            // lis is built once here, so edits to the XML file are not seen until a new
            // StatisticsItems is created.
            lis = ReadXml();//获取全部规格类型映射关系
        }

        #region 原统计类型统计方法
        //Catagory_Check 就是前端列的每一个字符串
        public void StatisticsItemsMethod(Document doc, string CatagoryName, ref List<ElementDate> elementDateList)
        {
            // Builds one ElementDate for a category name in condition-set mode. The switch picks
            // either the generic class-and-category collector or the numbered mechanical-equipment
            // search, and sets LINEAR only for the Duct and Pipe collections. A name missing from
            // the switch still produces an entry, with TypeElementItems and GetMode left as
            // ElementDate sets them. The entry is appended to the caller's list, so repeated calls
            // accumulate.
            ElementDate ed = new ElementDate();
            ed.TypeName = CatagoryName;
            switch (CatagoryName)
            {
                #region 风系统
                case "风管":
                    ed.TypeElementItems = searchSystemObject<Duct>(doc, BuiltInCategory.OST_DuctCurves);
                    ed.GetMode = LINEAR;
                    break;
                case "风管管件":
                    ed.TypeElementItems = searchSystemObject<FamilyInstance>(doc, BuiltInCategory.OST_DuctFitting);
                    ed.GetMode = NOLINEAR;
                    break;
                case "风管阀件":
                    ed.TypeElementItems = searchSystemObject<FamilyInstance>(doc, BuiltInCategory.OST_DuctAccessory);
                    ed.GetMode = NOLINEAR;
                    break;
                case "风口，散流器":
                    ed.TypeElementItems = searchSystemObject<FamilyInstance>(doc, BuiltInCategory.OST_DuctTerminal);
                    ed.GetMode = NOLINEAR;
                    break;
                case "风机":
                    // The numeric overload scans mechanical equipment and keeps instances that
                    // pass the predicate tied to the number: 1 IsFengJi, 2 IsPanGuan, 3
                    // IsFireHydrant, 4 IsRadiator, 5 IsTank. The water-system cases below reuse
                    // the same numbers.
                    ed.TypeElementItems = searchSystemObject(doc, 1);
                    ed.GetMode = NOLINEAR;
                    break;
                #endregion

                #region 水系统
                case "水管":
                    // Pipe runs are the second LINEAR category, so their quantities are lengths;
                    // the fittings, accessories and equipment below are counted per instance.
                    ed.TypeElementItems = searchSystemObject<Pipe>(doc, BuiltInCategory.OST_PipeCurves);
                    ed.GetMode = LINEAR;
                    break;
                case "水管管件":
                    ed.TypeElementItems = searchSystemObject<FamilyInstance>(doc, BuiltInCategory.OST_PipeFitting);
                    ed.GetMode = NOLINEAR;
                    break;
                case "水管阀件":
                    ed.TypeElementItems = searchSystemObject<FamilyInstance>(doc, BuiltInCategory.OST_PipeAccessory);
                    ed.GetMode = NOLINEAR;
                    break;
                case "风机盘管":
                    ed.TypeElementItems = searchSystemObject(doc, 2);
                    ed.GetMode = NOLINEAR;
                    break;
                case "喷头":
                    ed.TypeElementItems = searchSystemObject<FamilyInstance>(doc, BuiltInCategory.OST_Sprinklers);
                    ed.GetMode = NOLINEAR;
                    break;
                case "器具":
                    ed.TypeElementItems = searchSystemObject<FamilyInstance>(doc, BuiltInCategory.OST_PlumbingFixtures);
                    ed.GetMode = NOLINEAR;
                    break;
                case "水箱":
                    ed.TypeElementItems = searchSystemObject(doc, 5);
                    ed.GetMode = NOLINEAR;
                    break;
                case "消火栓":
                    ed.TypeElementItems = searchSystemObject(doc, 3);
                    ed.GetMode = NOLINEAR;
                    break;
                case "散热器":
                    ed.TypeElementItems = searchSystemObject(doc, 4);
                    ed.GetMode = NOLINEAR;
                    break;
                #endregion
            }
            // The entry is added even when the collector found nothing. A category with zero
            // elements therefore still reaches MaterialTableStatistics, where its empty table is
            // dropped after aggregation.
            elementDateList.Add(ed);

        }

        /// <summary>
        /// 判断是否为风机
        /// </summary>
        /// <param name="fi"></param>
        /// <returns></returns>
        private static bool IsFengJi(FamilyInstance fi)
        {
            // Scans every connector of the instance's MEP model and records whether any connector
            // is in the HVAC domain and whether any is in the piping domain; connectors of other
            // domains are ignored.
            bool hasDuctConnector = false;
            bool hasPipeConnector = false;
            foreach (Connector c in fi.MEPModel.ConnectorManager.Connectors)
            {
                if (c.Domain == Domain.DomainHvac)
                {
                    hasDuctConnector = true;
                }
                else if (c.Domain == Domain.DomainPiping)
                {
                    hasPipeConnector = true;
                }
            }
            // True only with at least one HVAC connector and no piping connector, so IsFengJi and
            // IsPanGuan never both hold for the same instance.
            return hasDuctConnector && !hasPipeConnector;
        }

        /// <summary>
        /// 判断是否为盘管
        /// </summary>
        /// <param name="fi"></param>
        /// <returns></returns>
        private static bool IsPanGuan(FamilyInstance fi)
        {
            // Uses the same connector scan as IsFengJi. For example, one HVAC and two piping
            // connectors give true, while HVAC connectors alone give false.
            bool hasDuctConnector = false;
            bool hasPipeConnector = false;
            foreach (Connector c in fi.MEPModel.ConnectorManager.Connectors)
            {
                if (c.Domain == Domain.DomainHvac)
                {
                    hasDuctConnector = true;
                }
                else if (c.Domain == Domain.DomainPiping)
                {
                    hasPipeConnector = true;
                }
            }
            // A fan coil needs both an air-domain connector and a piping connector.
            if (hasDuctConnector == true)
            {
                return hasPipeConnector;
            }
            else
            {
                return false;
            }
            
        }

        /// <summary>
        /// 判断是否为水箱
        /// </summary>
        /// <param name="fi"></param>
        /// <returns></returns>
        private static bool IsTank(FamilyInstance fi)
        {
            bool result = false;
            // Matches by text only: the result is true when the type's family name contains '水箱',
            // whatever connectors the instance has.
            string str = fi.Symbol.get_Parameter(BuiltInParameter.ALL_MODEL_FAMILY_NAME).AsString();
            if (str.Contains("水箱"))
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// 消火栓
        /// </summary>
        /// <param name="fi"></param>
        /// <returns></returns>
        private static bool IsFireHydrant(FamilyInstance fi)
        {
            bool result = false;
            // The result becomes true as soon as any connector reports the FireProtectWet pipe
            // system type; later connectors cannot set it back to false.
            foreach (Connector c in fi.MEPModel.ConnectorManager.Connectors)
            {
                if (c.PipeSystemType == PipeSystemType.FireProtectWet)
                {
                    result = true;
                }
            }
            return result;
        }

        /// <summary>
        /// 散热器
        /// </summary>
        /// <param name="fi"></param>
        /// <returns></returns>
        private static bool IsRadiator(FamilyInstance fi)
        {
            bool hasPipe = false;
            bool isRadiator = false;
            // count includes connectors of every domain, while hasPipe only records whether at
            // least one of them is piping.
            int count = 0;
            foreach (Connector c in fi.MEPModel.ConnectorManager.Connectors)
            {
                if (c.Domain == Domain.DomainPiping)
                {
                    hasPipe = true;
                }
                count++;
            }
            string str = fi.Symbol.get_Parameter(BuiltInParameter.ALL_MODEL_FAMILY_NAME).AsString();
            if (str.Contains("散热器"))
            {
                isRadiator  = true;
            }
            // Connector layout is checked first: a piping connector and exactly two connectors in
            // total give true whatever the family name. Three connectors, or two with no piping
            // one, fall back to the family-name test for '散热器'.
            if (hasPipe && count == 2)
            {
                return true;
            }
            else
            {
                return isRadiator;
            }
        }



        /// <summary>
        /// 查找符合参数的相关构建信息
        /// </summary>
        /// <param name="doc">文件</param>
        /// <param name="equipmentId">具体设备类型1：风机 2：风机盘管</param>
        /// <returns></returns>
        public static System.Collections.Generic.List<Element> searchSystemObject(Document doc, int equipmentId)
        {
            // Returns mechanical-equipment instances that sit on any level in the
            // StatisticsRange.Min..Max range and that pass the predicate chosen by equipmentId. An
            // id outside 1-5 matches no branch and yields an empty list.
            System.Collections.Generic.List<Element> silist = new System.Collections.Generic.List<Element>();

            // The level list bounds the search: an instance whose level is not in this list is
            // never added.
            List<Level> list = AssistFunc.GetAllLevel(doc, StatisticsRange.Min, StatisticsRange.Max);//限制参数
            foreach (Level lev in list)
            {
                // The collector returns every mechanical-equipment instance in the document. The
                // level is not part of it and is tested per element below, so each instance is
                // examined once for every level in the list.
                FilteredElementCollector filter = new FilteredElementCollector(doc);
                filter.OfClass(typeof(FamilyInstance));
                FilteredElementCollector filter1 = filter.OfCategory(BuiltInCategory.OST_MechanicalEquipment);

                //按楼层去筛选设备

                foreach (Element ele in filter1)
                {
                    if (null != ele)
                    {
                        // Any exception while reading one element's parameters or connectors skips
                        // only that element, and the scan goes on with the next one.
                        try
                        {
                            FamilyInstance fi = ele as FamilyInstance;
                            // Three level parameters are tried in order: family level, reference
                            // level, then start level. Each test needs the parameter to exist and
                            // to point at the current level; when one exists but names another
                            // level, the next one is still tried.
                            if (null != ele.get_Parameter(BuiltInParameter.FAMILY_LEVEL_PARAM) && ele.get_Parameter(BuiltInParameter.FAMILY_LEVEL_PARAM).AsElementId() == lev.Id)
                            {
                                // The id is tested after the predicate in each branch, so the
                                // predicates run in order until one both matches and carries the
                                // requested id. For example, with equipmentId 5 an instance goes
                                // through IsFengJi, IsPanGuan, IsFireHydrant and IsRadiator before
                                // IsTank.
                                if (IsFengJi(fi)&& equipmentId==1)
                                {
                                    silist.Add(ele);
                                }
                                else if(IsPanGuan(fi)&&equipmentId==2)
                                {
                                    silist.Add(ele);
                                }
                                else if (IsFireHydrant(fi)&&equipmentId==3)
                                {
                                    silist.Add(ele);
                                }
                                else if (IsRadiator(fi)&&equipmentId==4)
                                {
                                    silist.Add(ele);
                                }
                                else if (IsTank(fi)&&equipmentId==5)
                                {
                                    silist.Add(ele);
                                }
                            }
                            else if (null != ele.get_Parameter(BuiltInParameter.INSTANCE_REFERENCE_LEVEL_PARAM) && ele.get_Parameter(BuiltInParameter.INSTANCE_REFERENCE_LEVEL_PARAM).AsElementId() == lev.Id)//最基本的过滤器
                            {

                                if (IsFengJi(fi) && equipmentId == 1)
                                {
                                    silist.Add(ele);
                                }
                                else if (IsPanGuan(fi) && equipmentId == 2)
                                {
                                    silist.Add(ele);
                                }
                                else if (IsFireHydrant(fi) && equipmentId == 3)
                                {
                                    silist.Add(ele);
                                }
                                else if (IsRadiator(fi) && equipmentId == 4)
                                {
                                    silist.Add(ele);
                                }
                                else if (IsTank(fi) && equipmentId == 5)
                                {
                                    silist.Add(ele);
                                }
                            }
                            else if (null != ele.get_Parameter(BuiltInParameter.RBS_START_LEVEL_PARAM) && ele.get_Parameter(BuiltInParameter.RBS_START_LEVEL_PARAM).AsElementId() == lev.Id)
                            {
                                if (IsFengJi(fi) && equipmentId == 1)
                                {
                                    silist.Add(ele);
                                }
                                else if (IsPanGuan(fi) && equipmentId == 2)
                                {
                                    silist.Add(ele);
                                }
                                else if (IsFireHydrant(fi) && equipmentId == 3)
                                {
                                    silist.Add(ele);
                                }
                                else if (IsRadiator(fi) && equipmentId == 4)
                                {
                                    silist.Add(ele);
                                }
                                else if (IsTank(fi) && equipmentId == 5)
                                {
                                    silist.Add(ele);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }
            return silist;
        }

        /// <summary>
        /// 查找符合参数的相关构建信息(filter)
        /// </summary>
        /// <param name="doc">文件</param>
        /// <param name="builtInCate">构件类别</param>
        /// <returns></returns>
        public static System.Collections.Generic.List<Element> searchSystemObject<T>(Document doc, BuiltInCategory builtInCate)
        {
            // Generic variant for categories that need no predicate. It keeps every element of
            // class T and category builtInCate whose family, reference or start level is in the
            // StatisticsRange level list. T goes to OfClass, so it must be an element class the
            // collector accepts, such as the Duct, Pipe and FamilyInstance used in
            // StatisticsItemsMethod.
            System.Collections.Generic.List<Element> silist = new System.Collections.Generic.List<Element>();
            List<Level> list = AssistFunc.GetAllLevel(doc, StatisticsRange.Min, StatisticsRange.Max);
            foreach (Level lev in list)
            {
                FilteredElementCollector filter = new FilteredElementCollector(doc);
                filter.OfClass(typeof(T));
                FilteredElementCollector filter1 = filter.OfCategory(builtInCate);

                //按楼层去筛选设备
                foreach (Element ele in filter1)
                {
                    if (null != ele)
                    {
                        try
                        {
                            // Same ordered three-parameter level test as the numeric overload,
                            // with every element of the category accepted once its level matches.
                            if (null != ele.get_Parameter(BuiltInParameter.FAMILY_LEVEL_PARAM) && ele.get_Parameter(BuiltInParameter.FAMILY_LEVEL_PARAM).AsElementId() == lev.Id)
                            {
                                silist.Add(ele);
                            }
                            else if (null != ele.get_Parameter(BuiltInParameter.INSTANCE_REFERENCE_LEVEL_PARAM) && ele.get_Parameter(BuiltInParameter.INSTANCE_REFERENCE_LEVEL_PARAM).AsElementId() == lev.Id)//最基本的过滤器
                            {
                                silist.Add(ele);
                            }
                            else if (null != ele.get_Parameter(BuiltInParameter.RBS_START_LEVEL_PARAM) && ele.get_Parameter(BuiltInParameter.RBS_START_LEVEL_PARAM).AsElementId() == lev.Id)
                            {
                                silist.Add(ele);
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }
            }
            return silist;
        }
        #endregion

        #region 前端数据传过来,去除构件类型
        /// <summary>
        ///  //前端传过来四列，必须信息，统计属性，构件类型，规格类型
        ///  //前端完整前端传输过来的构件类型
        ///  //这里就是弹窗计算按钮
        /// </summary>
        public Result HYExcute(ref string message, MaterialProgramInfos._Tag_TemplateType tag_TemplateType, bool isExcelTemp)
        {
            // The form supplies the selected scheme name, ProgramIdIndex and the two mode radio
            // buttons. It is shown modally, and any result other than OK ends the command with
            // Result.Failed.
            MaterialsStatisticsForm mf_stcsf = new MaterialsStatisticsForm(cmdData, tag_TemplateType, isExcelTemp);
            List<ElementDate> statisticsItemsList = new System.Collections.Generic.List<ElementDate>();
            ImportMaterialTableInfos m_ExportMaterialTableInfos = null;

            DialogResult rt = mf_stcsf.ShowDialog();
            if (rt == DialogResult.OK)
            {
                #region 获取数据
                
                string SetName = "";
                List<CombinationOfAttributes> combinationOfAttributesList = new List<CombinationOfAttributes>();
                List<MaterialProgramInfos.FilterType> FilterTypeList = new List<MaterialProgramInfos.FilterType>();
                // Fetches the chosen scheme's attribute combinations (category name plus attribute
                // names) and its filter list; every later step depends on these two lists.
                TableInterface.GetStatisticsDetailsWithMaterialTable(SubjectType.HVAC, cmdData, mf_stcsf.selectName, mf_stcsf.ProgramIdIndex, ref combinationOfAttributesList, ref FilterTypeList, ref SetName);

                // Without at least one combination there are no columns to build, so the command
                // stops with Cancelled and asks for the attribute mapping to be set.
                if (combinationOfAttributesList.Count == 0)
                {
                    message = "请设置属性对应关系";
                    return Result.Cancelled;
                }

                #endregion
                #region 条件类型
                // Condition-set mode collects by level over the whole model; view-set mode
                // collects from a rectangle picked in a floor plan. If neither button is checked,
                // the list stays empty, MaterialTableStatistics returns null and the empty-data
                // message is shown.
                if (mf_stcsf.rdoConditionSet.Checked == true)
                {
                    #region 条件集
                    statisticsItemsList.Clear();
                    foreach (CombinationOfAttributes combin in combinationOfAttributesList)
                    {
                        // One ElementDate per combination, in combination order;
                        // MaterialTableStatistics later matches each one back to its combination
                        // by category name.
                        StatisticsItemsMethod(ui_doc.Document, combin.CategoryName, ref statisticsItemsList);
                    }

                    if (statisticsItemsList == null || statisticsItemsList.Count == 0)
                    {
                        message = "请选择有效的区域！";
                        return Result.Cancelled;
                    }

                    #endregion
                }
                else if (mf_stcsf.rdoViewSet.Checked == true)
                {
                    #region 视图集
                    // The rectangle pick is offered only in a floor-plan view; in any other view
                    // type the command stops with a message to switch views.
                    if (cmdData.Application.ActiveUIDocument.ActiveView.ViewType == ViewType.FloorPlan)
                    {
                        statisticsItemsList.Clear();
                        // Null here covers an empty pick, pressing Esc and any pick error, and all
                        // three are reported as an invalid area.
                        IList<Element> list_elem = GetSelectFilterByRectangle(ui_doc);

                        if (list_elem == null || list_elem.Count == 0)
                        {
                            message = "请选择有效的区域！";
                            return Result.Cancelled;
                        }

                        foreach (CombinationOfAttributes combin in combinationOfAttributesList)
                        {
                            if (list_elem == null)
                            {
                                continue;
                            }
                            // Unlike the condition-set path, only the picked elements are
                            // considered and no level range is applied.
                            GetViewSetFilterElem(combin.CategoryName, list_elem, ref statisticsItemsList);
                        }
                    }
                    else
                    {
                        message = "请切换到楼层平面视图下运行此命令进行选择！";
                        return Result.Cancelled;
                    }

                    #endregion
                }

                #endregion

                // Null means no category produced a table with rows, for example when the filters
                // removed every element.
                m_ExportMaterialTableInfos = MaterialTableStatistics(combinationOfAttributesList, statisticsItemsList, FilterTypeList);

                if (m_ExportMaterialTableInfos != null)
                {
                    // The Revit template type draws the table in the model; any other template
                    // type exports it through TableInterface.
                    if (MaterialProgramInfos._Tag_TemplateType._Tag_Revit.Equals(tag_TemplateType))
                    {
                        return TableInterface.DrawMaterialTable(cmdData, mf_stcsf.selectName, mf_stcsf.ProgramIdIndex, m_ExportMaterialTableInfos, ref message);
                    }
                    else
                    {
                        return TableInterface.ExportMaterialTable(cmdData, mf_stcsf.selectName, mf_stcsf.ProgramIdIndex, m_ExportMaterialTableInfos, ref message);
                    }
                }
                else
                {
                    message = "选择的区域为空或没有数据！";
                    return Result.Cancelled;
                }
            }
            else
            {
                return Result.Failed;
            }
        }

        #endregion

        #region 按规格类型表列出项目对应分类构件
        /// <summary>
        /// 按规格类型表列出项目对应分类构件
        /// </summary>
        /// <param name="categoryName"></param>
        /// <param name="elementData"></param>
        /// <param name="elementDateList"></param>
        public void GetViewSetFilterElem(string categoryName, IList<Element> elementData, ref List<ElementDate> elementDateList)
        {
            // Sorts picked elements into one ElementDate for categoryName. Each case compares the
            // element's category hash code with a fixed number; the five mechanical-equipment
            // cases share one number and are then split by the same predicates that
            // searchSystemObject uses. GetMode is set inside each case, LINEAR only for the first
            // duct and pipe cases.
            List<Element> silist = new List<Element>();
            ElementDate ed = new ElementDate();
            ed.TypeName = categoryName;

            switch (categoryName)
            {
                #region 风系统
                case "风管":
                    {
                        ed.GetMode = LINEAR;
                        foreach (Element ele in elementData)
                        {
                            if (-2008000 == ele.Category.GetHashCode())
                            {
                                silist.Add(ele);
                            }
                        }
                        break;
                    }
                case "风管管件":
                    {
                        ed.GetMode = NOLINEAR;
                        foreach (Element ele in elementData)
                        {
                            if (-2008010 == ele.Category.GetHashCode())
                            {
                                silist.Add(ele);
                            }
                        }
                        break;
                    }
                case "风管阀件":
                    {
                        ed.GetMode = NOLINEAR;
                        foreach (Element ele in elementData)
                        {
                            if (-2008016 == ele.Category.GetHashCode())
                            {
                                silist.Add(ele);
                            }
                        }
                        break;
                    }
                case "风口，散流器":
                    {
                        ed.GetMode = NOLINEAR;
                        foreach (Element ele in elementData)
                        {
                            if (-2008013 == ele.Category.GetHashCode())
                            {
                                silist.Add(ele);
                            }
                        }
                        break;
                    }
                case "风机":
                    {
                        ed.GetMode = NOLINEAR;
                        foreach (Element ele in elementData)
                        {
                            // The category test comes first, so the connector predicate runs only
                            // on elements of that category.
                            if (-2001140 == ele.Category.GetHashCode())
                            {
                                FamilyInstance fi = ele as FamilyInstance;
                                if (IsFengJi(fi))
                                {
                                    silist.Add(ele);
                                }
                            }
                        }
                        break;
                    }
                #endregion
                #region 水系统
                case "水管":
                    {
                        ed.GetMode = LINEAR;
                        foreach (Element ele in elementData)
                        {
                            if (-2008044 == ele.Category.GetHashCode())
                            {
                                silist.Add(ele);
                            }
                        }
                        break;
                    }
                case "水管管件":
                    {
                        ed.GetMode = NOLINEAR;
                        foreach (Element ele in elementData)
                        {
                            if (-2008049 == ele.Category.GetHashCode())
                            {
                                silist.Add(ele);
                            }
                        }
                        break;
                    }
                case "水管阀件":
                    {
                        ed.GetMode = NOLINEAR;
                        foreach (Element ele in elementData)
                        {
                            if (-2008055 == ele.Category.GetHashCode())
                            {
                                silist.Add(ele);
                            }
                        }
                        break;
                    }
                case "风机盘管":
                    {
                        ed.GetMode = NOLINEAR;
                        foreach (Element ele in elementData)
                        {
                            if (-2001140 == ele.Category.GetHashCode())
                            {
                                FamilyInstance fi = ele as FamilyInstance;
                                if (IsPanGuan(fi))
                                {
                                    silist.Add(ele);
                                }
                            }
                        }
                        break;
                    }
                case "喷头":
                    {
                        ed.GetMode = NOLINEAR;
                        foreach (Element ele in elementData)
                        {
                            if (-2008099 == ele.Category.GetHashCode())
                            {
                                silist.Add(ele);
                            }
                        }
                        break;
                    }
                case "器具":
                    {
                        ed.GetMode = NOLINEAR;
                        foreach (Element ele in elementData)
                        {
                            if (-2001160 == ele.Category.GetHashCode())
                            {
                                silist.Add(ele);
                            }
                        }
                        break;
                    }
                case "水箱":
                    {
                        ed.GetMode = NOLINEAR;
                        foreach (Element ele in elementData)
                        {
                            if (-2001140 == ele.Category.GetHashCode())
                            {
                                FamilyInstance fi = ele as FamilyInstance;
                                if (IsTank(fi))
                                {
                                    silist.Add(ele);
                                }
                            }
                        }
                        break;
                    }
                case "消火栓":
                    {
                        ed.GetMode = NOLINEAR;
                        foreach (Element ele in elementData)
                        {
                            if (-2001140 == ele.Category.GetHashCode())
                            {
                                FamilyInstance fi = ele as FamilyInstance;
                                if (IsFireHydrant(fi))
                                {
                                    silist.Add(ele);
                                }
                            }
                        }
                        break;
                    }
                case "散热器":
                    {
                        ed.GetMode = NOLINEAR;
                        foreach (Element ele in elementData)
                        {
                            if (-2001140 == ele.Category.GetHashCode())
                            {
                                FamilyInstance fi = ele as FamilyInstance;
                                if (IsRadiator(fi))
                                {
                                    silist.Add(ele);
                                }
                            }
                        }
                        break;
                    }
                #endregion
            }
            // silist is assigned after the switch. An unmatched name therefore gives an empty list
            // rather than an unset one, and the entry is appended either way.
            ed.TypeElementItems = silist;
            elementDateList.Add(ed);

        }


        /// <summary>
        ///  材料库规格表方式统计 根据
        /// </summary>
        /// <param name="combinationOfAttributesList"></param>
        /// <param name="listStatisticsItems"></param>
        /// <param name="filterTypeList"></param> 
        /// <returns></returns>
        private ImportMaterialTableInfos MaterialTableStatistics(List<CombinationOfAttributes> combinationOfAttributesList, List<ElementDate> listStatisticsItems, List<TableTools.DataDefine.MaterialProgramInfos.FilterType> filterTypeList)
        {
            // Builds one aggregated DataTable for each ElementDate that has a matching combination
            // with attribute names, and keeps only tables that still have rows after
            // StatisticsAmount. Tables are named after the combination's CategoryName, and a
            // DataSet rejects a second table with the same name, so category names in the
            // combinations need to be distinct.
            DataSet ds = new DataSet();
            for (int i = 0; i < listStatisticsItems.Count; i++)
            {
                ElementDate ed = listStatisticsItems[i];

                //通过构件分类获取属性列表
                CombinationOfAttributes lvf = GetCombinationOfAtrributes(combinationOfAttributesList, ed);//根据构件结构名称在前端属性对应方案列表查找找到一条数据，condition属性集合
                // An ElementDate with no matching combination, or whose combination has no
                // attribute names, contributes no table.
                if (lvf == null || lvf.AttributesName == null)
                {
                    continue;
                }
                DataTable dt = CreateDataTable(lvf, ed, filterTypeList);
                if (dt != null)
                {
                    DataTable dt_temp = StatisticsAmount(dt);
                    if (dt_temp.Rows.Count > 0)
                    {
                        ds.Tables.Add(dt_temp);
                    }

                }
            }
            // Flattening step: each DataTable row becomes an ImportTableRow named after its table,
            // with one cell per column in column order.
            ImportMaterialTableInfos m_ImportMaterialTableInfos = new ImportMaterialTableInfos(SubjectType.HVAC);
            #region 将项目信息组织成输出公共接口要求的格式
            // indexRecord runs across all tables, so sequence numbers continue between categories.
            // For example, a first table of 3 rows is numbered 1 to 3 and the next table starts at
            // 4.
            int indexRecord = 0;
            if (ds.Tables.Count == 0)
            {
                // An empty DataSet gives null, which HYExcute reports as an empty selection or
                // missing data.
                return null;
            }
            foreach (System.Data.DataTable dt in ds.Tables)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ImportTableRow m_tableRow = null;
                    var rowColumn = new List<ImportTableCell>();
                    for (int j = 0; j < dt.Columns.Count; j++)
                    {
                        ImportTableCell m_tableCell;
                        if (dt.Columns[j].ColumnName == SEQUENCENUM)
                        {
                            m_tableCell = new ImportTableCell(_Tag_ImportCellValueType.CVT_NORMAL, dt.Columns[j].ColumnName, (indexRecord + 1).ToString());
                        }
                        else if (dt.Columns[j].ColumnName == UINTATTRIBUTE)
                        {
                            m_tableCell = new ImportTableCell(_Tag_ImportCellValueType.CVT_NORMAL, dt.Columns[j].ColumnName, dt.Rows[i][j].ToString());
                        }
                        else
                        {
                            m_tableCell = new ImportTableCell(_Tag_ImportCellValueType.CVT_NORMAL, dt.Columns[j].ColumnName, dt.Rows[i][j].ToString());
                        }
                        rowColumn.Add(m_tableCell);
                        // The row object is rebuilt after each cell from the same growing cell
                        // list, so after the last column it holds every cell of the row.
                        m_tableRow = new ImportTableRow(dt.TableName, rowColumn);
                    }
                    m_ImportMaterialTableInfos.AddTableRecord(m_tableRow);
                    indexRecord++;
                }
            }
            #endregion
            return m_ImportMaterialTableInfos;
        }

        /// <summary>
        /// //根据前端传过来的结构类型名称遍历查找 属性对应方案表记录  获得一条完整属性数据 Condition，包含categoryname和attributesname
        /// </summary>
        /// <param name="listCombin"></param>
        /// <param name="ed"></param>
        /// <returns></returns>
        public CombinationOfAttributes GetCombinationOfAtrributes(List<CombinationOfAttributes> listCombin, ElementDate ed)
        {
            // Linear search that returns the first combination whose CategoryName exactly equals
            // the ElementDate's TypeName, or null so that the caller skips the category.
            for (int i = 0; i < listCombin.Count; i++)
            {
                CombinationOfAttributes item = listCombin[i];
                //已知项目的构件名称
                if (item.CategoryName == ed.TypeName)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// 生成构件管径和实体对应关系的表xml
        /// </summary>
        /// <param name="lvf">前端传的 对应关系信息</param>
        /// <param name="ed"></param>
        /// <returns></returns>
        public DataTable CreateDataTable(CombinationOfAttributes lvf, ElementDate ed, List<TableTools.DataDefine.MaterialProgramInfos.FilterType> filterTypeList)
        {
            bool bFilter = true;
            //规格类型table 名称，某一层规格 HVACFj Chrg
            DataTable dt = new DataTable(lvf.CategoryName);
            if (lvf.AttributesName == null)
            {
                return null;
            }
            // User attribute columns come first, and a name repeated in AttributesName is added
            // once. Attribute names must differ from the six fixed column names added below,
            // because DataColumnCollection.Add throws on a repeated name.
            foreach (string strmode in lvf.AttributesName)//统计构件属性对应信息 前端传过来的属性集合
            {
                if (!dt.Columns.Contains(strmode.ToString()))
                {
                    dt.Columns.Add(strmode.ToString());
                }
            }
            // One empty row per element is created up front so that row j always belongs to
            // element j in the fill loop below.
            for (int i = 0; i < ed.TypeElementItems.Count; i++)
            {
                //行数
                DataRow dr = dt.NewRow();
                dt.Rows.Add(dr);
            }
            dt.Columns.Add(SEQUENCENUM);
            dt.Columns.Add(LEGENDTYPE);
            dt.Columns.Add(_EQUIPMENTNUM);
            dt.Columns.Add(UINTATTRIBUTE);
            dt.Columns.Add(SYSTEMTYPE);
            dt.Columns.Add(SYSTEMNAME);

            // The outer loop runs over attributes and the inner one over elements. Each element's
            // filter test and its system and quantity cells are repeated for every attribute,
            // writing the same values each time.
            foreach (string strPropertyType in lvf.AttributesName)//遍历前端属性
            {
                // The read mode comes from the XML mapping for this category and attribute title.
                // When nothing matches it is empty, and GetElementParameterStr then returns an
                // empty string.
                string getMode = GetMode(lis, ed.TypeName, strPropertyType);//根据分类名称和前端属性名称  在HVACCategoryInfos.xml里对于的Getmode 获取出来
                for (int j = 0; j < ed.TypeElementItems.Count; j++)
                {
                    Element el = ed.TypeElementItems[j];
                    // An element that fails the filters keeps a wholly empty row. StatisticsAmount
                    // builds no key for such a row and drops it, so filtered elements vanish from
                    // the result.
                    bFilter = FilterCondition(filterTypeList, el);//true 有数据，false 没有数据
                    if (bFilter)
                    {
                        dt.Rows[j][strPropertyType] = GetElementParameterStr(el, getMode, strPropertyType, el.Id.ToString());//根据Getmode
                        // The duct system-type and system-name parameters are written only when
                        // the element has them; otherwise those cells stay empty and are left out
                        // of the merge key.
                        if (el.get_Parameter(BuiltInParameter.RBS_DUCT_SYSTEM_TYPE_PARAM) != null)
                        {
                            dt.Rows[j][SYSTEMTYPE] = el.get_Parameter(BuiltInParameter.RBS_DUCT_SYSTEM_TYPE_PARAM).AsString();
                        }
                        if (el.get_Parameter(BuiltInParameter.RBS_SYSTEM_NAME_PARAM) != null)
                        {
                            dt.Rows[j][SYSTEMNAME] = el.get_Parameter(BuiltInParameter.RBS_SYSTEM_NAME_PARAM).AsString();
                        }
                        // LINEAR entries record their length in metres from GetLenth with the unit
                        // '米'; every other element counts as 1 with the unit '个', so
                        // StatisticsAmount sums either lengths or counts.
                        if (ed.GetMode == StatisticsItems.LINEAR)
                        {
                            dt.Rows[j][_EQUIPMENTNUM] = GetLenth(el);
                            dt.Rows[j][UINTATTRIBUTE] = "米";
                        }
                        else
                        {
                            dt.Rows[j][_EQUIPMENTNUM] = 1;
                            dt.Rows[j][UINTATTRIBUTE] = "个";
                        }                     
                    }
                }
            }
            //构件前端每一条的数据结构： 属性名称+标题
            return dt;
        }

        /// <summary>
        /// 过滤器
        /// </summary>
        /// <param name="filterTypeList"></param>
        /// <param name="elem"></param>
        /// <returns></returns>
        private bool FilterCondition(List<TableTools.DataDefine.MaterialProgramInfos.FilterType> filterTypeList, Autodesk.Revit.DB.Element elem)
        {
            // With a null or empty list every element passes. Each filter overwrites bFilter, so
            // the result is the outcome of the last filter that set it; a 管径 filter on a non-pipe
            // is skipped through continue and keeps the earlier value.
            bool bFilter = true;
            if (filterTypeList != null)
            {
                for (int i = 0; i < filterTypeList.Count; i++)
                {
                    TableTools.DataDefine.MaterialProgramInfos.FilterType m_FilterType = filterTypeList[i];
                    switch (m_FilterType.m_Type)
                    {
                        case "系统名称":
                            // For any condition other than '等于', the element passes when its
                            // system name contains the filter value; an element without the
                            // system-name parameter fails.
                            string sysName = elem.get_Parameter(BuiltInParameter.RBS_SYSTEM_NAME_PARAM) == null ? null : elem.get_Parameter(BuiltInParameter.RBS_SYSTEM_NAME_PARAM).AsString();
                            if (m_FilterType.m_Condition == "等于")
                            {
                                bFilter = false;
                            }
                            else
                            {
                                if (sysName != null && sysName.Contains(m_FilterType.m_Value))
                                {
                                    bFilter = true;
                                }
                                else
                                {
                                    bFilter = false;
                                }
                            }
                            break;
                        case "管径":
                            Pipe pipe = elem as Pipe;
                            if (pipe == null)
                            {
                                continue;
                            }
                            // Reads the pipe's calculated size: LINEAR ("1") selects the
                            // instance-parameter branch, and '尺寸' is not '型号', so
                            // RBS_CALCULATED_SIZE is read.
                            string pipeStr = GetElementParameterStr(pipe, LINEAR, "尺寸", elem.Id.ToString());
                            double value;
                            // The last two characters of the size text are cut before parsing. For
                            // example, '100mm' leaves '100', which is compared as 100; text
                            // shorter than two characters, or not numeric after the cut, fails the
                            // element.
                            if (pipeStr == null || pipeStr.Length < 2 || !double.TryParse(pipeStr.Substring(0, pipeStr.Length - 2), out value))
                            {
                                bFilter = false;
                                break;
                            }
                            // The filter value must parse as a number, since double.Parse throws
                            // on text that does not.
                            bFilter = Compare(m_FilterType.m_Condition, value, double.Parse(m_FilterType.m_Value));
                            break;
                        case "管长":
                            Duct ducts = elem as Duct;
                            Pipe pipes = elem as Pipe;
                            double ductValue = 0;
                            double pipeValue = 0;
                            // Both length checks parse the display string from AsValueString, so
                            // the comparison uses the project's display units; an element that is
                            // neither a Duct nor a Pipe leaves bFilter as it was.
                            if (ducts != null)
                            {
                                ductValue = double.Parse(ducts.get_Parameter(BuiltInParameter.CURVE_ELEM_LENGTH).AsValueString());
                                bFilter = Compare(m_FilterType.m_Condition, ductValue, double.Parse(m_FilterType.m_Value));
                            }
                            if (pipes != null)
                            {
                                pipeValue = double.Parse(pipes.get_Parameter(BuiltInParameter.CURVE_ELEM_LENGTH).AsValueString());
                                bFilter = Compare(m_FilterType.m_Condition, pipeValue, double.Parse(m_FilterType.m_Value));
                            }
                            break;
                    }
                }
            }
            return bFilter;
        }

        private bool Compare(string strCondition, double dPipe, double dValue)
        {
            // Comparisons include the threshold: '大于' rejects only values below it and '小于' only
            // values above it, so Compare('大于', 50, 50) is true. '等于' uses exact double equality,
            // and any other condition text passes.
            bool bFilter = true;
            if (strCondition == "大于")
            {
                if (dPipe < dValue)
                {
                    bFilter = false;
                }
            }
            else if (strCondition == "等于")
            {
                if (dPipe != dValue)
                {
                    bFilter = false;
                }
            }
            else if (strCondition == "小于")
            {
                if (dPipe > dValue)
                {
                    bFilter = false;
                }

            }
            return bFilter;
        }

        /// <summary>
        /// 矩形框选择
        /// </summary>
        /// <returns></returns>
        public IList<Element> GetSelectFilterByRectangle(UIDocument rvt_UIdoc)
        {
            // Every way the pick can end without elements returns null: an empty box, Esc (which
            // Revit raises as OperationCanceledException) or any other exception. Elements of any
            // category can be boxed in, and GetViewSetFilterElem does the sorting.
            try
            {
                IList<Element> eleList = rvt_UIdoc.Selection.PickElementsByRectangle("请选择需要统计的区域");//拉框选择构件
                if (eleList == null || eleList.Count == 0)
                {
                    return null;
                }
                else
                {
                    return eleList;
                }
            }
            //框选按esc键，过滤掉返回异常
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return null;
            }
            catch (Exception exc)
            {
                exc.Message.ToString();
                return null;
            }

        }

        /// <summary>
        /// 计算构件长度
        /// </summary>
        /// <param name="elem"></param>
        /// <returns></returns>
        public double GetLenth(Element elem)
        {
            // Takes the location curve length in feet, converts it with AssistFunc.feetToMM,
            // divides by 1000 and rounds to two decimals. Callers must pass a Pipe or a Duct,
            // because anything that is not a Pipe is cast to Duct; CreateDataTable calls this only
            // for LINEAR entries.
            double value = 0;
            if (elem is Pipe)
            {
                Pipe pipe = elem as Pipe;
                value = value + AssistFunc.feetToMM(((LocationCurve)pipe.Location).Curve.Length) / 1000;
            }
            else
            {
                Duct duct = elem as Duct;
                value += AssistFunc.feetToMM(((LocationCurve)duct.Location).Curve.Length) / 1000;
            }
            value = Math.Round(value, 2);
            return value;
        }

        /// <summary>
        /// feet转 mm
        /// 系数 304.8
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public double FeetTomm(double value)
        {
            // One foot is 304.8 mm, so for example 2 ft gives 609.6.
            return value * 304.8;
        }
        #endregion

        #region
        /// <summary>
        /// 根据前端穿的类型(规格，标题)和构件id  获取构件参数 返回一个字符串
        /// </summary>
        /// <param name="elem"></param>
        /// <param name="propertyType"></param>
        /// <param name="parametersStr"></param>
        /// <param name="elemId"></param>
        /// <returns></returns>
        public string GetElementParameterStr(Element elem, string propertyType, string parametersStr, string elemId)
        {
            // propertyType is the GetMode string from the XML mapping, not a property name. '0'
            // returns the pipe type name for a Pipe; '2' returns the family name for a family
            // instance and otherwise the duct type name; '1' reads a size or model parameter. Any
            // other mode, a non-pipe under '0' and any exception all end in an empty string.
            FamilyInstance fit = elem as FamilyInstance;
            try
            {
                if (propertyType == "0")//前端发过来的规格类型，是族名称
                {
                    if (null != elem)
                    {
                        try
                        {
                            Pipe tempPipe = elem as Pipe;
                            if (null != tempPipe)
                            {
                                return tempPipe.Name;
                            }

                        }
                        catch (Exception ex)
                        {
                            return "";
                        }

                    }
                }
                else if (propertyType == "2") //类型名称
                {
                    // Elements that are not family instances are read as Ducts here; if that cast
                    // fails, the exception is caught below and an empty string is returned.
                    if (fit != null)
                    {
                        return fit.Symbol.get_Parameter(BuiltInParameter.ALL_MODEL_FAMILY_NAME).AsString();
                    }
                    else
                    {
                        Duct tempDuct = elem as Duct;
                        return tempDuct.DuctType.Name;
                    }
                }
                else if (propertyType == "1")//实例参数
                {
                    // Mode '1' reads the calculated size by default and switches to the model
                    // parameter only when the attribute title is exactly '型号'. Family instances
                    // are read from their type first and then from the instance; other elements
                    // use the instance parameter.
                    BuiltInParameter builtInParam = BuiltInParameter.RBS_CALCULATED_SIZE;
                    if (parametersStr == "型号")
                    {
                        builtInParam = BuiltInParameter.ALL_MODEL_MODEL;
                    }
                    if (fit != null)
                    {
                        if (fit.Symbol.get_Parameter(builtInParam) != null)
                        {
                            return fit.Symbol.get_Parameter(builtInParam).AsString();
                        }
                        else if (elem.get_Parameter(builtInParam) != null)
                        {
                            return elem.get_Parameter(builtInParam).AsString();
                        }
                        else
                        {
                            return "";
                        }
                    }
                    else
                    {
                        if (elem.get_Parameter(builtInParam) != null)
                        {
                            return elem.get_Parameter(builtInParam).AsString();
                        }
                        else
                        {
                            return "";
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return "";
        }

        /// <summary>
        /// 数据表分类统计
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public DataTable StatisticsAmount(DataTable dt)
        {
            // dt_out starts with dt's columns and no rows. Each source row either merges into the
            // first output row whose non-empty cells all match, adding its quantity, or is
            // imported as a new row. For example, two rows 'DN50', '米', 1.2 and 'DN50', '米', 0.8
            // end as one row with quantity 2.0.
            DataTable dt_out = dt.Clone();
            foreach (DataRow dr in dt.Rows)
            {
                //相同合并但有时相同参数附带的空参数也会参与

                //汇总
                string strFilter = null;
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    string strColumName = dt.Columns[i].ColumnName;
                    // The key uses every non-empty column except the quantity, and single quotes
                    // are doubled so that such values stay valid in the Select expression. Empty
                    // cells are left out of the key, so they match any value in that column of an
                    // existing output row.
                    if (strColumName != null && strColumName != "" && dr[strColumName].ToString().Trim() != "" && strColumName != StatisticsItems._EQUIPMENTNUM)
                    {
                        strFilter += strColumName.ToString().Trim() + "='" + dr[strColumName].ToString().Trim().Replace("'", "''") + "' and ";
                    }
                }
                try
                {
                    // Removes the trailing ' and ', which is five characters. A row with no
                    // non-empty cell leaves strFilter null; the exception from reading its Length
                    // is caught, and the null check below drops the row.
                    if (strFilter.Length > 5)
                    {
                        strFilter = strFilter.Substring(0, strFilter.Length - 5);
                    }
                }
                catch (Exception ex)
                {
                }
                if (strFilter != null)
                {
                    DataRow[] drr = dt_out.Select(strFilter);
                    if (drr.Length > 0)
                    {
                        //如果统计的统计表存在在添加余额
                        try
                        {
                            if (drr[0].Table.Columns.Contains(StatisticsItems._EQUIPMENTNUM))
                            {
                                // Quantities are summed as decimal from the string-typed cells, so
                                // both values must convert; a failed conversion is swallowed and
                                // keeps the existing total.
                                drr[0][StatisticsItems._EQUIPMENTNUM] = Convert.ToDecimal(drr[0][StatisticsItems._EQUIPMENTNUM]) + Convert.ToDecimal(dr[StatisticsItems._EQUIPMENTNUM]);//system.String" 转换为类型"Decimal
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    else
                    {
                        // ImportRow copies the row with its values into dt_out, which later rows
                        // can then match against.
                        dt_out.ImportRow(dr);
                    }
                }
            }
            return dt_out;

        }
        #endregion

        #region XML操作
        /// <summary>
        /// 根据构件类型和前端属性名称(规格，单位)  ，获取xml里的getmode
        /// </summary>
        /// <param name="xi"></param>
        /// <param name="catagoris"></param>
        /// <param name="propertyType"></param>
        /// <returns></returns>
        public string GetMode(List<XmlItems> xi, string catagoris, string propertyType)
        {
            // Searches categories whose XmlName equals catagoris and, within them, returns the
            // first entry whose Title equals propertyType. If a matching category lacks the title,
            // later categories with the same name are still searched; an empty string is returned
            // when nothing matches.
            foreach (XmlItems item in xi)
            {
                if (item.XmlName == catagoris)//xmlName是和检查的样板一样
                {
                    foreach (XmlData xd in item.XmlItem)
                    {
                        if (xd.Title == propertyType)//规格，单位
                        {
                            return xd.GetMode;//1,0
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// 根据构件类型和前端属性名称  ，获取xml里的id  例如：     <Catagory Name="风系统" Catagory="OST_Materials" xmlName="风管" Title="规格" Name="" Id="0" GetMode="2" />
        /// </summary>
        /// <param name="xi"></param>
        /// <param name="catagoris"></param>
        /// <param name="propertyType"></param>
        /// <returns></returns>
        public string GetElementIds(List<XmlItems> xi, string catagoris, string propertyType)
        {
            // Same lookup as GetMode, but it returns the entry's Id attribute, or an empty string
            // when nothing matches.
            foreach (XmlItems item in xi)
            {
                if (item.XmlName == catagoris)
                {
                    foreach (XmlData xd in item.XmlItem)
                    {
                        if (xd.Title == propertyType)
                        {
                            return xd.Id;//id
                        }
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// 读取xml  
        ///  List<XmlItems> 对应五个分类 ，每个分类对应四个属性 规格，长度，类型，单位
        ///  Title 属性名称（ 规格，长度，类型，单位）
        ///  xmlName 分类名称（风管，风阀等）
        ///  id 额外定义的参数 
        ///  GetMode:1:只取参数，2：获取类型名称，0：取提示
        /// </summary>
        public List<XmlItems> ReadXml()
        {
            // Expects Root/Categories with one child element per category carrying a Name
            // attribute, and under each category child elements carrying Title, Name, Id and
            // GetMode. Missing attributes come back from GetAttribute as empty strings, and each
            // child is cast to XmlElement, so comment nodes inside these elements throw
            // InvalidCastException.
            XmlNode xn = xmlDoc.SelectSingleNode("Root/Categories");
            List<XmlItems> list = new List<XmlItems>();
            foreach (XmlElement xe1 in xn)
            {
                XmlItems item = new XmlItems();
                // This Name becomes XmlName, which GetMode compares with ElementDate.TypeName, so
                // it has to match the category names used in the switches exactly.
                item.XmlName = xe1.GetAttribute("Name");
                List<XmlData> sublist = new List<XmlData>();
                foreach (XmlElement xe2 in xe1)
                {
                    XmlData data = new XmlData();
                    data.Title = xe2.GetAttribute("Title");
                    data.Name = xe2.GetAttribute("Name");
                    data.Id = xe2.GetAttribute("Id");
                    data.GetMode = xe2.GetAttribute("GetMode");
                    sublist.Add(data);
                }
                item.XmlItem = sublist;
                list.Add(item);
            }
            return list;
        }
        #endregion

    }
}
