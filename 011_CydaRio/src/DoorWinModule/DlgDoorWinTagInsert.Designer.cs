namespace CydaRio.DoorWinModule
{
    partial class DlgDoorWinTagInsert
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgDoorWinTagInsert));
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btnOk = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.rbSingle = new System.Windows.Forms.RadioButton();
            this.rbSelection = new System.Windows.Forms.RadioButton();
            this.cbByType = new System.Windows.Forms.CheckBox();
            this.tbxTag = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rbtWin = new System.Windows.Forms.RadioButton();
            this.rbtDoor = new System.Windows.Forms.RadioButton();
            this.cbxSymbol = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbxStart = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(26, 135);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(56, 22);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOK);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(125, 134);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(56, 22);
            this.button2.TabIndex = 1;
            this.button2.Text = "退出";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // rbSingle
            // 
            this.rbSingle.AutoSize = true;
            this.rbSingle.Checked = true;
            this.rbSingle.Location = new System.Drawing.Point(7, 90);
            this.rbSingle.Name = "rbSingle";
            this.rbSingle.Size = new System.Drawing.Size(71, 16);
            this.rbSingle.TabIndex = 2;
            this.rbSingle.TabStop = true;
            this.rbSingle.Text = "单个编号";
            this.rbSingle.UseVisualStyleBackColor = true;
            this.rbSingle.CheckedChanged += new System.EventHandler(this.rbSingle_CheckedChanged);
            // 
            // rbSelection
            // 
            this.rbSelection.AutoSize = true;
            this.rbSelection.Location = new System.Drawing.Point(7, 112);
            this.rbSelection.Name = "rbSelection";
            this.rbSelection.Size = new System.Drawing.Size(83, 16);
            this.rbSelection.TabIndex = 3;
            this.rbSelection.TabStop = true;
            this.rbSelection.Text = "选择集编号";
            this.rbSelection.UseVisualStyleBackColor = true;
            this.rbSelection.CheckedChanged += new System.EventHandler(this.rbSelection_CheckedChanged);
            // 
            // cbByType
            // 
            this.cbByType.AutoSize = true;
            this.cbByType.Enabled = false;
            this.cbByType.Location = new System.Drawing.Point(113, 112);
            this.cbByType.Name = "cbByType";
            this.cbByType.Size = new System.Drawing.Size(84, 16);
            this.cbByType.TabIndex = 4;
            this.cbByType.Text = "按类型过滤";
            this.cbByType.UseVisualStyleBackColor = true;
            // 
            // tbxTag
            // 
            this.tbxTag.Location = new System.Drawing.Point(125, 61);
            this.tbxTag.Name = "tbxTag";
            this.tbxTag.Size = new System.Drawing.Size(72, 21);
            this.tbxTag.TabIndex = 6;
            this.tbxTag.Text = "<默认编号>";
            this.tbxTag.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tbxTag_MouseClick);
            this.tbxTag.Leave += new System.EventHandler(this.tbxTag_Leave);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbtWin);
            this.groupBox1.Controls.Add(this.rbtDoor);
            this.groupBox1.Location = new System.Drawing.Point(3, -5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(194, 34);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            // 
            // rbtWin
            // 
            this.rbtWin.AutoSize = true;
            this.rbtWin.Location = new System.Drawing.Point(110, 12);
            this.rbtWin.Name = "rbtWin";
            this.rbtWin.Size = new System.Drawing.Size(35, 16);
            this.rbtWin.TabIndex = 1;
            this.rbtWin.Text = "窗";
            this.rbtWin.UseVisualStyleBackColor = true;
            this.rbtWin.CheckedChanged += new System.EventHandler(this.rbtWin_CheckedChanged);
            // 
            // rbtDoor
            // 
            this.rbtDoor.AutoSize = true;
            this.rbtDoor.Checked = true;
            this.rbtDoor.Location = new System.Drawing.Point(42, 12);
            this.rbtDoor.Name = "rbtDoor";
            this.rbtDoor.Size = new System.Drawing.Size(35, 16);
            this.rbtDoor.TabIndex = 0;
            this.rbtDoor.TabStop = true;
            this.rbtDoor.Text = "门";
            this.rbtDoor.UseVisualStyleBackColor = true;
            this.rbtDoor.CheckedChanged += new System.EventHandler(this.rbtDoor_CheckedChanged);
            // 
            // cbxSymbol
            // 
            this.cbxSymbol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxSymbol.FormattingEnabled = true;
            this.cbxSymbol.Location = new System.Drawing.Point(70, 35);
            this.cbxSymbol.Name = "cbxSymbol";
            this.cbxSymbol.Size = new System.Drawing.Size(127, 20);
            this.cbxSymbol.TabIndex = 9;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 10;
            this.label1.Text = "标记样式:";
            // 
            // tbxStart
            // 
            this.tbxStart.Location = new System.Drawing.Point(70, 61);
            this.tbxStart.Name = "tbxStart";
            this.tbxStart.Size = new System.Drawing.Size(43, 21);
            this.tbxStart.TabIndex = 11;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 12);
            this.label2.TabIndex = 12;
            this.label2.Text = "标记文字:";
            // 
            // DlgDoorWinTagInsert
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(203, 163);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbxStart);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbxSymbol);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.tbxTag);
            this.Controls.Add(this.cbByType);
            this.Controls.Add(this.rbSelection);
            this.Controls.Add(this.rbSingle);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgDoorWinTagInsert";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "门窗编号";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.RadioButton rbSingle;
        public System.Windows.Forms.RadioButton rbSelection;
        public System.Windows.Forms.CheckBox cbByType;
        public System.Windows.Forms.TextBox tbxTag;
        private System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.RadioButton rbtWin;
        public System.Windows.Forms.RadioButton rbtDoor;
        public System.Windows.Forms.ComboBox cbxSymbol;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.TextBox tbxStart;
        private System.Windows.Forms.Label label2;
    }
}
