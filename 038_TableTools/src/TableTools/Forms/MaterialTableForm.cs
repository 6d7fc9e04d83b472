/*
 * Builds a dialog for one material-table program: a name, a description and a checked list of
 * statistical categories, with the controls laid out in code. On construction it asks
 * MaterialTableCreater to read the program with the given id from the setting file and, if that
 * works, fills the fields and keeps the program's table settings and filters. The Table button
 * hands the categories and the current TableInfos to MaterialTableCommonForm and takes back what
 * that page holds when it closes. OK calls SaveProgram, which rebuilds the program from the
 * controls and writes it to the setting file with the same id.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using SolneRio.DataManager;
using TableTools.Creator;
using TableTools.DataDefine;

namespace TableTools.Forms
{
    /// <summary>
    /// 材料表方案的属性：名称、描述、统计的类别；确定时方案写入设置文件（编号相同的方案被替换）
    /// </summary>
    public class MaterialTableForm : Form
    {
        private ExternalCommandData m_Revit;
        private string m_SettingFile;
        private string m_ProgramId;
        private MaterialProgramInfos._Tag_TemplateType m_TemplateType;
        private SubjectType m_SubjectType;
        /// <summary>
        /// Stays null when the program could not be read, as for a new id; SaveProgram then writes
        /// an empty filter list.
        /// </summary>
        private MaterialProgramInfos m_ProgramInfos = null;
        /// <summary>
        /// Starts as empty settings, so a program that was not read still has a TableInfos to edit
        /// and save; it is replaced by the read program's settings and by each visit to the table
        /// page.
        /// </summary>
        private TableInfos m_TableInfos = new TableInfos();

        private System.Windows.Forms.TextBox txtName = new System.Windows.Forms.TextBox();
        private System.Windows.Forms.TextBox txtDescribe = new System.Windows.Forms.TextBox();
        private CheckedListBox clbCategory = new CheckedListBox();
        private Button btnTable = new Button();
        private Button btnOK = new Button();
        private Button btnCancel = new Button();

        public MaterialTableForm(ExternalCommandData cmdData, string settingFile, MaterialProgramInfos._Tag_TemplateType templateType, SubjectType subjectType, string programId)
        {
            m_Revit = cmdData;
            m_SettingFile = settingFile;
            m_ProgramId = programId;
            m_TemplateType = templateType;
            m_SubjectType = subjectType;

            this.Text = "材料表设置";
            txtName.SetBounds(12, 12, 260, 21);
            txtDescribe.SetBounds(12, 40, 260, 21);
            clbCategory.SetBounds(12, 68, 260, 150);
            btnTable.SetBounds(12, 226, 75, 23);
            btnTable.Text = "表格...";
            btnTable.Click += new EventHandler(btnTable_Click);
            btnOK.SetBounds(116, 226, 75, 23);
            btnOK.Text = "确定";
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel.SetBounds(197, 226, 75, 23);
            btnCancel.Text = "取消";
            btnCancel.DialogResult = DialogResult.Cancel;
            this.Controls.AddRange(new Control[] { txtName, txtDescribe, clbCategory, btnTable, btnOK, btnCancel });
            // OK has no DialogResult of its own, so Enter or a click first runs btnOK_Click, which
            // saves and only then sets OK to close; Cancel closes without writing anything.
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.ClientSize = new System.Drawing.Size(284, 261);

            MaterialTableCreater creater = new MaterialTableCreater(cmdData);
            // When reading fails, the fields and the category list stay empty, so the dialog then
            // offers no categories to check.
            if (creater.ReadTableSetting(settingFile, programId, ref m_ProgramInfos))
            {
                m_TableInfos = m_ProgramInfos.TableInfos;
                txtName.Text = m_ProgramInfos.Name;
                txtDescribe.Text = m_ProgramInfos.Describe;
                foreach (MaterialProgramInfos.StatisticalCategory category in m_ProgramInfos.StatisticalCategoryList)
                {
                    // The stored order and check state are shown here, and SaveProgram writes them
                    // back in the same list order.
                    clbCategory.Items.Add(category.m_Name, category.m_Checked);
                }
            }
        }

        /// <summary>
        /// 表格设置（表头、文字、各列与构件属性的对应）在下一页 MaterialTableCommonForm 中，以本页勾选的类别
        /// </summary>
        private void btnTable_Click(object sender, EventArgs e)
        {
            // Every listed category goes to the table page, checked or not, each with two empty
            // lists; the page also receives clbCategory itself.
            List<CombinationOfAttributes> categoryInfos = new List<CombinationOfAttributes>();
            foreach (object category in clbCategory.Items)
            {
                categoryInfos.Add(new CombinationOfAttributes(category.ToString(), new List<string>(), new List<string>()));
            }
            using (MaterialTableCommonForm form = new MaterialTableCommonForm(m_Revit, m_TableInfos, clbCategory, categoryInfos, m_TemplateType, m_TableInfos.Head.TableSourceInfo.Name, m_SubjectType))
            {
                // The page has no OK of its own: shown alone it is closed by its frame, and what it set is kept.
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.Text = this.Text;
                form.ShowDialog();
                // Taken back however the page was closed. The settings stay in memory only, and
                // reach the file when SaveProgram runs.
                m_TableInfos = form.TheTableInfos;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // If the write throws, the handler stops before DialogResult is set, so the dialog
            // does not close as OK.
            SaveProgram(txtName.Text, txtDescribe.Text);
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 以名称、描述、各类别的勾选与表格设置写入方案，过滤条件沿用原方案
        /// </summary>
        public void SaveProgram(string name, string describe)
        {
            List<MaterialProgramInfos.StatisticalCategory> categories = new List<MaterialProgramInfos.StatisticalCategory>();
            for (int i = 0; i < clbCategory.Items.Count; i++)
            {
                // Both fields are set before the struct is added, as C# requires for a local
                // struct that was never initialised.
                MaterialProgramInfos.StatisticalCategory category;
                category.m_Name = clbCategory.Items[i].ToString();
                category.m_Checked = clbCategory.GetItemChecked(i);
                categories.Add(category);
            }
            // Filters are not edited on this form. The read program's list is carried over, or an
            // empty list when no program was read.
            List<MaterialProgramInfos.FilterType> filters = m_ProgramInfos == null ? new List<MaterialProgramInfos.FilterType>() : m_ProgramInfos.FilterTypeList;
            // The program keeps the id the dialog was opened with, so saving a program that was
            // read writes it under that same id.
            MaterialProgramInfos programInfos = new MaterialProgramInfos(name, describe, m_ProgramId, m_TableInfos, categories, filters);
            new MaterialTableCreater(m_Revit).WriteTableSetting(programInfos, m_SettingFile, m_ProgramId);
        }
    }
}
