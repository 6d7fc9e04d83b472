/*
 * Shows a dialog that lists each category having at least one attribute, one grid row per
 * category, with that category's current attribute combination rendered as a delimited string.
 * Double-clicking a row opens CombinationOfAttributesForm for that category. When that dialog
 * returns OK, the chosen names and delimiters are written into m_CurrentCombinationList and the
 * row's text is refreshed. The constructor keeps the caller's list object itself, so the caller
 * sees every edit through that object or through CurrentCombinationList. InitializeComponent must
 * run before InitializeData, because the grid only exists after it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using SolneRio;
using TableTools.DataDefine;

namespace TableTools.Forms
{
    public class MaterialTechnicalParametersSettingForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private DataGridView dbg;
        private Button btnOk;
        private Button btnCancel;
        private DataGridViewTextBoxColumn cCategory;
        private DataGridViewTextBoxColumn cAttributes;

        /// <summary>
        /// Holds only the categories with one or more attributes, in input order; a row's Tag is
        /// its index here.
        /// </summary>
        private List<CombinationOfAttributes> m_AllCombinationOfAttributesList = new List<CombinationOfAttributes>();
        /// <summary>
        /// Per-category settings being edited; replaced in the constructor by the caller's list,
        /// and grown or updated in place by the double-click handler.
        /// </summary>
        private List<CombinationOfAttributes> m_CurrentCombinationList = new List<CombinationOfAttributes>();
        /// <summary>
        /// Used only to build the child dialog's title.
        /// </summary>
        private string m_CurrentColumnName = "";

        public List<CombinationOfAttributes> CurrentCombinationList
        {
            get { return m_CurrentCombinationList; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="allAttributesListOfCategory"></param>
        /// <param name="currentCombinationList"></param>
        /// <param name="currentColumnName"></param>
        public MaterialTechnicalParametersSettingForm(List<CombinationOfAttributes> allAttributesListOfCategory, 
                                                     List<CombinationOfAttributes> currentCombinationList,  string currentColumnName)
        {
            // Categories without any attribute get no row. Each grid row keeps the index of its
            // entry in m_AllCombinationOfAttributesList in its Tag, which the double-click handler relies on.
            foreach (CombinationOfAttributes attributesInCategory in allAttributesListOfCategory)
            {
                if (attributesInCategory.AttributesName.Count >= 1)
                {
                    m_AllCombinationOfAttributesList.Add(attributesInCategory);
                }
            }

            // Stores the reference, not a copy, so additions and updates made later reach the
            // caller's list.
            m_CurrentCombinationList = currentCombinationList;
            m_CurrentColumnName  = currentColumnName;
            // InitializeData adds rows to dbg, which InitializeComponent creates; reversing these
            // calls would dereference a null grid.
            InitializeComponent();
            InitializeData();
        }

        /// <summary>
        /// 初始数据
        /// </summary>
        private void InitializeData()   
        {
            // Rows follow list order, so before any sorting row i shows entry i.
            for (int i = 0; i < m_AllCombinationOfAttributesList.Count; i++)
            {
                DataGridViewRow dataRow = new DataGridViewRow();
                dataRow.Tag = i;

                DataGridViewTextBoxCell categoryCell = new DataGridViewTextBoxCell();
                string category = m_AllCombinationOfAttributesList[i].CategoryName;
                categoryCell.Value = category;
                categoryCell.ToolTipText = "双击设置统计参数";
                dataRow.Cells.Add(categoryCell);

                DataGridViewTextBoxCell attributesCell = new DataGridViewTextBoxCell();
                // 对应当前的设置填写到参数一列
                string attributesString = GetCombinationOfAttributesByCategory(category);
                attributesCell.Value = attributesString;
                attributesCell.ToolTipText = "双击设置统计参数";
                dataRow.Cells.Add(attributesCell);

                dbg.Rows.Add(dataRow);
            }
        }

        /// <summary>
        /// 获取指定分类的参数组合字符串形式
        /// </summary>
        /// <param name="categoryName"></param>
        /// <returns></returns>
        private string GetCombinationOfAttributesByCategory(string categoryName)
        {
            string strAttributes = "";
            // Takes the first entry whose CategoryName compares equal via string.CompareTo; with
            // no match the method returns an empty string.
            int index = m_CurrentCombinationList.FindIndex(s => (s.CategoryName.CompareTo(categoryName) == 0));
            if (index != -1)
            {
                CombinationOfAttributes combinationOfAttributes = m_CurrentCombinationList[index];

                // Each name is followed by the delimiter at the same index, except the last name,
                // whose delimiter is never read. For example, names [A, B, C] with delimiters
                // ["-", "/", ";"] give "A-B/C". Delimiter needs at least Count-1 entries.
                for (int i = 0; i < combinationOfAttributes.AttributesName.Count; i++)
                {
                    if (i == combinationOfAttributes.AttributesName.Count - 1)
                    {
                        strAttributes += combinationOfAttributes.AttributesName[i];
                    }
                    else
                    {
                        strAttributes = strAttributes + combinationOfAttributes.AttributesName[i] + combinationOfAttributes.Delimiter[i];
                    }
                }
            }

            return strAttributes;
        }

        private void dbg_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dataGridView = (DataGridView)sender;

            // Uses the list index that InitializeData stored in the row's Tag, so the grid rows
            // may be reordered.
            CombinationOfAttributes combinationOfAttributes = m_AllCombinationOfAttributesList[(int)dataGridView.CurrentRow.Tag];

            // Stays null when the category has no saved setting yet, and is passed that way to the
            // child dialog.
            CombinationOfAttributes currentCombinationOfAttributes = null;
            if (m_CurrentCombinationList.Count > 0)
            {
                string categortyName = dataGridView.CurrentRow.Cells[0].Value.ToString();
                int index = m_CurrentCombinationList.FindIndex(s => (s.CategoryName.CompareTo(categortyName) == 0));
                if (index != -1)
                {
                    currentCombinationOfAttributes = m_CurrentCombinationList[index];
                }
            }

            using (CombinationOfAttributesForm frm = new CombinationOfAttributesForm(combinationOfAttributes, currentCombinationOfAttributes))
            {
                // The category name comes from the row's first cell; it is the key for the lookup
                // and update below.
                string categoryName = dataGridView.CurrentRow.Cells[0].Value.ToString();
                // Prefixes the child's own title. For example, category "Wire" and column "Spec"
                // give “Wire-Spec” followed by the child's existing text.
                frm.Text = "“" + categoryName + "-" + m_CurrentColumnName + "”" + frm.Text;
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // 更新页面数据
                    List<string> attributesName = new List<string>();
                    List<string> delimiter = new List<string>();
                    // The child dialog fills both lists through ref; index i of delimiter belongs
                    // after name i.
                    frm.GetCombinationOfAttributes(ref attributesName, ref delimiter);


                    // Looked up again here because the category may have had no entry before this
                    // dialog.
                    int index = m_CurrentCombinationList.FindIndex(s => (s.CategoryName.CompareTo(categoryName) == 0));
                    if (index == -1)
                    {
                        // 是一个新的categoryName
                        CombinationOfAttributes attributesOfCategory = new CombinationOfAttributes(categoryName, attributesName, delimiter);
                        m_CurrentCombinationList.Add(attributesOfCategory);
                    }
                    else
                    {
                        // An existing entry is changed in place, so the same object in the
                        // caller's list is updated.
                        m_CurrentCombinationList[index].SetAttributes2ndDelimiter(attributesName, delimiter);
                    }

                    // Re-renders from the stored setting, so the cell shows exactly what the list
                    // now holds.
                    string attributesStringNotice = GetCombinationOfAttributesByCategory(categoryName);
                    dataGridView.CurrentRow.Cells[1].Value = attributesStringNotice;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Both grid columns are read-only and users cannot add rows, so edits happen only through
        /// the double-click dialog. OK and Cancel close the form through their DialogResult values
        /// alone, with no click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.dbg = new System.Windows.Forms.DataGridView();
            this.cCategory = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cAttributes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dbg)).BeginInit();
            this.SuspendLayout();
            // 
            // dbg
            // 
            this.dbg.AllowUserToAddRows = false;
            this.dbg.AllowUserToOrderColumns = true;
            this.dbg.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dbg.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dbg.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cCategory,
            this.cAttributes});
            this.dbg.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dbg.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dbg.Location = new System.Drawing.Point(12, 12);
            this.dbg.MultiSelect = false;
            this.dbg.Name = "dbg";
            this.dbg.RowHeadersVisible = false;
            this.dbg.RowTemplate.Height = 20;
            this.dbg.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dbg.Size = new System.Drawing.Size(343, 262);
            this.dbg.StandardTab = true;
            this.dbg.TabIndex = 33;
            this.dbg.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dbg_CellDoubleClick);
            // 
            // cCategory
            // 
            this.cCategory.HeaderText = "统计类别";
            this.cCategory.Name = "cCategory";
            this.cCategory.ReadOnly = true;
            // 
            // cAttributes
            // 
            this.cAttributes.HeaderText = "参数设置";
            this.cAttributes.Name = "cAttributes";
            this.cAttributes.ReadOnly = true;
            this.cAttributes.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.cAttributes.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.cAttributes.Width = 240;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(82, 280);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 35;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(209, 280);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 34;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // MaterialTechnicalParametersSettingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(367, 312);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.dbg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MaterialTechnicalParametersSettingForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "技术参数设置";
            ((System.ComponentModel.ISupportInitialize)(this.dbg)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
