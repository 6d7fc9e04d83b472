/*
 * Dialog that collects Excel export settings: whether to use the default font, a font name and
 * size, horizontal and vertical alignment, and the last row of each page. The export type only
 * chooses the window title. Callers call SetPageRowInfo before showing the dialog and read the
 * values through the getter properties afterwards.
 */
using System;
using System.Windows.Forms;

namespace TableTools.Forms
{
    /// <summary>
    /// 导出Excel的设置：是否用默认字体，字体名、字号与对齐方式，每页表格的末行（表头行数以下至末行为一页的表体）
    /// </summary>
    public class ExportExcelSettingForm : Form
    {
        public enum ExportType
        {
            GraphPaperDirectory,        //图纸目录
            DoorWindowDetailedStatement //门窗详表
        }

        private CheckBox chkDefault = new CheckBox();
        private System.Windows.Forms.TextBox txtFontName = new System.Windows.Forms.TextBox();
        private NumericUpDown nudFontSize = new NumericUpDown();
        private System.Windows.Forms.ComboBox cbxHorizontal = new System.Windows.Forms.ComboBox();
        private System.Windows.Forms.ComboBox cbxVertical = new System.Windows.Forms.ComboBox();
        private NumericUpDown nudEndRow = new NumericUpDown();
        private Button btnOK = new Button();
        private Button btnCancel = new Button();

        public ExportExcelSettingForm(ExportType exportType, string fontName, int fontSize)
        {
            this.Text = exportType == ExportType.GraphPaperDirectory ? "导出图纸目录" : "导出门窗详表";
            chkDefault.Text = "默认字体";
            chkDefault.Checked = true;
            chkDefault.SetBounds(12, 12, 200, 21);
            txtFontName.Text = fontName;
            txtFontName.SetBounds(12, 40, 200, 21);
            nudFontSize.Maximum = 72;
            // NumericUpDown rejects values outside its range, so the size is clamped to 1–72
            // first. Example: 0 becomes 1, 100 becomes 72, and 9 stays 9.
            nudFontSize.Value = Math.Max(1, Math.Min(72, fontSize));
            nudFontSize.SetBounds(12, 68, 200, 21);
            cbxHorizontal.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxHorizontal.Items.AddRange(new object[] { "左对齐", "居中", "右对齐" });
            // Both alignments start at the middle entry, and the getters return the raw index 0, 1
            // or 2.
            cbxHorizontal.SelectedIndex = 1;
            cbxHorizontal.SetBounds(12, 96, 200, 21);
            cbxVertical.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxVertical.Items.AddRange(new object[] { "顶端", "居中", "底端" });
            cbxVertical.SelectedIndex = 1;
            cbxVertical.SetBounds(12, 124, 200, 21);
            nudEndRow.Maximum = 65536;
            nudEndRow.SetBounds(12, 152, 200, 21);
            btnOK.SetBounds(56, 184, 75, 23);
            btnOK.Text = "确定";
            btnOK.DialogResult = DialogResult.OK;
            btnCancel.SetBounds(137, 184, 75, 23);
            btnCancel.Text = "取消";
            btnCancel.DialogResult = DialogResult.Cancel;
            this.Controls.AddRange(new Control[] { chkDefault, txtFontName, nudFontSize, cbxHorizontal, cbxVertical, nudEndRow, btnOK, btnCancel });
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.ClientSize = new System.Drawing.Size(224, 219);
        }

        /// <summary>
        /// 表头行数（末行不小于它）与当前的末行
        /// </summary>
        public void SetPageRowInfo(int headRowCount, int endRow)
        {
            // The end row must lie below the header rows. Example: a 2-row header with a stored
            // end row of 0 shows 3 and allows nothing lower.
            nudEndRow.Minimum = headRowCount + 1;
            nudEndRow.Value = Math.Max(headRowCount + 1, endRow);
        }

        /// <summary>
        /// These are read after OK; the font name and size are returned even when the default-font
        /// box is checked.
        /// </summary>
        public bool UsingDefaultFontSetting { get { return chkDefault.Checked; } }
        public string FontName { get { return txtFontName.Text; } }
        public int FontSize { get { return (int)nudFontSize.Value; } }
        public int FontHorizontalalignment { get { return cbxHorizontal.SelectedIndex; } }
        public int FontVerticalAlignment { get { return cbxVertical.SelectedIndex; } }
        public int EndRowInfo { get { return (int)nudEndRow.Value; } }
    }
}
