namespace WelviVio.HVAC {
    partial class FrmDuct {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmDuct));
            this.gpbDuct = new System.Windows.Forms.GroupBox();
            this.ImeMode = System.Windows.Forms.ImeMode.OnHalf;
            this.txtResistance = new WelviVio.Controls.HYTextBox();
            this.txtAttrition = new WelviVio.Controls.HYTextBox();
            this.txtSpeed = new WelviVio.Controls.HYTextBox();
            this.txtFlux = new WelviVio.Controls.HYTextBox();
            this.txtOffsetLevel = new WelviVio.Controls.HYTextBox();
            this.txtHeight = new WelviVio.Controls.HYTextBox();
            this.txtWidthorDiameter = new WelviVio.Controls.HYTextBox();
            this.txtSectionType = new WelviVio.Controls.HYTextBox();
            this.cmbLevel = new System.Windows.Forms.ComboBox();
            this.cmbDuctSysType = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.ckbOffsetLevel = new System.Windows.Forms.CheckBox();
            this.ckbLevel = new System.Windows.Forms.CheckBox();
            this.ckbHeight = new System.Windows.Forms.CheckBox();
            this.ckbWidthorDiameter = new System.Windows.Forms.CheckBox();
            this.ckbSectionType = new System.Windows.Forms.CheckBox();
            this.ckbDuctSysType = new System.Windows.Forms.CheckBox();
            this.btnReSelect = new System.Windows.Forms.Button();
            this.btnModify = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.gpbDuct.SuspendLayout();
            this.SuspendLayout();
            // 
            // gpbDuct
            // 
            this.gpbDuct.BackColor = System.Drawing.SystemColors.HighlightText;
            this.gpbDuct.Controls.Add(this.txtResistance);
            this.gpbDuct.Controls.Add(this.txtAttrition);
            this.gpbDuct.Controls.Add(this.txtSpeed);
            this.gpbDuct.Controls.Add(this.txtFlux);
            this.gpbDuct.Controls.Add(this.txtOffsetLevel);
            this.gpbDuct.Controls.Add(this.txtHeight);
            this.gpbDuct.Controls.Add(this.txtWidthorDiameter);
            this.gpbDuct.Controls.Add(this.txtSectionType);
            this.gpbDuct.Controls.Add(this.cmbLevel);
            this.gpbDuct.Controls.Add(this.cmbDuctSysType);
            this.gpbDuct.Controls.Add(this.label11);
            this.gpbDuct.Controls.Add(this.label10);
            this.gpbDuct.Controls.Add(this.label9);
            this.gpbDuct.Controls.Add(this.label8);
            this.gpbDuct.Controls.Add(this.label6);
            this.gpbDuct.Controls.Add(this.label5);
            this.gpbDuct.Controls.Add(this.label4);
            this.gpbDuct.Controls.Add(this.label3);
            this.gpbDuct.Controls.Add(this.label2);
            this.gpbDuct.Controls.Add(this.label1);
            this.gpbDuct.Controls.Add(this.ckbOffsetLevel);
            this.gpbDuct.Controls.Add(this.ckbLevel);
            this.gpbDuct.Controls.Add(this.ckbHeight);
            this.gpbDuct.Controls.Add(this.ckbWidthorDiameter);
            this.gpbDuct.Controls.Add(this.ckbSectionType);
            this.gpbDuct.Controls.Add(this.ckbDuctSysType);
            this.gpbDuct.Location = new System.Drawing.Point(13, 13);
            this.gpbDuct.Name = "gpbDuct";
            this.gpbDuct.Size = new System.Drawing.Size(265, 246);
            this.gpbDuct.TabIndex = 0;
            this.gpbDuct.TabStop = false;
            this.gpbDuct.Text = "风管属性";
            // 
            // txtResistance
            // 
            this.txtResistance.Efficacious = -1;
            this.txtResistance.Enabled = false;
            this.txtResistance.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.txtResistance.IsEmpty = true;
            this.txtResistance.IsInt = WelviVio.Controls.NumberType.None;
            this.txtResistance.IsNumber = WelviVio.Controls.InputSelection.Double;
            this.txtResistance.IsPositive = WelviVio.Controls.SymbolSelect.None;
            this.txtResistance.IsRemoveZero = false;
            this.txtResistance.Location = new System.Drawing.Point(132, 213);
            this.txtResistance.MostValue = new WelviVio.Controls.MostValue(0D, 0D);
            this.txtResistance.Multiline = true;
            this.txtResistance.Name = "txtResistance";
            this.txtResistance.Prefix = null;
            this.txtResistance.ReadOnly = true;
            this.txtResistance.Size = new System.Drawing.Size(125, 20);
            this.txtResistance.TabIndex = 40;
            // 
            // txtAttrition
            // 
            this.txtAttrition.Efficacious = -1;
            this.txtAttrition.Enabled = false;
            this.txtAttrition.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.txtAttrition.IsEmpty = true;
            this.txtAttrition.IsInt = WelviVio.Controls.NumberType.None;
            this.txtAttrition.IsNumber = WelviVio.Controls.InputSelection.Double;
            this.txtAttrition.IsPositive = WelviVio.Controls.SymbolSelect.None;
            this.txtAttrition.IsRemoveZero = false;
            this.txtAttrition.Location = new System.Drawing.Point(132, 191);
            this.txtAttrition.MostValue = new WelviVio.Controls.MostValue(0D, 0D);
            this.txtAttrition.Multiline = true;
            this.txtAttrition.Name = "txtAttrition";
            this.txtAttrition.Prefix = null;
            this.txtAttrition.ReadOnly = true;
            this.txtAttrition.Size = new System.Drawing.Size(125, 20);
            this.txtAttrition.TabIndex = 39;
            // 
            // txtSpeed
            // 
            this.txtSpeed.Efficacious = -1;
            this.txtSpeed.Enabled = false;
            this.txtSpeed.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.txtSpeed.IsEmpty = true;
            this.txtSpeed.IsInt = WelviVio.Controls.NumberType.None;
            this.txtSpeed.IsNumber = WelviVio.Controls.InputSelection.Double;
            this.txtSpeed.IsPositive = WelviVio.Controls.SymbolSelect.None;
            this.txtSpeed.IsRemoveZero = false;
            this.txtSpeed.Location = new System.Drawing.Point(132, 169);
            this.txtSpeed.MostValue = new WelviVio.Controls.MostValue(0D, 0D);
            this.txtSpeed.Multiline = true;
            this.txtSpeed.Name = "txtSpeed";
            this.txtSpeed.Prefix = null;
            this.txtSpeed.ReadOnly = true;
            this.txtSpeed.Size = new System.Drawing.Size(125, 20);
            this.txtSpeed.TabIndex = 38;
            // 
            // txtFlux
            // 
            this.txtFlux.Efficacious = -1;
            this.txtFlux.Enabled = false;
            this.txtFlux.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.txtFlux.IsEmpty = true;
            this.txtFlux.IsInt = WelviVio.Controls.NumberType.None;
            this.txtFlux.IsNumber = WelviVio.Controls.InputSelection.Double;
            this.txtFlux.IsPositive = WelviVio.Controls.SymbolSelect.None;
            this.txtFlux.IsRemoveZero = false;
            this.txtFlux.Location = new System.Drawing.Point(132, 147);
            this.txtFlux.MostValue = new WelviVio.Controls.MostValue(0D, 0D);
            this.txtFlux.Multiline = true;
            this.txtFlux.Name = "txtFlux";
            this.txtFlux.Prefix = null;
            this.txtFlux.ReadOnly = true;
            this.txtFlux.Size = new System.Drawing.Size(125, 20);
            this.txtFlux.TabIndex = 37;
            // 
            // txtOffsetLevel
            // 
            this.txtOffsetLevel.Efficacious = 3;
            this.txtOffsetLevel.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtOffsetLevel.IsEmpty = false;
            this.txtOffsetLevel.IsInt = WelviVio.Controls.NumberType.Double;
            this.txtOffsetLevel.IsNumber = WelviVio.Controls.InputSelection.Short;
            this.txtOffsetLevel.IsPositive = WelviVio.Controls.SymbolSelect.None;
            this.txtOffsetLevel.IsRemoveZero = true;
            this.txtOffsetLevel.Location = new System.Drawing.Point(132, 125);
            this.txtOffsetLevel.MostValue = new WelviVio.Controls.MostValue(0D, 0D);
            this.txtOffsetLevel.Multiline = true;
            this.txtOffsetLevel.Name = "txtOffsetLevel";
            this.txtOffsetLevel.Prefix = "";
            this.txtOffsetLevel.Size = new System.Drawing.Size(125, 20);
            this.txtOffsetLevel.TabIndex = 36;
            // 
            // txtHeight
            // 
            this.txtHeight.Efficacious = -1;
            this.txtHeight.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtHeight.IsEmpty = false;
            this.txtHeight.IsInt = WelviVio.Controls.NumberType.Int;
            this.txtHeight.IsNumber = WelviVio.Controls.InputSelection.Short;
            this.txtHeight.IsPositive = WelviVio.Controls.SymbolSelect.Int;
            this.txtHeight.IsRemoveZero = true;
            this.txtHeight.Location = new System.Drawing.Point(132, 81);
            this.txtHeight.MostValue = new WelviVio.Controls.MostValue(10D, 100000D);
            this.txtHeight.Multiline = true;
            this.txtHeight.Name = "txtHeight";
            this.txtHeight.Prefix = "";
            this.txtHeight.Size = new System.Drawing.Size(125, 20);
            this.txtHeight.TabIndex = 35;
            this.txtHeight.Leave += new System.EventHandler(this.txtHeight_Leave);
            // 
            // txtWidthorDiameter
            // 
            this.txtWidthorDiameter.Efficacious = -1;
            this.txtWidthorDiameter.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtWidthorDiameter.IsEmpty = false;
            this.txtWidthorDiameter.IsInt = WelviVio.Controls.NumberType.Int;
            this.txtWidthorDiameter.IsNumber = WelviVio.Controls.InputSelection.Short;
            this.txtWidthorDiameter.IsPositive = WelviVio.Controls.SymbolSelect.Int;
            this.txtWidthorDiameter.IsRemoveZero = true;
            this.txtWidthorDiameter.Location = new System.Drawing.Point(132, 59);
            this.txtWidthorDiameter.MostValue = new WelviVio.Controls.MostValue(10D, 100000D);
            this.txtWidthorDiameter.Multiline = true;
            this.txtWidthorDiameter.Name = "txtWidthorDiameter";
            this.txtWidthorDiameter.Prefix = "";
            this.txtWidthorDiameter.Size = new System.Drawing.Size(125, 20);
            this.txtWidthorDiameter.TabIndex = 34;
            this.txtWidthorDiameter.Leave += new System.EventHandler(this.txtWidthorDiameter_Leave);
            // 
            // txtSectionType
            // 
            this.txtSectionType.Efficacious = -1;
            this.txtSectionType.Enabled = false;
            this.txtSectionType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.txtSectionType.IsEmpty = true;
            this.txtSectionType.IsInt = WelviVio.Controls.NumberType.None;
            this.txtSectionType.IsNumber = WelviVio.Controls.InputSelection.Double;
            this.txtSectionType.IsPositive = WelviVio.Controls.SymbolSelect.None;
            this.txtSectionType.IsRemoveZero = false;
            this.txtSectionType.Location = new System.Drawing.Point(132, 37);
            this.txtSectionType.MostValue = new WelviVio.Controls.MostValue(0D, 0D);
            this.txtSectionType.Multiline = true;
            this.txtSectionType.Name = "txtSectionType";
            this.txtSectionType.Prefix = null;
            this.txtSectionType.ReadOnly = true;
            this.txtSectionType.Size = new System.Drawing.Size(125, 20);
            this.txtSectionType.TabIndex = 33;
            // 
            // cmbLevel
            // 
            this.cmbLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLevel.FormattingEnabled = true;
            this.cmbLevel.Location = new System.Drawing.Point(132, 103);
            this.cmbLevel.Name = "cmbLevel";
            this.cmbLevel.Size = new System.Drawing.Size(125, 20);
            this.cmbLevel.TabIndex = 32;
            // 
            // cmbDuctSysType
            // 
            this.cmbDuctSysType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDuctSysType.FormattingEnabled = true;
            this.cmbDuctSysType.Location = new System.Drawing.Point(132, 15);
            this.cmbDuctSysType.Name = "cmbDuctSysType";
            this.cmbDuctSysType.Size = new System.Drawing.Size(125, 20);
            this.cmbDuctSysType.TabIndex = 31;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(30, 221);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(77, 12);
            this.label11.TabIndex = 21;
            this.label11.Text = "沿程损失(Pa)";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(30, 199);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(77, 12);
            this.label10.TabIndex = 20;
            this.label10.Text = "比摩阻(Pa/m)";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(30, 177);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(59, 12);
            this.label9.TabIndex = 19;
            this.label9.Text = "风速(m/s)";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(30, 155);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(71, 12);
            this.label8.TabIndex = 18;
            this.label8.Text = "风量(m^3/h)";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(30, 133);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(59, 12);
            this.label6.TabIndex = 16;
            this.label6.Text = "偏移量(m)";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(30, 111);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 15;
            this.label5.Text = "参照标高";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(30, 89);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 14;
            this.label4.Text = "高度(mm)";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(30, 67);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(83, 12);
            this.label3.TabIndex = 13;
            this.label3.Text = "宽度/直径(mm)";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(30, 45);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 12;
            this.label2.Text = "截面类型";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(30, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 11;
            this.label1.Text = "系统类型";
            // 
            // ckbOffsetLevel
            // 
            this.ckbOffsetLevel.AutoSize = true;
            this.ckbOffsetLevel.Location = new System.Drawing.Point(9, 131);
            this.ckbOffsetLevel.Name = "ckbOffsetLevel";
            this.ckbOffsetLevel.Size = new System.Drawing.Size(15, 14);
            this.ckbOffsetLevel.TabIndex = 5;
            this.ckbOffsetLevel.UseVisualStyleBackColor = true;
            // 
            // ckbLevel
            // 
            this.ckbLevel.AutoSize = true;
            this.ckbLevel.Location = new System.Drawing.Point(9, 109);
            this.ckbLevel.Name = "ckbLevel";
            this.ckbLevel.Size = new System.Drawing.Size(15, 14);
            this.ckbLevel.TabIndex = 4;
            this.ckbLevel.UseVisualStyleBackColor = true;
            // 
            // ckbHeight
            // 
            this.ckbHeight.AutoSize = true;
            this.ckbHeight.Location = new System.Drawing.Point(9, 87);
            this.ckbHeight.Name = "ckbHeight";
            this.ckbHeight.Size = new System.Drawing.Size(15, 14);
            this.ckbHeight.TabIndex = 3;
            this.ckbHeight.UseVisualStyleBackColor = true;
            // 
            // ckbWidthorDiameter
            // 
            this.ckbWidthorDiameter.AutoSize = true;
            this.ckbWidthorDiameter.Location = new System.Drawing.Point(9, 65);
            this.ckbWidthorDiameter.Name = "ckbWidthorDiameter";
            this.ckbWidthorDiameter.Size = new System.Drawing.Size(15, 14);
            this.ckbWidthorDiameter.TabIndex = 2;
            this.ckbWidthorDiameter.UseVisualStyleBackColor = true;
            // 
            // ckbSectionType
            // 
            this.ckbSectionType.AutoSize = true;
            this.ckbSectionType.Enabled = false;
            this.ckbSectionType.Location = new System.Drawing.Point(9, 43);
            this.ckbSectionType.Name = "ckbSectionType";
            this.ckbSectionType.Size = new System.Drawing.Size(15, 14);
            this.ckbSectionType.TabIndex = 1;
            this.ckbSectionType.UseVisualStyleBackColor = true;
            // 
            // ckbDuctSysType
            // 
            this.ckbDuctSysType.AutoSize = true;
            this.ckbDuctSysType.Location = new System.Drawing.Point(9, 21);
            this.ckbDuctSysType.Name = "ckbDuctSysType";
            this.ckbDuctSysType.Size = new System.Drawing.Size(15, 14);
            this.ckbDuctSysType.TabIndex = 0;
            this.ckbDuctSysType.UseVisualStyleBackColor = true;
            // 
            // btnReSelect
            // 
            this.btnReSelect.Location = new System.Drawing.Point(13, 270);
            this.btnReSelect.Name = "btnReSelect";
            this.btnReSelect.Size = new System.Drawing.Size(65, 25);
            this.btnReSelect.TabIndex = 1;
            this.btnReSelect.Text = "选管线<";
            this.btnReSelect.UseVisualStyleBackColor = true;
            this.btnReSelect.Click += new System.EventHandler(this.btnReSelect_Click);
            // 
            // btnModify
            // 
            this.btnModify.Location = new System.Drawing.Point(142, 270);
            this.btnModify.Name = "btnModify";
            this.btnModify.Size = new System.Drawing.Size(65, 25);
            this.btnModify.TabIndex = 2;
            this.btnModify.Text = "修改";
            this.btnModify.UseVisualStyleBackColor = true;
            this.btnModify.Click += new System.EventHandler(this.btnModify_Click);
            // 
            // btnExit
            // 
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnExit.Location = new System.Drawing.Point(213, 270);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(65, 25);
            this.btnExit.TabIndex = 3;
            this.btnExit.Text = "退出";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // FrmDuct
            // 
            this.AcceptButton = this.btnModify;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.HighlightText;
            this.CancelButton = this.btnExit;
            this.ClientSize = new System.Drawing.Size(290, 303);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnModify);
            this.Controls.Add(this.btnReSelect);
            this.Controls.Add(this.gpbDuct);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = System.Windows.Forms.ImeMode.On;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDuct";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.FrmDuct_Load);
            this.gpbDuct.ResumeLayout(false);
            this.gpbDuct.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gpbDuct;
        private System.Windows.Forms.CheckBox ckbDuctSysType;
        private System.Windows.Forms.CheckBox ckbOffsetLevel;
        private System.Windows.Forms.CheckBox ckbLevel;
        private System.Windows.Forms.CheckBox ckbHeight;
        private System.Windows.Forms.CheckBox ckbWidthorDiameter;
        private System.Windows.Forms.CheckBox ckbSectionType;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private Controls.HYTextBox txtSectionType;
        private System.Windows.Forms.ComboBox cmbLevel;
        private System.Windows.Forms.ComboBox cmbDuctSysType;
        private Controls.HYTextBox txtResistance;
        private Controls.HYTextBox txtAttrition;
        private Controls.HYTextBox txtSpeed;
        private Controls.HYTextBox txtFlux;
        private Controls.HYTextBox txtOffsetLevel;
        private Controls.HYTextBox txtHeight;
        private Controls.HYTextBox txtWidthorDiameter;
        private System.Windows.Forms.Button btnReSelect;
        private System.Windows.Forms.Button btnModify;
        private System.Windows.Forms.Button btnExit;
    }
}
