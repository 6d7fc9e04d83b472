/*
 * Opens an Excel workbook as a modal dialog, lists its sheets, reads each sheet's table head when
 * that sheet is first selected, and previews the selected head. When built with a property list,
 * it also lets the user give each cell of the head's effective row a property key. The
 * constructors open the workbook and add one empty TableHead per sheet, so m_HeadList and the
 * sheet combo box share indexes. Selecting a sheet sets m_SelectHeadIndex, loads that head and
 * rebuilds the mapping grid. After OK the caller reads SelectTableHead, and the workbook is closed
 * when the form closes.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;

using TableTools.DataDefine;
using TableTools.Analyser;
using TableTools.Kits;
using TableTools.Utilities;

namespace TableTools.Forms
{
    public class ImportExcelTableHeadForm : Form
    {
        #region Component Designer generated code
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Windows Form Designer generated code
        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportExcelTableHeadForm));
            this.cmbSheets = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.dbgPropertiesMapping = new System.Windows.Forms.DataGridView();
            this.cRoomKey = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cMainSpaceCategory = new System.Windows.Forms.DataGridViewComboBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dbgPropertiesMapping)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbSheets
            // 
            this.cmbSheets.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSheets.FormattingEnabled = true;
            this.cmbSheets.Location = new System.Drawing.Point(52, 228);
            this.cmbSheets.Name = "cmbSheets";
            this.cmbSheets.Size = new System.Drawing.Size(270, 20);
            this.cmbSheets.TabIndex = 1;
            this.cmbSheets.SelectedIndexChanged += new System.EventHandler(this.cmbSheets_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(5, 231);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "页签名";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(520, 227);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(647, 227);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // dbgPropertiesMapping
            // 
            this.dbgPropertiesMapping.AllowUserToAddRows = false;
            this.dbgPropertiesMapping.AllowUserToOrderColumns = true;
            this.dbgPropertiesMapping.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dbgPropertiesMapping.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dbgPropertiesMapping.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cRoomKey,
            this.cMainSpaceCategory});
            this.dbgPropertiesMapping.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dbgPropertiesMapping.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dbgPropertiesMapping.Location = new System.Drawing.Point(519, 8);
            this.dbgPropertiesMapping.MultiSelect = false;
            this.dbgPropertiesMapping.Name = "dbgPropertiesMapping";
            this.dbgPropertiesMapping.RowHeadersVisible = false;
            this.dbgPropertiesMapping.RowTemplate.Height = 20;
            this.dbgPropertiesMapping.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dbgPropertiesMapping.Size = new System.Drawing.Size(203, 211);
            this.dbgPropertiesMapping.StandardTab = true;
            this.dbgPropertiesMapping.TabIndex = 32;
            this.dbgPropertiesMapping.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dbgPropertiesMapping_EditingControlShowing);
            // 
            // cRoomKey
            // 
            this.cRoomKey.HeaderText = "列";
            this.cRoomKey.Name = "cRoomKey";
            this.cRoomKey.ReadOnly = true;
            this.cRoomKey.Width = 80;
            // 
            // cMainSpaceCategory
            // 
            this.cMainSpaceCategory.HeaderText = "表头属性";
            this.cMainSpaceCategory.Name = "cMainSpaceCategory";
            this.cMainSpaceCategory.Width = 120;
            // 
            // ImportExcelTableHeadForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(729, 262);
            this.Controls.Add(this.dbgPropertiesMapping);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbSheets);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportExcelTableHeadForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Excel表头导入";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ImportExcelTableHeadForm_FormClosing);
            this.Load += new System.EventHandler(this.ImportExcelTableHeadForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dbgPropertiesMapping)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.ComboBox cmbSheets;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.DataGridView dbgPropertiesMapping;
        private System.Windows.Forms.DataGridViewTextBoxColumn cRoomKey;
        private System.Windows.Forms.DataGridViewComboBoxColumn cMainSpaceCategory;
        #endregion
        
        /// <summary>
        /// Returns the head at the selected sheet index, so it needs at least one listed sheet.
        /// </summary>
        public TableHead SelectTableHead
        {
            get { return m_HeadList[m_SelectHeadIndex]; }
        }
        
        /// <summary>
        /// Holds one entry per sheet, in combo box order; an entry stays an empty head until its
        /// sheet is read.
        /// </summary>
        List<TableHead> m_HeadList = new List<TableHead>();
        ExcelTableAnalyser m_ExcelTableAnalyser;
        int m_SelectHeadIndex;
        double m_FontHeight;
        string m_TemplateFilePath = "";
        
        List<string> m_Properties = new List<string>();
        /// <summary>
        /// True only for the constructor that takes a property list; it turns on the mapping grid
        /// and keeps the full form width.
        /// </summary>
        bool m_ShowMapping;
        
        string m_FontName = "";
        double m_FontWidthScale = 1.0;
        
        TableTools.Kits.Previewer m_Previewer;
            
        /// <summary>
        /// Builds the mapping variant, in which each cell of the effective row gets one of the
        /// given properties as its key.
        /// </summary>
        public ImportExcelTableHeadForm(string filePath, List<string> properties, 
                                        string fontName, double fontHeight, double fontWidthScale)
        {
            m_TemplateFilePath = filePath;
            m_ShowMapping = true;
            m_Properties = properties;
            
            InitializeComponent();
            
            ///打开Excel文件
            m_ExcelTableAnalyser = new ExcelTableAnalyser();
            // If the workbook cannot be opened, no sheets are listed and only Cancel is usable.
            if (!m_ExcelTableAnalyser.Init(m_TemplateFilePath))
            {
                btnOk.Enabled = false;
                return;
            }
            List<string> sheets = new List<string>();
            m_ExcelTableAnalyser.GetSheetsWithDoc(m_TemplateFilePath, ref sheets);
            foreach (string name in sheets)
            {
                cmbSheets.Items.Add(name);
                m_HeadList.Add(new TableHead());
            }
            if (cmbSheets.Items.Count > 0)
            {
                // Setting the index raises cmbSheets_SelectedIndexChanged here, so sheet 0 is read
                // and the grid is filled before the font fields and the previewer are assigned
                // below.
                cmbSheets.SelectedIndex = 0;
            }
            
            m_FontName = fontName;
            m_FontHeight = fontHeight;
            m_FontWidthScale = fontWidthScale;
            
            m_Previewer = new TableTools.Kits.Previewer(this, this, 7, 8, 505, 211, 1u);
            
            // Mouse wheel input on the form is passed to the previewer.
            this.MouseWheel += m_Previewer.MouseWheel;
        }
        
        /// <summary>
        /// Same steps as the other constructor, but m_Properties stays empty and the mapping grid
        /// is not filled.
        /// </summary>
        public ImportExcelTableHeadForm(string filePath, string fontName, double fontHeight, double fontWidthScale)
        {
            m_TemplateFilePath = filePath;
            m_ShowMapping = false;
            
            InitializeComponent();
            
            ///打开Excel文件
            m_ExcelTableAnalyser = new ExcelTableAnalyser();
            if (!m_ExcelTableAnalyser.Init(m_TemplateFilePath))
            {
                btnOk.Enabled = false;
                return;
            }
            List<string> sheets = new List<string>();
            m_ExcelTableAnalyser.GetSheetsWithDoc(m_TemplateFilePath, ref sheets);
            foreach (string name in sheets)
            {
                cmbSheets.Items.Add(name);
                m_HeadList.Add(new TableHead());
            }
            if (cmbSheets.Items.Count > 0)
            {
                cmbSheets.SelectedIndex = 0;
            }
            
            m_FontName = fontName;
            m_FontHeight = fontHeight;
            m_FontWidthScale = fontWidthScale;
            
            m_Previewer = new TableTools.Kits.Previewer(this, this, 7, 8, 505, 211, 1u);
            
            this.MouseWheel += m_Previewer.MouseWheel;
        }
        
        /// <summary>
        /// Handles one custom window message and passes every other message to the base class. With
        /// WParam 1, it draws the selected head and hands the resulting curves, texts and font to
        /// the previewer. With any other WParam, the message is consumed and nothing happens.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            if (m.Msg == 1125)
            {
                if (m.WParam.ToInt32() == 1)
                {
                    // A sheet that has not been read, or that failed to read, gives no preview.
                    if (m_HeadList[m_SelectHeadIndex].IsNull())
                    {
                        return;
                    }
                    TableHead selectTableHead = m_HeadList[m_SelectHeadIndex];
                    TableDrawingKitForPicture tableDrawingKitForPicture =
                        new TableDrawingKitForPicture(selectTableHead, m_FontHeight);
                    
                    // A drawing failure is ignored, and the previewer still receives whatever
                    // curves and texts the kit holds.
                    try
                    {
                        tableDrawingKitForPicture.Drawing();
                    }
                    catch (Exception)
                    {
                    }
                    m_Previewer.Curves = tableDrawingKitForPicture.Curves;
                    m_Previewer.TextNotes = tableDrawingKitForPicture.Texts;
                    m_Previewer.FontName = m_FontName;
                    // The kit draws with the raw m_FontHeight, while the previewer gets the value
                    // converted by Common.MMtoIntch.
                    m_Previewer.FontHeight = Common.MMtoIntch(m_FontHeight);
                }
            }
            else
            {
                base.DefWndProc(ref m);
            }
        }
        
        void cmbSheets_SelectedIndexChanged(object sender, EventArgs e)
        {
            m_SelectHeadIndex = cmbSheets.SelectedIndex;
            // The head must be loaded first, because SetColMappint builds its rows from that
            // head's effective row.
            ChangeHeadInfos();

            SetColMappint();
        }
        
        
        void ImportExcelTableHeadForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            m_ExcelTableAnalyser.Close();
        }
        
        
        void dbgPropertiesMapping_EditingControlShowing(object sender, 
                                                        DataGridViewEditingControlShowingEventArgs e)
        {
            ComboBox cb = e.Control as ComboBox;
            if (cb != null)
            {
                // Each combo box editor reports its selection to DGVComboBoxSelectionChanged,
                // which writes it back into the head.
                cb.SelectedIndexChanged +=new EventHandler(DGVComboBoxSelectionChanged);
            }
        }

        /// <summary>
        /// Grid rows are built in the same order as the effective row, so the current row index
        /// also indexes the head cell whose key is replaced with the chosen text.
        /// </summary>
        void DGVComboBoxSelectionChanged(object sender, EventArgs e)
        {
            int index = dbgPropertiesMapping.CurrentCell.RowIndex;
            string key = (sender as ComboBox).Text;
            m_HeadList[m_SelectHeadIndex].GetEffectiveRow()[index].Key = new TableHeadCellKey(key);
        }
        
        /// <summary>
        /// Reads a sheet only while its entry is still empty, so switching back to an already read
        /// sheet reuses the stored head.
        /// </summary>
        void ChangeHeadInfos()
        {
            if (m_HeadList[m_SelectHeadIndex].IsNull())
            {
                TableHead tableHead = null;
                if (m_ExcelTableAnalyser.ReadDoc(m_TemplateFilePath, m_SelectHeadIndex,
                                             ref tableHead))
                {
                    m_HeadList[m_SelectHeadIndex] = tableHead;
                }
                else
                {
                    // A sheet that cannot be read keeps its empty head, and the book can only
                    // be cancelled, as when it cannot be opened.
                    btnOk.Enabled = false;
                }
            }
            Refresh();
        }
        
        /// <summary>
        /// Rebuilds the grid with one row per effective-row cell: the cell's value, plus a combo
        /// box of all properties and an empty entry. Keys are assigned by position. With properties
        /// A and B, the choices are A, B and "", and a four-cell row gets keys A, B, "", "".
        /// </summary>
        void SetColMappint()
        {
            if (!m_ShowMapping)
            {
                return;
            }
            dbgPropertiesMapping.Rows.Clear();
            List<string> tableHeadCellKeys = new List<string>();
            foreach (string key in m_Properties)
            {
                tableHeadCellKeys.Add(key);
            }
            tableHeadCellKeys.Add(""); // 用于存放未知键值

            List<TableHeadCell> row = m_HeadList[m_SelectHeadIndex].GetEffectiveRow();

            int i = 0;
            // j always equals i + 1, so j - 1 picks the choice at the same position as the cell,
            // or "" beyond the end of the list.
            for (int j = 1; i < row.Count; i++)
            {
                DataGridViewRow dataGridViewRow = new DataGridViewRow();
                DataGridViewTextBoxCell cellNumber = new DataGridViewTextBoxCell();
                cellNumber.Value = row[i].Value;
                dataGridViewRow.Cells.Add(cellNumber);

                DataGridViewComboBoxCell cellUsage = new DataGridViewComboBoxCell();
                foreach (object item in tableHeadCellKeys)
                {
                    cellUsage.Items.Add(item);
                }
                string cellKey = j - 1 < tableHeadCellKeys.Count ? tableHeadCellKeys[j - 1] : "";
                cellUsage.Value = cellKey;
                
                // The head is updated now, not only when the user edits, so a sheet accepted
                // without edits still carries the positional keys. Selecting the sheet again
                // resets any earlier choices to these defaults.
                m_HeadList[m_SelectHeadIndex].GetEffectiveRow()[i].Key = new TableHeadCellKey(cellKey);
                dataGridViewRow.Cells.Add(cellUsage);

                dbgPropertiesMapping.Rows.Add(dataGridViewRow);
                j++;
            }
            if (row.Count > 8)
            {
                cMainSpaceCategory.Width = 100;
            }
        }
        void ImportExcelTableHeadForm_Load(object sender, EventArgs e)
        {
            // Without mapping, the buttons move left and the form shrinks to a width of 525, which
            // leaves the grid, starting at x 519, almost entirely off the form.
            if (!m_ShowMapping)
            {
                btnOk.Left = 358;
                btnCancel.Left = 436;
                Width = 525;
            }
        }
    }
}
