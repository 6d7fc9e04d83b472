namespace CydaRio.DimensionModule
{
    partial class DlgMapNameDim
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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgMapNameDim));
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.rdbTradition = new System.Windows.Forms.RadioButton();
            this.rdbNational = new System.Windows.Forms.RadioButton();
            this.ckbDisplayProportion = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtMapNameStr = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cboProportion = new global::Assist.HYComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cboFontType = new global::Assist.HYComboBox();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.cboMapNameFontType = new global::Assist.HYComboBox();
            this.button5 = new System.Windows.Forms.Button();
            this.button6 = new System.Windows.Forms.Button();
            this.button7 = new System.Windows.Forms.Button();
            this.button8 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(21, 8);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(30, 30);
            this.button1.TabIndex = 0;
            this.button1.Text = "°";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(60, 8);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(30, 30);
            this.button2.TabIndex = 1;
            this.button2.Text = "±";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // rdbTradition
            // 
            this.rdbTradition.AutoSize = true;
            this.rdbTradition.Location = new System.Drawing.Point(48, 40);
            this.rdbTradition.Name = "rdbTradition";
            this.rdbTradition.Size = new System.Drawing.Size(71, 16);
            this.rdbTradition.TabIndex = 2;
            this.rdbTradition.TabStop = true;
            this.rdbTradition.Text = "传统标注";
            this.rdbTradition.UseVisualStyleBackColor = true;
            this.rdbTradition.CheckedChanged += new System.EventHandler(this.rdbTradition_CheckedChanged);
            // 
            // rdbNational
            // 
            this.rdbNational.AutoSize = true;
            this.rdbNational.Location = new System.Drawing.Point(137, 40);
            this.rdbNational.Name = "rdbNational";
            this.rdbNational.Size = new System.Drawing.Size(47, 16);
            this.rdbNational.TabIndex = 3;
            this.rdbNational.TabStop = true;
            this.rdbNational.Text = "国标";
            this.rdbNational.UseVisualStyleBackColor = true;
            this.rdbNational.CheckedChanged += new System.EventHandler(this.rdbNational_CheckedChanged);
            // 
            // ckbDisplayProportion
            // 
            this.ckbDisplayProportion.AutoSize = true;
            this.ckbDisplayProportion.Location = new System.Drawing.Point(237, 41);
            this.ckbDisplayProportion.Name = "ckbDisplayProportion";
            this.ckbDisplayProportion.Size = new System.Drawing.Size(72, 16);
            this.ckbDisplayProportion.TabIndex = 4;
            this.ckbDisplayProportion.Text = "显示比例";
            this.ckbDisplayProportion.UseVisualStyleBackColor = true;
            this.ckbDisplayProportion.CheckedChanged += new System.EventHandler(this.ckbDisplayProportion_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(34, 67);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 5;
            this.label1.Text = "图名";
            // 
            // txtMapNameStr
            // 
            this.txtMapNameStr.Location = new System.Drawing.Point(69, 64);
            this.txtMapNameStr.Name = "txtMapNameStr";
            this.txtMapNameStr.Size = new System.Drawing.Size(124, 21);
            this.txtMapNameStr.TabIndex = 6;
            this.txtMapNameStr.TextChanged += new System.EventHandler(this.txtMapNameStr_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(223, 67);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 7;
            this.label2.Text = "比例";
            // 
            // cboProportion
            // 
            this.cboProportion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboProportion.FormattingEnabled = true;
            this.cboProportion.Items.AddRange(new object[] {
            "1:100",
            "1:250",
            "1:500"});
            this.cboProportion.Location = new System.Drawing.Point(256, 64);
            this.cboProportion.Name = "cboProportion";
            this.cboProportion.Size = new System.Drawing.Size(80, 20);
            this.cboProportion.Sorted = true;
            this.cboProportion.TabIndex = 8;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 104);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 9;
            this.label3.Text = "图名字体";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(199, 104);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 11;
            this.label4.Text = "比例字体";
            // 
            // cboFontType
            // 
            this.cboFontType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFontType.FormattingEnabled = true;
            this.cboFontType.Location = new System.Drawing.Point(256, 99);
            this.cboFontType.Name = "cboFontType";
            this.cboFontType.Size = new System.Drawing.Size(80, 20);
            this.cboFontType.Sorted = true;
            this.cboFontType.TabIndex = 12;
            this.cboFontType.SelectedIndexChanged += new System.EventHandler(this.cboFontType_SelectedIndexChanged);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(97, 8);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(30, 30);
            this.button3.TabIndex = 13;
            this.button3.Text = "φ";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(136, 7);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(30, 30);
            this.button4.TabIndex = 14;
            this.button4.Text = "%";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // cboMapNameFontType
            // 
            this.cboMapNameFontType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMapNameFontType.FormattingEnabled = true;
            this.cboMapNameFontType.Location = new System.Drawing.Point(69, 99);
            this.cboMapNameFontType.Name = "cboMapNameFontType";
            this.cboMapNameFontType.Size = new System.Drawing.Size(124, 20);
            this.cboMapNameFontType.Sorted = true;
            this.cboMapNameFontType.TabIndex = 15;
            this.cboMapNameFontType.SelectedIndexChanged += new System.EventHandler(this.cboMapNameFontType_SelectedIndexChanged);
            // 
            // button5
            // 
            this.button5.Image = ((System.Drawing.Image)(resources.GetObject("button5.Image")));
            this.button5.Location = new System.Drawing.Point(194, 7);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(30, 30);
            this.button5.TabIndex = 16;
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Visible = false;
            // 
            // button6
            // 
            this.button6.Image = ((System.Drawing.Image)(resources.GetObject("button6.Image")));
            this.button6.Location = new System.Drawing.Point(229, 7);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(30, 30);
            this.button6.TabIndex = 17;
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Visible = false;
            // 
            // button7
            // 
            this.button7.Image = ((System.Drawing.Image)(resources.GetObject("button7.Image")));
            this.button7.Location = new System.Drawing.Point(264, 7);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(30, 30);
            this.button7.TabIndex = 18;
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Visible = false;
            // 
            // button8
            // 
            this.button8.Image = ((System.Drawing.Image)(resources.GetObject("button8.Image")));
            this.button8.Location = new System.Drawing.Point(301, 7);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(30, 30);
            this.button8.TabIndex = 19;
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Visible = false;
            // 
            // DlgMapNameDim
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(355, 141);
            this.Controls.Add(this.button8);
            this.Controls.Add(this.button7);
            this.Controls.Add(this.button6);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.cboMapNameFontType);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.cboFontType);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cboProportion);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtMapNameStr);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ckbDisplayProportion);
            this.Controls.Add(this.rdbNational);
            this.Controls.Add(this.rdbTradition);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgMapNameDim";
            this.ShowInTaskbar = false;
            this.Text = "图名标注";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgMapNameDim_FormClosing);
            this.Load += new System.EventHandler(this.DlgMapNameDim_Load);
            this.MouseLeave += new System.EventHandler(this.DlgMapNameDim_MouseLeave);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.RadioButton rdbTradition;
        private System.Windows.Forms.RadioButton rdbNational;
        private System.Windows.Forms.CheckBox ckbDisplayProportion;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtMapNameStr;
        private System.Windows.Forms.Label label2;
        private global::Assist.HYComboBox cboProportion;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private global::Assist.HYComboBox cboFontType;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
        private global::Assist.HYComboBox cboMapNameFontType;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Button button8;
    }
}
