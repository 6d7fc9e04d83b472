/*
 * Builds the body of the sheet-list table, with one row per sheet in the order given and one text
 * cell per header key. The key 序号 yields the 1-based row number, and any other key yields the
 * sheet parameter of that name as text. GetViewSheetList supplies the sheets by collecting every
 * ViewSheet in the active document.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TableTools.DataDefine;

namespace TableTools.Creator
{
    /// <summary>
    /// 图纸目录：文档中的图纸，每张图纸一行，各列取图纸的同名参数（序号为行号）
    /// </summary>
    public class GraphPaperDirectoryCreator : TableCreator
    {
        public GraphPaperDirectoryCreator(ExternalCommandData cmdData)
        {
            m_Revit = cmdData;
        }

        /// <summary>
        /// 文档中的全部图纸
        /// </summary>
        public static List<ViewSheet> GetViewSheetList(ExternalCommandData cmdData)
        {
            Document doc = cmdData.Application.ActiveUIDocument.Document;
            return new FilteredElementCollector(doc).OfClass(typeof(ViewSheet)).Cast<ViewSheet>().ToList();
        }

        public TableBody CreateTableBody(List<TableHeadCellKey> headerParameters, List<ViewSheet> sheets)
        {
            List<TableBodyRow> bodyRows = new List<TableBodyRow>();
            for (int i = 0; i < sheets.Count; i++)
            {
                List<TableBodyCell> cells = new List<TableBodyCell>();
                foreach (TableHeadCellKey key in headerParameters)
                {
                    string value = "";
                    // Example: the third sheet (i = 2) gets "3" in a 序号 column, whatever its
                    // parameters hold.
                    if (key.KeyName.CompareTo("序号") == 0)
                    {
                        value = (i + 1).ToString();
                    }
                    else
                    {
                        Parameter parameter = sheets[i].get_Parameter(key.KeyName);
                        // A missing parameter, or one without a value, leaves the cell as an empty
                        // string. String parameters are read raw and all others as their
                        // display-formatted value.
                        if (parameter != null && parameter.HasValue)
                        {
                            value = parameter.StorageType == StorageType.String ? parameter.AsString() : parameter.AsValueString();
                        }
                    }
                    cells.Add(new TableBodyCell(TableBodyCell._tagDataType._DT_TEXT, value));
                }
                bodyRows.Add(new TableBodyRow(cells));
            }
            return new TableBody(bodyRows);
        }
    }
}
