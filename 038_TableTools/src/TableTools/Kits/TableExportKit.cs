/*
 * Writes a table model (header cells plus body rows) into an Excel workbook through
 * ExcelTableAnalyser. ExportToExcel picks one of two paths: copy a template workbook to a file
 * chosen in a save dialog and fill it, or create an empty document and draw the header itself.
 * Both paths split the body rows into pages, add a worksheet for each extra page, name each sheet
 * by its page number and write each page's rows just below the header rows. The m_Excel field is
 * created by whichever path runs and is then used by the head and body writers, so those writers
 * work only after it exists. The custom font setting is applied only when default font use is
 * switched off.
 */
using System;
using System.Collections.Generic;
using TableTools.DataDefine;
using TableTools.Analyser;
using Assist;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;


namespace TableTools.Kits
{
    public class TableExportKit
    {
        #region 变量
        /// <summary>
        /// Created anew by each export path and shared with ExportTableHead and ExportTableBody; it
        /// is null until an export starts.
        /// </summary>
        private TableTools.Analyser.ExcelTableAnalyser m_Excel;



        private TableInfos m_TableInfos;

        /// <summary>
        /// Number of header rows; body rows are written starting one row below it, and it is also
        /// subtracted from the end row to get the page size.
        /// </summary>
        private int m_StartRowNumb;

        /// <summary>
        /// Last body row of the table source; end minus start gives the number of body rows per
        /// page.
        /// </summary>
        private int m_EndRowNumb;

        private FontSetting m_FontSetting;

        /// <summary>
        /// When true, cells are inserted with the analyser's own formatting and m_FontSetting is
        /// ignored.
        /// </summary>
        private bool m_UsingDefaultFontSetting = true;  //默认
        #endregion

        #region 类和结构定义

        //水平对齐方式
        public enum _tagHorizontalAlignment
        {
            HA_Left = 0,    //左对齐
            HA_Center = 1,  //居中对齐
            HA_Right = 2    //右对齐
        }

        //垂直对齐方式
        public enum _tagVerticalAlignment
        {
            VA_Top = 0,     //顶格对齐
            VA_Center = 1,  //垂直居中
            VA_Bottom = 2   //底格对齐
        }

        //字体设置
        public struct FontSetting
        {
            public string name;         //字体名

            public int size;            //字体大小
            public _tagHorizontalAlignment alignmentH; //水平对齐方式
            public _tagVerticalAlignment alignmentV;   //垂直对齐方式
        }
        #endregion

        #region 构造函数
        /// <summary>
        /// Only copies values; the page size and the choice of export path are worked out later,
        /// when an export method runs.
        /// </summary>
        public TableExportKit(TableInfos tableInfos,bool usingDefaultFontSetting,FontSetting fontSetting)
        {
            this.m_TableInfos = tableInfos;

            this.m_EndRowNumb = this.m_TableInfos.Head.TableSourceInfo.BadyEndRowNumber;

            this.m_UsingDefaultFontSetting = usingDefaultFontSetting;

            this.m_FontSetting = fontSetting;

            this.m_StartRowNumb = tableInfos.Head.RowSize;
        }

        #endregion


        #region 成员函数

        #region xcl导出
        public void ExportToExcel()
        {
            // The template path needs both an Excel-type head and a non-null source, because the
            // template file name and sheet index are read from that source.
            if (this.m_TableInfos.Head.HeadType == TableHead._Tag_HeadType.HT_EXCEL
                && this.m_TableInfos.Head.TableSourceInfo.IsNull() == false)
            {
                ExportToExcelByTemplate();
            }
            else
            {
                ExportToExcelByNullTemplate();
            }
        }

        /// <summary>
        /// 使用空模板导出到excel
        /// </summary>
        private void ExportToExcelByNullTemplate()
        {
            m_Excel = new ExcelTableAnalyser();
            m_Excel.CreateDoc();

            // The header is drawn once, before any extra sheets are added.
            this.ExportTableHead();

            try
            {
                // Page size in body rows. If it is zero or negative, all rows go on one page, and
                // the Max keeps it at 1 or more so the division below never divides by zero.
                int splitIndex = m_EndRowNumb - m_StartRowNumb;
                if(splitIndex <=0)
                {
                    splitIndex = Math.Max(1, this.m_TableInfos.Body.BodyData.Count);
                }

                int curRow = 0;
                // Ceiling division, for example 25 rows with a page size of 10 gives 2, then 20 <
                // 25 raises it to 3 pages. With no rows there are 0 pages and nothing is written.
                int numberOfPages = this.m_TableInfos.Body.BodyData.Count / splitIndex;
                if (numberOfPages * splitIndex < this.m_TableInfos.Body.BodyData.Count)
                {
                    numberOfPages++;
                }

                // The document starts with one sheet, so only pages beyond the first need a new
                // sheet.
                for (int i = 1; i < numberOfPages; i++)
                {
                    m_Excel.NewWorkSheet(0);
                }

                for (int i = 0; i < numberOfPages; i++)
                {
                    m_Excel.SetWorkSheet(i);
                    m_Excel.SetWorkSheetName("第" + (i + 1).ToString() + "页");
                    this.ExportTableBody(curRow, splitIndex);

                    // Moves to the first row of the next page; ExportTableBody stops by itself
                    // once the data runs out.
                    curRow += splitIndex;
                }
            }
            catch (Exception ex)
            {
                // Closes the analyser's document before passing the error on.
                m_Excel.Close();
                throw ex;
            }
        }


        /// <summary>
        /// 文件另存对话框
        /// </summary>
        /// <param name="templatePath"></param>
        /// <param name="newFilePath"></param>
        private bool FileSaveAs(string templatePath, ref string newFilePath)
        {
            SaveFileDialog sfd = new SaveFileDialog();

            int index = templatePath.LastIndexOf("."); //返回最后一个点号的位置
            // Without a dot there is no extension to build the filter from, so no dialog is shown
            // and the export stops.
            if (index < 0) return false;

            // Everything after the last dot, for example "xls" from "a.b.xls", so the output keeps
            // the template's extension.
            string kzName = templatePath.Substring(index + 1, templatePath.Length - index - 1);

            sfd.Filter = "输出文件(*." + kzName + ")|*." + kzName;
            sfd.RestoreDirectory = true;
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                newFilePath = sfd.FileName.ToString();


                // The template itself is never written; the copy overwrites any existing file at
                // the chosen path and is then filled.
                System.IO.File.Copy(templatePath, newFilePath,true);                
                return true;
                
            }

            // A cancelled dialog leaves newFilePath unchanged and makes the caller stop.
            return false;
        }

        /// <summary>
        /// 使用模板导出到excel
        /// </summary>
        private void ExportToExcelByTemplate()
        {
            string templatePath = this.m_TableInfos.Head.TableSourceInfo.Name;

            if (!System.IO.File.Exists(templatePath))
            {
                String msg = "模板文件：" + templatePath + "不存在！";
                MessageBox.Show(msg);
                return;
            }

            string newFilePath = "";
            // The template path does not call ExportTableHead; the copied template supplies the
            // header layout.
            if (!this.FileSaveAs(templatePath, ref newFilePath)) return;

            int sheetIndex = this.m_TableInfos.Head.TableSourceInfo.SheetIndex;

            ///打开文件
            m_Excel = new ExcelTableAnalyser();

            m_Excel.CreateDoc(newFilePath,sheetIndex);

            try
            {
                // Same page-size and page-count rules as the empty-template path.
                int splitIndex = m_EndRowNumb - m_StartRowNumb;
                if (splitIndex <= 0)
                {
                    splitIndex = Math.Max(1, this.m_TableInfos.Body.BodyData.Count);
                }

                int curRow = 0;
                int numberOfPages = this.m_TableInfos.Body.BodyData.Count / splitIndex;
                if (numberOfPages * splitIndex < this.m_TableInfos.Body.BodyData.Count)
                {
                    numberOfPages++;
                }

                for (int i = 1; i < numberOfPages; i++)
                {
                    // Extra sheets are requested with the template's sheet index, while the
                    // filling loop below addresses sheets from index 0.
                    m_Excel.NewWorkSheet(sheetIndex);
                }

                for (int i = 0; i < numberOfPages; i++)
                {
                    m_Excel.SetWorkSheet(i);
                    m_Excel.SetWorkSheetName("第" + (i + 1).ToString() + "页");
                    this.ExportTableBody(curRow, splitIndex);

                    curRow += splitIndex;
                }
            }
            catch(Exception ex)
            {
                m_Excel.Close();
                throw ex;
            }
        }

        /// <summary>
        /// 导出表头
        /// </summary>
        private void ExportTableHead()
        {
            List<double> colWidths = new List<double>();
            for (int i = 0; i < this.m_TableInfos.Head.ColumnSize; i++)
            {
                // Each column width is rescaled with the fixed divisor and AssistFunc.feetToMM
                // before it is passed to Excel; the loop assumes the width list has at least
                // ColumnSize entries.
                double width = this.m_TableInfos.Head.GetCellWidthList()[i];
                width = AssistFunc.feetToMM(width/2.2862);
                colWidths.Add(width);
            }

            List<double> rowHeights = new List<double>();
            for (int i = 0; i < this.m_TableInfos.Head.RowSize; i++)
            {
                double height = this.m_TableInfos.Head.GetCellHeightList()[i];
                // Row heights use a different scaling: feetToMM first, then division by the
                // constant.
                height = AssistFunc.feetToMM(height)/0.3612;
                rowHeights.Add(height);
            }

            m_Excel.SetWidthHeight(colWidths, rowHeights);

            foreach(TableHeadCell cell in this.m_TableInfos.Head.TableHeadInfos)
            {
                List<int> rowIndexs = cell.RowIndex;
                List<int> colIndexs = cell.ColIndex;

                string key = string.Empty;
                // A cell with an empty key name passes string.Empty as the key.
                if(cell.Key.KeyName.CompareTo("")!=0)
                {
                    key = cell.Key.KeyName;
                }
                // Header indexes are 0-based and Excel's are 1-based, hence the +1; a merged cell
                // spans as many rows and columns as it has indexes, for example rows {0,1} and
                // cols {2} give row 1, column 3, 2 by 1.
                ExcelRange ranger = new ExcelRange(
                    rowIndexs[0] + 1, 
                    colIndexs[0] + 1,
                    rowIndexs.Count,
                    colIndexs.Count,
                    cell.Value,"YELLOW",true,"BLACK",null,key);

                if(m_UsingDefaultFontSetting)
                {
                    m_Excel.InsertData(ranger);
                }
                else
                {
                    m_Excel.InsertData(ranger, 
                        this.m_FontSetting.name, 
                        this.m_FontSetting.size, 
                        TableExportKit.HorizontalAlignmentToExcelHAlign(this.m_FontSetting.alignmentH),
                        TableExportKit.VerticalAlignmentToExcelVAlign(this.m_FontSetting.alignmentV));
                }
            }
        }

        /// <summary>
        /// 导出表体
        /// </summary>
        private void ExportTableBody(int curRowOfTable, int rowsCount)
        {
            // Body column n is placed under the n-th effective header cell, so this list must hold
            // at least as many cells as any body row.
            List<TableHeadCell> effectiveCells = 
                this.m_TableInfos.Head.GetEffectiveRow();

            List<TableBodyRow> data = this.m_TableInfos.Body.BodyData;

            for (int row = 0; row < rowsCount; row++)
            {
                // The last page may hold fewer rows than rowsCount; the loop ends once the
                // absolute row reaches the data count.
                if(curRowOfTable+row == data.Count)
                {
                    return ;
                }

                // The row position restarts on each sheet, for example 3 header rows put page row
                // 0 at Excel row 4 on every page.
                int rowIndex = this.m_StartRowNumb + row + 1;

                List<TableBodyCell> rowData = data[curRowOfTable + row].RowData;
                for(int col =0;col< rowData.Count;col++)
                {
                    // The body cell takes the first column of its header cell and spans the header
                    // cell's full column count.
                    int colIndex = effectiveCells[col].ColIndex[0] + 1;

                    // Only text cells are written; cells of any other data type are left empty.
                    if (rowData[col].DataType == TableBodyCell._tagDataType._DT_TEXT)
                    {
                        ExcelRange ranger = new ExcelRange(
                        rowIndex,
                        colIndex,
                        1,
                        effectiveCells[col].ColIndex.Count,
                        rowData[col].DataValue, "LightGray", true, "BLACK", null, "");

                        if (m_UsingDefaultFontSetting)
                        {
                            m_Excel.InsertData(ranger);
                        }
                        else
                        {
                            m_Excel.InsertData(ranger,
                                this.m_FontSetting.name,
                                this.m_FontSetting.size,
                                TableExportKit.HorizontalAlignmentToExcelHAlign(this.m_FontSetting.alignmentH),
                                TableExportKit.VerticalAlignmentToExcelVAlign(this.m_FontSetting.alignmentV));
                        }
                    }
                        
                }
            }
        }
        #endregion xcl导出

        /// <summary>
        /// 水平对齐方式转化为Excel的水平对方式
        /// </summary>
        /// <param name="tagHAlign"></param>
        /// <returns></returns>
        private static XlHAlign HorizontalAlignmentToExcelHAlign(_tagHorizontalAlignment tagHAlign)
        {
            // Any value other than left or center, including values outside the enum, becomes
            // right alignment.
            if (tagHAlign == _tagHorizontalAlignment.HA_Left) return XlHAlign.xlHAlignLeft;
            else if (tagHAlign == _tagHorizontalAlignment.HA_Center) return XlHAlign.xlHAlignCenter;
            else return XlHAlign.xlHAlignRight;
        }

        /// <summary>
        /// 垂直对齐方式转化为Excel的垂直对方式
        /// </summary>
        /// <param name="tagVAlign"></param>
        /// <returns></returns>
        private static XlVAlign VerticalAlignmentToExcelVAlign(_tagVerticalAlignment tagVAlign)
        {
            // Any value other than top or center becomes bottom alignment.
            if (tagVAlign == _tagVerticalAlignment.VA_Top) return XlVAlign.xlVAlignTop;
            else if (tagVAlign == _tagVerticalAlignment.VA_Center) return XlVAlign.xlVAlignCenter;
            else return XlVAlign.xlVAlignBottom;
        }
        #endregion

    }
}
