/*
 * Test dialog hosted in Revit for managing material table programs of the Electric subject. The
 * constructor's template type decides which programs are listed and which of the Export and
 * Drawing buttons is shown. Add, Edit and Remove each call TableInterface, then rebuild the list.
 * Export or Drawing, with a program selected, fetches that program's statistics details, stores a
 * generated table in TheTableInfos, and closes the dialog with OK. The list box items and
 * m_ProgramIdList are parallel lists: index i in both refers to the same program, and
 * UpdateProgramInfoList rebuilds them together.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

using Autodesk.Revit.UI;
using DataManager = SolneRio.DataManager;
using TableTools.DataDefine;

namespace TableTools.Forms
{
    public class TestMaterialInterfaceForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        private ListBox lbProgramList;
        /// <summary>
        /// Parallel to lbProgramList.Items; ProgramId reads it with the list box's selected index.
        /// </summary>
        private System.Collections.Generic.List<string> m_ProgramIdList = new List<string>();
        private Button btnAdd;
        private Button btnEdit;
        private Button btnRemove;
        private Button btnExplort;
        private Button btnDrawing;
        /// <summary>
        /// Excel templates list Excel programs and show Export; any other value lists non-Excel
        /// programs and shows Drawing.
        /// </summary>
        private MaterialProgramInfos._Tag_TemplateType m_TemplateType;
        /// <summary>
        /// Null until Drawing or Export is clicked with a program selected.
        /// </summary>
        public ImportMaterialTableInfos TheTableInfos
        {
            get { return m_TableInfos; }
        }

        Autodesk.Revit.UI.ExternalCommandData m_Revit;
        private ImportMaterialTableInfos m_TableInfos; // 表格数据

        public String ProgramName()
        {
            return lbProgramList.GetItemText(lbProgramList.SelectedItem);
        }
        /// <summary>
        /// Needs a selection: SelectedIndex -1 would make the List indexer throw, which is why
        /// every caller first checks SelectedIndex.
        /// </summary>
        public string ProgramId()
        {

            return m_ProgramIdList[lbProgramList.SelectedIndex];

        }
      

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="cmdData">The external command data</param>
        /// <param name="templateType">The template type</param>
        public TestMaterialInterfaceForm(Autodesk.Revit.UI.ExternalCommandData cmdData,
                                MaterialProgramInfos._Tag_TemplateType templateType)
        {
            // Passed unchanged to each TableInterface call.
            m_Revit = cmdData;
             m_TemplateType =templateType;
           
            InitializeComponent();
        }

        private void TestMaterialInterfaceForm_Load(object sender, EventArgs e)
        {
            // The two buttons sit at almost the same position, so only one of them is shown.
            if(m_TemplateType == MaterialProgramInfos._Tag_TemplateType.TT_EXCEL)
            {
              btnDrawing.Visible = false;
            }

            else
            {
                btnExplort.Visible = false;
            }
            UpdateProgramInfoList();

            // Preselects the first program so Edit, Remove and the closing buttons act on
            // something without a click.
            if (lbProgramList.Items.Count > 0)
            {
                lbProgramList.SelectedIndex = 0;
            }   
        }
      


        private void btnAdd_Click(object sender, EventArgs e)
        {
            string strError = "";
            TableInterface.AddMaterialTableProgram(m_Revit, DataManager.SubjectType.Electric,m_TemplateType, ref strError);

            UpdateProgramInfoList();
            // Selects the last entry after the rebuild; on an empty list this sets -1, which just
            // means no selection.
            lbProgramList.SelectedIndex = lbProgramList.Items.Count - 1;
        }

        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            // Saved before the rebuild, because clearing the list box drops the selection.
            int selectIndex = lbProgramList.SelectedIndex;
            if (selectIndex < 0)
            {
                return;
            }

            string strError = "";
            TableInterface.EditMaterialTableProgram(m_Revit, ProgramName(), ProgramId(),
                  DataManager.SubjectType.Electric, m_TemplateType, ref strError);

            UpdateProgramInfoList();
            lbProgramList.SelectedIndex = selectIndex;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (lbProgramList.SelectedIndex < 0)
            {
                return;
            }

            TableInterface.RemoveProgram(DataManager.SubjectType.Electric, ProgramName(), ProgramId(), m_Revit);
            UpdateProgramInfoList();

            // Selects the last remaining program; when none remain, the selection stays empty.
            if (lbProgramList.Items.Count > 0)
            {
                lbProgramList.SelectedIndex = lbProgramList.Items.Count - 1;
            }
        }

        /// <summary>
        /// 绘制
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDrawing_Click(object sender, EventArgs e)
        {
            if (lbProgramList.SelectedIndex < 0)
            {
                // The button's DialogResult is OK and would close the form; resetting the form's
                // DialogResult to None inside the Click handler keeps the dialog open when nothing
                // is selected.
                this.DialogResult = System.Windows.Forms.DialogResult.None;
                return;
            }

            string strError = "";
            List<CombinationOfAttributes> retCombinationOfAttributesList = new List<CombinationOfAttributes>();
            List<MaterialProgramInfos.FilterType> retFilterTypeList = new List<MaterialProgramInfos.FilterType>();
            // Fills both ref lists for the selected program by name and id; the table is then
            // built from them.
            TableInterface.GetStatisticsDetailsWithMaterialTable(DataManager.SubjectType.Electric, m_Revit,
                                                                            ProgramName(), ProgramId(),
                                                                            ref retCombinationOfAttributesList,
                                                                            ref retFilterTypeList, ref strError);
            m_TableInfos = CreateTestData(retCombinationOfAttributesList, retFilterTypeList);
        }

        /// <summary>
        /// Same steps as btnDrawing_Click; the template type decides which of the two buttons the
        /// user can reach.
        /// </summary>
        private void btnExplort_Click(object sender, EventArgs e)
        {
            if (lbProgramList.SelectedIndex < 0)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.None;
                return;
            }

            string strError = "";
            List<CombinationOfAttributes> retCombinationOfAttributesList = new List<CombinationOfAttributes>();
            List<MaterialProgramInfos.FilterType> retFilterTypeList = new List<MaterialProgramInfos.FilterType>();
            TableInterface.GetStatisticsDetailsWithMaterialTable(DataManager.SubjectType.Electric, m_Revit,
                                                                            ProgramName(), ProgramId(),
                                                                            ref retCombinationOfAttributesList,
                                                                            ref retFilterTypeList, ref strError);
            m_TableInfos = CreateTestData(retCombinationOfAttributesList, retFilterTypeList);
        }


        #region  临时测试代码
        /// <summary>
        /// Builds ten rows, all with string cells. Five rows labelled "导线" have 序号 1–5. Five rows
        /// labelled "桥架" have 序号 6–10. For i = 2, the first loop gives 序号 "3", 截面 "3mm" and 数量长度
        /// "21" (2*10+1). The second loop gives 序号 "8", 宽度 and 高度 "3" and 数量长度 "21".
        /// </summary>
        private ImportMaterialTableInfos CreateTestData(List<CombinationOfAttributes> combinationOfAttributesList,
                                                List<MaterialProgramInfos.FilterType> filterTypeList)
        {
            // 临时构造测试数据
            ImportMaterialTableInfos tableInfos = new ImportMaterialTableInfos(DataManager.SubjectType.Electric);

            for (int i = 0; i < 5; i++)
            {
                List<ImportTableCell> cells = new List<ImportTableCell>();
                ImportTableCell cellOrder = new ImportTableCell(_Tag_ImportCellValueType.CVT_STRING, "序号", (i + 1).ToString());
                cells.Add(cellOrder);

                ImportTableCell cellType = new ImportTableCell(_Tag_ImportCellValueType.CVT_STRING, "导线类型", "wire1");
                cells.Add(cellType);

                ImportTableCell cellSpec = new ImportTableCell(_Tag_ImportCellValueType.CVT_STRING, "截面", (i + 1).ToString() + "mm");
                cells.Add(cellSpec);

                ImportTableCell cellNorm = new ImportTableCell(_Tag_ImportCellValueType.CVT_STRING, "数量长度", (i * 10 + 1).ToString());
                cells.Add(cellNorm);

                ImportTableCell cellUnit = new ImportTableCell(_Tag_ImportCellValueType.CVT_STRING, "单位", "米");
                cells.Add(cellUnit);

                ImportTableCell cellMemo = new ImportTableCell(_Tag_ImportCellValueType.CVT_STRING, "备注", "火线");
                cells.Add(cellMemo);

                ImportTableRow tableRow = new ImportTableRow("导线",cells);
                tableInfos.AddTableRecord(tableRow);
            }

            for (int i = 0; i < 5; i++)
            {
                List<ImportTableCell> cells = new List<ImportTableCell>();
                ImportTableCell cellOrder = new ImportTableCell(_Tag_ImportCellValueType.CVT_STRING, "序号", (i + 6).ToString());
                cells.Add(cellOrder);

                ImportTableCell cellType = new ImportTableCell(_Tag_ImportCellValueType.CVT_STRING, "桥架类型", "CraneSpan1");
                cells.Add(cellType);

                ImportTableCell cellW = new ImportTableCell(_Tag_ImportCellValueType.CVT_STRING, "宽度", (i + 1).ToString());
                cells.Add(cellW);
                ImportTableCell cellH = new ImportTableCell(_Tag_ImportCellValueType.CVT_STRING, "高度", (i + 1).ToString());
                cells.Add(cellH);

                ImportTableCell cellNorm = new ImportTableCell(_Tag_ImportCellValueType.CVT_STRING, "数量长度", (i * 10 + 1).ToString());
                cells.Add(cellNorm);

                ImportTableCell cellUnit = new ImportTableCell(_Tag_ImportCellValueType.CVT_STRING, "单位", "个");
                cells.Add(cellUnit);

                ImportTableCell cellMemo = new ImportTableCell(_Tag_ImportCellValueType.CVT_STRING, "备注", "");
                cells.Add(cellMemo);

                ImportTableRow tableRow = new ImportTableRow("桥架", cells);
                tableInfos.AddTableRecord(tableRow);
            }

            return tableInfos;
        }
        #endregion

        /// <summary>
        /// 根据模板类型获取导入的材料表程序
        /// </summary>
        private void UpdateProgramInfoList()
        {
            // Both lists are cleared and refilled in one pass so their indexes stay aligned.
            lbProgramList.Items.Clear();
            m_ProgramIdList.Clear();
            bool isExcelType = false;
            if (m_TemplateType == MaterialProgramInfos._Tag_TemplateType.TT_EXCEL)
            {
                isExcelType = true;
            }
            List<MaterialProgramInfos.BasicInfo> basicInfos = TableInterface.GetProgramInfoList(DataManager.SubjectType.Electric, isExcelType, m_Revit);
            // Name and id are added in the same iteration, keeping position i matched in both
            // lists.
            foreach (MaterialProgramInfos.BasicInfo basicInfo in basicInfos)
            {
                lbProgramList.Items.Add(basicInfo.m_Name);
                m_ProgramIdList.Add(basicInfo.m_Id);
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lbProgramList = new System.Windows.Forms.ListBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnExplort = new System.Windows.Forms.Button();
            this.btnDrawing = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbProgramList
            // 
            this.lbProgramList.FormattingEnabled = true;
            this.lbProgramList.ItemHeight = 12;
            this.lbProgramList.Location = new System.Drawing.Point(12, 21);
            this.lbProgramList.Name = "lbProgramList";
            this.lbProgramList.Size = new System.Drawing.Size(304, 172);
            this.lbProgramList.TabIndex = 0;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(337, 20);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "添加";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(337, 50);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(75, 23);
            this.btnEdit.TabIndex = 2;
            this.btnEdit.Text = "编辑";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(337, 80);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 3;
            this.btnRemove.Text = "删除";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnExplort
            // 
            this.btnExplort.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnExplort.Location = new System.Drawing.Point(337, 171);
            this.btnExplort.Name = "btnExplort";
            this.btnExplort.Size = new System.Drawing.Size(75, 23);
            this.btnExplort.TabIndex = 4;
            this.btnExplort.Text = "导出";
            this.btnExplort.UseVisualStyleBackColor = true;
            this.btnExplort.Click += new System.EventHandler(this.btnExplort_Click);
            // 
            // btnDrawing
            // 
            this.btnDrawing.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnDrawing.Location = new System.Drawing.Point(337, 170);
            this.btnDrawing.Name = "btnDrawing";
            this.btnDrawing.Size = new System.Drawing.Size(75, 23);
            this.btnDrawing.TabIndex = 5;
            this.btnDrawing.Text = "绘制";
            this.btnDrawing.UseVisualStyleBackColor = true;
            this.btnDrawing.Click += new System.EventHandler(this.btnDrawing_Click);
            // 
            // TestMaterialInterfaceForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(424, 211);
            this.Controls.Add(this.btnDrawing);
            this.Controls.Add(this.btnExplort);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.lbProgramList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "TestMaterialInterfaceForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "材料表接口测试";
            this.Load += new System.EventHandler(this.TestMaterialInterfaceForm_Load);
            this.ResumeLayout(false);

        }



        #endregion

   
    }
}
