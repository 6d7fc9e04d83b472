/*
 * Lets the user pick a material table program and a level range, and hands both to the caller
 * through public fields and the shared StatisticsRange. The constructor loads the levels into two
 * combo boxes and fills the program list. The add, edit and remove buttons call TableInterface and
 * then reload the list, so lbProgramList and m_programIdList stay index-aligned. On OK the chosen
 * name and id go into selectName and ProgramIdIndex. When counting by level, the two chosen
 * levels' elevations also overwrite StatisticsRange.Min and Max.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using SolneRio.DataManager;
using TableTools;
using TableTools.DataDefine;
using ComboBox = System.Windows.Forms.ComboBox;

namespace CalriFen.MaterialStatistics
{
    /// <summary>
    /// 统计范围：the lowest and highest level elevations (feet) counted by level; all levels until
    /// the statistics window sets them.
    /// </summary>
    public static class StatisticsRange
    {
        /// <summary>
        /// The extreme defaults mean no bound until btnOK_Click narrows them. The fields are
        /// static, so a range once set stays in force for later uses until it is written again.
        /// </summary>
        public static double Min = double.MinValue;
        public static double Max = double.MaxValue;
    }

    /// <summary>
    /// 材料统计：the material table program (add, edit, remove) and the range, by levels (条件集)
    /// or by a rectangle picked in the plan (视图集). The drawing template (_Tag_Revit) is the HVAC
    /// one; the others are the electrical ones.
    /// </summary>
    public class MaterialsStatisticsForm : System.Windows.Forms.Form
    {
        public string selectName = "";
        public string ProgramIdIndex = "";
        public RadioButton rdoConditionSet;
        public RadioButton rdoViewSet;
        public ListBox lbProgramList;
        public ComboBox cmbMinLevel;
        public ComboBox cmbMaxLevel;
        private Button btnAdd;
        private Button btnEdit;
        private Button btnRemove;
        private Button btnOK;
        private Button btnCancel;

        private ExternalCommandData m_cmdData;
        private MaterialProgramInfos._Tag_TemplateType m_templateType;
        private bool m_isExcelTemp;
        private SubjectType m_subjectType;
        /// <summary>
        /// Program ids in the same order as the names in lbProgramList, so one list index picks
        /// both a name and its matching id.
        /// </summary>
        private List<string> m_programIdList = new List<string>();
        /// <summary>
        /// Levels from GetAllLevel, asked with no elevation bound. The combo item at index i names
        /// m_levels[i], and btnOK_Click relies on that index match.
        /// </summary>
        private List<Level> m_levels;

        public MaterialsStatisticsForm(ExternalCommandData cmdData, MaterialProgramInfos._Tag_TemplateType templateType, bool isExcelTemp)
        {
            m_cmdData = cmdData;
            // The programs of an Excel export are set up on an Excel template (the table page's template button).
            m_templateType = isExcelTemp ? MaterialProgramInfos._Tag_TemplateType.TT_EXCEL : templateType;
            m_isExcelTemp = isExcelTemp;
            // The subject comes from the passed template type, not from m_templateType after the
            // Excel swap. Only the Revit template gives HVAC; every other type lists the
            // electrical programs.
            m_subjectType = templateType == MaterialProgramInfos._Tag_TemplateType._Tag_Revit ? SubjectType.HVAC : SubjectType.Electric;
            InitializeComponent();
            m_levels = Assist.AssistFunc.GetAllLevel(cmdData.Application.ActiveUIDocument.Document, double.MinValue, double.MaxValue);
            foreach (Level level in m_levels)
            {
                cmbMinLevel.Items.Add(level.Name);
                cmbMaxLevel.Items.Add(level.Name);
            }
            // With levels, the range starts from the first to the last level in list order. With
            // none, both boxes stay empty and btnOK_Click skips the range.
            if (m_levels.Count > 0)
            {
                cmbMinLevel.SelectedIndex = 0;
                cmbMaxLevel.SelectedIndex = m_levels.Count - 1;
            }
            UpdateProgramInfoList();
        }

        private void UpdateProgramInfoList()
        {
            // Both lists are cleared and refilled in the same loop so that they stay aligned. Each
            // reload after an add, edit or removal resets the selection to the first program.
            lbProgramList.Items.Clear();
            m_programIdList.Clear();
            foreach (MaterialProgramInfos.BasicInfo basicInfo in TableInterface.GetProgramInfoList(m_subjectType, m_isExcelTemp, m_cmdData))
            {
                lbProgramList.Items.Add(basicInfo.m_Name);
                m_programIdList.Add(basicInfo.m_Id);
            }
            if (lbProgramList.Items.Count > 0)
            {
                lbProgramList.SelectedIndex = 0;
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            string message = "";
            // The message returned by reference is not displayed. The list is reloaded either way,
            // so a newly added program appears.
            TableInterface.AddMaterialTableProgram(m_cmdData, m_subjectType, m_templateType, ref message);
            UpdateProgramInfoList();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            // With nothing selected, for example when the list is empty, editing does nothing.
            if (lbProgramList.SelectedIndex < 0)
            {
                return;
            }
            string message = "";
            // Passes the displayed name and the id at the same index, relying on the alignment
            // with m_programIdList.
            TableInterface.EditMaterialTableProgram(m_cmdData, lbProgramList.SelectedItem.ToString(), m_programIdList[lbProgramList.SelectedIndex], m_subjectType, m_templateType, ref message);
            UpdateProgramInfoList();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (lbProgramList.SelectedIndex < 0)
            {
                return;
            }
            TableInterface.RemoveProgram(m_subjectType, lbProgramList.SelectedItem.ToString(), m_programIdList[lbProgramList.SelectedIndex], m_cmdData);
            UpdateProgramInfoList();
        }

        private void rdoConditionSet_CheckedChanged(object sender, EventArgs e)
        {
            // The combo boxes are used only in level mode. The two radio buttons share one
            // container, so checking rdoViewSet also fires this handler and greys the boxes out.
            cmbMinLevel.Enabled = cmbMaxLevel.Enabled = rdoConditionSet.Checked;
        }

        /// <summary>
        /// 确定：the chosen program, and the levels' range when counting by level.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            if (lbProgramList.SelectedIndex < 0)
            {
                MessageBox.Show("请选择材料表方案！", "鸿业提示");
                return;
            }
            selectName = lbProgramList.SelectedItem.ToString();
            ProgramIdIndex = m_programIdList[lbProgramList.SelectedIndex];
            // In rectangle mode, or when there are no levels, StatisticsRange keeps whatever it
            // held before, possibly values from an earlier run.
            if (rdoConditionSet.Checked && m_levels.Count > 0)
            {
                // Each elevation comes from the level at the same index as the chosen combo item.
                StatisticsRange.Min = m_levels[cmbMinLevel.SelectedIndex].Elevation;
                StatisticsRange.Max = m_levels[cmbMaxLevel.SelectedIndex].Elevation;
            }
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.lbProgramList = new ListBox { Location = new Point(12, 12), Size = new Size(200, 124) };
            this.btnAdd = new Button { Text = "新建", Location = new Point(222, 12) };
            this.btnEdit = new Button { Text = "编辑", Location = new Point(222, 42) };
            this.btnRemove = new Button { Text = "删除", Location = new Point(222, 72) };
            this.rdoConditionSet = new RadioButton { Text = "按楼层统计", Location = new Point(12, 146), AutoSize = true, Checked = true };
            this.rdoViewSet = new RadioButton { Text = "框选统计", Location = new Point(150, 146), AutoSize = true };
            this.cmbMinLevel = new ComboBox { Location = new Point(12, 172), Width = 120, DropDownStyle = ComboBoxStyle.DropDownList };
            this.cmbMaxLevel = new ComboBox { Location = new Point(150, 172), Width = 120, DropDownStyle = ComboBoxStyle.DropDownList };
            this.btnOK = new Button { Text = "确定", Location = new Point(140, 206) };
            this.btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(222, 206) };
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            this.btnEdit.Click += new EventHandler(this.btnEdit_Click);
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.rdoConditionSet.CheckedChanged += new EventHandler(this.rdoConditionSet_CheckedChanged);
            this.Controls.AddRange(new Control[] { lbProgramList, btnAdd, btnEdit, btnRemove, rdoConditionSet, rdoViewSet, cmbMinLevel, cmbMaxLevel, btnOK, btnCancel });
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(310, 242);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "材料统计";
            this.ResumeLayout(false);
        }
    }
}
