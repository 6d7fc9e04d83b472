/*
 * Builds an electrical material table from a Revit model. After the statistics dialog is
 * confirmed, each configured category's elements are gathered either level by level or from a
 * rectangle picked in a floor plan. Each category becomes one DataTable, rows that match in
 * everything but quantity are merged, and the result goes to TableTools to be drawn or exported.
 * The constructor must run first, because it parses the category XML into lis and opens the
 * electric family database that CreateDataTable reads. Wires, cable trays and conduits are
 * measured in metres, while other categories count one per element. Which parameter fills each
 * attribute column is chosen per category and attribute from the XML's Id and GetMode values.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;
using System.Data;
using TableTools;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using SolneRio.DataManager;
using TableTools.DataDefine;
using DataTable = System.Data.DataTable;

namespace CalriFen.MaterialStatistics
{
    /// <summary>
    /// Holds the parsed category configuration and the family database for one run; HYExcute is the
    /// entry point, and the other instance methods work from the lis list and dbIndustry set up in
    /// the constructor.
    /// </summary>
    public class StatisticsItems
    {
        /// <summary>
        /// Values for ElementDate.GetMode: "1" marks categories measured by length and "0"
        /// categories counted per instance; fittings use the literal "3", which takes the final
        /// else branch in CreateDataTable.
        /// </summary>
        public const string LINEAR = "1";
        public const string NOLINEAR = "0";
        /// <summary>
        /// Column names added to every category table after the configured attribute columns;
        /// StatisticsAmount leaves only _EQUIPMENTNUM out of its grouping filter, so rows merge
        /// only when all these other columns match too.
        /// </summary>
        public const string _EQUIPMENTNUM = "数量长度";//设备数量/线的长度
        public const string LEGENDNAME = "图例";
        public const string SEQUENCENUM = "序号";
        public const string LEGENDTYPE = "图例类型";
        /// <summary>
        /// A legend-type cell equal to this value marks a family-based legend, which
        /// MaterialTableStatistics exports as CVT_LEGEND_NAME; any other value, including an empty
        /// cell, gives CVT_SYSFAMILY_LEGEND_NAME.
        /// </summary>
        public const string LEGENDVALUE = "1";
        public const string UINTATTRIBUTE = "单位";
        /// <summary>
        /// KILLMITFEET is written as the unit of length-measured rows and NUMCOUNT as the unit of
        /// counted rows.
        /// </summary>
        public const string KILLMITFEET = "米";
        public const string NUMCOUNT = "个";
        public const string SYSTEMTYPE = "0";
        public const string NOSYSTEMTYPE = "1";

        /// <summary>
        /// Values of the GetMode attribute in the XML configuration, not of ElementDate.GetMode;
        /// GetElementParameterStr uses them to choose between a built-in parameter numbered by the
        /// XML Id, a parameter looked up by attribute name, or the element name.
        /// </summary>
        public const string DEPENDIDGETPARATER = "1";//通过id取值
        public const string DEPENDSTRINGGETPARATER = "2";//通过属性字符串取值
        public const string DEPENDFAMILYGETPARATER = "0";//通过族属性取值
        private string itemName = null;

        /// <summary>
        /// Loaded only in the constructor, and lis is parsed from it there, so later changes to the
        /// file are not seen by an existing instance.
        /// </summary>
        private XmlDocument xmlDoc = new XmlDocument();
        /// <summary>
        /// Category configuration parsed by ReadXml; GetMode and GetElementIds search it once for
        /// every attribute column of every table.
        /// </summary>
        private List<XmlItems> lis;
        /// <summary>
        /// Electric family library for the running application version; CreateDataTable checks it
        /// for null before looking up fitting families.
        /// </summary>
        private FamilyLibDatabase dbIndustry;
        /// <summary>
        /// Taken from the active document when the object is built; HYExcute gathers and picks
        /// elements in this document.
        /// </summary>
        private UIDocument ui_doc;
        private ExternalCommandData cmdData;
        /// <summary>
        /// Order matters: the XML must be loaded before ReadXml parses it into lis, and the family
        /// database is opened between the two. If loading throws, the exception text is shown in a
        /// message box and construction goes on, leaving ReadXml to read a document with no
        /// content.
        /// </summary>
        public StatisticsItems(ExternalCommandData cmdData)
        {
            this.cmdData = cmdData;
            ui_doc = cmdData.Application.ActiveUIDocument;
            string path = Assist.AssistFunc.GetAppRootPath() + "\\Data\\ElectricalData\\ElectricCategoryInfos.xml";

            try
            {
                xmlDoc.Load(path);
            }
            catch (System.Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.ToString());
            }
            dbIndustry = FamilyLibDatabase.GetSqliteDB(SubjectType.Electric, cmdData.Application.Application.VersionNumber);
            lis = ReadXml();
        }
        /// <summary>
        /// 执行统计方法
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="CatagoryName"></param>
        /// <param name="elementDateList"></param>
        public void StatisticsItemsMethod(Document doc, string CatagoryName, ref List<ElementDate> elementDateList)
        {
            // Collects one category's elements level by level and appends them as one ElementDate.
            // A category name outside the nine cases returns before anything is added, while a
            // known category with no matching elements is still appended with an empty list, which
            // MaterialTableStatistics later drops because its table has no rows.
            ElementDate ed = new ElementDate();
            ed.TypeName = CatagoryName;
            switch (CatagoryName)
            {
                case "灯具":
                    ed.TypeElementItems = searchSystemObject<FamilyInstance>(doc, BuiltInCategory.OST_LightingFixtures);
                    ed.GetMode = NOLINEAR;
                    break;
                case "导线":
                    ed.TypeElementItems = searchSystemObject<Wire>(doc, BuiltInCategory.OST_Wire);
                    ed.GetMode = LINEAR;
                    break;
                case "桥架":
                    ed.TypeElementItems = searchSystemObject<CableTray>(doc, BuiltInCategory.OST_CableTray);
                    ed.GetMode = LINEAR;
                    break;
                case "配电箱":
                    ed.TypeElementItems = searchSystemObject<FamilyInstance>(doc, BuiltInCategory.OST_ElectricalEquipment);
                    ed.GetMode = NOLINEAR;
                    break;
                case "插座":
                    ed.TypeElementItems = searchSystemObject<FamilyInstance>(doc, BuiltInCategory.OST_ElectricalFixtures);
                    ed.GetMode = NOLINEAR;
                    break;
                case "桥架配件":
                    ed.TypeElementItems = searchSystemObject<FamilyInstance>(doc, BuiltInCategory.OST_CableTrayFitting);
                    // Fittings get mode "3", which CreateDataTable handles by counting each
                    // instance and choosing its legend through the family database.
                    ed.GetMode = "3";
                    break;
                case "线管":
                    ed.TypeElementItems = searchSystemObject<Conduit>(doc, BuiltInCategory.OST_Conduit);
                    ed.GetMode = LINEAR;
                    break;
                case "线管配件":
                    ed.TypeElementItems = searchSystemObject<FamilyInstance>(doc, BuiltInCategory.OST_ConduitFitting);
                    ed.GetMode = "3";
                    break;
                case "照明开关":
                    ed.TypeElementItems = searchSystemObject<FamilyInstance>(doc, BuiltInCategory.OST_LightingDevices);
                    ed.GetMode = NOLINEAR;
                    break;
                default:
                    return;
            }
            elementDateList.Add(ed);
        }
        /// <summary>
        /// Returns the elements of class T and the given category whose level matches one of the
        /// levels AssistFunc.GetAllLevel returns for StatisticsRange.Min and Max. An element is
        /// kept for a level when its family level, schedule level or MEP start level parameter
        /// refers to that level, tried in that order. Results are grouped by level in the order the
        /// levels come back, and an empty level list gives an empty result. Static, so it uses no
        /// instance state.
        /// </summary>
        public static List<Element> searchSystemObject<T>(Document doc, BuiltInCategory builtInCate)
        {
            List<Element> wires = new List<Element>();
            //过滤后的设置
            List<Level> levs = Assist.AssistFunc.GetAllLevel(doc, StatisticsRange.Min, StatisticsRange.Max);
            foreach (Level lv in levs)
            {
                // The collector is rebuilt and the whole category scanned again for every level,
                // so the cost grows with the number of levels times the number of elements.
                FilteredElementCollector fec = new FilteredElementCollector(doc);
                fec.OfClass(typeof(T));
                FilteredElementCollector familycol = fec.OfCategory(builtInCate);
                foreach (Element ele in familycol)
                {
                    if (ele != null)
                    {
                        try
                        {
                            if (ele.get_Parameter(BuiltInParameter.FAMILY_LEVEL_PARAM) != null && ele.get_Parameter(BuiltInParameter.FAMILY_LEVEL_PARAM).AsElementId() == lv.Id)
                            {
                                wires.Add(ele);
                            }
                            else if (ele.get_Parameter(BuiltInParameter.SCHEDULE_LEVEL_PARAM) != null && ele.get_Parameter(BuiltInParameter.SCHEDULE_LEVEL_PARAM).AsElementId() == lv.Id)
                            {
                                wires.Add(ele);
                            }
                            else if (ele.get_Parameter(BuiltInParameter.RBS_START_LEVEL_PARAM) != null && ele.get_Parameter(BuiltInParameter.RBS_START_LEVEL_PARAM).AsElementId() == lv.Id)
                            {
                                wires.Add(ele);
                            }
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                }
            }
            return wires;
        }
        /// <summary>
        /// 执行方法
        /// </summary>
        /// <param name="message"></param>
        /// <param name="tag_TemplateType"></param>
        /// <param name="isExcelTemp"></param>
        /// <returns></returns>
        public Result HYExcute(ref string message, MaterialProgramInfos._Tag_TemplateType tag_TemplateType, bool isExcelTemp)
        {
            // Shows the statistics dialog and runs the whole pipeline only when it closes with OK;
            // any other dialog result returns Cancelled without touching the model. Each failure
            // path sets message and returns Failed.
            MaterialsStatisticsForm ms = new MaterialsStatisticsForm(cmdData, tag_TemplateType, isExcelTemp);
            List<ElementDate> elementDateList = new List<ElementDate>();
            ImportMaterialTableInfos iti = null;
            DialogResult dr = ms.ShowDialog();
            if (dr == System.Windows.Forms.DialogResult.OK)
            {
                string script = "";
                List<CombinationOfAttributes> combinationOfAttributesList = new List<CombinationOfAttributes>();
                List<MaterialProgramInfos.FilterType> fileterOfCategoryNames = new List<MaterialProgramInfos.FilterType>();
                // Fills the attribute combinations for the chosen program; each combination's
                // CategoryName decides which elements are gathered, and its AttributesName list
                // becomes that table's leading columns.
                TableTools.TableInterface.GetStatisticsDetailsWithMaterialTable(SubjectType.Electric, cmdData, ms.selectName, ms.ProgramIdIndex, ref combinationOfAttributesList, ref fileterOfCategoryNames, ref script);
                if (combinationOfAttributesList.Count == 0)
                {
                    message = "请设置技术参数的属性对应关系";
                    return Result.Failed;
                }
                IList<Element> selectElementList;
                // Two gathering modes: by level through StatisticsItemsMethod, or by a rectangle
                // picked in a floor plan. If neither radio button is checked, elementDateList
                // stays empty, MaterialTableStatistics returns null and the empty-data message is
                // returned.
                if (ms.rdoConditionSet.Checked)
                {
                    elementDateList.Clear();
                    // Combinations are processed in list order, so the exported tables follow that
                    // order; a combination whose category has no case adds nothing.
                    foreach (CombinationOfAttributes coa in combinationOfAttributesList)
                    {
                        StatisticsItemsMethod(ui_doc.Document, coa.CategoryName, ref elementDateList);
                    }
                    // The list gets an entry for each combination with a known category, even one
                    // with no elements, so this fails only when no combination's category is
                    // recognised.
                    if (elementDateList == null || elementDateList.Count == 0)
                    {
                        message = "请选择有效的区域！";
                        return Result.Failed;
                    }
                }
                else if (ms.rdoViewSet.Checked)
                {
                    // Rectangle picking is allowed only in a floor plan view; any other view fails
                    // before a prompt appears.
                    if (cmdData.Application.ActiveUIDocument.ActiveView.ViewType == ViewType.FloorPlan)
                    {
                        elementDateList.Clear();
                        selectElementList = GetSelectFilterByRectangle(ui_doc);
                        // Null covers an empty pick, a cancelled prompt and any error alike.
                        if (selectElementList == null || selectElementList.Count == 0)
                        {
                            message = "请选择有效的区域！";
                            return Result.Failed;
                        }
                        foreach (CombinationOfAttributes coa in combinationOfAttributesList)
                        {
                            if (selectElementList != null)
                            {
                                GetViewSetFilterElem(coa.CategoryName, selectElementList, ref elementDateList);
                            }
                        }
                    }
                    else
                    {
                        message = "请切换到楼层平面视图下运行此命令进行选择！";
                        return Result.Failed;
                    }
                }
                // A null result means no category produced a row, whichever gathering mode ran.
                iti = MaterialTableStatistics(combinationOfAttributesList, elementDateList);
                if (iti != null)
                {
                    // NoExcelTempFile draws the table in the model; every other template type
                    // exports it instead.
                    if (MaterialProgramInfos._Tag_TemplateType.NoExcelTempFile.Equals(tag_TemplateType))
                    {
                        return TableTools.TableInterface.DrawMaterialTable(cmdData, ms.selectName, ms.ProgramIdIndex, iti, ref message);
                    }
                    return TableTools.TableInterface.ExportMaterialTable(cmdData, ms.selectName, ms.ProgramIdIndex, iti, ref message);
                }
                message = "选择的区域为空或没有数据！";
                return Result.Failed;
            }
            return Result.Cancelled;
        }
        /// <summary>
        /// Uses the same category-to-mode mapping as StatisticsItemsMethod but filters the
        /// rectangle-picked elements instead of scanning levels: an element is kept when its
        /// Category's hash code equals the integer value of the category's BuiltInCategory. Unknown
        /// names return without adding; a known name with no matching elements still adds an
        /// ElementDate with an empty list.
        /// </summary>
        public void GetViewSetFilterElem(string categoryName, IList<Element> elementData, ref List<ElementDate> elementDateList)
        {
            List<Element> elements = new List<Element>();
            ElementDate ed = new ElementDate();
            ed.TypeName = categoryName;
            switch (categoryName)
            {
                case "灯具":
                    ed.GetMode = NOLINEAR;
                    foreach (Element elem in elementData)
                    {
                        if ((int)BuiltInCategory.OST_LightingFixtures == elem.Category.GetHashCode())
                        {
                            elements.Add(elem);
                        }
                    }
                    break;
                case "导线":
                    ed.GetMode = LINEAR;
                    foreach (Element elem in elementData)
                    {
                        if ((int)BuiltInCategory.OST_Wire == elem.Category.GetHashCode())
                        {
                            elements.Add(elem);
                        }
                    }
                    break;
                case "桥架":
                    ed.GetMode = LINEAR;
                    foreach (Element elem in elementData)
                    {
                        if ((int)BuiltInCategory.OST_CableTray == elem.Category.GetHashCode())
                        {
                            elements.Add(elem);
                        }
                    }
                    break;
                case "配电箱":
                    ed.GetMode = NOLINEAR;
                    foreach (Element elem in elementData)
                    {
                        if ((int)BuiltInCategory.OST_ElectricalEquipment == elem.Category.GetHashCode())
                        {
                            elements.Add(elem);
                        }
                    }
                    break;
                case "插座":
                    ed.GetMode = NOLINEAR;
                    foreach (Element elem in elementData)
                    {
                        if ((int)BuiltInCategory.OST_ElectricalFixtures == elem.Category.GetHashCode())
                        {
                            elements.Add(elem);
                        }
                    }
                    break;
                case "桥架配件":
                    ed.GetMode = "3";
                    foreach (Element elem in elementData)
                    {
                        if ((int)BuiltInCategory.OST_CableTrayFitting == elem.Category.GetHashCode())
                        {
                            elements.Add(elem);
                        }
                    }
                    break;
                case "线管":
                    ed.GetMode = LINEAR;
                    foreach (Element elem in elementData)
                    {
                        if ((int)BuiltInCategory.OST_Conduit == elem.Category.GetHashCode())
                        {
                            elements.Add(elem);
                        }
                    }
                    break;
                case "线管配件":
                    ed.GetMode = "3";
                    foreach (Element elem in elementData)
                    {
                        if ((int)BuiltInCategory.OST_ConduitFitting == elem.Category.GetHashCode())
                        {
                            elements.Add(elem);
                        }
                    }
                    break;
                case "照明开关":
                    ed.GetMode = NOLINEAR;
                    foreach (Element elem in elementData)
                    {
                        if ((int)BuiltInCategory.OST_LightingDevices == elem.Category.GetHashCode())
                        {
                            elements.Add(elem);
                        }
                    }
                    break;
                default:
                    return;
            }
            ed.TypeElementItems = elements;
            elementDateList.Add(ed);
        }
        /// <summary>
        /// Turns each ElementDate into a merged per-category DataTable, then flattens all tables
        /// into one ImportMaterialTableInfos; returns null when no table kept a row, which HYExcute
        /// reports as an empty selection. Each ElementDate is paired with the first combination of
        /// the same category name, so a duplicated category reuses that first combination's
        /// columns.
        /// </summary>
        private ImportMaterialTableInfos MaterialTableStatistics(List<CombinationOfAttributes> combinationOfAttributesList, List<ElementDate> listStatisticsItems)
        {
            DataSet ds = new DataSet();
            for (int i = 0; i < listStatisticsItems.Count; i++)
            {
                ElementDate ed = listStatisticsItems[i];
                CombinationOfAttributes coa = GetCombinationOfAtrributes(combinationOfAttributesList, ed);
                if (coa != null && coa.AttributesName != null)
                {
                    DataTable dtCreate = CreateDataTable(coa, ed);
                    if (dtCreate != null)
                    {
                        DataTable dtAmount = StatisticsAmount(dtCreate);
                        // Tables with no rows are not added, so categories without elements do not
                        // appear in the output.
                        if (dtAmount.Rows.Count > 0)
                        {
                            ds.Tables.Add(dtAmount);
                        }
                    }
                }
            }
            ImportMaterialTableInfos iti = new ImportMaterialTableInfos(SubjectType.Electric);
            // index runs across all tables and is not reset per table, so the sequence column
            // numbers rows continuously: three rows in the first table and two in the second get
            // 1, 2, 3 and then 4, 5.
            int index = 0;
            if (ds.Tables.Count == 0)
            {
                return null;
            }
            foreach (DataTable dt in ds.Tables)
            {
                for (int rowIndex = 0; rowIndex < dt.Rows.Count; rowIndex++)
                {
                    ImportTableRow row = null;
                    List<ImportTableCell> cells = new List<ImportTableCell>();
                    for (int colIndex = 0; colIndex < dt.Columns.Count; colIndex++)
                    {
                        ImportTableCell cell;
                        // Only the legend, sequence and unit columns are checked by name; every
                        // other column, including the legend-type column, becomes a normal cell
                        // holding its stored text.
                        if (dt.Columns[colIndex].ColumnName == LEGENDNAME)
                        {
                            // Legend type "1" comes from family-based rows in CreateDataTable; "0"
                            // and an empty cell both select the system-family legend cell type.
                            if (dt.Rows[rowIndex][LEGENDTYPE].ToString().Trim() == LEGENDVALUE)
                            {
                                cell = new ImportTableCell(_Tag_ImportCellValueType.CVT_LEGEND_NAME, dt.Columns[colIndex].ColumnName, dt.Rows[rowIndex][colIndex].ToString());
                            }
                            else
                            {
                                cell = new ImportTableCell(_Tag_ImportCellValueType.CVT_SYSFAMILY_LEGEND_NAME, dt.Columns[colIndex].ColumnName, dt.Rows[rowIndex][colIndex].ToString());
                            }
                        }
                        else if (dt.Columns[colIndex].ColumnName == SEQUENCENUM)
                        {
                            // The stored sequence cell is always empty, so the number is written
                            // here from the running index.
                            cell = new ImportTableCell(_Tag_ImportCellValueType.CVT_NORMAL, dt.Columns[colIndex].ColumnName, (index + 1).ToString());
                        }
                        else if (dt.Columns[colIndex].ColumnName == UINTATTRIBUTE)
                        {
                            cell = new ImportTableCell(_Tag_ImportCellValueType.CVT_NORMAL, dt.Columns[colIndex].ColumnName, dt.Rows[rowIndex][colIndex].ToString());
                        }
                        else
                        {
                            cell = new ImportTableCell(_Tag_ImportCellValueType.CVT_NORMAL, dt.Columns[colIndex].ColumnName, dt.Rows[rowIndex][colIndex].ToString());
                        }
                        cells.Add(cell);
                        // The row is rebuilt after each column from the table name and the cells
                        // gathered so far; the one built after the last column is recorded, tagged
                        // with the category name as its table name.
                        row = new ImportTableRow(dt.TableName, cells);
                    }
                    iti.AddTableRecord(row);
                    index++;
                }
            }
            return iti;
        }
        /// <summary>
        /// Linear search returning the first combination whose CategoryName equals the
        /// ElementDate's TypeName, or null; a duplicate category name therefore always resolves to
        /// the earlier entry.
        /// </summary>
        public CombinationOfAttributes GetCombinationOfAtrributes(List<CombinationOfAttributes> listCombin, ElementDate ed)
        {
            for (int i = 0; i < listCombin.Count; i++)
            {
                CombinationOfAttributes coa = listCombin[i];
                if (coa.CategoryName == ed.TypeName)
                {
                    return coa;
                }
            }
            return null;
        }
        /// <summary>
        /// Builds one row per element in ed, with the combination's attribute columns (deduplicated
        /// by name) followed by sequence, legend type, quantity, unit and legend columns. Rows are
        /// created before the fixed columns are added; the DataTable gives existing rows empty
        /// values for later columns. Returns null when the combination has no attribute list; with
        /// an empty list the rows exist but no cell is filled, since every value is written inside
        /// the per-attribute loop. All columns are string columns, so numbers are stored as text.
        /// </summary>
        public DataTable CreateDataTable(CombinationOfAttributes lvf, ElementDate ed)
        {
            DataTable dt = new DataTable(lvf.CategoryName);
            if (lvf.AttributesName == null)
            {
                return null;
            }
            foreach (string attributeName in lvf.AttributesName)
            {
                if (!dt.Columns.Contains(attributeName))
                {
                    dt.Columns.Add(attributeName);
                }
            }
            for (int i = 0; i < ed.TypeElementItems.Count; i++)
            {
                DataRow newRow = dt.NewRow();
                dt.Rows.Add(newRow);
            }
            dt.Columns.Add(SEQUENCENUM);
            dt.Columns.Add(LEGENDTYPE);
            dt.Columns.Add(_EQUIPMENTNUM);
            dt.Columns.Add(UINTATTRIBUTE);
            dt.Columns.Add(LEGENDNAME);
            foreach (string attributeName in lvf.AttributesName)
            {
                // Mode and Id are looked up per attribute from the XML for this category; an
                // attribute missing from the XML gets empty strings, which make
                // GetElementParameterStr return an empty cell.
                string mode = GetMode(lis, ed.TypeName, attributeName);
                string elemId = GetElementIds(lis, ed.TypeName, attributeName);
                // These lookup caches are reset for each attribute, so the family database lookups
                // repeat once per attribute column.
                int lookupCount = 0;
                DbFamily dbFamily = null;
                string lookupFamilyName = null;
                for (int i = 0; i < ed.TypeElementItems.Count; i++)
                {
                    Element elem = ed.TypeElementItems[i];
                    dt.Rows[i][attributeName] = GetElementParameterStr(elem, mode, attributeName, elemId);
                    // Quantity, unit and legend cells are rewritten on every attribute pass with
                    // the same values; only the last pass's values remain.
                    if (ed.GetMode == LINEAR)
                    {
                        // Length-measured elements record metres from GetWirelenth and use the
                        // category name as a system-family legend with type "0".
                        dt.Rows[i][_EQUIPMENTNUM] = GetWirelenth(elem);
                        dt.Rows[i][UINTATTRIBUTE] = KILLMITFEET;
                        string categoryName = elem.Category.Name;
                        dt.Rows[i][LEGENDNAME] = categoryName;
                        dt.Rows[i][LEGENDTYPE] = "0";
                    }
                    else if (ed.GetMode == NOLINEAR)
                    {
                        dt.Rows[i][_EQUIPMENTNUM] = 1;
                        dt.Rows[i][UINTATTRIBUTE] = NUMCOUNT;
                        // The family name with its HY_ prefix removed becomes the legend, marked
                        // as family legend type "1".
                        FamilyInstance fi = elem as FamilyInstance;
                        string familyName = fi.Symbol.Family.Name;
                        familyName = familyName.Replace("HY_", "");
                        dt.Rows[i][LEGENDNAME] = familyName;
                        dt.Rows[i][LEGENDTYPE] = "1";
                    }
                    else
                    {
                        // Mode "3": each fitting counts as one; an element that is not a
                        // FamilyInstance keeps its quantity and unit but gets no legend cells.
                        dt.Rows[i][_EQUIPMENTNUM] = 1;
                        dt.Rows[i][UINTATTRIBUTE] = NUMCOUNT;
                        FamilyInstance fi = elem as FamilyInstance;
                        if (fi != null)
                        {
                            string familyName = fi.Symbol.Family.Name;
                            // The family database lookup runs again whenever a fitting's family
                            // differs from the one last looked up, so each fitting takes the
                            // legend outcome of its own family.
                            if (lookupCount == 0 || familyName != lookupFamilyName)
                            {
                                if (dbIndustry == null)
                                {
                                    // Without a family database, continue skips the legend cells
                                    // for this element; its quantity and unit are already set, and
                                    // the empty legend type later selects the system-family legend
                                    // cell.
                                    continue;
                                }
                                dbFamily = dbIndustry.FamilyTable[familyName];
                                lookupFamilyName = familyName;
                                lookupCount++;
                            }
                            // A family missing from the database falls back to the category name
                            // as a system-family legend; a family found there uses its own name
                            // without the HY_ prefix.
                            if (dbFamily == null)
                            {
                                string categoryName = fi.Category.Name;
                                dt.Rows[i][LEGENDNAME] = categoryName;
                                dt.Rows[i][LEGENDTYPE] = "0";
                            }
                            else
                            {
                                string legendName = fi.Symbol.Family.Name;
                                legendName = legendName.Replace("HY_", "");
                                dt.Rows[i][LEGENDNAME] = legendName;
                                dt.Rows[i][LEGENDTYPE] = "1";
                            }
                        }
                    }
                }
            }
            return dt;
        }
        /// <summary>
        /// Prompts for a rectangle and returns the picked elements, or null when nothing is picked,
        /// the user cancels, or any other exception occurs; HYExcute treats every null as an
        /// invalid area.
        /// </summary>
        public IList<Element> GetSelectFilterByRectangle(UIDocument rvt_UIdoc)
        {
            try
            {
                IList<Element> elements = rvt_UIdoc.Selection.PickElementsByRectangle("请选择需要统计的区域");
                if (elements == null || elements.Count == 0)
                {
                    return null;
                }
                return elements;
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return null;
            }
            catch (System.Exception ex)
            {
                ex.Message.ToString();
                return null;
            }
        }
        /// <summary>
        /// Returns a length in metres rounded to two decimals. A wire is measured only between the
        /// two end points of its location curve: equal heights use the straight distance, otherwise
        /// the plan distance plus the height difference, multiplied by the hot, ground and neutral
        /// conductor count when that count is positive. Example: ends (0,0,10) and (3,4,4) in feet
        /// give 5 + 6 = 11 ft = 3352.8 mm = 3.3528 m; with 3 conductors 10.0584, rounded to 10.06.
        /// Other elements use the full length of their location curve.
        /// </summary>
        public double GetWirelenth(Element elem)
        {
            double length = 0d;
            if (elem is Wire)
            {
                Wire wire = elem as Wire;
                int conductorNum = wire.HotConductorNum + wire.GroundConductorNum + wire.NeutralConductorNum;
                Curve curve = (wire.Location as LocationCurve).Curve;
                XYZ startPoint = curve.get_EndPoint(0);
                XYZ endPoint = curve.get_EndPoint(1);
                XYZ startFlat = new XYZ(startPoint.X, startPoint.Y, 0d);
                XYZ endFlat = new XYZ(endPoint.X, endPoint.Y, 0d);
                double wireLength = 0d;
                if (startPoint.Z == endPoint.Z)
                {
                    wireLength = startPoint.DistanceTo(endPoint);
                }
                else if (startPoint.Z > endPoint.Z)
                {
                    wireLength = startFlat.DistanceTo(endFlat) + (startPoint.Z - endPoint.Z);
                }
                else
                {
                    wireLength = startFlat.DistanceTo(endFlat) + (endPoint.Z - startPoint.Z);
                }
                if (conductorNum > 0)
                {
                    length += FeetTomm(wireLength) / 1000d * conductorNum;
                }
                else
                {
                    length += FeetTomm(wireLength) / 1000d;
                }
                // Rounding happens per element, so StatisticsAmount sums lengths that are already
                // rounded.
                length = Math.Round(length, 2);
            }
            else
            {
                LocationCurve locationCurve = elem.Location as LocationCurve;
                length = Assist.AssistFunc.feetToMM(locationCurve.Curve.Length) / 1000d;
                length = Math.Round(length, 2);
            }
            return length;
        }
        /// <summary>
        /// One foot is exactly 304.8 mm, so 10 ft gives 3048 mm.
        /// </summary>
        public double FeetTomm(double value)
        {
            return value * 304.8;
        }
        /// <summary>
        /// Reads one attribute value as text according to the XML mode. "0" reads the built-in
        /// parameter numbered by elemId from the type of an element whose runtime type is exactly
        /// FamilyInstance, or returns the element name for any other type. "2" prefers a non-blank
        /// type parameter named parametersStr, else the built-in parameter from elemId. "1" returns
        /// the display string of the named parameter, trying the type before the instance. Unknown
        /// modes, non-FamilyInstance elements in mode "2" and any exception give an empty string.
        /// </summary>
        public string GetElementParameterStr(Element elem, string propertyType, string parametersStr, string elemId)
        {
            FamilyInstance fi = elem as FamilyInstance;
            try
            {
                if (propertyType == DEPENDFAMILYGETPARATER)
                {
                    try
                    {
                        Type type = elem.GetType();
                        // Comparing the full type name matches FamilyInstance itself only, not a
                        // type derived from it.
                        if (type.FullName.ToString() == "Autodesk.Revit.DB.FamilyInstance")
                        {
                            FamilyInstance instance = elem as FamilyInstance;
                            // elemId is parsed as a 64-bit number and narrowed to int before the
                            // cast to BuiltInParameter; a non-numeric Id throws and ends in the
                            // empty string.
                            return instance.Symbol.get_Parameter((BuiltInParameter)(int)Convert.ToInt64(elemId)).AsString();
                        }
                        return elem.Name;
                    }
                    catch (System.Exception)
                    {
                    }
                }
                else if (propertyType == DEPENDSTRINGGETPARATER)
                {
                    if (fi != null)
                    {
                        if (fi.Symbol.get_Parameter(parametersStr) != null)
                        {
                            string value = fi.Symbol.get_Parameter(parametersStr).AsString();
                            if (value.Trim() != "")
                            {
                                return value;
                            }
                        }
                        return fi.Symbol.get_Parameter((BuiltInParameter)(int)Convert.ToInt64(elemId)).AsString();
                    }
                }
                else if (propertyType == DEPENDIDGETPARATER)
                {
                    if (fi != null && fi.Symbol.get_Parameter(parametersStr) != null)
                    {
                        return fi.Symbol.get_Parameter(parametersStr).AsValueString();
                    }
                    if (elem.get_Parameter(parametersStr) != null)
                    {
                        return elem.get_Parameter(parametersStr).AsValueString();
                    }
                    return "";
                }
            }
            catch (System.Exception)
            {
            }
            return "";
        }
        /// <summary>
        /// Merges rows that agree on every column except the quantity column, summing their
        /// quantities into the first such row and keeping first-occurrence order; the result has
        /// the input's schema through Clone. Example: two lamp rows with equal attributes and
        /// quantity 1 each leave one row with 2; wire rows of 3.35 m and 2.10 m with equal
        /// attributes leave one row with 5.45.
        /// </summary>
        public DataTable StatisticsAmount(DataTable dt)
        {
            DataTable dtResult = dt.Clone();
            foreach (DataRow row in dt.Rows)
            {
                string filter = null;
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    string columnName = dt.Columns[i].ColumnName;
                    if (columnName != null && columnName != "" && columnName != _EQUIPMENTNUM)
                    {
                        // Builds a DataTable.Select expression that ANDs every column except the
                        // quantity column; single quotes are doubled so a value like O'Brien
                        // becomes 'O''Brien'. An empty or null cell matches only an empty or
                        // null cell, so a row is merged only with a row of the same values.
                        filter = filter + "ISNULL(" + columnName.ToString().Trim() + ", '')='" + row[columnName].ToString().Trim().Replace("'", "''") + "' and ";
                    }
                }
                try
                {
                    // Strips the trailing " and " (five characters). A table with no grouping
                    // column leaves filter null, so Length throws, the catch swallows it, and the
                    // row is then dropped by the null check below.
                    if (filter.Length > 5)
                    {
                        filter = filter.Substring(0, filter.Length - 5);
                    }
                }
                catch (System.Exception)
                {
                }
                if (filter != null)
                {
                    // Each row is matched against the rows already merged, so the work grows with
                    // the square of the row count.
                    DataRow[] foundRows = dtResult.Select(filter);
                    if (foundRows.Length > 0)
                    {
                        try
                        {
                            if (foundRows[0].Table.Columns.Contains(_EQUIPMENTNUM))
                            {
                                // Quantities are stored as text, so both sides are parsed with
                                // Convert.ToDecimal and the sum is written back as text; if
                                // parsing fails the exception is swallowed, and continue still
                                // skips the row without adding its quantity.
                                foundRows[0][_EQUIPMENTNUM] = Convert.ToDecimal(foundRows[0][_EQUIPMENTNUM]) + Convert.ToDecimal(row[_EQUIPMENTNUM]);
                            }
                        }
                        catch (System.Exception)
                        {
                        }
                        continue;
                    }
                    // ImportRow copies the row into dtResult, whose cloned schema matches it
                    // column for column.
                    dtResult.ImportRow(row);
                }
            }
            return dtResult;
        }
        /// <summary>
        /// Returns the GetMode attribute of the first XML entry whose Title equals propertyType
        /// inside a category named catagoris, scanning every category with that name in order;
        /// empty string when none matches. Not related to ElementDate.GetMode.
        /// </summary>
        public string GetMode(List<XmlItems> xi, string catagoris, string propertyType)
        {
            foreach (XmlItems items in xi)
            {
                if (items.XmlName == catagoris)
                {
                    foreach (XmlData data in items.XmlItem)
                    {
                        if (data.Title == propertyType)
                        {
                            return data.GetMode;
                        }
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// Same search as GetMode but returns the entry's Id, the number GetElementParameterStr
        /// turns into a BuiltInParameter.
        /// </summary>
        public string GetElementIds(List<XmlItems> xi, string catagoris, string propertyType)
        {
            foreach (XmlItems items in xi)
            {
                if (items.XmlName == catagoris)
                {
                    foreach (XmlData data in items.XmlItem)
                    {
                        if (data.Title == propertyType)
                        {
                            return data.Id;
                        }
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// Each child element of /Root/Categories becomes an XmlItems named by its Name attribute,
        /// and each of its child elements an XmlData from the Title, Name, Id and GetMode
        /// attributes; an absent attribute reads as an empty string. Document order is kept, which
        /// decides which entry GetMode and GetElementIds find first.
        /// </summary>
        public List<XmlItems> ReadXml()
        {
            XmlNode categories = xmlDoc.SelectSingleNode("/Root/Categories");
            List<XmlItems> result = new List<XmlItems>();
            foreach (XmlElement category in categories)
            {
                XmlItems items = new XmlItems();
                items.XmlName = category.GetAttribute("Name");
                List<XmlData> dataList = new List<XmlData>();
                foreach (XmlElement node in category)
                {
                    XmlData data = new XmlData();
                    data.Title = node.GetAttribute("Title");
                    data.Name = node.GetAttribute("Name");
                    data.Id = node.GetAttribute("Id");
                    data.GetMode = node.GetAttribute("GetMode");
                    dataList.Add(data);
                }
                items.XmlItem = dataList;
                result.Add(items);
            }
            return result;
        }
        public string ReturnParameters(Element elem, string elemId)
        {
            if (elem is WireType)
            {
                WireType wireType = elem as WireType;
                wireType.get_Parameter((BuiltInParameter)(int)Convert.ToInt64(elemId)).AsValueString();
            }
            return "";
        }
    }
    /// <summary>
    /// One category's gathered elements: TypeName matches CombinationOfAttributes.CategoryName and
    /// the XML category name, GetMode holds LINEAR, NOLINEAR or "3", and TypeElementItems supplies
    /// one table row per element.
    /// </summary>
    public class ElementDate
    {
        private string typeName;

        public string TypeName
        {
            get { return typeName; }
            set { typeName = value; }
        }
        private string getMode;

        public string GetMode
        {
            get { return getMode; }
            set { getMode = value; }
        }

        private BuiltInCategory typeNameStr;

        public BuiltInCategory TypeNameStr
        {
            get { return typeNameStr; }
            set { typeNameStr = value; }
        }

        private List<Element> typeElementItems;

        public List<Element> TypeElementItems
        {
            get { return typeElementItems; }
            set { typeElementItems = value; }
        }

    }
    /// <summary>
    /// One category entry of the XML configuration, as parsed by ReadXml; XmlName is compared
    /// against ElementDate.TypeName.
    /// </summary>
    public class XmlItems
    {
        private string xmlName;

        public string XmlName
        {
            get { return xmlName; }
            set { xmlName = value; }
        }
        private List<XmlData> xmlItem;

        public List<XmlData> XmlItem
        {
            get { return xmlItem; }
            set { xmlItem = value; }
        }

    }
    /// <summary>
    /// One attribute entry under an XML category: Title matches an attribute column name, Id gives
    /// a built-in parameter number, and GetMode selects how GetElementParameterStr reads the value.
    /// </summary>
    public class XmlData
    {
        private string title;

        public string Title
        {
            get { return title; }
            set { title = value; }
        }
        private string name;

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        private string id;

        public string Id
        {
            get { return id; }
            set { id = value; }
        }
        private string getMode;

        public string GetMode
        {
            get { return getMode; }
            set { getMode = value; }
        }

    }
}
