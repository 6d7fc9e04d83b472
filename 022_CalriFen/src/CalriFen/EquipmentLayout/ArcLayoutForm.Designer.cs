namespace CalriFen.EquipmentLayout
{
    partial class ArcLayoutForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnParameter = new System.Windows.Forms.Button();
            this.cmbWireType = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.rbALine = new System.Windows.Forms.RadioButton();
            this.rbRLine = new System.Windows.Forms.RadioButton();
            this.rbNoLine = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rbAMiss = new System.Windows.Forms.RadioButton();
            this.rbRMiss = new System.Windows.Forms.RadioButton();
            this.rbNoMiss = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.nudMarginRate = new System.Windows.Forms.NumericUpDown();
            this.nudArcNum = new System.Windows.Forms.NumericUpDown();
            this.nudDiaNum = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.nudEquipAngle = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.gbEquiement = new System.Windows.Forms.GroupBox();
            this.tbLevelOffet = new System.Windows.Forms.TextBox();
            this.lbLevelOffet = new System.Windows.Forms.Label();
            this.cbSameCenter = new System.Windows.Forms.CheckBox();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMarginRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudArcNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDiaNum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudEquipAngle)).BeginInit();
            this.gbEquiement.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox3.Controls.Add(this.btnParameter);
            this.groupBox3.Controls.Add(this.cmbWireType);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Controls.Add(this.rbALine);
            this.groupBox3.Controls.Add(this.rbRLine);
            this.groupBox3.Controls.Add(this.rbNoLine);
            this.groupBox3.Location = new System.Drawing.Point(10, 248);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(162, 74);
            this.groupBox3.TabIndex = 7;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "连线方式";
            // 
            // btnParameter
            // 
            this.btnParameter.Location = new System.Drawing.Point(103, 42);
            this.btnParameter.Name = "btnParameter";
            this.btnParameter.Size = new System.Drawing.Size(51, 23);
            this.btnParameter.TabIndex = 7;
            this.btnParameter.Text = "参数..";
            this.btnParameter.UseVisualStyleBackColor = true;
            this.btnParameter.Click += new System.EventHandler(this.btnParameter_Click);
            // 
            // cmbWireType
            // 
            this.cmbWireType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbWireType.FormattingEnabled = true;
            this.cmbWireType.Items.AddRange(new object[] {
            "倒角",
            "弧"});
            this.cmbWireType.Location = new System.Drawing.Point(45, 43);
            this.cmbWireType.Name = "cmbWireType";
            this.cmbWireType.Size = new System.Drawing.Size(54, 20);
            this.cmbWireType.TabIndex = 6;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(9, 47);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 12);
            this.label5.TabIndex = 5;
            this.label5.Text = "导线：";
            // 
            // rbALine
            // 
            this.rbALine.AutoSize = true;
            this.rbALine.Location = new System.Drawing.Point(109, 21);
            this.rbALine.Name = "rbALine";
            this.rbALine.Size = new System.Drawing.Size(47, 16);
            this.rbALine.TabIndex = 0;
            this.rbALine.TabStop = true;
            this.rbALine.Text = "周向";
            this.rbALine.UseVisualStyleBackColor = true;
            this.rbALine.CheckedChanged += new System.EventHandler(this.rbALine_CheckedChanged);
            // 
            // rbRLine
            // 
            this.rbRLine.AutoSize = true;
            this.rbRLine.Location = new System.Drawing.Point(54, 21);
            this.rbRLine.Name = "rbRLine";
            this.rbRLine.Size = new System.Drawing.Size(47, 16);
            this.rbRLine.TabIndex = 0;
            this.rbRLine.TabStop = true;
            this.rbRLine.Text = "径向";
            this.rbRLine.UseVisualStyleBackColor = true;
            this.rbRLine.CheckedChanged += new System.EventHandler(this.rbRLine_CheckedChanged);
            // 
            // rbNoLine
            // 
            this.rbNoLine.AutoSize = true;
            this.rbNoLine.Location = new System.Drawing.Point(11, 21);
            this.rbNoLine.Name = "rbNoLine";
            this.rbNoLine.Size = new System.Drawing.Size(35, 16);
            this.rbNoLine.TabIndex = 0;
            this.rbNoLine.TabStop = true;
            this.rbNoLine.Text = "无";
            this.rbNoLine.UseVisualStyleBackColor = true;
            this.rbNoLine.CheckedChanged += new System.EventHandler(this.rbNoLine_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox2.Controls.Add(this.rbAMiss);
            this.groupBox2.Controls.Add(this.rbRMiss);
            this.groupBox2.Controls.Add(this.rbNoMiss);
            this.groupBox2.Location = new System.Drawing.Point(10, 194);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(162, 47);
            this.groupBox2.TabIndex = 6;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "错位方式";
            // 
            // rbAMiss
            // 
            this.rbAMiss.AutoSize = true;
            this.rbAMiss.Location = new System.Drawing.Point(109, 21);
            this.rbAMiss.Name = "rbAMiss";
            this.rbAMiss.Size = new System.Drawing.Size(47, 16);
            this.rbAMiss.TabIndex = 0;
            this.rbAMiss.TabStop = true;
            this.rbAMiss.Text = "周向";
            this.rbAMiss.UseVisualStyleBackColor = true;
            this.rbAMiss.CheckedChanged += new System.EventHandler(this.rbAMiss_CheckedChanged);
            // 
            // rbRMiss
            // 
            this.rbRMiss.AutoSize = true;
            this.rbRMiss.Location = new System.Drawing.Point(54, 21);
            this.rbRMiss.Name = "rbRMiss";
            this.rbRMiss.Size = new System.Drawing.Size(47, 16);
            this.rbRMiss.TabIndex = 0;
            this.rbRMiss.TabStop = true;
            this.rbRMiss.Text = "径向";
            this.rbRMiss.UseVisualStyleBackColor = true;
            this.rbRMiss.CheckedChanged += new System.EventHandler(this.rbRMiss_CheckedChanged);
            // 
            // rbNoMiss
            // 
            this.rbNoMiss.AutoSize = true;
            this.rbNoMiss.Location = new System.Drawing.Point(11, 21);
            this.rbNoMiss.Name = "rbNoMiss";
            this.rbNoMiss.Size = new System.Drawing.Size(35, 16);
            this.rbNoMiss.TabIndex = 0;
            this.rbNoMiss.TabStop = true;
            this.rbNoMiss.Text = "无";
            this.rbNoMiss.UseVisualStyleBackColor = true;
            this.rbNoMiss.CheckedChanged += new System.EventHandler(this.rbNoMiss_CheckedChanged);
            this.rbNoMiss.MouseLeave += new System.EventHandler(this.rbNoMiss_MouseLeave);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.nudMarginRate);
            this.groupBox1.Controls.Add(this.nudArcNum);
            this.groupBox1.Controls.Add(this.nudDiaNum);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(10, 9);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(162, 99);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "设置";
            // 
            // nudMarginRate
            // 
            this.nudMarginRate.DecimalPlaces = 1;
            this.nudMarginRate.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nudMarginRate.Location = new System.Drawing.Point(75, 69);
            this.nudMarginRate.Name = "nudMarginRate";
            this.nudMarginRate.Size = new System.Drawing.Size(76, 21);
            this.nudMarginRate.TabIndex = 1;
            this.nudMarginRate.Value = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            // 
            // nudArcNum
            // 
            this.nudArcNum.Location = new System.Drawing.Point(75, 43);
            this.nudArcNum.Name = "nudArcNum";
            this.nudArcNum.Size = new System.Drawing.Size(76, 21);
            this.nudArcNum.TabIndex = 1;
            this.nudArcNum.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.nudArcNum.ValueChanged += new System.EventHandler(this.nudArcNum_ValueChanged);
            // 
            // nudDiaNum
            // 
            this.nudDiaNum.Location = new System.Drawing.Point(75, 17);
            this.nudDiaNum.Name = "nudDiaNum";
            this.nudDiaNum.Size = new System.Drawing.Size(76, 21);
            this.nudDiaNum.TabIndex = 1;
            this.nudDiaNum.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.nudDiaNum.ValueChanged += new System.EventHandler(this.nudDiaNum_ValueChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(9, 73);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 0;
            this.label4.Text = "边 距 比：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "周向数量：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "径向数量：";
            // 
            // nudEquipAngle
            // 
            this.nudEquipAngle.Location = new System.Drawing.Point(75, 17);
            this.nudEquipAngle.Name = "nudEquipAngle";
            this.nudEquipAngle.Size = new System.Drawing.Size(76, 21);
            this.nudEquipAngle.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 21);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "设备角度：";
            // 
            // gbEquiement
            // 
            this.gbEquiement.Controls.Add(this.tbLevelOffet);
            this.gbEquiement.Controls.Add(this.lbLevelOffet);
            this.gbEquiement.Controls.Add(this.label3);
            this.gbEquiement.Controls.Add(this.nudEquipAngle);
            this.gbEquiement.Location = new System.Drawing.Point(10, 114);
            this.gbEquiement.Name = "gbEquiement";
            this.gbEquiement.Size = new System.Drawing.Size(162, 73);
            this.gbEquiement.TabIndex = 9;
            this.gbEquiement.TabStop = false;
            this.gbEquiement.Text = "设备";
            // 
            // tbLevelOffet
            // 
            this.tbLevelOffet.Location = new System.Drawing.Point(75, 43);
            this.tbLevelOffet.Name = "tbLevelOffet";
            this.tbLevelOffet.Size = new System.Drawing.Size(76, 21);
            this.tbLevelOffet.TabIndex = 3;
            this.tbLevelOffet.Text = "3000";
            this.tbLevelOffet.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbLevelOffet_KeyPress);
            // 
            // lbLevelOffet
            // 
            this.lbLevelOffet.AutoSize = true;
            this.lbLevelOffet.Location = new System.Drawing.Point(9, 47);
            this.lbLevelOffet.Name = "lbLevelOffet";
            this.lbLevelOffet.Size = new System.Drawing.Size(65, 12);
            this.lbLevelOffet.TabIndex = 2;
            this.lbLevelOffet.Text = "标高(mm)：";
            // 
            // cbSameCenter
            // 
            this.cbSameCenter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbSameCenter.AutoSize = true;
            this.cbSameCenter.Checked = true;
            this.cbSameCenter.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbSameCenter.Enabled = false;
            this.cbSameCenter.Location = new System.Drawing.Point(16, 190);
            this.cbSameCenter.Name = "cbSameCenter";
            this.cbSameCenter.Size = new System.Drawing.Size(72, 16);
            this.cbSameCenter.TabIndex = 8;
            this.cbSameCenter.Text = "两弧同心";
            this.cbSameCenter.UseVisualStyleBackColor = true;
            this.cbSameCenter.Visible = false;
            // 
            // ArcLayoutForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(182, 331);
            this.Controls.Add(this.gbEquiement);
            this.Controls.Add(this.cbSameCenter);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ArcLayoutForm";
            this.Text = "扇形布置";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ArcLayoutForm_FormClosed);
            this.Load += new System.EventHandler(this.ArcLayoutForm_Load);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMarginRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudArcNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDiaNum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudEquipAngle)).EndInit();
            this.gbEquiement.ResumeLayout(false);
            this.gbEquiement.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label5;
        public System.Windows.Forms.RadioButton rbALine;
        public System.Windows.Forms.RadioButton rbRLine;
        public System.Windows.Forms.RadioButton rbNoLine;
        private System.Windows.Forms.GroupBox groupBox2;
        public System.Windows.Forms.RadioButton rbAMiss;
        public System.Windows.Forms.RadioButton rbRMiss;
        public System.Windows.Forms.RadioButton rbNoMiss;
        private System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.NumericUpDown nudMarginRate;
        public System.Windows.Forms.NumericUpDown nudEquipAngle;
        public System.Windows.Forms.NumericUpDown nudArcNum;
        public System.Windows.Forms.NumericUpDown nudDiaNum;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.Button btnParameter;
        public System.Windows.Forms.GroupBox gbEquiement;
        public System.Windows.Forms.TextBox tbLevelOffet;
        public System.Windows.Forms.Label lbLevelOffet;
        public System.Windows.Forms.ComboBox cmbWireType;
        public System.Windows.Forms.CheckBox cbSameCenter;
        public static double elevator = 0;
    }
}
