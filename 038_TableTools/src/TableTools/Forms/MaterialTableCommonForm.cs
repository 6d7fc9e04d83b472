/*
 * Hosts a borderless panel that previews a table header and lets the user map each header column
 * to a component property. The form edits the TableInfos passed to its constructor and exposes it
 * through TheTableInfos. Picking a template from a family or an Excel file replaces its Head, and
 * SetColMappint then rebuilds the grid with one row per effective header cell. Combo changes and
 * the "技术参数" button write TableHeadCellKey values back into those head cells, matched by grid row
 * index. Message 1125 with WParam 1 redraws the preview from the current head through the
 * Previewer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TableTools.DataDefine;
using TableTools.Creator;
using Autodesk.Revit.UI;
using TableTools.Utilities;
using ComboBox = System.Windows.Forms.ComboBox;


namespace TableTools.Forms
{
    public partial class MaterialTableCommonForm : Form
    {
        private ExternalCommandData m_Revit;// external command data

        private MaterialProgramInfos._Tag_TemplateType m_TemplateType;
        private string m_TemplatePath = "";                 //模板文件路径的全称

        /// <summary>
        /// Its Head and the head cells' keys are rewritten by the template selection and mapping
        /// handlers. TheTableInfos hands this field to the caller.
        /// </summary>
        private TableInfos m_TableInfos;//表头信息

        /// <summary>
        /// Read at click time in dbgPropertiesMapping_CellClick, so whatever is checked at that
        /// moment decides which categories the technical-parameter dialog offers.
        /// </summary>
        private CheckedListBox m_CategorySelectedListBox;   // previous form properties's checkedListBox component
        /// <summary>
        /// Entries with no attribute names supply the combo choices. All entries are filtered by
        /// checked category for the technical-parameter dialog.
        /// </summary>
        List<CombinationOfAttributes> m_AllCombinationOfAttributesList = new List<CombinationOfAttributes>();  //当前构件属性列表
        private SolneRio.DataManager.SubjectType m_SubjectType;   //construct this form properties's subject type
        private string m_ProfessionType = "";                               //construct this form properties's professional type

        /// <summary>
        /// Draws the header preview inside grpBoxHeader. Its curves, texts and font are replaced on
        /// each message 1125 with WParam 1.
        /// </summary>
        private TableTools.Kits.Previewer m_Previewer;      // view

        /// <summary>
        /// get all settinged data
        /// </summary>
        public TableInfos TheTableInfos 
        {
            get { return m_TableInfos; }
        }
        public MaterialTableCommonForm(ExternalCommandData cmdData, TableInfos tableInfos, CheckedListBox checkedListBox, List<CombinationOfAttributes> categoryInfos, MaterialProgramInfos._Tag_TemplateType templateType, string templatePath, SolneRio.DataManager.SubjectType subjectType )
        {
            m_Revit = cmdData;
            m_TableInfos = tableInfos;
            m_CategorySelectedListBox = checkedListBox;
            m_AllCombinationOfAttributesList = categoryInfos;

            m_TemplateType = templateType;
            // A template path that does not name an existing file is replaced by the folder from
            // GetDefaultTemplatePath. SelectExcelHead then uses it as the dialog's starting
            // directory.
            if (System.IO.File.Exists(templatePath))
            {
                m_TemplatePath = templatePath;
            }
            else
            {
                m_TemplatePath = GetDefaultTemplatePath();
            }

            m_SubjectType = subjectType;
            m_ProfessionType = GetProfessionTypeName();
            
            // InitializeComponent must run first. SetColMappint fills dbgPropertiesMapping, and
            // the Previewer is attached to grpBoxHeader, so neither control may be null when they
            // run.
            InitializeComponent();
            InitData();

            m_Previewer = new TableTools.Kits.Previewer(this, this.grpBoxHeader, 5, 15, 540, 244, 1u);
            // Mouse wheel events on the form are forwarded to the previewer.
            this.MouseWheel += new MouseEventHandler(m_Previewer.MouseWheel);
        }
        #region infomation
        /// <summary>
        /// Returns a folder under the application root, ending in a backslash. Electric and HVAC
        /// get their own folders, and any other subject type falls through to the plumbing folder.
        /// </summary>
        private string GetDefaultTemplatePath() 
        {
            string path = "";
            if (m_SubjectType == SolneRio.DataManager.SubjectType.Electric)
            {
                path = Assist.AssistFunc.GetAppRootPath() + "\\Data\\ElectricalData\\";
            }
            else if (m_SubjectType == SolneRio.DataManager.SubjectType.HVAC)
            {
                path = Assist.AssistFunc.GetAppRootPath() + "\\Data\\HVACData\\";
            }
            else
            {
                path = Assist.AssistFunc.GetAppRootPath() + "\\Data\\PlumbingData\\";
            }
            return path;
        }
        /// <summary>
        /// Gives the discipline name used in the missing-header message. Any subject other than
        /// Electric or HVAC maps to plumbing.
        /// </summary>
        private string GetProfessionTypeName()
        {
            string name = "";
            if (m_SubjectType == SolneRio.DataManager.SubjectType.Electric)
            {
                name = "电气";
            }
            else if (m_SubjectType == SolneRio.DataManager.SubjectType.HVAC)
            {
                name = "暖通";
            }
            else
            {
                name = "给排水";
            }
            return name;
        }
        #endregion

        #region event
        protected override void DefWndProc(ref Message m)
        {
            // Message 1125 is handled entirely here and never reaches the base procedure. Only
            // WParam 1 triggers a redraw; other values are swallowed.
            if (m.Msg == 1125)
            {
                if (m.WParam.ToInt32() == 1)
                {
                    if (m_TableInfos.IsNull())
                    {
                        return;
                    }
                    // Lays out the header's lines and texts at the table's font height, then hands
                    // them to the previewer.
                    TableTools.Kits.TableDrawingKitForPicture previewerPic = new TableTools.Kits.TableDrawingKitForPicture(m_TableInfos.Head, m_TableInfos.FontHeight());

                    // A drawing failure is ignored, so the previewer still receives whatever
                    // curves and texts the kit holds.
                    try
                    {
                        previewerPic.Drawing();
                    }
                    catch (Exception)
                    { }
                    m_Previewer.Curves = previewerPic.Curves;
                    m_Previewer.TextNotes = previewerPic.Texts;
                    m_Previewer.FontName = m_TableInfos.FontName();
                    // The previewer takes the font height after conversion by Common.MMtoIntch,
                    // not the raw table value.
                    m_Previewer.FontHeight = Common.MMtoIntch(m_TableInfos.FontHeight());
                }
                return;
            }
            base.DefWndProc(ref m);
        }

        #region button event
        private void btnSelectTemplate_Click(object sender, EventArgs e)
        {
            // Template types other than family header and Excel open no picker, but the grid is
            // still rebuilt from the current head.
            if (m_TemplateType == MaterialProgramInfos._Tag_TemplateType.TT_FAMILYHEADERTYPE)
            {
                SelectFamilyHeader();
            }
            else if (m_TemplateType == MaterialProgramInfos._Tag_TemplateType.TT_EXCEL)
            {
                SelectExcelHead();
            }
            SetColMappint();
        }

        private void SelectFamilyHeader()
        {
            // Header symbol types are looked up by the "材料表" name. An empty result stops here with
            // a message naming the discipline and leaves the head unchanged.
            List<SymbolTypeHeadInfos> headSymbolTypeList = TableCreator.GetHeadSymbolTypeList(m_Revit, "材料表");
            if (headSymbolTypeList.Count == 0) 
            {
                MessageBox.Show("当前族库中缺少" + m_ProfessionType + "表头类型，请添加表头类型后，重新选择");
                return;
            }
            SelectTableHeaderForm selectHeadForm = new SelectTableHeaderForm(m_Revit, headSymbolTypeList, m_TableInfos.FontName(), m_TableInfos.FontHeight(), m_TableInfos.FontWidthScale());

            // Cancelling leaves m_TableInfos.Head untouched; only OK replaces it with the chosen
            // header.
            if (selectHeadForm.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            MaterialTableCreater tableCreater = new MaterialTableCreater(m_Revit);
            m_TableInfos.Head = selectHeadForm.SelectTableHead;
            this.Refresh();
        }
        private void SelectExcelHead()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();

            // Cuts everything after the last backslash to get the starting folder. For example,
            // "C:\Data\head.xls" becomes "C:\Data\", and a folder path that already ends in a
            // backslash comes back unchanged.
            string fileDir = this.m_TemplatePath;
            int index = fileDir.LastIndexOf("\\");
            if (index != -1)
            {
                fileDir = fileDir.Substring(0, index) + "\\";
            }
            openFileDialog.InitialDirectory = fileDir;
            openFileDialog.Filter = "Excel文件|*.xls|Excel文件|*.xlsx";
            openFileDialog.RestoreDirectory = true;
            // FilterIndex is 1-based, so the .xls filter is selected first.
            openFileDialog.FilterIndex = 1;

            if (openFileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            string filename = openFileDialog.FileName;

            // The chosen workbook goes to a second dialog that builds the header with the table's
            // current font settings. Cancelling there also keeps the old head.
            ImportExcelTableHeadForm selectHeadForm = new ImportExcelTableHeadForm(filename, m_TableInfos.FontName(), m_TableInfos.FontHeight(), m_TableInfos.FontWidthScale());

            if (selectHeadForm.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            MaterialTableCreater tableCreater = new MaterialTableCreater(m_Revit);
            m_TableInfos.Head = selectHeadForm.SelectTableHead;
            this.Refresh();
        }
        #endregion

        #region Mapping
        private void InitData()
        {
            SetColMappint();
        }

        /// <summary>
        /// Rebuilds the mapping grid from scratch, leaving it empty when there is no head. It also
        /// writes default keys into head cells that lack one, so the head gets mappings even if the
        /// user never edits the grid.
        /// </summary>
        private void SetColMappint()
        {
            this.dbgPropertiesMapping.Rows.Clear();

            if (m_TableInfos.Head.IsNull())
            {
                return;
            }
            

            //获取所有构件分类级的两级属性
            List<string> properties = new List<string>();
            // Only combinations with no attribute names contribute, and each adds its category
            // name as a choice.
            foreach (CombinationOfAttributes combinationOfAttributes in this.m_AllCombinationOfAttributesList)
            {
                if (combinationOfAttributes.AttributesName.Count <= 0)
                {
                    string attribute = combinationOfAttributes.CategoryName;
                    properties.Add(attribute);
                }
            }

            //生成行
            List<TableHeadCell> headColumn = m_TableInfos.Head.GetEffectiveRow();
            // Grid row i always corresponds to effective head cell i. The selection and click
            // handlers rely on this to find the head cell from CurrentCell.RowIndex.
            for (int i = 0; i < headColumn.Count; i++)
            {
                DataGridViewRow newRow = new DataGridViewRow();
                DataGridViewTextBoxCell tbCell = new DataGridViewTextBoxCell();
                string colName = headColumn[i].Value;
                tbCell.Value = colName;
                newRow.Cells.Add(tbCell);

                DataGridViewComboBoxCell cbxCell = new DataGridViewComboBoxCell();
                foreach (string str in properties)
                {
                    cbxCell.Items.Add(str);
                }

                //默认值判断和赋值
                string cbxSelectStr = ""; 
                // A null key gets a new key named after the default match, and an empty key name
                // is filled in on the existing key. A non-empty key name is shown as is. When no
                // default match exists, the key stays null or empty and the combo is left blank.
                if (headColumn[i].Key == null)
                {
                    int index = FindDefaultMapping(colName, properties);
                    if (index > -1)
                    {
                        cbxSelectStr = cbxCell.Items[index].ToString();
                        cbxCell.Value = cbxSelectStr;
                        headColumn[i].Key = new TableHeadCellKey(cbxSelectStr);
                    }
                }
                else if (headColumn[i].Key.KeyName.CompareTo("") == 0)
                {
                    int index = FindDefaultMapping(colName, properties);
                    if (index > -1)
                    {
                        cbxSelectStr = cbxCell.Items[index].ToString();
                        cbxCell.Value = cbxSelectStr;
                        headColumn[i].Key.KeyName = cbxSelectStr;
                    }
                }
                else
                {
                    cbxSelectStr = headColumn[i].Key.KeyName;
                    cbxCell.Value = cbxSelectStr;
                }
                newRow.Cells.Add(cbxCell);

                //第三列enable属性设置
                DataGridViewDisableButtonCell btnCell = new DataGridViewDisableButtonCell();
                // The edit button is active only when the row maps to "技术参数". Other rows get a
                // flat, empty, disabled cell.
                if (cbxSelectStr.CompareTo("技术参数") == 0)
                {
                    btnCell.Value = "...";
                    btnCell.ToolTipText = "编辑“技术参数”";
                    btnCell.FlatStyle = FlatStyle.Standard;
                    btnCell.Enabled = true;
                }
                else
                {
                    btnCell.Value = "";
                    btnCell.ToolTipText = "";
                    btnCell.FlatStyle = FlatStyle.Flat;
                    btnCell.Enabled = false;
                }
                newRow.Cells.Add(btnCell);

                this.dbgPropertiesMapping.Rows.Add(newRow);
            }
        }

        /// <summary>
        /// Compares with spaces removed and returns the first property that contains the column
        /// name or is contained in it. Failing that, it returns the index of the last "技术参数" entry,
        /// or -1. Example: column "型 号" against ["名称", "型号规格", "技术参数"] returns 1, and column "备注"
        /// returns 2. An empty name after stripping matches the first property, because every
        /// string contains "".
        /// </summary>
        private int FindDefaultMapping(string columnName, List<string> propertiesList)
        {
            string colName = columnName.Replace(" ", "");
            string techStr = "技术参数";
            int index = -1;
            for (int i = 0; i < propertiesList.Count; i++)
            {
                string prop = propertiesList[i];
                prop = prop.Replace(" ", "");
                if (colName.Contains(prop) || prop.Contains(colName))
                {
                    return i;
                }
                if (prop.CompareTo(techStr) == 0)
                {
                    index = i;
                }
            }
            return index;
        }

        /// <summary>
        /// Hooks the combo editing control so a selection is applied as soon as it changes, rather
        /// than when the cell edit is committed.
        /// </summary>
        private void dbgPropertiesMapping_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            //Retrieve the ComboBox.
            ComboBox cmbBox = e.Control as ComboBox;
            if (cmbBox != null)
            {
                //Subscribe to the event that is fired when the user changes the selection
                cmbBox.SelectedIndexChanged += new EventHandler(DGVComboBoxSelectionChanged);
            }

        }
        private void DGVComboBoxSelectionChanged(Object sender, EventArgs e)
        {
            // The current cell's row is used as the head cell index, matching the row order built
            // by SetColMappint.
            int rowIndex = dbgPropertiesMapping.CurrentCell.RowIndex;
            string strSelect = ((ComboBox)sender).Text;

            // Any choice other than "技术参数" replaces the head cell's key outright, dropping any
            // attribute combinations it carried, and disables the button.
            if (strSelect.CompareTo("技术参数") != 0)
            {
                //处理表头key设置（与构件属性的对应）
                this.m_TableInfos.Head.GetEffectiveRow()[rowIndex].Key = new TableHeadCellKey(strSelect);
                //处理最后第三个cell的属性
                DataGridViewDisableButtonCell cell = this.dbgPropertiesMapping.Rows[rowIndex].Cells[2] as DataGridViewDisableButtonCell;
                if (cell != null)
                {
                    cell.Value = "";
                    cell.ToolTipText = "";
                    cell.FlatStyle = FlatStyle.Flat;
                    cell.Enabled = false;
                }
            }
            else
            {
                // Choosing "技术参数" only enables the button. The head cell's key does not change
                // until the technical-parameter dialog is confirmed in
                // dbgPropertiesMapping_CellClick.
                DataGridViewDisableButtonCell cell = this.dbgPropertiesMapping.Rows[rowIndex].Cells[2] as DataGridViewDisableButtonCell;
                if (cell != null)
                {
                    cell.Value = "...";
                    cell.ToolTipText = "编辑“技术参数”";
                    cell.FlatStyle = FlatStyle.Standard;
                    cell.Enabled = true;
                }
            }
        }
        private void dbgPropertiesMapping_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Acts only on the button column, and only when the row's combo value is "技术参数".
            if (e.ColumnIndex == 2)
            {
                DataGridViewComboBoxCell cell = this.dbgPropertiesMapping.CurrentRow.Cells[1] as DataGridViewComboBoxCell;
                if (cell == null || cell.Value == null)
                {
                    return;
                }
                string cbxValue = cell.Value.ToString();
                if (cbxValue.CompareTo("技术参数") != 0)
                {
                    return;
                }

                List<string> categoryNames = new List<string>();//获取选择的构件分类
                for (int i = 0; i < m_CategorySelectedListBox.CheckedItems.Count; i++)
                {
                    string categoryName = m_CategorySelectedListBox.GetItemText(m_CategorySelectedListBox.CheckedItems[i]);
                    categoryNames.Add(categoryName);
                }
                 //构建构件分类属性列表
                List<CombinationOfAttributes> currentCombinationOfAttributesList = new List<CombinationOfAttributes>();
                // Keeps the combinations whose category name exactly equals one of the checked
                // category names.
                foreach (CombinationOfAttributes combinationOfAttributes in this.m_AllCombinationOfAttributesList)
                {
                    int findIndex = categoryNames.FindIndex(delegate(string s) { return s.CompareTo(combinationOfAttributes.CategoryName) == 0; });
                    if (findIndex >= 0)
                    {
                        currentCombinationOfAttributesList.Add(combinationOfAttributes);
                    }
                }

                //技术参数activeCombinationOfAttributes
                int technologyParameterRowIndex = dbgPropertiesMapping.CurrentCell.RowIndex;
                // The head cell's existing combinations are passed to the dialog as the current
                // selection.
                List<CombinationOfAttributes> activeCombinationOfAttributesList = m_TableInfos.Head.GetEffectiveRow()[technologyParameterRowIndex].Key.CombinationOfAttributes;

                string colName = dbgPropertiesMapping.CurrentRow.Cells[0].Value.ToString();
                MaterialTechnicalParametersSettingForm settingForm = new MaterialTechnicalParametersSettingForm(currentCombinationOfAttributesList, activeCombinationOfAttributesList, colName);
                settingForm.Text = "“" + colName + "”" + settingForm.Text;
                // On OK, a fresh "技术参数" key replaces the old one and then receives the dialog's
                // combination list, so the list lands on the new key. Cancelling changes nothing.
                if (settingForm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                //处理表头key设置（属性）
                m_TableInfos.Head.GetEffectiveRow()[technologyParameterRowIndex].Key = new TableHeadCellKey("技术参数");
                //处理表头key设置（多属性设置）
                m_TableInfos.Head.GetEffectiveRow()[technologyParameterRowIndex].Key.CombinationOfAttributes = settingForm.CurrentCombinationList;
            }
        }
        #endregion
        #endregion
    }
}
