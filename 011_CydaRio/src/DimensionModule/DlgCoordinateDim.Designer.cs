namespace CydaRio.DimensionModule
{
    partial class DlgCoordinateDim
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgCoordinateDim));
            this.label1 = new System.Windows.Forms.Label();
            this.rdobtnMeasurePoint = new System.Windows.Forms.RadioButton();
            this.rdobtnConstruct = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.cboTagPrecision = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cboArrowType = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cboFontType = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtFixAngle = new System.Windows.Forms.TextBox();
            this.cboFixAngle = new System.Windows.Forms.ComboBox();
            this.ckbFixAngle = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "坐标类型：";
            // 
            // rdobtnMeasurePoint
            // 
            this.rdobtnMeasurePoint.AutoSize = true;
            this.rdobtnMeasurePoint.Location = new System.Drawing.Point(22, 43);
            this.rdobtnMeasurePoint.Name = "rdobtnMeasurePoint";
            this.rdobtnMeasurePoint.Size = new System.Drawing.Size(101, 16);
            this.rdobtnMeasurePoint.TabIndex = 1;
            this.rdobtnMeasurePoint.TabStop = true;
            this.rdobtnMeasurePoint.Text = "测量坐标(X/Y)";
            this.rdobtnMeasurePoint.UseVisualStyleBackColor = true;
            this.rdobtnMeasurePoint.CheckedChanged += new System.EventHandler(this.rdobtnMeasurePoint_CheckedChanged);
            // 
            // rdobtnConstruct
            // 
            this.rdobtnConstruct.AutoSize = true;
            this.rdobtnConstruct.Location = new System.Drawing.Point(22, 79);
            this.rdobtnConstruct.Name = "rdobtnConstruct";
            this.rdobtnConstruct.Size = new System.Drawing.Size(101, 16);
            this.rdobtnConstruct.TabIndex = 2;
            this.rdobtnConstruct.TabStop = true;
            this.rdobtnConstruct.Text = "施工坐标(A/B)";
            this.rdobtnConstruct.UseVisualStyleBackColor = true;
            this.rdobtnConstruct.CheckedChanged += new System.EventHandler(this.rdobtnConstruct_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(193, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "标注精度";
            // 
            // cboTagPrecision
            // 
            this.cboTagPrecision.FormattingEnabled = true;
            this.cboTagPrecision.Items.AddRange(new object[] {
            "0.0000",
            "0.000000",
            "0.00000000"});
            this.cboTagPrecision.Location = new System.Drawing.Point(249, 13);
            this.cboTagPrecision.Name = "cboTagPrecision";
            this.cboTagPrecision.Size = new System.Drawing.Size(106, 20);
            this.cboTagPrecision.TabIndex = 4;
            this.cboTagPrecision.SelectedIndexChanged += new System.EventHandler(this.cboTagPrecision_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(195, 48);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "箭头样式";
            // 
            // cboArrowType
            // 
            this.cboArrowType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboArrowType.FormattingEnabled = true;
            this.cboArrowType.Location = new System.Drawing.Point(249, 44);
            this.cboArrowType.Name = "cboArrowType";
            this.cboArrowType.Size = new System.Drawing.Size(106, 20);
            this.cboArrowType.TabIndex = 6;
            this.cboArrowType.SelectedIndexChanged += new System.EventHandler(this.cboArrowType_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(195, 82);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 7;
            this.label4.Text = "文字类型";
            // 
            // cboFontType
            // 
            this.cboFontType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboFontType.FormattingEnabled = true;
            this.cboFontType.Location = new System.Drawing.Point(249, 78);
            this.cboFontType.Name = "cboFontType";
            this.cboFontType.Size = new System.Drawing.Size(106, 20);
            this.cboFontType.TabIndex = 8;
            this.cboFontType.SelectedIndexChanged += new System.EventHandler(this.cboFontType_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(77, 116);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 9;
            this.label5.Text = "北向角度";
            // 
            // txtFixAngle
            // 
            this.txtFixAngle.Location = new System.Drawing.Point(141, 112);
            this.txtFixAngle.Name = "txtFixAngle";
            this.txtFixAngle.Size = new System.Drawing.Size(53, 21);
            this.txtFixAngle.TabIndex = 10;
            this.txtFixAngle.Text = "0";
            this.txtFixAngle.TextChanged += new System.EventHandler(this.txtFixAngle_TextChanged);
            this.txtFixAngle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtFixAngle_KeyPress);
            // 
            // cboFixAngle
            // 
            this.cboFixAngle.FormattingEnabled = true;
            this.cboFixAngle.Items.AddRange(new object[] {
            "45",
            "30",
            "60",
            "90",
            "0"});
            this.cboFixAngle.Location = new System.Drawing.Point(293, 112);
            this.cboFixAngle.Name = "cboFixAngle";
            this.cboFixAngle.Size = new System.Drawing.Size(62, 20);
            this.cboFixAngle.TabIndex = 12;
            this.cboFixAngle.SelectedIndexChanged += new System.EventHandler(this.cboFixAngle_SelectedIndexChanged);
            this.cboFixAngle.TextChanged += new System.EventHandler(this.cboFixAngle_TextChanged);
            this.cboFixAngle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cboFixAngle_KeyPress);
            // 
            // ckbFixAngle
            // 
            this.ckbFixAngle.AutoSize = true;
            this.ckbFixAngle.Location = new System.Drawing.Point(212, 115);
            this.ckbFixAngle.Name = "ckbFixAngle";
            this.ckbFixAngle.Size = new System.Drawing.Size(72, 16);
            this.ckbFixAngle.TabIndex = 13;
            this.ckbFixAngle.Text = "固定角度";
            this.ckbFixAngle.UseVisualStyleBackColor = true;
            this.ckbFixAngle.CheckedChanged += new System.EventHandler(this.ckbFixAngle_CheckedChanged);
            // 
            // DlgCoordinateDim
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(367, 140);
            this.Controls.Add(this.ckbFixAngle);
            this.Controls.Add(this.cboFixAngle);
            this.Controls.Add(this.txtFixAngle);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cboFontType);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cboArrowType);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cboTagPrecision);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.rdobtnConstruct);
            this.Controls.Add(this.rdobtnMeasurePoint);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgCoordinateDim";
            this.Text = "坐标标注";
            this.Load += new System.EventHandler(this.DlgCoordinateDim_Load);
            this.MouseLeave += new System.EventHandler(this.CoordinateForm_MouseLeave);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton rdobtnMeasurePoint;
        private System.Windows.Forms.RadioButton rdobtnConstruct;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cboTagPrecision;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cboArrowType;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox cboFontType;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtFixAngle;
        private System.Windows.Forms.ComboBox cboFixAngle;
        private System.Windows.Forms.CheckBox ckbFixAngle;
    }
}
