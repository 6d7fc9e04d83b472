/*
 * Dialog that builds a new time-schedule entry (TimeAssign) from a chosen category and a typed
 * name. The constructor that takes a name looks it up in the shared
 * FrmTimeAssignManage.listTimeAssign, takes the entry from FrmTimeAssignManage.SetTimeAssign, and
 * preselects the category found before the first underscore. On confirm, the combined name
 * "category_name" is checked against every TsName in that list. A duplicate shows a message and
 * keeps the dialog open. Otherwise the tAssign fields are filled and the dialog returns Yes, so
 * the caller can read tAssign.
 */
namespace WelviVio.LorlaRen
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using WelviVio.BIM;
    using WelviVio.Controls;
    using WelviVio.LIB;
    
    public class FrmAddTimeName : Form
    {
        private IContainer components;
        private GroupBox groupBox1;
        private Label label1;
        private Label label2;
        private ComboBox cmbTimeType;
        private HYTextBox txtTimeName;
        private Button btnCancle;
        private Button btnSure;
        private ToolTip toolTip1;
        private string typeName = "";
        /// <summary>
        /// Result for the caller; it starts as an empty TimeAssign and is replaced when the name
        /// constructor finds a match.
        /// </summary>
        public TimeAssign tAssign = new TimeAssign();

        public FrmAddTimeName()
        {
            this.InitializeComponent();
            base.Icon = LIB.Resources.WelviVioIcon;
        }

        public FrmAddTimeName(string tName)
        {
            this.InitializeComponent();
            base.Icon = LIB.Resources.WelviVioIcon;
            // The part before the first underscore is the category, e.g. "照明_办公" gives "照明". A
            // name with no '_' makes IndexOf return -1, and Substring then throws
            // ArgumentOutOfRangeException.
            this.typeName = tName.Substring(0, tName.IndexOf('_'));
            // If several entries match, the last one wins.
            foreach (TimeAssign ta in FrmTimeAssignManage.listTimeAssign)
            {
                if (ta.TsFileName == tName)
                {
                    this.tAssign = FrmTimeAssignManage.SetTimeAssign(ta);
                    this.tAssign.Operation = "添加";
                }
            }
        }

        private void btnCancle_Click(object sender, EventArgs e)
        {
            base.Close();
        }

        private void btnSure_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(this.txtTimeName.Text))
            {
                this.txtTimeName.Focus();
            }
            else if (this.cmbTimeType.SelectedItem == null)
            {
                this.cmbTimeType.Focus();
            }
            else
            {
                // For example, category 照明 with the text " 办公 " gives 照明_办公, because the name part
                // is trimmed.
                string new_tsName = this.cmbTimeType.SelectedItem + "_" + this.txtTimeName.Text.Trim();
                bool bIhave = false;
                foreach (TimeAssign ta in FrmTimeAssignManage.listTimeAssign)
                {
                    if (ta.TsName == new_tsName)
                    {
                        HYMessageBox.Show("时间表不能重名");
                        bIhave = true;
                        break;
                    }
                }
                if (bIhave)
                {
                    this.txtTimeName.SelectAll();
                    this.txtTimeName.Focus();
                }
                else
                {
                    // TsName and TsType both get the combined name, and the file name adds
                    // ".TimeAssign".
                    this.tAssign.TsFileName = new_tsName + ".TimeAssign";
                    this.tAssign.TsName = new_tsName;
                    this.tAssign.TsType = new_tsName;
                    this.tAssign.TsParent = this.cmbTimeType.SelectedItem.ToString();
                    base.DialogResult = DialogResult.Yes;
                }
            }
        }

        private void FrmAddTimeName_Load(object sender, EventArgs e)
        {
            this.BindTypeName();
            // If typeName is not one of the six items, nothing gets selected, and confirm then
            // focuses the combo box.
            this.cmbTimeType.SelectedItem = this.typeName;
        }

        private void BindTypeName()
        {
            // typeName must equal one of these strings exactly to be preselected.
            this.cmbTimeType.Items.Add("人员");
            this.cmbTimeType.Items.Add("新风");
            this.cmbTimeType.Items.Add("照明");
            this.cmbTimeType.Items.Add("电子设备");
            this.cmbTimeType.Items.Add("电热设备");
            this.cmbTimeType.Items.Add("电动设备");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.groupBox1 = new GroupBox();
            this.txtTimeName = new HYTextBox();
            this.cmbTimeType = new ComboBox();
            this.label2 = new Label();
            this.label1 = new Label();
            this.btnCancle = new Button();
            this.btnSure = new Button();
            this.toolTip1 = new ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            base.SuspendLayout();
            this.groupBox1.Controls.Add(this.txtTimeName);
            this.groupBox1.Controls.Add(this.cmbTimeType);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(200, 0x4a);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "时间表类型及名称";
            this.txtTimeName.Efficacious = -1;
            this.txtTimeName.ImeMode = ImeMode.NoControl;
            this.txtTimeName.IsEmpty = false;
            this.txtTimeName.IsInt = WelviVio.Controls.NumberType.没限制;
            this.txtTimeName.IsNumber = WelviVio.Controls.InputSelection.任意字符;
            this.txtTimeName.IsPositive = WelviVio.Controls.SymbolSelect.无限定;
            this.txtTimeName.IsRecord = true;
            this.txtTimeName.IsRemoveZero = false;
            this.txtTimeName.Location = new Point(0x4f, 0x2b);
            this.txtTimeName.Multiline = true;
            this.txtTimeName.Name = "txtTimeName";
            this.txtTimeName.Prefix = null;
            this.txtTimeName.Size = new Size(0x73, 0x14);
            this.txtTimeName.TabIndex = 3;
            this.txtTimeName.Text = "时间表";
            this.cmbTimeType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbTimeType.FormattingEnabled = true;
            this.cmbTimeType.Location = new Point(0x4f, 0x15);
            this.cmbTimeType.Name = "cmbTimeType";
            this.cmbTimeType.Size = new Size(0x73, 20);
            this.cmbTimeType.TabIndex = 2;
            this.label2.AutoSize = true;
            this.label2.Location = new Point(7, 0x2f);
            this.label2.Name = "label2";
            this.label2.Size = new Size(0x4d, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "时间表名称：";
            this.label1.AutoSize = true;
            this.label1.Location = new Point(7, 0x19);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x4d, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "时间表类型：";
            this.btnCancle.DialogResult = DialogResult.Cancel;
            this.btnCancle.Location = new Point(0x93, 0x5c);
            this.btnCancle.Name = "btnCancle";
            this.btnCancle.Size = new Size(0x41, 0x19);
            this.btnCancle.TabIndex = 1;
            this.btnCancle.Text = "取消";
            this.toolTip1.SetToolTip(this.btnCancle, "退出编辑界面");
            this.btnCancle.UseVisualStyleBackColor = true;
            this.btnCancle.Click += new EventHandler(this.btnCancle_Click);
            this.btnSure.Location = new Point(0x4c, 0x5c);
            this.btnSure.Name = "btnSure";
            this.btnSure.Size = new Size(0x41, 0x19);
            this.btnSure.TabIndex = 2;
            this.btnSure.Text = "确定";
            this.toolTip1.SetToolTip(this.btnSure, "点击添加，关闭添加窗口，时间表管理界面显示新添加节点");
            this.btnSure.UseVisualStyleBackColor = true;
            this.btnSure.Click += new EventHandler(this.btnSure_Click);
            base.AcceptButton = this.btnSure;
            base.AutoScaleDimensions = new SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.btnCancle;
            base.ClientSize = new Size(0xe0, 0x7d);
            base.Controls.Add(this.btnSure);
            base.Controls.Add(this.btnCancle);
            base.Controls.Add(this.groupBox1);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FrmAddTimeName";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "添加时间表名称";
            base.Load += new EventHandler(this.FrmAddTimeName_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            base.ResumeLayout(false);
        }
    }
}
