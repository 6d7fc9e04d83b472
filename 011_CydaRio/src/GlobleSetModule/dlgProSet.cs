/*
 * Builds a project settings dialog that lists Revit grid and dimension types from the open
 * document, plus column, door, window and tag families from the family library databases, and
 * preselects each list from the project config file. The constructor resolves that config file
 * first, because every Init method reads its saved value from it. Each combo box lives in a group
 * box whose caption is also the config key: the Init methods read with that key, and getConfigDict
 * writes with it. Any selection change enables the Apply button, which marks unsaved changes. OK,
 * Apply and Cancel-with-confirmation write those changes back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using SolneRio;
using SolneRio.DataManager;

namespace CydaRio.GlobleSetModule
{
    public partial class DlgProSet : System.Windows.Forms.Form
    {
        /// <summary>
        /// archDB supplies the column, door and window families, and sysDB supplies the door and
        /// window tag families. The other databases are stored but not read in this class.
        /// </summary>
        public FamilyLibDatabase hvacDB;
        public FamilyLibDatabase archDB;
        public FamilyLibDatabase elecDB;
        public FamilyLibDatabase plumDB;
        public FamilyLibDatabase sysDB;
        private Document m_document;
        /// <summary>
        /// Project config file resolved from the document. All reads and writes use its FullName.
        /// </summary>
        private System.IO.FileInfo fInfo;

        /// <summary>
        /// Designer-only constructor. m_document and fInfo stay null and no list is filled.
        /// </summary>
        public DlgProSet()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The fields must be assigned before the Init calls, since those read m_document, archDB,
        /// sysDB and fInfo.
        /// </summary>
        public DlgProSet(Document doc, FamilyLibDatabase adb, FamilyLibDatabase hdb, FamilyLibDatabase edb, FamilyLibDatabase pdb, FamilyLibDatabase sdb)
        {
            m_document = doc;
            this.hvacDB = hdb;
            this.archDB = adb;
            this.elecDB = edb;
            this.plumDB = pdb;
            this.sysDB = sdb;
            this.fInfo= global::Assist.FileUtil.GetProjConfigFile(m_document);
            InitializeComponent();
            // Preselecting items raises the SelectedIndexChanged handlers wired in
            // InitializeComponent, and those enable Apply.
            this.InitCmbGridType();
            this.InitComboColFamily();
            this.InitComboDoorFamily();
            this.InitComboWinFamily();

            this.InitCmbLineDimType();
            this.InitCmbArcDimType();

            this.InitCmbDoorTag();
            this.InitCmbWinTag();
            // Disables Apply again, so a freshly opened dialog shows no pending changes.
            this.btnAppliance.Enabled = false;
        }

        #region 轴线样式
        /// <summary>
        /// Lists every grid type name in the document. It then selects the saved value under key
        /// 轴线样式 if it is present, and otherwise the first entry.
        /// </summary>
        private void InitCmbGridType()
        {
            GridTypeSet gridLines = m_document.GridTypes;
            GridType gridLineType;
            foreach (Element gridLine in gridLines)
            {
                gridLineType = gridLine as GridType;
                cmbDefaultAxis.Items.Add(gridLineType.Name.Trim());
            }
            // With no items, nothing is selected, and getConfigDict later leaves this key out.
            if (cmbDefaultAxis.Items.Count > 0)
            {
                string strCfg = global::Assist.FileUtil.GetDataFromConfigFile(this.fInfo.FullName, "全局配置", "轴线样式").Trim();
                // SelectedItem is set only when the trimmed saved string equals a listed name
                // exactly. A stale or missing value falls back to index 0.
                if (cmbDefaultAxis.Items.Contains(strCfg))
                {
                    cmbDefaultAxis.SelectedItem = strCfg;
                    return;
                }
                cmbDefaultAxis.SelectedIndex = 0;
            }
        }
        #endregion

        #region 柱子
        /// <summary>
        /// Takes families from the 柱 category of archDB, without the option passed as false. The
        /// selection rules are the same as for the grid types, using key 柱样式.
        /// </summary>
        public void InitComboColFamily()
        {
            DbCategory filteredCategory = archDB.CategoryTable["柱"];
            // If the category is absent, the combo box stays empty and unselected.
            if (null == filteredCategory)
            {
                return;
            }
            List<DbFamily> familyTypes = filteredCategory.GetAllFamilies(false);
            foreach (DbFamily familyType in familyTypes)
            {
                this.cmbDefaultCol.Items.Add(familyType.Name.Trim());
            }
            if (this.cmbDefaultCol.Items.Count > 0)
            {
                string strCfg = global::Assist.FileUtil.GetDataFromConfigFile(this.fInfo.FullName, "全局配置", "柱样式").Trim();
                if (cmbDefaultCol.Items.Contains(strCfg))
                {
                    cmbDefaultCol.SelectedItem = strCfg;
                    return;
                }
                cmbDefaultCol.SelectedIndex = 0;
            }
        }
        #endregion 柱子

        #region 门
        /// <summary>
        /// Same pattern as the column list, using category 门 and key 门样式.
        /// </summary>
        private void InitComboDoorFamily()
        {
            DbCategory filteredCategory = archDB.CategoryTable["门"];
            if (null == filteredCategory)
            {
                return;
            }
            List<DbFamily> familyTypes = filteredCategory.GetAllFamilies(false);
            foreach (DbFamily familyType in familyTypes)
            {
                this.cmbDefaultDoor.Items.Add(familyType.Name.Trim());
            }
            if (this.cmbDefaultDoor.Items.Count > 0)
            {
                string strCfg = global::Assist.FileUtil.GetDataFromConfigFile(this.fInfo.FullName, "全局配置", "门样式").Trim();
                if (cmbDefaultDoor.Items.Contains(strCfg))
                {
                    cmbDefaultDoor.SelectedItem = strCfg;
                    return;
                }
                cmbDefaultDoor.SelectedIndex = 0;
            }
        }
        #endregion 门

        #region 窗
        /// <summary>
        /// Same pattern as the column list, using category 窗 and key 窗样式.
        /// </summary>
        private void InitComboWinFamily()
        {
            DbCategory filteredCategory = archDB.CategoryTable["窗"];
            if (null == filteredCategory)
            {
                return;
            }
            List<DbFamily> familyTypes = filteredCategory.GetAllFamilies(false);
            foreach (DbFamily familyType in familyTypes)
            {
                this.cmbDefaultWin.Items.Add(familyType.Name.Trim());
            }
            if (this.cmbDefaultWin.Items.Count > 0)
            {
                string strCfg = global::Assist.FileUtil.GetDataFromConfigFile(this.fInfo.FullName, "全局配置", "窗样式").Trim();
                if (cmbDefaultWin.Items.Contains(strCfg))
                {
                    cmbDefaultWin.SelectedItem = strCfg;
                    return;
                }
                cmbDefaultWin.SelectedIndex = 0;
            }
        }

        #endregion 窗

        #region 弧线标注
        /// <summary>
        /// Keeps only Linear dimension types. A name that is already listed is skipped, so each
        /// trimmed name appears once. The default comes from key 直线标注.
        /// </summary>
        private void InitCmbLineDimType()
        {
            DimensionTypeSet gridLines = m_document.DimensionTypes;
            DimensionType gridLineType;
            foreach (Element gridLine in gridLines)
            {
                gridLineType = gridLine as DimensionType;
                if (gridLineType.StyleType == DimensionStyleType.Linear && !cmbLineDim.Items.Contains(gridLineType.Name.Trim()))
                {
                    cmbLineDim.Items.Add(gridLineType.Name.Trim());
                }
            }
            if (cmbLineDim.Items.Count > 0)
            {
                string strCfg = global::Assist.FileUtil.GetDataFromConfigFile(this.fInfo.FullName, "全局配置", "直线标注").Trim();
                if (cmbLineDim.Items.Contains(strCfg))
                {
                    cmbLineDim.SelectedItem = strCfg;
                    return;
                }
                cmbLineDim.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Keeps only Radial dimension types, and adds each matching name as found. The default
        /// comes from key 弧线标注.
        /// </summary>
        private void InitCmbArcDimType()
        {
            DimensionTypeSet gridLines = m_document.DimensionTypes;
            DimensionType gridLineType;
            foreach (Element gridLine in gridLines)
            {
                gridLineType = gridLine as DimensionType;
                if (gridLineType.StyleType == DimensionStyleType.Radial)
                {
                    cmbArcDim.Items.Add(gridLineType.Name.Trim());
                }
            }
            if (cmbArcDim.Items.Count > 0)
            {
                string strCfg = global::Assist.FileUtil.GetDataFromConfigFile(this.fInfo.FullName, "全局配置", "弧线标注").Trim();
                if (cmbArcDim.Items.Contains(strCfg))
                {
                    cmbArcDim.SelectedItem = strCfg;
                    return;
                }
                cmbArcDim.SelectedIndex = 0;
            }
        }
        #endregion 弧线标注

        #region 门窗标注

        /// <summary>
        /// Lists door tag families from sysDB. Names and the saved value are not trimmed here, so
        /// the saved string must match a family name exactly, spaces included.
        /// </summary>
        private void InitCmbDoorTag()
        {
            DbCategory filteredCategory = sysDB.CategoryTable["门标记"];
            if (null == filteredCategory)
            {
                return;
            }
            List<DbFamily> familyTypes = filteredCategory.GetAllFamilies(false);
            foreach (DbFamily familyType in familyTypes)
            {
                this.cmbDoorTag.Items.Add(familyType.Name);
            }
            if (this.cmbDoorTag.Items.Count > 0)
            {
                string strCfg = global::Assist.FileUtil.GetDataFromConfigFile(this.fInfo.FullName, "全局配置", "门标注");
                if (cmbDoorTag.Items.Contains(strCfg))
                {
                    cmbDoorTag.SelectedItem = strCfg;
                    return;
                }
                cmbDoorTag.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Same as the door tags, using category 窗标记 and key 窗标注.
        /// </summary>
        private void InitCmbWinTag()
        {
            DbCategory filteredCategory = sysDB.CategoryTable["窗标记"];
            if (null == filteredCategory)
            {
                return;
            }
            List<DbFamily> familyTypes = filteredCategory.GetAllFamilies(false);
            foreach (DbFamily familyType in familyTypes)
            {
                this.cmbWinTag.Items.Add(familyType.Name);
            }
            if (this.cmbWinTag.Items.Count > 0)
            {
                string strCfg = global::Assist.FileUtil.GetDataFromConfigFile(this.fInfo.FullName, "全局配置", "窗标注");
                if (cmbWinTag.Items.Contains(strCfg))
                {
                    cmbWinTag.SelectedItem = strCfg;
                    return;
                }
                cmbWinTag.SelectedIndex = 0;
            }
        }

        #endregion

        /// <summary>
        /// btnOk carries DialogResult.OK, so the form closes after this write completes.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            global::Assist.FileUtil.WriteGlobleConfig(this.fInfo.FullName, getConfigDict());

        }
        /// <summary>
        /// Collects the user directory text under 用户目录, then one entry per group box, keyed by its
        /// caption and valued by the selected item's text. For example, group box 门样式 with a
        /// selected family named D1 yields 门样式 → D1. Combo boxes with no selection add nothing. Two
        /// group boxes with the same caption would make Add throw.
        /// </summary>
        private Dictionary<string, string> getConfigDict()
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            d.Add("用户目录", this.tbUserDir.Text);
            foreach (Control c in this.Controls)
            {
                if (c is GroupBox)
                {
                    foreach (Control cc in c.Controls)
                    {
                        if (cc is ComboBox && ((ComboBox)cc).SelectedItem != null)
                            d.Add(c.Text, ((ComboBox)cc).SelectedItem.ToString());
                    }
                }
            }
            return d;
        }

        /// <summary>
        /// btnCancel carries DialogResult.Cancel, so the form closes whatever the answer. The save
        /// prompt appears only while Apply is enabled, that is, only when a selection changed after
        /// the last save.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (this.btnAppliance.Enabled)
                if (MessageBox.Show("是否保存修改？", string.Format("项目设置"), MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    global::Assist.FileUtil.WriteGlobleConfig(this.fInfo.FullName, getConfigDict());
                }
        }

        private void cmbDefaultAxis_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.btnAppliance.Enabled = true;
        }

        private void cmbDefaultCol_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.btnAppliance.Enabled = true;
        }

        private void cmbDefaultDoor_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.btnAppliance.Enabled = true;

        }

        private void cmbDefaultWin_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.btnAppliance.Enabled = true;

        }

        /// <summary>
        /// Wired to this combo box in InitializeComponent. Any index change enables Apply.
        /// </summary>
        private void cmbLineDim_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.btnAppliance.Enabled = true;

        }

        private void cmbArcDim_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.btnAppliance.Enabled = true;

        }

        private void cmbDoorTag_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.btnAppliance.Enabled = true;
        }

        private void cmbWinTag_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.btnAppliance.Enabled = true;
        }

        /// <summary>
        /// Writes the same dictionary as OK but keeps the dialog open. Disabling Apply clears the
        /// pending-change state that Cancel checks.
        /// </summary>
        private void btnAppliance_Click(object sender, EventArgs e)
        {
            global::Assist.FileUtil.WriteGlobleConfig(this.fInfo.FullName, getConfigDict());
            this.btnAppliance.Enabled = false;
        }

        /// <summary>
        /// Deletes the temp data file and the listed .dat files in the system temp folder,
        /// recreates the temp XML file, then resets every list to its first entry. FileInfo.Delete
        /// does nothing for a file that does not exist.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            try
            {
                System.IO.FileInfo fi = global::Assist.FileUtil.GetTempDataFile();
                String tempDir = System.IO.Path.GetTempPath();
                System.IO.FileInfo fi_ArcAxis = new System.IO.FileInfo(tempDir + "ArcAxis.dat");
                System.IO.FileInfo fi_RectAxis = new System.IO.FileInfo(tempDir + "RectAxis.dat");
                System.IO.FileInfo fi_A2W = new System.IO.FileInfo(tempDir + "AxisToWall.dat");
                System.IO.FileInfo fi_WC = new System.IO.FileInfo(tempDir + "WallCorner.dat");
                System.IO.FileInfo fi_AL = new System.IO.FileInfo(tempDir + "LevelSet.dat");
                System.IO.FileInfo fi_CP = new System.IO.FileInfo(tempDir + "ColumnPlace.dat");
                fi_ArcAxis.Delete();
                fi_RectAxis.Delete();
                fi_A2W.Delete();
                fi_WC.Delete();
                fi_AL.Delete();
                fi_CP.Delete();
                fi.Delete();
                global::Assist.FileUtil.CreateTempXmlFile(fi.FullName);

                // Setting index 0 throws on an empty combo box. After the files are already
                // deleted, that jumps to the catch and shows the failure message. Resets that move
                // the index also enable Apply.
                cmbDefaultAxis.SelectedIndex = 0;
                cmbDefaultCol.SelectedIndex = 0;
                cmbDefaultDoor.SelectedIndex = 0;
                cmbDefaultWin.SelectedIndex = 0;
                cmbLineDim.SelectedIndex = 0;
                cmbArcDim.SelectedIndex = 0;
                cmbDoorTag.SelectedIndex = 0;
                cmbWinTag.SelectedIndex = 0;
                MessageBox.Show("临时数据已清空");
            }
            catch
            {
                MessageBox.Show("临时数据清空异常");
            }
        }

        /// <summary>
        /// Selects each item in turn to measure its text with the form's Graphics, then widens the
        /// drop-down to the widest text, never below the box's own width. The last item is left
        /// selected, and each selection raises SelectedIndexChanged.
        /// </summary>
        private void SetWidth(ComboBox cbx)
        {
            int maxWidth = 0;
            Graphics g = this.CreateGraphics();
            for (int i = 0; i < cbx.Items.Count; i++)
            {
                cbx.SelectedIndex = i;//当前项作为选择项
                SizeF s = g.MeasureString(cbx.Text, cbx.Font);//得到当前文本所占的区域大小
                if (maxWidth < (int)s.Width)
                    maxWidth = (int)s.Width;
            }
            //恢复“原来”的下拉宽度，如果没有使用此方法调整过的话，与文本框相同
            cbx.DropDownWidth = cbx.Width;
            if (cbx.DropDownWidth < maxWidth)
                cbx.DropDownWidth = maxWidth;
        }

        /// <summary>
        /// Handler for the hidden restore-defaults button. Resets every combo box in a group box to
        /// its first item, and skips empty ones instead of throwing.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            foreach (Control c in this.Controls)
            {
                if (c is GroupBox)
                {
                    foreach (Control cc in c.Controls)
                    {
                        if (cc is ComboBox)
                        {
                            if (((ComboBox)cc).Items.Count > 0)
                                ((ComboBox)cc).SelectedIndex = 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The _1 handlers are the ones wired for the axis, column, door and window lists.
        /// </summary>
        private void cmbDefaultAxis_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            this.btnAppliance.Enabled = true;
        }

        private void cmbDefaultCol_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            this.btnAppliance.Enabled = true;
        }

        private void cmbDefaultDoor_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            this.btnAppliance.Enabled = true;
        }

        private void cmbDefaultWin_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            this.btnAppliance.Enabled = true;
        }

        /// <summary>
        /// Updates the text box only when a folder is confirmed. The path is saved to config only
        /// on the next OK, Apply or confirmed Cancel.
        /// </summary>
        private void btnUserDir_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    this.tbUserDir.Text = dialog.SelectedPath;
                }
            }
        }
    }
}
