/*
 * Reads and writes table settings as XML files, and looks up Revit text note types and head family
 * types for those tables. WriteTableSetting builds a SettingRoot document through
 * WriteHeadCellList and WriteHeadCellMapping, and ReadTableSetting reverses it through
 * ReadHeadCellList and ReadHeadCellMapping to rebuild a TableHead inside a TableInfos. Every list
 * is stored as numbered child elements (Cell1, ColWidth1, RowNum1 and so on) with a Count-style
 * attribute, and the readers depend on the count and the names matching. GetProgramInfoList and
 * RemoveProgram work on a separate ProgramList file. The methods that touch the active document
 * need m_Revit to be set first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using SolneRio.DataManager;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TableTools.DataDefine;

using TableTools.Analyser;


namespace TableTools.Creator
{
    /// <summary>
    /// Holds no state besides m_Revit, so the static XML helpers can be shared by the static
    /// methods and the instance methods alike.
    /// </summary>
    public class TableCreator
    {
        /// <summary>
        /// Used by GetTextNoteType and GetSymbolTypeHeadInfos to reach the active document and the
        /// Revit version. The shown constructor leaves it null, so it must be assigned before
        /// ReadTableSetting or GetSymbolTypeHeadInfos runs, because both dereference it.
        /// </summary>
        protected ExternalCommandData m_Revit;

        /// <summary>
        /// Does no setup, so the caller is responsible for m_Revit.
        /// </summary>
        public TableCreator()
        {
        }

        /************************************************************************/
        /* 以下是表格创建方法                                                                     */
        /************************************************************************/
        #region 创建表格的方法
        /// <summary>
        /// 从TreeView控件的节点集合中创建表头对象
        /// </summary>
        /// <param name="HeadSource">表格设置面板中某一个TreeView控件的节点集合</param>
        public TableHead CreateTableHead(TreeNodeCollection HeadSource, bool autoCellsSize, TextNoteType textNoteType)
        {
            // A new analyser is made on each call, and the whole head structure comes from the
            // tree nodes through it.
            CustomTableHeadAnalyser customTableHeadAnalyser = new CustomTableHeadAnalyser();
            return customTableHeadAnalyser.Analyser(HeadSource);
        }

        /// <summary>
        /// 根据文字类型的文字高度获取表格行高
        /// </summary>
        /// <param name="textNoteType">文字类型</param>
        public double GetTableRowHeight(TextNoteType textNoteType)
        {
            // TEXT_SIZE holds the text height of the type in Revit internal length units (feet).
            // The row height returned below is in the same units.
            Parameter param = textNoteType.get_Parameter(BuiltInParameter.TEXT_SIZE);
            if (param == null)
            {
                // Throws instead of returning a default height, so a caller laying out rows must
                // handle a type without a text size.
                throw (new Exception("当前字体文字高度属性为空!"));
            }
            double textSize = param.AsDouble();
            // The row is twice the text height. For example, a text size of 0.01 ft gives a row
            // height of 0.02 ft.
            return textSize * 2;
        }
        #endregion
        /************************************************************************/
        /* 以下是表格设置方法                                                                     */
        /************************************************************************/
        #region  表格设置
        /// <summary>
        /// 读取表格设置
        /// </summary>
        public List<MaterialProgramInfos.BasicInfo> GetProgramInfoList(string tableSettingFile, bool isExcelTemplate)
        {
            // Only entries whose template type matches the requested kind are collected; every
            // other entry is skipped without notice.
            List<MaterialProgramInfos.BasicInfo> ProgramInfoList = new List<MaterialProgramInfos.BasicInfo>();
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities referenced by the
            // file.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(tableSettingFile);

            // On the document node, this path matches only a root element named ProgramList. Any
            // other root gives an empty list instead of an error.
            XmlNode curNode = xmlDoc.SelectSingleNode("ProgramList");
            if (curNode == null) return ProgramInfoList;
            XmlNodeList nodeList = curNode.ChildNodes;
            foreach (XmlNode proInfo in nodeList)
            {
                // A child with no BasicInfos gives null here. Its GetAttribute call below then
                // throws inside the try, so that child is dropped.
                XmlElement xeBasicInfo = proInfo.SelectSingleNode("BasicInfos") as XmlElement;
                MaterialProgramInfos.BasicInfo basicInfo = new MaterialProgramInfos.BasicInfo();

                try
                {
                    // A missing TemplateType reads as an empty string, and a non-numeric value
                    // fails to convert as well. Both throw FormatException, which the catch
                    // swallows, so the entry is skipped.
                    int type = Convert.ToInt32(xeBasicInfo.GetAttribute("TemplateType"));
                    // Casting an int to the enum does no range check. An undefined number simply
                    // fails both comparisons below.
                    TableHead._Tag_HeadType tabelType = (TableHead._Tag_HeadType)type;
                    // && binds tighter than ||, so an entry is kept when it is an Excel template
                    // and Excel was asked for, or when it is a custom template and custom was
                    // asked for. With isExcelTemplate false, only HT_CUSTOM entries pass.
                    if (isExcelTemplate && tabelType == TableHead._Tag_HeadType.HT_EXCEL || !isExcelTemplate && tabelType == TableHead._Tag_HeadType.HT_CUSTOM)
                    {
                        basicInfo.m_Name = xeBasicInfo.GetAttribute("Name");
                        basicInfo.m_Describe = xeBasicInfo.GetAttribute("Describe");
                        basicInfo.m_Id = xeBasicInfo.GetAttribute("Id");
                        ProgramInfoList.Add(basicInfo);
                    }
                }
                catch (Exception)
                { }
            }

            return ProgramInfoList;
        }
        /// <summary>
        /// 删除表格设置
        /// </summary>
        public void RemoveProgram(string tableSettingFile, string programId)
        {
            // Unlike GetProgramInfoList, a file whose root is not ProgramList makes curNode null,
            // and the ChildNodes access throws to the caller.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(tableSettingFile);

            XmlNode curNode = xmlDoc.SelectSingleNode("ProgramList");
            XmlNodeList nodeList = curNode.ChildNodes;
            foreach (XmlNode proInfo in nodeList)
            {
                XmlElement xeBasicInfo = proInfo.SelectSingleNode("BasicInfos") as XmlElement;
                string Id = xeBasicInfo.GetAttribute("Id");
                // String.CompareTo uses a culture-sensitive comparison, and zero means the ids are
                // equal.
                if (Id.CompareTo(programId) == 0)
                {
                    // Only the first entry with a matching Id is removed. The break stops
                    // enumeration right after the live ChildNodes list has changed under the
                    // foreach.
                    curNode.RemoveChild(proInfo);
                    break;
                }
            }

            try
            {
                // A failed save is caught and dropped, so the method returns normally and the file
                // keeps its old content.
                xmlDoc.Save(tableSettingFile);
            }
            catch (Exception e)
            {
                string exception = e.Message;
            }
        }


        /// <summary>
        /// 向文件中写入表格设置
        /// </summary>
        public void WriteTableSetting(TableInfos tableInfos, string tableSettingFile)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // CreateNode for a declaration gives a version 1.0 declaration. Setting its text adds
            // the encoding, which Save then uses when writing the file, so the output is GB2312
            // encoded.
            XmlNode node = xmlDoc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
            node.InnerText += " encoding=\"GB2312\"";
            xmlDoc.AppendChild(node);

            //根元素
            XmlElement root = xmlDoc.CreateElement("", "SettingRoot", "");
            // ReadTableSetting accepts only this exact version string. Changing the layout below
            // needs the version changed in both places.
            root.SetAttribute("version", "3.0");
            xmlDoc.AppendChild(root);

            //表格设置
            XmlElement xeSetting = xmlDoc.CreateElement("Setting");
            // The head type is saved as the enum's integer, and ReadTableSetting casts it back.
            // Reordering the enum would change how existing files read.
            xeSetting.SetAttribute("HeadType", ((int)tableInfos.TableHeadType).ToString());
            // Boolean ToString writes True or False, which Convert.ToBoolean in ReadTableSetting
            // parses back.
            xeSetting.SetAttribute("AutoCellsSize", tableInfos.AutoCellsSize.ToString());
            xeSetting.SetAttribute("FontSettingName", tableInfos.FontName());
            xeSetting.SetAttribute("HMargin", tableInfos.HMargin.ToString());
            xeSetting.SetAttribute("VMargin", tableInfos.VMargin.ToString());
            root.AppendChild(xeSetting);

            //保存表头样式信息
            XmlElement headInfo = xmlDoc.CreateElement("HeadInfos");
            List<TableHeadCell> headCellList = tableInfos.Head.TableHeadInfos;
            // The reader uses this count to know how many Cell elements to look up, so it must
            // equal the number of cells written below.
            headInfo.SetAttribute("HeadCellCount", headCellList.Count.ToString());
            WriteHeadCellList(xmlDoc, headCellList, ref headInfo);
            root.AppendChild(headInfo);
            //表格的列宽
            XmlElement HeadColumnsWidth = xmlDoc.CreateElement("HeadColumnsWidth");
            List<double> ColWidthList = tableInfos.Head.GetCellWidthList();
            HeadColumnsWidth.SetAttribute("Count", ColWidthList.Count.ToString());
            for (int i = 0; i < ColWidthList.Count; i++)
            {
                double ColWidth = ColWidthList[i];
                // Names are numbered from 1. Three columns give Count="3" and the children
                // ColWidth1, ColWidth2 and ColWidth3.
                XmlElement xeColWidth = xmlDoc.CreateElement("ColWidth" + (i + 1).ToString());
                xeColWidth.InnerText = ColWidth.ToString();

                HeadColumnsWidth.AppendChild(xeColWidth);
            }
            root.AppendChild(HeadColumnsWidth);

            //表格的行高
            XmlElement HeadRowsHeight = xmlDoc.CreateElement("HeadRowsHeight");
            List<double> RowHeightList = tableInfos.Head.GetCellHeightList();
            HeadRowsHeight.SetAttribute("Count", RowHeightList.Count.ToString());
            for (int i = 0; i < RowHeightList.Count; i++)
            {
                double RowHeight = RowHeightList[i];
                XmlElement xeRowHeight = xmlDoc.CreateElement("RowHeight" + (i + 1).ToString());
                xeRowHeight.InnerText = RowHeight.ToString();

                HeadRowsHeight.AppendChild(xeRowHeight);
            }
            root.AppendChild(HeadRowsHeight);

            try
            {
                // Any save failure is caught, so a caller cannot tell from this method whether the
                // file was written.
                xmlDoc.Save(tableSettingFile);
            }
            catch (Exception e)
            {
                string exception = e.Message;
            }
        }
        /// <summary>
        /// 读取表格设置
        /// </summary>
        public TableInfos ReadTableSetting(string tableSettingFile)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            try
            {
                // A missing or malformed file yields a default TableInfos instead of an exception.
                xmlDoc.Load(tableSettingFile);
            }
            catch (Exception)
            {
                return (new TableInfos());
            }
            // If the root is not SettingRoot, curNode is null. The cast then gives null and
            // GetAttribute throws, and the catch returns the default.
            XmlNode curNode = xmlDoc.SelectSingleNode("SettingRoot");
            string version = "";
            try
            {
                XmlElement xeRoot = curNode as XmlElement;
                version = xeRoot.GetAttribute("version");
            }
            catch (Exception)
            {
                return (new TableInfos());
            }
            // Only version 3.0 files are parsed. Any other version falls through to the default
            // TableInfos at the end. Inside this branch a missing element or a bad number is not
            // caught and throws to the caller.
            if (version.CompareTo("3.0") == 0)
            {
                //表格设置信息
                XmlElement xeSetting = curNode.SelectSingleNode("Setting") as XmlElement;
                int nType = Convert.ToInt32(xeSetting.GetAttribute("HeadType"));
                TableHead._Tag_HeadType headType = (TableHead._Tag_HeadType)nType;
                bool isAutoCellsSize = Convert.ToBoolean(xeSetting.GetAttribute("AutoCellsSize"));
                string textTextTypeName = xeSetting.GetAttribute("FontSettingName");
                // Returns null when the active document has no text type with the saved name, and
                // that null is passed on into the TableInfos.
                TextNoteType textType = GetTextNoteType(textTextTypeName);
                double hMargin = Convert.ToDouble(xeSetting.GetAttribute("HMargin"));
                double vMargin = Convert.ToDouble(xeSetting.GetAttribute("VMargin"));

                //读取所有的表头样式
                List<TableHeadCell> headCellList = new List<TableHeadCell>();
                // Despite its name, this variable holds the HeadInfos element that carries the
                // head cells.
                XmlElement ColumnWidth = curNode.SelectSingleNode("HeadInfos") as XmlElement;
                ReadHeadCellList(ColumnWidth, ref headCellList);

                //读取每一列的宽度
                XmlElement HeadColumnsWidth = curNode.SelectSingleNode("HeadColumnsWidth") as XmlElement;
                List<double> ColWidthList = new List<double>();
                // The Count attribute drives the loop. If Count claims more entries than exist,
                // the missing ColWidthN lookup gives null and InnerText throws.
                int HeadColumnsWidthCount = Convert.ToInt32(HeadColumnsWidth.GetAttribute("Count"));
                for (int i = 0; i < HeadColumnsWidthCount; i++)
                {
                    XmlElement ColWidth = HeadColumnsWidth.SelectSingleNode("ColWidth" + (i + 1).ToString()) as XmlElement;
                    ColWidthList.Add(Convert.ToDouble(ColWidth.InnerText));
                }

                //读取每一行的高度
                XmlElement HeadRowsHeight = curNode.SelectSingleNode("HeadRowsHeight") as XmlElement;
                List<double> RowHeightList = new List<double>();
                int HeadRowsHeightCount = Convert.ToInt32(HeadRowsHeight.GetAttribute("Count"));
                for (int i = 0; i < HeadRowsHeightCount; i++)
                {
                    XmlElement RowHeight = HeadRowsHeight.SelectSingleNode("RowHeight" + (i + 1).ToString()) as XmlElement;
                    RowHeightList.Add(Convert.ToDouble(RowHeight.InnerText));
                }

                TableSourceInfo tableSource = new TableSourceInfo();
                // The row and column counts come from the stored Count attributes, so they stay
                // consistent with the two size lists just read.
                TableHead tableHead = new TableHead(headType, tableSource, headCellList, HeadRowsHeightCount, HeadColumnsWidthCount, RowHeightList, ColWidthList);

                return (new TableInfos(tableHead, null, textType, hMargin, vMargin, isAutoCellsSize));
            }
            return (new TableInfos());
        }

        /// <summary>
        /// Writes each cell as CellN, numbered from 1, under curElement. Each one holds a Mapping,
        /// then ColumnNumRang and RowNumRang, each with a Count attribute and numbered children.
        /// For example, a cell spanning columns 0 and 1 of row 0 gives ColumnNumRang Count="2" with
        /// ColNum1=0 and ColNum2=1, and RowNumRang Count="1" with RowNum1=0.
        /// </summary>
        protected static void WriteHeadCellList(XmlDocument xmlDoc, List<TableHeadCell> cellList, ref XmlElement curElement)
        {
            //保存表头样式信息
            for (int i = 0; i < cellList.Count; i++)
            {
                TableHeadCell tableHeadCell = cellList[i];
                XmlElement xeCell = xmlDoc.CreateElement("Cell" + (i + 1).ToString());

                //表头的转换关系
                XmlElement xeMapping = null;
                // The mapping element is created inside the helper and handed back through the out
                // parameter, so it is appended here, before the ranges.
                WriteHeadCellMapping(xmlDoc, tableHeadCell, out xeMapping);
                xeCell.AppendChild(xeMapping);

                XmlElement xeColNumRang = xmlDoc.CreateElement("ColumnNumRang");
                xeColNumRang.SetAttribute("Count", tableHeadCell.ColIndex.Count.ToString());
                for (int j = 0; j < tableHeadCell.ColIndex.Count; j++)
                {
                    int colNum = tableHeadCell.ColIndex[j];
                    XmlElement xeColNum = xmlDoc.CreateElement("ColNum" + (j + 1).ToString());
                    xeColNum.InnerText = colNum.ToString();
                    xeColNumRang.AppendChild(xeColNum);
                }
                xeCell.AppendChild(xeColNumRang);

                XmlElement xeRowNumRang = xmlDoc.CreateElement("RowNumRang");
                xeRowNumRang.SetAttribute("Count", tableHeadCell.RowIndex.Count.ToString());
                for (int j = 0; j < tableHeadCell.RowIndex.Count; j++)
                {
                    int RowNum = tableHeadCell.RowIndex[j];
                    XmlElement xeRowNum = xmlDoc.CreateElement("RowNum" + (j + 1).ToString());
                    xeRowNum.InnerText = RowNum.ToString();
                    xeRowNumRang.AppendChild(xeRowNum);
                }
                xeCell.AppendChild(xeRowNumRang);

                // Cells are appended in list order, so CellN matches list index N-1, which
                // ReadHeadCellList relies on.
                curElement.AppendChild(xeCell);
            }
        }
        /// <summary>
        /// 表头建立映射关系的写入
        /// </summary>
        protected static void WriteHeadCellMapping(XmlDocument xmlDoc, TableHeadCell cell, out XmlElement xeMapping)
        {
            //表头的转换关系
            xeMapping = xmlDoc.CreateElement("Mapping");

            // The Key element carries the key's type, its Name and its attribute combinations. The
            // cell's display text goes into a sibling Value element after it.
            TableHeadCellKey key = cell.Key;
            {
                XmlElement xeKey = xmlDoc.CreateElement("Key");

                xeKey.SetAttribute("keyType", (key.KeyType()).ToString());

                XmlElement xeName = xmlDoc.CreateElement("Name");
                xeName.InnerText = key.KeyName;
                xeKey.AppendChild(xeName);

                XmlElement xeComAtrs = xmlDoc.CreateElement("CombinationOfAttributes");
                // CmbAtrCount must equal the number of ComAtrN children, because
                // ReadHeadCellMapping loops on this count.
                xeComAtrs.SetAttribute("CmbAtrCount", key.CombinationOfAttributes.Count.ToString());

                for (int i = 0; i < key.CombinationOfAttributes.Count; i++)
                {
                    string CategoryName = key.CombinationOfAttributes[i].CategoryName; 

                    // Each combination records its category name and the counts of its attribute
                    // names and delimiters as attributes on ComAtrN.
                    XmlElement xeComAtr = xmlDoc.CreateElement("ComAtr" + (i + 1).ToString());
                    xeComAtr.SetAttribute("CategoryName", CategoryName);
                    {
                        //设置属性名
                        List<string> AttributesName = key.CombinationOfAttributes[i].AttributesName;
                        xeComAtr.SetAttribute("AttributesCount", AttributesName.Count.ToString());
                        for (int j = 0; j < AttributesName.Count; j++)
                        {
                            string Attribute = AttributesName[j];
                            XmlElement xeAttribute = xmlDoc.CreateElement("Attribute" + (j + 1).ToString());
                            xeAttribute.SetAttribute("AttributeName", Attribute);
                            xeComAtr.AppendChild(xeAttribute);
                        }
                    }
                    {
                        //设置属性之间的分隔符
                        List<string> DelimitersName = key.CombinationOfAttributes[i].Delimiter;
                        // Attributes and delimiters share the same parent but use distinct names
                        // (AttributeJ and DelimiterJ). The reader finds each one by name, so their
                        // interleaving does not matter.
                        xeComAtr.SetAttribute("DelimitersCount", DelimitersName.Count.ToString());
                        for (int j = 0; j < DelimitersName.Count; j++)
                        {
                            string Delimiter = DelimitersName[j];
                            XmlElement xeDelimitersName = xmlDoc.CreateElement("Delimiter" + (j + 1).ToString());
                            xeDelimitersName.SetAttribute("DelimiterName", Delimiter);
                            xeComAtr.AppendChild(xeDelimitersName);
                        }
                    }

                    xeComAtrs.AppendChild(xeComAtr);
                }
                xeKey.AppendChild(xeComAtrs);

                xeMapping.AppendChild(xeKey);
            }

            {
                XmlElement xeValue = xmlDoc.CreateElement("Value");
                // InnerText escapes the value, so any text in the cell round-trips through the
                // file.
                xeValue.InnerText = cell.Value;
                xeMapping.AppendChild(xeValue);
            }
        }

        protected static void ReadHeadCellList(XmlElement curElement, ref List<TableHeadCell> cellList)
        {
            // HeadCellCount decides how many CellN elements are read. A missing attribute reads as
            // an empty string, which fails to convert and throws.
            int HeadCellCount = Convert.ToInt32(curElement.GetAttribute("HeadCellCount"));

            for (int iHead = 0; iHead < HeadCellCount; iHead++)
            {
                XmlElement headCell = curElement.SelectSingleNode("Cell" + (iHead + 1).ToString()) as XmlElement;

                //表头的转换关系
                TableHeadCellKey key = null;
                // Starts as an empty string because a ref argument must be assigned first.
                // ReadHeadCellMapping overwrites it with the Value text.
                string value = "";
                ReadHeadCellMapping(headCell, out key, ref  value);

                //行列范围
                List<int> colIndexList = new List<int>();
                // Columns are read before rows here, matching the write order, but the
                // TableHeadCell constructor below takes rows first.
                XmlElement ColumnNumRang = headCell.SelectSingleNode("ColumnNumRang") as XmlElement;
                int ColumnNumCount = Convert.ToInt32(ColumnNumRang.GetAttribute("Count"));
                for (int i = 0; i < ColumnNumCount; i++)
                {
                    XmlElement ColNum = ColumnNumRang.SelectSingleNode("ColNum" + (i + 1).ToString()) as XmlElement;
                    colIndexList.Add(Convert.ToInt32(ColNum.InnerText));
                }

                List<int> rowIndexList = new List<int>();
                XmlElement RowNumRang = headCell.SelectSingleNode("RowNumRang") as XmlElement;
                int RowNumCount = Convert.ToInt32(RowNumRang.GetAttribute("Count"));
                for (int i = 0; i < RowNumCount; i++)
                {
                    XmlElement RowNum = RowNumRang.SelectSingleNode("RowNum" + (i + 1).ToString()) as XmlElement;
                    rowIndexList.Add(Convert.ToInt32(RowNum.InnerText));
                }

                // The arguments are rows, then columns, then the value, then the key. Swapping the
                // two index lists would transpose the cell.
                TableHeadCell cell = new TableHeadCell(rowIndexList, colIndexList, value, key);
                cellList.Add(cell);
            }
        }
        /// <summary>
        /// 读取表头样式的映射关系
        /// </summary>
        protected static void ReadHeadCellMapping(XmlElement curElement, out TableHeadCellKey cellKey, ref string cellValue)
        {
            //表头的转换关系
            XmlElement xeMapping = curElement.SelectSingleNode("Mapping") as XmlElement;

            // Every lookup here assumes the full Mapping layout that WriteHeadCellMapping writes.
            // Any missing element gives null and throws on the next access.
            XmlElement xeKey = xeMapping.SelectSingleNode("Key") as XmlElement;
            XmlElement xeName = xeKey.SelectSingleNode("Name") as XmlElement;
            string Name = xeName.InnerText;

            List<CombinationOfAttributes> combinationOfAttributesList = new List<CombinationOfAttributes>();
            XmlElement xeComAtrs = xeKey.SelectSingleNode("CombinationOfAttributes") as XmlElement;
             // The nested counts CmbAtrCount, AttributesCount and DelimitersCount each bound their
             // own loop, exactly as written.
             int CmbAtrCount = Convert.ToInt32(xeComAtrs.GetAttribute("CmbAtrCount"));
            for (int i = 0; i < CmbAtrCount; i++)
            {
                XmlElement xeComAtr = xeComAtrs.SelectSingleNode("ComAtr" + (i + 1).ToString()) as XmlElement;
                string CategoryName = xeComAtr.GetAttribute("CategoryName");
                List<string> attributesNameList = new List<string>();
                {
                    int AttributesCount = Convert.ToInt32(xeComAtr.GetAttribute("AttributesCount"));
                    for (int j = 0; j < AttributesCount; j++)
                    {
                        XmlElement xeAttribute = xeComAtr.SelectSingleNode("Attribute" + (j + 1).ToString()) as XmlElement;
                        string attName = xeAttribute.GetAttribute("AttributeName");
                        attributesNameList.Add(attName);
                    }
                }

                List<string> delimiterList = new List<string>();
                {
                    int DelimitersCount = Convert.ToInt32(xeComAtr.GetAttribute("DelimitersCount"));
                    for (int j = 0; j < DelimitersCount; j++)
                    {
                        XmlElement xeDelimiter = xeComAtr.SelectSingleNode("Delimiter" + (j + 1).ToString()) as XmlElement;
                        string delimiterName = xeDelimiter.GetAttribute("DelimiterName");
                        delimiterList.Add(delimiterName);
                    }
                }
                CombinationOfAttributes comAttr = new CombinationOfAttributes(CategoryName, attributesNameList, delimiterList);
                combinationOfAttributesList.Add(comAttr);
            }

            // The key is rebuilt from its name and combinations. The keyType attribute written by
            // WriteHeadCellMapping is not consulted here.
            cellKey = new TableHeadCellKey(Name, combinationOfAttributesList);

            XmlElement xeValue = xeMapping.SelectSingleNode("Value") as XmlElement;
            // The out key and the ref value are both set only when every element is present. On
            // any failure the exception leaves the caller's value unchanged.
            cellValue = xeValue.InnerText;
        }
        /// <summary>
        /// 获取某一个名称的TextNoteType对象
        /// </summary>
        /// <param name="textNoteType">TextNoteType对象名</param>
        protected TextNoteType GetTextNoteType(string textNoteType)
        {
            TextNoteType textType = null;
            // Searches the text types of the active document, so the result depends on which
            // document is active when ReadTableSetting runs.
            TextNoteTypeSet textTypeSet = m_Revit.Application.ActiveUIDocument.Document.TextNoteTypes;
            foreach (TextNoteType noteType in textTypeSet)
            {
                // The first type whose name compares equal is returned. If none matches, the null
                // set above is returned.
                if (noteType.Name.CompareTo(textNoteType) == 0)
                {
                    textType = noteType;
                    break;
                }
            }
            return textType;
        }
        #endregion
        /************************************************************************/
        /* 以下是辅助方法                                                                     */
        /************************************************************************/
        #region 辅助方法
        /// <summary>
        /// 获取表头的代表类型（带有列名是组合属性的族）及其详细信息
        /// </summary>
        /// <param name="symbolTypeName">类型名</param>
        /// <param name="strDbPath">族库路径</param>
        protected SymbolTypeHeadInfos GetSymbolTypeHeadInfos(string symbolTypeName, string strDbPath)
        {
            SymbolTypeHeadInfos tableSymbolInfo = new SymbolTypeHeadInfos();

            try
            {
                // Opens the family library database for this subject and the running Revit version
                // number, then looks up the category at strDbPath.
                FamilyLibDatabase familyLibCacheFile =
                    FamilyLibDatabase.GetSqliteDB(SubjectType.TableTools, m_Revit.Application.Application.VersionNumber);
                DbCategory category = familyLibCacheFile.CategoryTable[strDbPath];
                List<DbFamily> families = category.GetAllFamilies(false);
                foreach (DbFamily dbFamily in families)
                {
                    List<string> symbolTypes = familyLibCacheFile.TypeTable[dbFamily];
                    foreach (string SymbolType in symbolTypes)
                    {
                        // A type name with no library entry gives null and is skipped.
                        DbFamilySymbol symbol = familyLibCacheFile.TypeTable[dbFamily, SymbolType];
                        if (symbol != null)
                        {
                            if (SymbolType.CompareTo(symbolTypeName) == 0)
                            {
                                //获取表头的列名
                                List<string> ColNames = new List<string>();
								// Turns the library entry into a FamilySymbol in the active
								// document, and that symbol's Id and Name are what get recorded.
								FamilySymbol tableSymbol = symbol.Create(m_Revit.Application.ActiveUIDocument.Document);
                                tableSymbolInfo.m_SymbolId = tableSymbol.Id;
                                tableSymbolInfo.m_Name = tableSymbol.Name;
                                tableSymbolInfo.m_DbPath = strDbPath;
                                tableSymbolInfo.m_Image = dbFamily.Image;
                                // ColNames is always left as an empty list here.
                                tableSymbolInfo.m_ColNames = ColNames;
                                // This break leaves only the inner type loop. Later families are
                                // still searched, and a later type with the same name overwrites
                                // the fields set here.
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, such as an unknown category path, returns the info object as it
                // stands, with fields possibly unset or partly filled.
                string messages = e.Message;
                return tableSymbolInfo;
            }

            return tableSymbolInfo;
        }
        #endregion
        /// <summary>
        /// 获取族库路径下所有表头族的类型及其详细信息
        /// </summary>
        /// <param name="cmdData">外部命令数据</param>
        /// <param name="strDbPath">族库路径</param>
        public static List<SymbolTypeHeadInfos> GetHeadSymbolTypeList(ExternalCommandData cmdData, string strDbPath)
        {
            // Unlike GetSymbolTypeHeadInfos, this keeps every library type in the category,
            // producing one entry per type for which a symbol is created in the active document.
            List<SymbolTypeHeadInfos> headSymbolInfoList = new List<SymbolTypeHeadInfos>();

            try
            {
                FamilyLibDatabase familyLibCacheFile =
                    FamilyLibDatabase.GetSqliteDB(SubjectType.TableTools, cmdData.Application.Application.VersionNumber);
                DbCategory category = familyLibCacheFile.CategoryTable[strDbPath];
                List<DbFamily> families = category.GetAllFamilies(false);
                foreach (DbFamily dbFamily in families)
                {
                    List<string> symbolTypes = familyLibCacheFile.TypeTable[dbFamily];
                    foreach (string SymbolType in symbolTypes)
                    {
                        DbFamilySymbol symbol = familyLibCacheFile.TypeTable[dbFamily, SymbolType];
                        if (symbol != null)
                        {
                            //获取表头的列名
                            List<string> ColNames = new List<string>();
                            FamilySymbol tableSymbol = symbol.Create(cmdData.Application.ActiveUIDocument.Document);
                            SymbolTypeHeadInfos tableSymbolInfo = new SymbolTypeHeadInfos();
                            tableSymbolInfo.m_SymbolId = tableSymbol.Id;
                            tableSymbolInfo.m_Name = tableSymbol.Name;
                            tableSymbolInfo.m_DbPath = strDbPath;
                            tableSymbolInfo.m_Image = dbFamily.Image;
                            tableSymbolInfo.m_ColNames = ColNames;
                            headSymbolInfoList.Add(tableSymbolInfo);
                        }
                    }
                }

                // The messages are shown only when no entry was produced. One covers a category
                // whose families gave no usable types, and the other covers a category with no
                // families at all.
                if (headSymbolInfoList.Count == 0)
                {
                    if (families.Count > 0)
                    {
                        MessageBox.Show("\"族库/系统/表头/" + strDbPath + "/\"下表头族缺少\"列名组合\"属性");
                    }
                    else
                    {
                        MessageBox.Show("\"族库/系统/表头/" + strDbPath + "/\"下没有表头族");
                    }
                }
            }
            catch (Exception)
            {
                // An exception returns whatever was collected so far, with no message to the user.
                return headSymbolInfoList;
            }

            return headSymbolInfoList;
        }

        /// <summary>
        /// 更新设置文件的Setting节点，
        /// 若是表头基于表格信息设置文件（自定义表头设计），则不更改，
        /// 若是表头单独设置文件（Excel模板表头设计），则更改成新的HeasSource表头信息
        /// </summary>
        /// <param name="tableInfos"></param>
        /// <param name="settingFileFillPath"></param>
        public static void ReplaceTableInfoToSettingFile(TableInfos tableInfos,
        string settingFileFillPath)
        {
            // Only custom head designs are written. Every other head type returns at once and
            // leaves the file untouched.
            if (tableInfos.TableHeadType != TableHead._Tag_HeadType.HT_CUSTOM)
            {
                return;
            }

            XmlDocument xmlDoc = new XmlDocument();
            XmlNode node = xmlDoc.CreateNode(XmlNodeType.XmlDeclaration, "", "");
            node.InnerText += " encoding=\"GB2312\"";
            xmlDoc.AppendChild(node);
            // The whole file is replaced by a Head root that holds only the head cells. There is
            // no Setting, column width or row height section, and no HeadCellCount attribute.
            XmlElement root = xmlDoc.CreateElement("", "Head", "");
            xmlDoc.AppendChild(root);

            //保存表头样式信息
            List<TableHeadCell> headCellList = tableInfos.Head.TableHeadInfos;
            // Cells go directly under the root as Cell1 to CellN, in the same form
            // WriteHeadCellList uses for HeadInfos.
            WriteHeadCellList(xmlDoc, headCellList, ref root);
            try
            {
                // As elsewhere, a save failure is caught and the method returns normally.
                xmlDoc.Save(settingFileFillPath);
            }
            catch (Exception e)
            {
                string exception = e.Message;
            }
        }

    }
}
