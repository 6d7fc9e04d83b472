namespace CydaRio.GlobleSetModule
{
    partial class DlgProSet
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgProSet));
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cmbDefaultAxis = new global::Assist.HYComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cmbDefaultCol = new global::Assist.HYComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cmbDefaultWin = new global::Assist.HYComboBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.cmbDefaultDoor = new global::Assist.HYComboBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.cmbArcDim = new global::Assist.HYComboBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.cmbDoorTag = new global::Assist.HYComboBox();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.cmbLineDim = new global::Assist.HYComboBox();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.cmbWinTag = new global::Assist.HYComboBox();
            this.btnAppliance = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tbUserDir = new System.Windows.Forms.TextBox();
            this.btnUserDir = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(176, 211);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(45, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(271, 211);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(45, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cmbDefaultAxis);
            this.groupBox1.Location = new System.Drawing.Point(5, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(150, 40);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "轴线样式";
            // 
            // cmbDefaultAxis
            // 
            this.cmbDefaultAxis.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDefaultAxis.FormattingEnabled = true;
            this.cmbDefaultAxis.Location = new System.Drawing.Point(6, 14);
            this.cmbDefaultAxis.Name = "cmbDefaultAxis";
            this.cmbDefaultAxis.Size = new System.Drawing.Size(140, 20);
            this.cmbDefaultAxis.TabIndex = 2;
            this.cmbDefaultAxis.SelectedIndexChanged += new System.EventHandler(this.cmbDefaultAxis_SelectedIndexChanged_1);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cmbDefaultCol);
            this.groupBox2.Location = new System.Drawing.Point(170, 5);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(150, 40);
            this.groupBox2.TabIndex = 9;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "柱样式";
            // 
            // cmbDefaultCol
            // 
            this.cmbDefaultCol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDefaultCol.FormattingEnabled = true;
            this.cmbDefaultCol.Location = new System.Drawing.Point(7, 14);
            this.cmbDefaultCol.Name = "cmbDefaultCol";
            this.cmbDefaultCol.Size = new System.Drawing.Size(140, 20);
            this.cmbDefaultCol.TabIndex = 3;
            this.cmbDefaultCol.SelectedIndexChanged += new System.EventHandler(this.cmbDefaultCol_SelectedIndexChanged_1);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cmbDefaultWin);
            this.groupBox3.Location = new System.Drawing.Point(170, 51);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(150, 40);
            this.groupBox3.TabIndex = 10;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "窗样式";
            // 
            // cmbDefaultWin
            // 
            this.cmbDefaultWin.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDefaultWin.FormattingEnabled = true;
            this.cmbDefaultWin.Location = new System.Drawing.Point(7, 14);
            this.cmbDefaultWin.Name = "cmbDefaultWin";
            this.cmbDefaultWin.Size = new System.Drawing.Size(140, 20);
            this.cmbDefaultWin.TabIndex = 5;
            this.cmbDefaultWin.SelectedIndexChanged += new System.EventHandler(this.cmbDefaultWin_SelectedIndexChanged_1);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.cmbDefaultDoor);
            this.groupBox4.Location = new System.Drawing.Point(4, 50);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(150, 40);
            this.groupBox4.TabIndex = 11;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "门样式";
            // 
            // cmbDefaultDoor
            // 
            this.cmbDefaultDoor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDefaultDoor.FormattingEnabled = true;
            this.cmbDefaultDoor.Location = new System.Drawing.Point(7, 14);
            this.cmbDefaultDoor.Name = "cmbDefaultDoor";
            this.cmbDefaultDoor.Size = new System.Drawing.Size(140, 20);
            this.cmbDefaultDoor.TabIndex = 4;
            this.cmbDefaultDoor.SelectedIndexChanged += new System.EventHandler(this.cmbDefaultDoor_SelectedIndexChanged_1);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.cmbArcDim);
            this.groupBox5.Location = new System.Drawing.Point(170, 97);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(150, 40);
            this.groupBox5.TabIndex = 12;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "弧线标注";
            // 
            // cmbArcDim
            // 
            this.cmbArcDim.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbArcDim.FormattingEnabled = true;
            this.cmbArcDim.Location = new System.Drawing.Point(7, 14);
            this.cmbArcDim.Name = "cmbArcDim";
            this.cmbArcDim.Size = new System.Drawing.Size(140, 20);
            this.cmbArcDim.TabIndex = 1;
            this.cmbArcDim.SelectedIndexChanged += new System.EventHandler(this.cmbArcDim_SelectedIndexChanged);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.cmbDoorTag);
            this.groupBox6.Location = new System.Drawing.Point(5, 142);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(150, 40);
            this.groupBox6.TabIndex = 13;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "门标注";
            // 
            // cmbDoorTag
            // 
            this.cmbDoorTag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDoorTag.FormattingEnabled = true;
            this.cmbDoorTag.Location = new System.Drawing.Point(7, 14);
            this.cmbDoorTag.Name = "cmbDoorTag";
            this.cmbDoorTag.Size = new System.Drawing.Size(140, 20);
            this.cmbDoorTag.TabIndex = 6;
            this.cmbDoorTag.SelectedIndexChanged += new System.EventHandler(this.cmbDoorTag_SelectedIndexChanged);
            // 
            // groupBox8
            // 
            this.groupBox8.Controls.Add(this.cmbLineDim);
            this.groupBox8.Location = new System.Drawing.Point(5, 96);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(150, 40);
            this.groupBox8.TabIndex = 15;
            this.groupBox8.TabStop = false;
            this.groupBox8.Text = "直线标注";
            // 
            // cmbLineDim
            // 
            this.cmbLineDim.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLineDim.FormattingEnabled = true;
            this.cmbLineDim.Location = new System.Drawing.Point(6, 14);
            this.cmbLineDim.Name = "cmbLineDim";
            this.cmbLineDim.Size = new System.Drawing.Size(140, 20);
            this.cmbLineDim.TabIndex = 1;
            this.cmbLineDim.SelectedIndexChanged += new System.EventHandler(this.cmbLineDim_SelectedIndexChanged);
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.cmbWinTag);
            this.groupBox9.Location = new System.Drawing.Point(170, 143);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(150, 40);
            this.groupBox9.TabIndex = 16;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "窗标注";
            // 
            // cmbWinTag
            // 
            this.cmbWinTag.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbWinTag.FormattingEnabled = true;
            this.cmbWinTag.Location = new System.Drawing.Point(7, 14);
            this.cmbWinTag.Name = "cmbWinTag";
            this.cmbWinTag.Size = new System.Drawing.Size(140, 20);
            this.cmbWinTag.TabIndex = 7;
            this.cmbWinTag.SelectedIndexChanged += new System.EventHandler(this.cmbWinTag_SelectedIndexChanged);
            // 
            // btnAppliance
            // 
            this.btnAppliance.Enabled = false;
            this.btnAppliance.Location = new System.Drawing.Point(223, 211);
            this.btnAppliance.Name = "btnAppliance";
            this.btnAppliance.Size = new System.Drawing.Size(45, 23);
            this.btnAppliance.TabIndex = 17;
            this.btnAppliance.Text = "应用";
            this.btnAppliance.UseVisualStyleBackColor = true;
            this.btnAppliance.Click += new System.EventHandler(this.btnAppliance_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(96, 211);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(63, 23);
            this.button1.TabIndex = 18;
            this.button1.Text = "恢复默认";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(11, 211);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(140, 23);
            this.button2.TabIndex = 19;
            this.button2.Text = "清空临时数据";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 191);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 20;
            this.label1.Text = "用户目录：";
            // 
            // tbUserDir
            // 
            this.tbUserDir.Location = new System.Drawing.Point(73, 188);
            this.tbUserDir.Name = "tbUserDir";
            this.tbUserDir.Size = new System.Drawing.Size(204, 21);
            this.tbUserDir.TabIndex = 21;
            // 
            // btnUserDir
            // 
            this.btnUserDir.Location = new System.Drawing.Point(283, 186);
            this.btnUserDir.Name = "btnUserDir";
            this.btnUserDir.Size = new System.Drawing.Size(33, 23);
            this.btnUserDir.TabIndex = 22;
            this.btnUserDir.Text = "...";
            this.btnUserDir.UseVisualStyleBackColor = true;
            this.btnUserDir.Click += new System.EventHandler(this.btnUserDir_Click);
            // 
            // DlgProSet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(326, 246);
            this.Controls.Add(this.btnUserDir);
            this.Controls.Add(this.tbUserDir);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnAppliance);
            this.Controls.Add(this.groupBox9);
            this.Controls.Add(this.groupBox8);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgProSet";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "项目设置";
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox4.ResumeLayout(false);
            this.groupBox5.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox8.ResumeLayout(false);
            this.groupBox9.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.Button btnAppliance;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private global::Assist.HYComboBox cmbLineDim;
        private global::Assist.HYComboBox cmbArcDim;
        private global::Assist.HYComboBox cmbDoorTag;
        private global::Assist.HYComboBox cmbWinTag;
        private global::Assist.HYComboBox cmbDefaultAxis;
        private global::Assist.HYComboBox cmbDefaultCol;
        private global::Assist.HYComboBox cmbDefaultWin;
        private global::Assist.HYComboBox cmbDefaultDoor;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbUserDir;
        private System.Windows.Forms.Button btnUserDir;
    }
}
