/*
 * Shows a Windows Forms dialog that lists coil equipment specifications read from a supplied list
 * of library families, lets the user filter them by structure form and installation form, preview
 * and inspect one row, and then loads the chosen type into the Revit document. The constructor
 * reads every family's parameter rows through HVACDataReader into equipmentCoil, adding each
 * distinct value to the two filter combo boxes, binds the grid, and then restores the last saved
 * settings. Each filter change rebuilds equipmentCoilTrans from equipmentCoil and rebinds the
 * grid. The OK button saves the settings, loads the family symbol into fs, records offset, tag and
 * the checked layout mode, and sets the dialog result, leaving the outcome in the public fields.
 */
using WelviVio.Controls;
using WelviVio.DataModel;
using WelviVio.LIB;
using SolneRio.DataManager;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Resources = WelviVio.HVAC.Properties.Resources;

namespace WelviVio.HVAC
{
    public class DuctEquipmentCoilForms : System.Windows.Forms.Form
    {
        #region 窗体控件
        /// <summary>
        /// Owns the tooltip, so disposing this container in Dispose also frees it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DataGridView dgvEquipmentInfo;
        private HYTextBox hyTbOffSet;
        protected GroupBox groupBox2;
        private CheckBox cbTag;
        private Label label3;
        protected PictureBox picBoxpreview;
        private Label label1;
        private Label label2;
        private ComboBox cmbStructureType;
        private ComboBox cmbInstallType;
        protected Button btnOk;
        protected Button btnCancel;
        private ToolTip toolTip1;
        private ToolStripContainer toolStripContainer1;
        private ToolStrip tsLayButton;
        private ToolStripButton tsbLayPoint;
        private ToolStripButton tsbLayLine;
        private ToolStripButton tsbLayGrid;
        private ToolStripButton tsbLayRect;
        private ToolStripButton tsbLayMid;

        /// <summary>
        /// Frees the component container only on an explicit Dispose (disposing true); the base
        /// call disposes the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// tsbLayPoint starts checked, so layType is 0 unless the user picks another mode.
        /// tsbLayGrid has no Click handler, so choosing it only changes the checked state through
        /// tsLayButton_ItemClicked. btnCancel closes the form via its DialogResult, while btnOk has
        /// none and closes only when btnOk_Click sets DialogResult. The "0.5" offset text is
        /// replaced by the saved value in initParameterSetting.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            dgvEquipmentInfo = new DataGridView();
            groupBox2 = new GroupBox();
            cbTag = new CheckBox();
            hyTbOffSet = new HYTextBox();
            label3 = new Label();
            picBoxpreview = new PictureBox();
            label1 = new Label();
            label2 = new Label();
            cmbStructureType = new ComboBox();
            cmbInstallType = new ComboBox();
            btnOk = new Button();
            btnCancel = new Button();
            toolTip1 = new ToolTip(components);
            toolStripContainer1 = new ToolStripContainer();
            tsLayButton = new ToolStrip();
            tsbLayPoint = new ToolStripButton();
            tsbLayLine = new ToolStripButton();
            tsbLayGrid = new ToolStripButton();
            tsbLayRect = new ToolStripButton();
            tsbLayMid = new ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)dgvEquipmentInfo).BeginInit();
            groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)picBoxpreview).BeginInit();
            toolStripContainer1.TopToolStripPanel.SuspendLayout();
            toolStripContainer1.SuspendLayout();
            tsLayButton.SuspendLayout();
            SuspendLayout();
            // 
            // dgvEquipmentInfo
            // 
            dgvEquipmentInfo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dgvEquipmentInfo.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgvEquipmentInfo.Location = new System.Drawing.Point(12, 50);
            dgvEquipmentInfo.MultiSelect = false;
            dgvEquipmentInfo.Name = "dgvEquipmentInfo";
            dgvEquipmentInfo.ReadOnly = true;
            dgvEquipmentInfo.RowHeadersVisible = false;
            dgvEquipmentInfo.RowHeadersWidth = 25;
            dgvEquipmentInfo.RowTemplate.Height = 23;
            dgvEquipmentInfo.RowTemplate.Resizable = DataGridViewTriState.False;
            dgvEquipmentInfo.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvEquipmentInfo.ShowCellToolTips = false;
            dgvEquipmentInfo.Size = new System.Drawing.Size(407, 237);
            dgvEquipmentInfo.TabIndex = 0;
            dgvEquipmentInfo.CellMouseDoubleClick += new DataGridViewCellMouseEventHandler(dgvEquipmentInfo_CellMouseDoubleClick);
            dgvEquipmentInfo.CellMouseEnter += new DataGridViewCellEventHandler(dgvEquipmentInfo_CellMouseEnter);
            dgvEquipmentInfo.CellMouseLeave += new DataGridViewCellEventHandler(dgvEquipmentInfo_CellMouseLeave);
            dgvEquipmentInfo.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(dgvEquipmentInfo_ColumnHeaderMouseClick);
            dgvEquipmentInfo.SelectionChanged += new EventHandler(dgvEquipmentInfo_SelectionChanged);
            // 
            // groupBox2
            // 
            groupBox2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            groupBox2.Controls.Add(cbTag);
            groupBox2.Controls.Add(hyTbOffSet);
            groupBox2.Controls.Add(label3);
            groupBox2.Location = new System.Drawing.Point(428, 191);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(168, 96);
            groupBox2.TabIndex = 12;
            groupBox2.TabStop = false;
            groupBox2.Text = "参数设置";
            // 
            // cbTag
            // 
            cbTag.AutoSize = true;
            cbTag.Location = new System.Drawing.Point(10, 58);
            cbTag.Name = "cbTag";
            cbTag.Size = new System.Drawing.Size(60, 16);
            cbTag.TabIndex = 22;
            cbTag.Text = "带标记";
            cbTag.UseVisualStyleBackColor = true;
            // 
            // hyTbOffSet
            // 
            hyTbOffSet.Efficacious = 2;
            hyTbOffSet.ImeMode = ImeMode.Disable;
            hyTbOffSet.IsEmpty = false;
            hyTbOffSet.IsInputMinus = false;
            hyTbOffSet.IsInputPlus = false;
            hyTbOffSet.IsInt = NumberType.Double;
            hyTbOffSet.IsNumber = InputSelection.OnlyNumber;
            hyTbOffSet.IsPositive = SymbolSelect.All;
            hyTbOffSet.IsRecord = false;
            hyTbOffSet.IsRemoveZero = true;
            hyTbOffSet.Location = new System.Drawing.Point(93, 22);
            hyTbOffSet.MostValue = new MostValue(0d, 0d);
            hyTbOffSet.Name = "hyTbOffSet";
            hyTbOffSet.Prefix = "";
            hyTbOffSet.Size = new System.Drawing.Size(69, 21);
            hyTbOffSet.TabIndex = 0;
            hyTbOffSet.Text = "0.5";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(8, 25);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(83, 12);
            label3.TabIndex = 17;
            label3.Text = "相对标高(m)：";
            // 
            // picBoxpreview
            // 
            picBoxpreview.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            picBoxpreview.BackColor = System.Drawing.Color.White;
            picBoxpreview.BorderStyle = BorderStyle.FixedSingle;
            picBoxpreview.Location = new System.Drawing.Point(428, 14);
            picBoxpreview.Name = "picBoxpreview";
            picBoxpreview.Size = new System.Drawing.Size(170, 170);
            picBoxpreview.SizeMode = PictureBoxSizeMode.Zoom;
            picBoxpreview.TabIndex = 13;
            picBoxpreview.TabStop = false;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 18);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(65, 12);
            label1.TabIndex = 14;
            label1.Text = "结构形式：";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(185, 18);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(65, 12);
            label2.TabIndex = 15;
            label2.Text = "安装形式：";
            // 
            // cmbStructureType
            // 
            cmbStructureType.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbStructureType.FormattingEnabled = true;
            cmbStructureType.Location = new System.Drawing.Point(74, 15);
            cmbStructureType.Name = "cmbStructureType";
            cmbStructureType.Size = new System.Drawing.Size(98, 20);
            cmbStructureType.TabIndex = 16;
            cmbStructureType.SelectedIndexChanged += new EventHandler(cmbStructureType_SelectedIndexChanged);
            // 
            // cmbInstallType
            // 
            cmbInstallType.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbInstallType.FormattingEnabled = true;
            cmbInstallType.Location = new System.Drawing.Point(256, 15);
            cmbInstallType.Name = "cmbInstallType";
            cmbInstallType.Size = new System.Drawing.Size(109, 20);
            cmbInstallType.TabIndex = 16;
            cmbInstallType.SelectedIndexChanged += new EventHandler(cmbInstallType_SelectedIndexChanged);
            // 
            // btnOk
            // 
            btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOk.Location = new System.Drawing.Point(434, 306);
            btnOk.Name = "btnOk";
            btnOk.Size = new System.Drawing.Size(75, 23);
            btnOk.TabIndex = 17;
            btnOk.Text = "布置";
            btnOk.UseVisualStyleBackColor = true;
            btnOk.Click += new EventHandler(btnOk_Click);
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(517, 306);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 18;
            btnCancel.Text = "取消";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // toolStripContainer1
            // 
            toolStripContainer1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(150, 2);
            toolStripContainer1.Location = new System.Drawing.Point(11, 307);
            toolStripContainer1.Name = "toolStripContainer1";
            toolStripContainer1.Size = new System.Drawing.Size(150, 27);
            toolStripContainer1.TabIndex = 20;
            toolStripContainer1.Text = "toolStripContainer1";
            toolStripContainer1.TopToolStripPanel.Controls.Add(tsLayButton);
            toolStripContainer1.TopToolStripPanel.RenderMode = ToolStripRenderMode.System;
            // 
            // tsLayButton
            // 
            tsLayButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            tsLayButton.Dock = DockStyle.None;
            tsLayButton.GripStyle = ToolStripGripStyle.Hidden;
            tsLayButton.Items.AddRange(new ToolStripItem[] {
                tsbLayPoint,
                tsbLayLine,
                tsbLayGrid,
                tsbLayRect,
                tsbLayMid});
            tsLayButton.Location = new System.Drawing.Point(3, 0);
            tsLayButton.Name = "tsLayButton";
            tsLayButton.Padding = new Padding(0);
            tsLayButton.Size = new System.Drawing.Size(117, 25);
            tsLayButton.TabIndex = 0;
            tsLayButton.ItemClicked += new ToolStripItemClickedEventHandler(tsLayButton_ItemClicked);
            // 
            // tsbLayPoint
            // 
            tsbLayPoint.Checked = true;
            tsbLayPoint.CheckState = CheckState.Checked;
            tsbLayPoint.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbLayPoint.Image = Resources.laypoint;
            tsbLayPoint.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsbLayPoint.Name = "tsbLayPoint";
            tsbLayPoint.Size = new System.Drawing.Size(23, 22);
            tsbLayPoint.Text = "toolStripButton1";
            tsbLayPoint.ToolTipText = "单个布置";
            tsbLayPoint.Click += new EventHandler(tsbLayPoint_Click);
            // 
            // tsbLayLine
            // 
            tsbLayLine.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbLayLine.Image = Resources.layline;
            tsbLayLine.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsbLayLine.Name = "tsbLayLine";
            tsbLayLine.Size = new System.Drawing.Size(23, 22);
            tsbLayLine.Text = "toolStripButton1";
            tsbLayLine.ToolTipText = "沿线布置";
            tsbLayLine.Click += new EventHandler(tsbLayLine_Click);
            // 
            // tsbLayGrid
            // 
            tsbLayGrid.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbLayGrid.Image = Resources.laygrid;
            tsbLayGrid.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsbLayGrid.Name = "tsbLayGrid";
            tsbLayGrid.Size = new System.Drawing.Size(23, 22);
            tsbLayGrid.Text = "toolStripButton1";
            tsbLayGrid.ToolTipText = "辅助线交点布置";
            // 
            // tsbLayRect
            // 
            tsbLayRect.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbLayRect.Image = Resources.layrect;
            tsbLayRect.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsbLayRect.Name = "tsbLayRect";
            tsbLayRect.Size = new System.Drawing.Size(23, 22);
            tsbLayRect.Text = "toolStripButton1";
            tsbLayRect.ToolTipText = "矩形布置";
            tsbLayRect.Click += new EventHandler(tsbLayRect_Click);
            // 
            // tsbLayMid
            // 
            tsbLayMid.DisplayStyle = ToolStripItemDisplayStyle.Image;
            tsbLayMid.Image = Resources.laymid;
            tsbLayMid.ImageTransparentColor = System.Drawing.Color.Magenta;
            tsbLayMid.Name = "tsbLayMid";
            tsbLayMid.Size = new System.Drawing.Size(23, 22);
            tsbLayMid.Text = "toolStripButton1";
            tsbLayMid.ToolTipText = "居中布置";
            tsbLayMid.Click += new EventHandler(tsbLayMid_Click);
            // 
            // DuctEquipmentCoilForms
            // 
            AcceptButton = btnOk;
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(609, 346);
            Controls.Add(toolStripContainer1);
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            Controls.Add(cmbInstallType);
            Controls.Add(cmbStructureType);
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(picBoxpreview);
            Controls.Add(groupBox2);
            Controls.Add(dgvEquipmentInfo);
            Name = "DuctEquipmentCoilForms";
            StartPosition = FormStartPosition.CenterParent;
            Text = "风机盘管布置";
            Load += new EventHandler(DuctEquipmentCoilForms_Load);
            ((System.ComponentModel.ISupportInitialize)dgvEquipmentInfo).EndInit();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)picBoxpreview).EndInit();
            toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            toolStripContainer1.TopToolStripPanel.PerformLayout();
            toolStripContainer1.ResumeLayout(false);
            toolStripContainer1.PerformLayout();
            tsLayButton.ResumeLayout(false);
            tsLayButton.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        #region 全局变量
        /// <summary>
        /// Every specification row of every family, built once in the constructor. SelectedChanged
        /// rewrites Id on these same objects, so an Id shows the row's position in the latest
        /// filtered view.
        /// </summary>
        private List<EquipmentCoilParameter> equipmentCoil = new List<EquipmentCoilParameter>();

        /// <summary>
        /// The filtered subset, holding references to the objects in equipmentCoil; it is cleared
        /// and refilled on each filter change.
        /// </summary>
        private List<EquipmentCoilParameter> equipmentCoilTrans = new List<EquipmentCoilParameter>();

        /// <summary>
        /// Persists the dialog's last choices and is also handed to the line, rectangle and centred
        /// layout dialogs.
        /// </summary>
        private HVACUserSetting userSetting = new HVACUserSetting();
        #endregion

        #region 公共变量
        /// <summary>
        /// When this equals 5, btnOk_Click takes the face-based path and asks for a plane through
        /// SelectPlaneForm.
        /// </summary>
        public int isOnFace;
        /// <summary>
        /// These three fields are filled by the layout dialog opened when the matching toolbar
        /// button is clicked, and stay null if it never is.
        /// </summary>
        public LayAreaParameter layAreaParam;
        public LayLineParameter layLineParam;
        public LayMidParameter layMidParam;
        /// <summary>
        /// 0 point, 1 line, 2 grid intersection, 3 rectangle, 4 centred; set by InitLayType during
        /// OK.
        /// </summary>
        public int layType;
        /// <summary>
        /// Set only on the face-based path, and only when the plane dialog returns OK.
        /// </summary>
        public ListItemPlane planeParameter;
        #endregion

        #region 构造函数
        public DuctEquipmentCoilForms()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order matters: doc, hvacDR and DbFamilyPList must be set before initDataGrid reads
        /// them, and initParameterSetting must run after the combo boxes are filled, because it can
        /// select only items already present.
        /// </summary>
        public DuctEquipmentCoilForms(List<DbFamily> dbList, Document doc)
        {
            InitializeComponent();
            Icon = WelviVio.LIB.Resources.WelviVioIcon;
            this.doc = doc;
            hvacDR = new HVACDataReader(doc);
            DbFamilyPList = dbList;
            initDataGrid();
            initParameterSetting();
        }

        #endregion

        /// <summary>
        /// Setting SelectedItem fires the combo handlers, so the grid is already filtered when the
        /// saved row is selected. Any exception ends the method silently, and the steps after it
        /// are skipped.
        /// </summary>
        private void initParameterSetting()
        {
            var setting = userSetting.GetEquipmentCoilText();
            try
            {
                // A saved type that no longer occurs in the data falls back to the all entry.
                if (cmbStructureType.Items.Contains(setting.StructType))
                {
                    cmbStructureType.SelectedItem = setting.StructType;
                }
                else
                {
                    cmbStructureType.SelectedItem = "全部";
                }

                if (cmbInstallType.Items.Contains(setting.InstallType))
                {
                    cmbInstallType.SelectedItem = setting.InstallType;
                }
                else
                {
                    cmbInstallType.SelectedItem = "全部";
                }
                hyTbOffSet.Text = setting.OffSet.ToString();
                cbTag.Checked = setting.Tag;
                // The saved Name is the trimmed first-column text written by UserSettingWrite,
                // read as a 1-based row number: "3" selects the third row of the filtered grid. A
                // value that is not a number or is out of range throws and is swallowed.
                dgvEquipmentInfo.CurrentCell = dgvEquipmentInfo.Rows[int.Parse(setting.Name)-1].Cells[0];
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Any failure, such as non-numeric offset text or an empty combo selection, is swallowed,
        /// and then nothing is written. With no row selected, Name keeps the default of a new
        /// EquipmentCoilParam.
        /// </summary>
        private void UserSettingWrite()
        {
            try
            {
                var setting = new EquipmentCoilParam();
                setting.OffSet = Convert.ToDouble(hyTbOffSet.Text);
                setting.Tag = cbTag.Checked;
                setting.StructType = cmbStructureType.SelectedItem.ToString();
                setting.InstallType = cmbInstallType.SelectedItem.ToString();
                if (dgvEquipmentInfo.SelectedRows != null && dgvEquipmentInfo.SelectedRows.Count > 0)
                {
                    setting.Name = dgvEquipmentInfo.SelectedRows[0].Cells[0].Value.ToString().Trim();
                }
                userSetting.WriteEquipmentCoilText(setting);
            }
            catch (Exception)
            {

            }
        }

        #region 设备参数
        /// <summary>
        /// Creates one entry per DataRow per family, numbering continuously across families: two
        /// rows in the first family and three in the second give Ids " 1" to " 5", each with a
        /// leading space.
        /// </summary>
        private void GetDbFamilyParamList()
        {
            var dt = new DataTable();
            var nunber = 1;
            EquipmentCoilParameter coil;
            foreach (var item in DbFamilyPList)
            {
                dt = hvacDR.GetFamilyParams(item);
                foreach (DataRow row in dt.Rows)
                {
                    coil = new EquipmentCoilParameter();
                    coil.Id = " " + nunber.ToString();
                    GetFamilyParam(row,dt,ref coil);
                    coil.DbFamily = item;
                    equipmentCoil.Add(coil);
                    nunber++;
                }
            }
        }
        /// <summary>
        /// Each value is taken from the first column present in priority order: the general column,
        /// then high, medium and low speed. A table with only medium and low speed flow columns
        /// takes medium. When no column matches, the field is not assigned. Non-empty structure and
        /// install values not yet listed are added to the combo boxes, so the filter choices come
        /// from the data.
        /// </summary>
        private void GetFamilyParam(DataRow row, DataTable dataTable, ref EquipmentCoilParameter ecp)
        {
            if (dataTable.Columns.Contains("规格名"))
            {
                ecp.Name = row["规格名"].ToString();
            }
            if (dataTable.Columns.Contains("风量"))
            {
                ecp.Flow = row["风量"].ToString();
            }
            else if (dataTable.Columns.Contains("高速风量"))
            {
                ecp.Flow = row["高速风量"].ToString();
            }
            else if (dataTable.Columns.Contains("中速风量"))
            {
                ecp.Flow = row["中速风量"].ToString();
            }
            else if (dataTable.Columns.Contains("低速风量"))
            {
                ecp.Flow = row["低速风量"].ToString();
            }

            if (dataTable.Columns.Contains("制冷量"))
            {
                ecp.CoolPower = row["制冷量"].ToString();
            }
            else if (dataTable.Columns.Contains("高速冷量"))
            {
                ecp.CoolPower = row["高速冷量"].ToString();
            }
            else if (dataTable.Columns.Contains("中速冷量"))
            {
                ecp.CoolPower = row["中速冷量"].ToString();
            }
            else if (dataTable.Columns.Contains("低速冷量"))
            {
                ecp.CoolPower = row["低速冷量"].ToString();
            }

            if (dataTable.Columns.Contains("制热量"))
            {
                ecp.HotPower = row["制热量"].ToString();
            }
            else if (dataTable.Columns.Contains("高速热量"))
            {
                ecp.HotPower = row["高速热量"].ToString();
            }
            else if (dataTable.Columns.Contains("中速热量"))
            {
                ecp.HotPower = row["中速热量"].ToString();
            }
            else if (dataTable.Columns.Contains("低速热量"))
            {
                ecp.HotPower = row["低速热量"].ToString();
            }

            // The structure form falls back to the equipment form column, and both feed the same
            // combo box.
            if (dataTable.Columns.Contains("结构形式"))
            {
                ecp.StructType = row["结构形式"].ToString();
                if (!string.IsNullOrEmpty(ecp.StructType) && !cmbStructureType.Items.Contains(ecp.StructType))
                {
                    cmbStructureType.Items.Add(ecp.StructType);
                }
            }
            else if (dataTable.Columns.Contains("设备形式"))
            {
                ecp.StructType = row["设备形式"].ToString();
                if (!string.IsNullOrEmpty(ecp.StructType) && !cmbStructureType.Items.Contains(ecp.StructType))
                {
                    cmbStructureType.Items.Add(ecp.StructType);
                }
            }

            if (dataTable.Columns.Contains("安装形式"))
            {
                ecp.InstallType = row["安装形式"].ToString();
                if (!string.IsNullOrEmpty(ecp.InstallType) && !cmbInstallType.Items.Contains(ecp.InstallType))
                {
                    cmbInstallType.Items.Add(ecp.InstallType);
                }
            }
        }

        #endregion

        #region DataGridView Band方法

        /// <summary>
        /// The all entry is added before any data so it is first in both lists. Adding items does
        /// not raise SelectedIndexChanged, because nothing is selected yet.
        /// </summary>
        private void initDataGrid()
        {
            cmbInstallType.Items.Add("全部");
            cmbStructureType.Items.Add("全部");
            GetDbFamilyParamList();
            DataGridViewBand(equipmentCoil);
        }

        /// <summary>
        /// A blank install selection skips refiltering. When the structure combo has no selection,
        /// an empty criterion is passed, which SelectedChanged treats like the all entry.
        /// </summary>
        private void cmbInstallType_SelectedIndexChanged(object sender, EventArgs e)
        {
            string installTypeSelectText = cmbInstallType.SelectedItem.ToString().Trim();
            string structTypeSelectText = "";
            if (cmbStructureType.SelectedItem != null)
            {
                structTypeSelectText = cmbStructureType.SelectedItem.ToString().Trim();
            }
            if (installTypeSelectText != "")
            {
                SelectedChanged(installTypeSelectText, structTypeSelectText);
            }
        }

        /// <summary>
        /// Binds a ToList copy, so later Clear calls on equipmentCoilTrans do not change the bound
        /// rows. Widths are set by column position for the first five generated columns, and an
        /// index past the generated columns throws. The three hidden columns are found by property
        /// name.
        /// </summary>
        private void DataGridViewBand(List<EquipmentCoilParameter> equipmentCoilTrans)
        {
            dgvEquipmentInfo.DataSource = equipmentCoilTrans.ToList<EquipmentCoilParameter>();
            dgvEquipmentInfo.Columns[0].Width = 55;
            dgvEquipmentInfo.Columns[1].Width = 68;
            dgvEquipmentInfo.Columns[2].Width = 97;
            dgvEquipmentInfo.Columns[3].Width = 82;
            dgvEquipmentInfo.Columns[4].Width = 82;
            dgvEquipmentInfo.Columns["InstallType"].Visible = false;
            dgvEquipmentInfo.Columns["StructType"].Visible = false; 
            dgvEquipmentInfo.Columns["DbFamily"].Visible = false;
            dgvEquipmentInfo.Refresh();//刷新表格
        }

        /// <summary>
        /// Mirrors the install handler with the roles of the two combo boxes swapped.
        /// </summary>
        private void cmbStructureType_SelectedIndexChanged(object sender, EventArgs e)
        {
            string installTypeSelectText = "";
            string structTypeSelectText = cmbStructureType.SelectedItem.ToString().Trim();
            if (cmbInstallType.SelectedItem != null)
            {
                installTypeSelectText = cmbInstallType.SelectedItem.ToString().Trim();
            }
            if (structTypeSelectText != "")
            {
                SelectedChanged(installTypeSelectText, structTypeSelectText);
            }
        }

        /// <summary>
        /// A coil is kept only if both criteria pass, and a criterion passes when it equals the
        /// coil's value, is empty, or is the all entry. Kept coils are renumbered in list order: if
        /// only the 2nd and 4th of five match, they become " 1" and " 2".
        /// </summary>
        private void SelectedChanged(string installTypeSelectText, string structTypeSelectText)
        {
            equipmentCoilTrans.Clear();
            var Num = 1;
            foreach (var k in equipmentCoil)
            {
                if (k.InstallType == installTypeSelectText || installTypeSelectText == "" ||
                    installTypeSelectText == "全部")
                {
                    if (k.StructType == structTypeSelectText || structTypeSelectText == "" ||
                        structTypeSelectText == "全部")
                    {
                        k.Id = " " + Num.ToString();
                        equipmentCoilTrans.Add(k);
                        Num++;
                    }
                }
            }
            DataGridViewBand(equipmentCoilTrans);
        }
        #endregion
        /// <summary>
        /// 显示预览图片
        /// </summary>
        private void dgvEquipmentInfo_SelectionChanged(object sender, EventArgs e)
        {
            // Also fires while the grid is rebound, so the preview follows the first row after
            // each filter change.
            if (dgvEquipmentInfo.SelectedRows != null && dgvEquipmentInfo.SelectedRows.Count > 0)
            {
                picBoxpreview.Image = (dgvEquipmentInfo.SelectedRows[0].Cells["DbFamily"].Value as DbFamily).Image;
            }
            
        }
        /// <summary>
        /// The families given to the constructor; only GetDbFamilyParamList reads them.
        /// </summary>
        private List<DbFamily> DbFamilyPList;
        #region 双击选项事件
        /// <summary>
        /// 双击选项
        /// </summary>
        private void dgvEquipmentInfo_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Header cells report RowIndex -1, so double-clicking a header opens nothing.
            if (e.RowIndex >= 0)
            {
                DbFamily family = dgvEquipmentInfo.Rows[e.RowIndex].Cells["DbFamily"].Value as DbFamily;
                var typeName = dgvEquipmentInfo.Rows[e.RowIndex].Cells["Name"].Value.ToString();
                // Must run before the form is built, because it replaces hyPropertys, which the
                // form displays.
                GetFamilyTypeParameter(family, typeName);
                var paraForm = new ParameterDisplayForm(hyPropertys);
                paraForm.ShowDialog();
            }
        }

        /// <summary>
        /// 读取族类型参数列表
        /// </summary>
        /// <param name="family"></param>
        /// <param name="typeName"></param>
        private void GetFamilyTypeParameter(DbFamily family, string typeName)
        {
            // The array is sized to the full count, but only parameters with a definition and a
            // value are stored, packed from index 0. For a skipped one, the fresh HYProperty is
            // overwritten on the next pass. A value "800" with unit "W" shows as "800 W".
            List<DbParameter> dbTypeList = new List<DbParameter>();
            dbTypeList = hvacDR.GetSymbolParameter(family, typeName);
            hyPropertys = new HYPropertys();
            var n = dbTypeList.Count;
            HYProperty[] properties = new HYProperty[n];
            int number = 0;
            foreach (var param in dbTypeList)
            {
                properties[number] = new HYProperty();
                if (param != null && param.ParamDefinition != null && param.Value != null)
                {
                    properties[number].Name = param.ParamDefinition.Name;
                    properties[number].Description = param.ParamDefinition.Name;
                    properties[number].Value = param.Value + " " + param.ParamDefinition.Unit;
                    properties[number].Category = "参数";

                    hyPropertys.Add(properties[number]);
                    number++;
                }
            }
        }
        #endregion

        #region 确定按钮事件

        /// <summary>
        /// Settings are saved before any check, so they persist even when loading fails or no row
        /// is selected. The steps run in order: FamilyLoad, then initEquipmentCoilParam, then
        /// InitLayType. Assigning DialogResult closes the modal form.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            UserSettingWrite();
            if (dgvEquipmentInfo.SelectedRows != null && dgvEquipmentInfo.SelectedRows.Count > 0)
            {
                DbFamily family = dgvEquipmentInfo.SelectedRows[0].Cells["DbFamily"].Value as DbFamily;
                var typeName = dgvEquipmentInfo.SelectedRows[0].Cells["Name"].Value.ToString();
                // When the type is not found in the library, FamilyLoad shows a message and
                // clears fs. A failed load throws, and the catch below shows it.
                try
                {
                    FamilyLoad(family, typeName);
                    if (fs == null)
                    {
                        return;
                    }
                    initEquipmentCoilParam();
                    InitLayType();
                    // On the face-based path, only point layout is accepted unless the Revit
                    // version string is "2012". Otherwise a message is shown and the dialog stays
                    // open. The plane dialog's result becomes this dialog's result, so cancelling
                    // the plane choice cancels this dialog too.
                    if (isOnFace == 5)
                    {
                        if (layType != 0 && WelviVio.Revit.RevitVersion.Version != "2012")
                        {
                            MessageBox.Show("基于面设备的批量布置，只支持RevitMEP 2012版本","星河提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
                            return;
                        }
                        SelectPlaneForm selectPlanForm =new SelectPlaneForm(layType, hyTbOffSet.Text,doc);
                        DialogResult result = selectPlanForm.ShowDialog();
                        if (DialogResult.OK==result)
                        {
                            planeParameter = selectPlanForm.planeParam;
                        }

                        this.DialogResult = result;
                    }
                    else
                    {
                        this.DialogResult = DialogResult.OK;
                    }  
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "星河提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                MessageBox.Show("请选择所要布置的设备", "星河提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// The first checked button in toolbar order wins. If none is checked, layType keeps its
        /// previous value.
        /// </summary>
        private void InitLayType()
        {
            if (tsbLayPoint.CheckState == CheckState.Checked)
            {
                layType = 0;
            }
            else if (tsbLayLine.CheckState == CheckState.Checked)
            {
                layType = 1;
            }
            else if (tsbLayGrid.CheckState == CheckState.Checked)
            {
                layType = 2;
            }
            else if (tsbLayRect.CheckState == CheckState.Checked)
            {
                layType = 3;
            }
            else if (tsbLayMid.CheckState == CheckState.Checked)
            {
                layType = 4;
            }
        }


        /// <summary>
        /// 族加载方法
        /// </summary>
        /// <param name="family"></param>
        /// <param name="typeName"></param>
        private void FamilyLoad(DbFamily family, string typeName)
        {
            // fs is a public result and is overwritten on every OK attempt, so a failed lookup
            // leaves it null rather than holding an earlier type.
            DbFamilySymbol dbType = hvacDR.GetFamilySymbol(family, typeName);
            if (dbType != null)
            {
                fs = hvacDR.FamilyLoad(family, typeName, doc);
                if (fs == null)
                {
                    throw new Exception("加载族失败");
                }
            }
            else
            {
                MessageBox.Show("读取族库失败", "星河提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                fs = null;
            }
        }
        /// <summary>
        /// 族类型参数属性
        /// </summary>
        private HYPropertys hyPropertys;
        /// <summary>
        /// 族类型
        /// </summary>
        public FamilySymbol fs;

        #region 初始化参数
        /// <summary>
        /// A new object is created on each OK. The offset text is trimmed before conversion.
        /// </summary>
        private void initEquipmentCoilParam()
        {
            equipmentCoilPara = new EquipmentCoilParam();
            equipmentCoilPara.OffSet = Convert.ToDouble(hyTbOffSet.Text.Trim());
            equipmentCoilPara.Tag = cbTag.Checked;
        }
        /// <summary>
        /// 风机盘管参数属性
        /// </summary>
        public EquipmentCoilParam equipmentCoilPara;

        private Document doc;
        private HVACDataReader hvacDR;

        #endregion
        #endregion

        private void dgvEquipmentInfo_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            
        }

        /// <summary>
        /// Shown whenever the pointer enters any cell and hidden when it leaves one, so moving
        /// between cells re-shows it.
        /// </summary>
        private void dgvEquipmentInfo_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            toolTip1.Show("双击查看设备的详细参数",dgvEquipmentInfo);
        }

        private void dgvEquipmentInfo_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            toolTip1.Hide(dgvEquipmentInfo);
        }

        private void DuctEquipmentCoilForms_Load(object sender, EventArgs e)
        {
            
        }

        private void tsbLayPoint_Click(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Opens the line layout dialog on every click. layLineParam takes its value whatever the
        /// dialog returned.
        /// </summary>
        private void tsbLayLine_Click(object sender, EventArgs e)
        {
            LayAirTerminalLineForm layLine = new LayAirTerminalLineForm(userSetting,"风盘");
            layLine.ShowDialog();
            layLineParam = layLine.layLineParameter;
        }

        /// <summary>
        /// Works the same way for the rectangle layout and layAreaParam.
        /// </summary>
        private void tsbLayRect_Click(object sender, EventArgs e)
        {
            LayAirTerminalAreaForm layRect = new LayAirTerminalAreaForm(userSetting,"风盘");
            layRect.ShowDialog();
            layAreaParam = layRect.layAreaParameter;
        }

        /// <summary>
        /// Works the same way for the centred layout and layMidParam.
        /// </summary>
        private void tsbLayMid_Click(object sender, EventArgs e)
        {
            LayAirTerminalMidForm layMid = new LayAirTerminalMidForm(userSetting,"风盘");
            layMid.ShowDialog();
            layMidParam = layMid.layMidParameter;

        }

        /// <summary>
        /// Keeps the toolbar radio-like: every item is unchecked and then only the clicked one is
        /// checked. The cast holds because all five items added in InitializeComponent are
        /// ToolStripButtons.
        /// </summary>
        private void tsLayButton_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {

            var infoList = tsLayButton.Items;
            foreach (ToolStripButton item in infoList)
            {
                item.CheckState = CheckState.Unchecked;
            }
            ((ToolStripButton) e.ClickedItem).CheckState = CheckState.Checked;
        }
    }
}
