/*
 * Builds material table data for Revit and keeps named table programs in an XML settings file.
 * CreateTableBody turns imported rows into body cells, and the two symbol helpers resolve legend
 * cells into annotation symbol types created in the active document. Each program is a child of
 * the ProgramList root and is found by the Id attribute of its BasicInfos element.
 * ReadTableSetting parses one program into MaterialProgramInfos.
 * GetStatisticsDetailsWithMaterialTable calls it and merges the composite header attributes of the
 * checked categories, and WriteTableSetting rebuilds one program node and saves the file. Element
 * and attribute names written and read must stay identical, including the Bady spellings.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Collections.Generic;

using TableTools.DataDefine;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.ApplicationServices;
using SolneRio.DataManager;
using TableTools.Kits;

namespace TableTools.Creator
{
    /// <summary>
    /// 生成报表
    /// </summary>
    class MaterialTableCreater : TableCreator
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public MaterialTableCreater(ExternalCommandData cmdData)
        {
            // Stores the command data in m_Revit; the symbol helpers use it for the application
            // version number and the active UI document.
            m_Revit = cmdData;
        }
        /// <summary>
        /// 通过梁材料快速归类表建立表体数据
        /// </summary>
        public TableBody CreateTableBody(List<TableHeadCellKey> headerParameters, ImportMaterialTableInfos importTableInfos)
        {
            // With no header keys there are no columns, so null is returned instead of an empty
            // body, and callers must allow for null.
            if (headerParameters.Count == 0) return null;
            // One TableBodyRow per imported row, in import order, each holding exactly one cell
            // per header key so body columns line up with the header.
            List<TableBodyRow> cells = new List<TableBodyRow>();
            foreach (var elem in importTableInfos.TableData)
            {
                List<TableBodyCell> rowCells = new List<TableBodyCell>();
                // The row's category decides which attributes a composite header key joins for
                // this row.
                string categroyName = elem.Category;
                for (int i = 0, count = headerParameters.Count; i < count; ++i)
                {
                    TableHeadCellKey paramKey = headerParameters[i];
                    string STR_VALUE = paramKey.KeyName;
                    TableBodyCell addCell = null;
                    // A single key maps to one imported cell by name and a composite key joins
                    // several; any other key type gets an empty text cell.
                    if (paramKey.KeyType() == TableHeadCellKey._Tag_KeyType.HT_SINGLE)//直接型
                    {
                        //参数值
                        int cellIndex = elem.FindCellByCellName(STR_VALUE);
                        // A header with no matching column in this row becomes an empty text cell
                        // rather than failing the row.
                        if (cellIndex == -1)
                        {
                            addCell = new TableBodyCell(TableBodyCell._tagDataType._DT_TEXT, "");
                        }
                        else
                        {
                            ImportTableCell cell = elem.Row[cellIndex];
                            // Normal cells are copied as text, and legend cells are resolved into
                            // symbol types that are created in the document as a side effect.
                            if (cell.CellType == _Tag_ImportCellValueType.CVT_NORMAL)
                            {
                                addCell = new TableBodyCell(TableBodyCell._tagDataType._DT_TEXT, cell.CellValue);
                            }
                            else if (cell.CellType == _Tag_ImportCellValueType.CVT_LEGEND_NAME)
                            {
                                // The lookup can fail at the family, key family or type step; any
                                // of these gives a _DT_NULL cell instead of text.
                                addCell = CreateSymbolCellData(cell.CellValue, importTableInfos.ImportSubjectType);
                                if (addCell == null)
                                {
                                    addCell = new TableBodyCell(TableBodyCell._tagDataType._DT_NULL, "");
                                }
                            }
                            else if (cell.CellType == _Tag_ImportCellValueType.CVT_SYSFAMILY_LEGEND_NAME)
                            {
                                addCell = CreateSysMamilySymbolCellData(cell.CellValue);
                                if (addCell == null)
                                {
                                    addCell = new TableBodyCell(TableBodyCell._tagDataType._DT_NULL, "");
                                }
                            }
                            else
                            {
                                // Any other cell type aborts building the whole body, so no
                                // partial body is returned.
                                throw new Exception("null type");
                            }

                        }
                    }
                    else if (paramKey.KeyType() == TableHeadCellKey._Tag_KeyType.HT_COMPOSITE)
                    {
                        string valueStr = "";
                        List<string> s0 = new List<string>();
                        List<string> s1 = new List<string>();

                        // s0 receives the attribute names for this category and s1 the separator
                        // that follows each one, so s1 needs at least s0.Count - 1 entries.
                        paramKey.FindAttributes2ndDelimitersByCategory(categroyName, ref s0, ref s1);
                        for (int j = 0; j < s0.Count; ++j )
                        {
                            string parameterName = s0[j];
                            int cellIndex = elem.FindCellByCellName(parameterName);
                            // Example: names [W, H], separators ["x"], values 200 and 500 give
                            // "200x500"; if W is absent the result is "500", and if H is absent it
                            // is "200x".
                            if (cellIndex != -1)
                            {
                                ImportTableCell cell = elem.Row[cellIndex];
                                // The last attribute gets no trailing separator.
                                if (j == s0.Count - 1)
                                {
                                    valueStr += cell.CellValue;
                                }
                                else
                                {
                                    valueStr += cell.CellValue + s1[j];
                                }
                            }
                        }
                        // If none of the attributes is found, the cell holds an empty string.
                        addCell = new TableBodyCell(TableBodyCell._tagDataType._DT_TEXT, valueStr);
                    }
                    else
                    {
                        // An unrecognised key type still produces a cell so the row keeps its
                        // column count.
                        addCell = new TableBodyCell(TableBodyCell._tagDataType._DT_TEXT, "");
                    }
                    rowCells.Add(addCell);
                }
                TableBodyRow row = new TableBodyRow(rowCells);
                cells.Add(row);
            }
            {
                // An import with no rows gives a body with zero rows, not null.
                return new TableBody(cells);
            }
        }
        /// <summary>
        /// 构建图例数据对象
        /// </summary>
        TableBodyCell CreateSymbolCellData(string famliyName, SubjectType sType)
        {
            // The legend family is looked up in the library for the import's subject type and the
            // running Revit version. Types for its key family always come from the ST_CYDARIO
            // library.
            FamilyLibDatabase famDb = FamilyLibDatabase.GetSqliteDB(sType, m_Revit.Application.Application.VersionNumber);
            // An unknown family name returns null, which CreateTableBody turns into a _DT_NULL
            // cell.
            var annotationSymbolFamily = famDb.FamilyTable[famliyName];
            if (annotationSymbolFamily == null) return null;
            //取对象键族
            var typeFamily = annotationSymbolFamily.GetKeyFamily();
            if (typeFamily == null) return null;

            //构建族类型
            FamilyLibDatabase famDb2 = FamilyLibDatabase.GetSqliteDB(SubjectType.Architecture, m_Revit.Application.Application.VersionNumber);
            // Only the first type name of the key family is used.
            var typeNames = famDb2.TypeTable[typeFamily];
            // A family without types cannot produce a symbol, so null is returned.
            if (typeNames.Count < 1) return null;
            DbFamilySymbol typeSymbol = famDb2.TypeTable[typeFamily, typeNames[0]];
            if (typeSymbol == null) return null;
            // Loads the library type into the active document; the cell keeps only the created
            // type's name, not the element.
            AnnotationSymbolType sym = typeSymbol.Create(m_Revit.Application.ActiveUIDocument.Document) as AnnotationSymbolType;

            return new TableBodyCell(TableBodyCell._tagDataType._DT_SYMBOL, sym.Name);
        }
        /// <summary>
        /// 构建系统族图例对象
        /// </summary>
        TableBodyCell CreateSysMamilySymbolCellData(string famliyName)
        {
            // The library is chosen by the running application's version number, as in
            // CreateSymbolCellData.
            FamilyLibDatabase famDb = FamilyLibDatabase.GetSqliteDB(SubjectType.Architecture, m_Revit.Application.Application.VersionNumber);
            // Here the name is matched exactly against families of this category in the ST_CYDARIO
            // library, and the first match wins.
            List<DbFamily> familyList = famDb.CategoryTable["图例符号"].GetAllFamilies(true);
            // The search compares names with string.CompareTo, which uses the current culture's
            // ordering, and a result of 0 counts as a match.
            DbFamily dbFamily = null;
            foreach (var fam in familyList)
            {
                if (fam.Name.CompareTo(famliyName) == 0)
                {
                    dbFamily = fam;
                    break;
                }
            }
            // A name not found in the category returns null, which CreateTableBody turns into a
            // _DT_NULL cell.
            if (dbFamily == null) return null;
            //构建族类型
            var typeNames = famDb.TypeTable[dbFamily];
            if (typeNames.Count < 1) return null;
            DbFamilySymbol typeSymbol = famDb.TypeTable[dbFamily, typeNames[0]];
            if (typeSymbol == null) return null;
            // The new type's name is what the symbol cell stores.
            AnnotationSymbolType sym = typeSymbol.Create(m_Revit.Application.ActiveUIDocument.Document) as AnnotationSymbolType;

            return new TableBodyCell(TableBodyCell._tagDataType._DT_SYMBOL, sym.Name);
        }
        /// <summary>
        /// 获取统计类别的细节
        /// </summary>
        /// <returns>true:成功，false：失败</returns>
        public bool GetStatisticsDetailsWithMaterialTable(string tableSettingFile, string programId, ref List<CombinationOfAttributes> combinationOfAttributesList, ref List<MaterialProgramInfos.FilterType> filterTypeList,ref string message)
        {
            //读配置表格文件
            MaterialProgramInfos materialProgramInfos = null;
            // Returns false when the file cannot be loaded, lacks ProgramList, or has no program
            // with this Id; the ref lists are then left as they were.
            if (!ReadTableSetting(tableSettingFile, programId, ref materialProgramInfos) || materialProgramInfos == null) return false;
            List<MaterialProgramInfos.StatisticalCategory> statisticalCategoryList = materialProgramInfos.StatisticalCategoryList;
            // Only checked category names count; composite attributes of unchecked categories are
            // ignored below.
            List<string> checkedCategoryNames = new List<string>();
            foreach (MaterialProgramInfos.StatisticalCategory StCa in statisticalCategoryList)
            {
                if (StCa.m_Checked)
                {
                    checkedCategoryNames.Add(StCa.m_Name);
                }
            }
            //读表格
            TableInfos tableInfos = materialProgramInfos.TableInfos;

            //没有有效的表格数据返回
            if (tableInfos.IsNull()) return false;

            // 扫描表头，把统计的类别归总
            List<TableHeadCell> cellList = tableInfos.Head.GetEffectiveRow();
            // Only composite header cells add anything here; single keys name one cell directly
            // and need no merging.
            foreach (TableHeadCell targetCell in cellList)
            {
                //判断表头是否复合型
                if (targetCell.Key.KeyType() == TableHeadCellKey._Tag_KeyType.HT_COMPOSITE)
                {
                    List<CombinationOfAttributes> combinationOfAttributes = targetCell.Key.CombinationOfAttributes;
                    foreach (CombinationOfAttributes combiAttri in combinationOfAttributes)
                    {
                        string categortyName = combiAttri.CategoryName;
                        // The category must be one of the checked names, matched with CompareTo
                        // equal to 0.
                        int index = checkedCategoryNames.FindIndex(
                                                                              delegate(string s)
                                                                              {
                                                                                  return s.CompareTo(categortyName) == 0;
                                                                              }
                                                                              );
                        if (index != -1)
                        {
                            // Entries are merged by category name, including entries the caller
                            // already placed in the list, since it is not cleared.
                            index = combinationOfAttributesList.FindIndex(
                                                                                    delegate(CombinationOfAttributes s)
                                                                                    {
                                                                                        return s.CategoryName.CompareTo(categortyName) == 0;
                                                                                    }
                                                                                    );
                            // Example: two headers for category Beam with [Width] and then
                            // [Height] give one Beam entry with [Width, Height]; repeated names
                            // are not removed.
                            if (index == -1)
                            {
                                combinationOfAttributesList.Add(combiAttri);
                            }
                            else
                            {
                                combinationOfAttributesList[index].AttributesName.AddRange(combiAttri.AttributesName);
                            }
                        }
                    }
                }
            }
            // The filter list is replaced by the program's list, not merged with what the caller
            // passed.
            filterTypeList = materialProgramInfos.FilterTypeList;

            return true;
        }

        /// <summary>
        /// 从表格文件读取表格配置信息
        /// </summary>
        public bool ReadTableSetting(string tableSettingFile, string programId, ref MaterialProgramInfos materialProgramInfos)
        {
            XmlDocument object_xmlDoc = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while loading.
            object_xmlDoc.XmlResolver = null;
            try
            {
                // Any load or parse failure is reported only as false.
                object_xmlDoc.Load(tableSettingFile);
            }
            catch (Exception)
            {
                return false;
            }

            // The document's root element must be ProgramList.
            XmlNode selectNode = object_xmlDoc.SelectSingleNode("ProgramList");
            if (selectNode == null) return false;
            XmlNodeList programNodeList = selectNode.ChildNodes;
            XmlNode programNode = null;
            // Programs are matched by the Id attribute of BasicInfos, and the first match is used.
            foreach (XmlNode node in programNodeList)
            {
                XmlElement basicInfoNode = node.SelectSingleNode("BasicInfos") as XmlElement;
                string str = basicInfoNode.GetAttribute("Id");
                if(str.CompareTo(programId)==0)
                {
                    programNode = node;
                    break;
                }
            }

            // An Id not found returns false and leaves materialProgramInfos unchanged.
            if(programNode!=null)
            {
                //读取基本信息
                XmlElement basicInfoNode = programNode.SelectSingleNode("BasicInfos") as XmlElement;
                string name = basicInfoNode.GetAttribute("Name");
                string describe = basicInfoNode.GetAttribute("Describe");
                string id = basicInfoNode.GetAttribute("Id");

                //读取类别复选列表
                XmlElement categorysCheckeNode = programNode.SelectSingleNode("StatisticalCategory") as XmlElement;
                XmlNodeList categoryNodeList = categorysCheckeNode.ChildNodes;
                List<MaterialProgramInfos.StatisticalCategory> statisticalCategoryList = new List<MaterialProgramInfos.StatisticalCategory>();
                foreach (XmlNode categoryNode in categoryNodeList)
                {
                    XmlElement categoryElem = categoryNode as XmlElement;
                    string strCategoryname = categoryElem.GetAttribute("Name");
                    // Convert.ToBoolean accepts the True/False text that WriteTableSetting writes;
                    // a missing attribute reads as an empty string and throws.
                    bool bChk = Convert.ToBoolean(categoryElem.GetAttribute("Checked"));
                    MaterialProgramInfos.StatisticalCategory StatisticalCategoryInfo;
                    StatisticalCategoryInfo.m_Name = strCategoryname;
                    StatisticalCategoryInfo.m_Checked = bChk;
                    statisticalCategoryList.Add(StatisticalCategoryInfo);
                }
                //读表格
                XmlElement tableHeadElement = programNode.SelectSingleNode("TableHead") as XmlElement;

                //读表头样式
                XmlElement settingElement = tableHeadElement.SelectSingleNode("Setting") as XmlElement;
                // HeadType holds the enum's integer value, as written by WriteTableSetting, and is
                // cast straight back.
                int nHeadType = Convert.ToInt32(settingElement.GetAttribute("HeadType"));
                TableHead._Tag_HeadType _HeadType = (TableHead._Tag_HeadType)nHeadType;
                bool bAutoCellsSize = Convert.ToBoolean(settingElement.GetAttribute("AutoCellsSize"));
                string fontSetName = settingElement.GetAttribute("FontSettingName");
                // The stored font setting name is resolved to a TextNoteType by GetTextNoteType.
                TextNoteType scheduleTextNoteType = GetTextNoteType(fontSetName);
                double hMargin = Convert.ToDouble(settingElement.GetAttribute("HMargin"));
                double vMargin = Convert.ToDouble(settingElement.GetAttribute("VMargin"));

                //数据表单
                XmlElement sourceInfoElement = settingElement.SelectSingleNode("SourceInfo") as XmlElement;
                string sourceName = sourceInfoElement.GetAttribute("Name");
                // The row range attributes keep the Bady spelling that WriteTableSetting uses;
                // both sides must change together.
                int sheetIndexOld = Convert.ToInt32(sourceInfoElement.GetAttribute("SheetIndex"));
                int bodyStartLine = Convert.ToInt32(sourceInfoElement.GetAttribute("BadyStartRowNumber"));
                int bodyEndRow = Convert.ToInt32(sourceInfoElement.GetAttribute("BadyEndRowNumber"));
                TableSourceInfo sourceInfo = new TableSourceInfo(sourceName, sheetIndexOld, bodyStartLine, bodyEndRow);

                //表头数据
                List<TableHeadCell> allCellsList = new List<TableHeadCell>();
                XmlElement headInfosElement = settingElement.SelectSingleNode("HeadInfos") as XmlElement;
                // ReadHeadCellList fills allCellsList from HeadInfos, the counterpart of
                // WriteHeadCellList.
                ReadHeadCellList(headInfosElement, ref allCellsList);

                //表头属性数据
                XmlElement colWidthsElement = settingElement.SelectSingleNode("HeadColumnsWidth") as XmlElement;
                List<double> colWidths = new List<double>();
                // Widths come from ColWidth1 to ColWidthN, N being the Count attribute; for
                // example Count 3 reads ColWidth1, ColWidth2 and ColWidth3.
                int nColCount = Convert.ToInt32(colWidthsElement.GetAttribute("Count"));
                for (int i = 0; i < nColCount; ++i)
                {
                    XmlElement elem = colWidthsElement.SelectSingleNode("ColWidth" + (i + 1).ToString()) as XmlElement;
                    colWidths.Add(Convert.ToDouble(elem.InnerText));
                }
                XmlElement rowHeightsElement = settingElement.SelectSingleNode("HeadRowsHeight") as XmlElement;
                List<double> rowHeights = new List<double>();
                // Row heights follow the same 1-based naming with RowHeight elements.
                int nRowCount = Convert.ToInt32(rowHeightsElement.GetAttribute("Count"));
                for (int i = 0; i < nRowCount; ++i)
                {
                    XmlElement elem = rowHeightsElement.SelectSingleNode("RowHeight" + (i + 1).ToString()) as XmlElement;
                    rowHeights.Add(Convert.ToDouble(elem.InnerText));
                }
                // The Count attributes, not the number of child elements, give the row and column
                // counts of the head.
                TableHead tableHead = new TableHead(_HeadType, sourceInfo, allCellsList, nRowCount, nColCount, rowHeights, colWidths);
                // The body is null; a program stores only the head, font and layout settings.
                TableInfos tableInfos = new TableInfos(tableHead, null, scheduleTextNoteType, hMargin, vMargin, bAutoCellsSize);

                XmlElement filterTypeListElem = programNode.SelectSingleNode("FilterTypeList") as XmlElement;
                XmlNodeList filterTypeNodeList = filterTypeListElem.ChildNodes;
                List<MaterialProgramInfos.FilterType> filterTypeList = new List<MaterialProgramInfos.FilterType>();
                foreach (XmlNode filterTypeNode in filterTypeNodeList)
                {

                    XmlElement filterTypeElem = filterTypeNode as XmlElement;
                    string type = filterTypeElem.GetAttribute("Type");
                    string condition = filterTypeElem.GetAttribute("Condition");
                    string value = filterTypeElem.GetAttribute("Value");
                    MaterialProgramInfos.FilterType filterTypeunit;
                    filterTypeunit.m_Type = type;
                    filterTypeunit.m_Condition = condition;
                    filterTypeunit.m_Value = value;
                    filterTypeList.Add(filterTypeunit);
                }
                // materialProgramInfos is assigned only here, so an exception in any parse step
                // above leaves it untouched.
                materialProgramInfos = new MaterialProgramInfos(name, describe, id, tableInfos,statisticalCategoryList, filterTypeList);
                return true;
            }

            // Reached only when no program carries the requested Id.
            return false;
        }

        /// <summary>
        /// 表格配置信息写入表格文件
        /// </summary>
        public void WriteTableSetting(MaterialProgramInfos materialProgramInfos, string tableSettingFile, string programId)
        {
            // As in ReadTableSetting, no resolver is used while loading the existing file.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            XmlElement programListElement = null;
            XmlNode programNodeOld = null;
            // An existing file is edited in place; if it cannot be loaded or lacks ProgramList,
            // the method returns without writing anything.
            if (System.IO.File.Exists(tableSettingFile))
            {
                try
                {
                    xmlDoc.Load(tableSettingFile);
                }
                catch (Exception)
                {
                    return;
                }
                programListElement = xmlDoc.SelectSingleNode("ProgramList") as XmlElement;
                if (programListElement == null) return;
                XmlNodeList programNodeList = programListElement.ChildNodes;
                // The first program whose BasicInfos Id equals programId is the one to replace.
                foreach (XmlNode node in programNodeList)
                {
                    XmlElement basicInfoElem = node.SelectSingleNode("BasicInfos") as XmlElement;
                    string str = basicInfoElem.GetAttribute("Id");
                    if (str.CompareTo(programId) == 0)
                    {
                        programNodeOld = node;
                        break;
                    }
                }
            }
            else //文件不存在,创建文件
            {
                // A new file gets a declaration naming GB2312 encoding and a ProgramList root with
                // version 3.0.
                XmlNode xmlNode;
                xmlNode = xmlDoc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
                xmlNode.InnerText = xmlNode.InnerText + " encoding=\"GB2312\"";
                xmlDoc.AppendChild(xmlNode);
                //创建根节点
                programListElement = xmlDoc.CreateElement("", "ProgramList", "");
                programListElement.SetAttribute("version", "3.0");
                xmlDoc.AppendChild(programListElement);
            }
            TableInfos tableInfos = materialProgramInfos.TableInfos;
            // The new Program is appended when the Id is new, or replaces the old node in place,
            // keeping its position among other programs.
            XmlElement newProgramNode = xmlDoc.CreateElement("", "Program", "");
            if (programNodeOld == null)
            {
                programListElement.AppendChild(newProgramNode);
            }
            else
            {
                // The old node is dropped whole, so anything it held that is not rebuilt below is
                // lost.
                programListElement.ReplaceChild(newProgramNode, programNodeOld);
            }
            //表格基本信息
            XmlElement basicInfoNode = xmlDoc.CreateElement("BasicInfos");
            basicInfoNode.SetAttribute("Name", materialProgramInfos.Name);
            basicInfoNode.SetAttribute("Describe", materialProgramInfos.Describe);
            basicInfoNode.SetAttribute("Id", materialProgramInfos.Id);
            //表格样式
            int nTableTemplateType = (int)materialProgramInfos.TableInfos.Head.HeadType;
            basicInfoNode.SetAttribute("TemplateType", nTableTemplateType.ToString());
            newProgramNode.AppendChild(basicInfoNode);

            //统计项
            XmlElement categorysCheckeNode = xmlDoc.CreateElement("StatisticalCategory");

            foreach (MaterialProgramInfos.StatisticalCategory StatisticalCategoryUnit in materialProgramInfos.StatisticalCategoryList)
            {
                XmlElement categoryElem = xmlDoc.CreateElement("Category");

                categoryElem.SetAttribute("Name", StatisticalCategoryUnit.m_Name);
                categoryElem.SetAttribute("Checked", StatisticalCategoryUnit.m_Checked.ToString());
                categorysCheckeNode.AppendChild(categoryElem);
            }
            newProgramNode.AppendChild(categorysCheckeNode);


            //建立表格节点
            XmlElement tableHeadNode = xmlDoc.CreateElement("TableHead");
            {
                //表头Tag
                XmlElement settingElement = xmlDoc.CreateElement("Setting");
                // Written as the enum's integer, which ReadTableSetting casts back.
                settingElement.SetAttribute("HeadType", ((int)tableInfos.TableHeadType).ToString());
                // bool.ToString writes True or False, which Convert.ToBoolean reads back.
                settingElement.SetAttribute("AutoCellsSize", tableInfos.AutoCellsSize.ToString());
                settingElement.SetAttribute("FontSettingName", tableInfos.FontName());
                settingElement.SetAttribute("HMargin", tableInfos.HMargin.ToString());
                settingElement.SetAttribute("VMargin", tableInfos.VMargin.ToString());
                {
                    //数据表单
                    XmlElement sourceInfoElement = xmlDoc.CreateElement("SourceInfo");
                    sourceInfoElement.SetAttribute("Name", tableInfos.Head.TableSourceInfo.Name);
                    sourceInfoElement.SetAttribute("SheetIndex", tableInfos.Head.TableSourceInfo.SheetIndex.ToString());
                    sourceInfoElement.SetAttribute("BadyStartRowNumber", tableInfos.Head.TableSourceInfo.BadyStartRowNumber.ToString());
                    sourceInfoElement.SetAttribute("BadyEndRowNumber", tableInfos.Head.TableSourceInfo.BadyEndRowNumber.ToString());
                    settingElement.AppendChild(sourceInfoElement);

                    {
                        //此表头包含的表头单元格信息
                        XmlElement headInfosElement = xmlDoc.CreateElement("HeadInfos");
                        {
                            // HeadCellCount records how many head cells are written.
                            List<TableHeadCell> includeAllCells = tableInfos.Head.TableHeadInfos;
                            headInfosElement.SetAttribute("HeadCellCount", includeAllCells.Count.ToString());
                            //写表头单元格信息
                            WriteHeadCellList(xmlDoc, includeAllCells, ref headInfosElement);
                            settingElement.AppendChild(headInfosElement);
                            //表头单元格属性
                            {
                                XmlElement colWidthsElement = xmlDoc.CreateElement("HeadColumnsWidth");
                                {
                                    // Count and the 1-based ColWidth names match what
                                    // ReadTableSetting expects.
                                    List<double> colWidths = tableInfos.Head.GetCellWidthList();
                                    colWidthsElement.SetAttribute("Count", colWidths.Count.ToString());
                                    for (int i = 0; i < colWidths.Count; ++i)
                                    {
                                        double nWidth = colWidths[i];
                                        XmlElement colElement = xmlDoc.CreateElement("ColWidth" + (i + 1).ToString());
                                        colElement.InnerText = nWidth.ToString();
                                        colWidthsElement.AppendChild(colElement);
                                    }
                                }
                                settingElement.AppendChild(colWidthsElement);

                                XmlElement rowHeightsElement = xmlDoc.CreateElement("HeadRowsHeight");
                                {
                                    // Heights follow the same 1-based naming as widths, with
                                    // RowHeight elements.
                                    List<double> rowHeights = tableInfos.Head.GetCellHeightList();
                                    rowHeightsElement.SetAttribute("Count", rowHeights.Count.ToString());
                                    for (int i = 0; i < rowHeights.Count; ++i)
                                    {
                                        double nHeight = rowHeights[i];
                                        XmlElement rowElement = xmlDoc.CreateElement("RowHeight" + (i + 1).ToString());
                                        rowElement.InnerText = nHeight.ToString();
                                        rowHeightsElement.AppendChild(rowElement);
                                    }
                                }
                                settingElement.AppendChild(rowHeightsElement);
                            }
                        }
                    }
                }
                //表格元素加到表格节点

                tableHeadNode.AppendChild(settingElement);
                //表格节点加到方案节点
                newProgramNode.AppendChild(tableHeadNode);
            }
            {
                // Filters are written one FilterType element each, in list order, with the
                // attributes ReadTableSetting reads back.
                XmlElement filterTypeListNode = xmlDoc.CreateElement("FilterTypeList");
                foreach(MaterialProgramInfos.FilterType filterType in materialProgramInfos.FilterTypeList)
                {
                    XmlElement filterTypeElem = xmlDoc.CreateElement("FilterType");

                    filterTypeElem.SetAttribute("Type", filterType.m_Type);
                    filterTypeElem.SetAttribute("Condition", filterType.m_Condition);
                    filterTypeElem.SetAttribute("Value", filterType.m_Value);
                    filterTypeListNode.AppendChild(filterTypeElem);
                }
                newProgramNode.AppendChild(filterTypeListNode);
                //保存文件
                try
                {
                    // Exceptions from Save do not leave this method; its message is only kept in a
                    // local.
                    xmlDoc.Save(tableSettingFile);
                }
                catch (System.Exception ex)
                {
                    string str = ex.Message;
                }
            }

        }
    }
}
