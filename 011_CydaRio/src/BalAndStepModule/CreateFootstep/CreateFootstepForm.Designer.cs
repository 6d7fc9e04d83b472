namespace CydaRio.BalAndStepModule.CreateFootstep
{
    partial class CreateFootstepForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateFootstepForm));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbTopLevel = new System.Windows.Forms.ComboBox();
            this.cmbBottomLevel = new System.Windows.Forms.ComboBox();
            this.tbTopElevation = new System.Windows.Forms.TextBox();
            this.tbBottomElevation = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.tbStepHeight = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tbStepWidth = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.nudStepCount = new System.Windows.Forms.NumericUpDown();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.btnFreedom = new System.Windows.Forms.Button();
            this.btnBow = new System.Windows.Forms.Button();
            this.btnRect3 = new System.Windows.Forms.Button();
            this.btnRect2 = new System.Windows.Forms.Button();
            this.btnRect1 = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tbPlatformWidth = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdbPickPoint = new System.Windows.Forms.RadioButton();
            this.rdbInput = new System.Windows.Forms.RadioButton();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudStepCount)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 27);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "顶标高";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 55);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "底标高";
            // 
            // cmbTopLevel
            // 
            this.cmbTopLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTopLevel.FormattingEnabled = true;
            this.cmbTopLevel.Location = new System.Drawing.Point(60, 23);
            this.cmbTopLevel.Name = "cmbTopLevel";
            this.cmbTopLevel.Size = new System.Drawing.Size(75, 20);
            this.cmbTopLevel.TabIndex = 2;
            this.cmbTopLevel.SelectedIndexChanged += new System.EventHandler(this.cmbTopLevel_SelectedIndexChanged);
            // 
            // cmbBottomLevel
            // 
            this.cmbBottomLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBottomLevel.FormattingEnabled = true;
            this.cmbBottomLevel.Location = new System.Drawing.Point(60, 51);
            this.cmbBottomLevel.Name = "cmbBottomLevel";
            this.cmbBottomLevel.Size = new System.Drawing.Size(75, 20);
            this.cmbBottomLevel.TabIndex = 3;
            this.cmbBottomLevel.SelectedIndexChanged += new System.EventHandler(this.cmbBottomLevel_SelectedIndexChanged);
            // 
            // tbTopElevation
            // 
            this.tbTopElevation.Location = new System.Drawing.Point(144, 23);
            this.tbTopElevation.Name = "tbTopElevation";
            this.tbTopElevation.Size = new System.Drawing.Size(40, 21);
            this.tbTopElevation.TabIndex = 4;
            this.tbTopElevation.TextChanged += new System.EventHandler(this.tbTopElevation_TextChanged);
            this.tbTopElevation.Validating += new System.ComponentModel.CancelEventHandler(this.tbTopElevation_Validating);
            // 
            // tbBottomElevation
            // 
            this.tbBottomElevation.Location = new System.Drawing.Point(144, 51);
            this.tbBottomElevation.Name = "tbBottomElevation";
            this.tbBottomElevation.Size = new System.Drawing.Size(40, 21);
            this.tbBottomElevation.TabIndex = 5;
            this.tbBottomElevation.TextChanged += new System.EventHandler(this.tbBottomElevation_TextChanged);
            this.tbBottomElevation.Validating += new System.ComponentModel.CancelEventHandler(this.tbBottomElevation_Validating);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(189, 27);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(11, 12);
            this.label3.TabIndex = 6;
            this.label3.Text = "m";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(189, 55);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(11, 12);
            this.label4.TabIndex = 7;
            this.label4.Text = "m";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(24, 57);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 12);
            this.label6.TabIndex = 11;
            this.label6.Text = "踏步高度";
            // 
            // tbStepHeight
            // 
            this.tbStepHeight.Location = new System.Drawing.Point(82, 52);
            this.tbStepHeight.Name = "tbStepHeight";
            this.tbStepHeight.ReadOnly = true;
            this.tbStepHeight.Size = new System.Drawing.Size(75, 21);
            this.tbStepHeight.TabIndex = 13;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(24, 85);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(53, 12);
            this.label9.TabIndex = 16;
            this.label9.Text = "踏步宽度";
            // 
            // tbStepWidth
            // 
            this.tbStepWidth.Location = new System.Drawing.Point(82, 80);
            this.tbStepWidth.Name = "tbStepWidth";
            this.tbStepWidth.Size = new System.Drawing.Size(75, 21);
            this.tbStepWidth.TabIndex = 18;
            this.tbStepWidth.Validating += new System.ComponentModel.CancelEventHandler(this.tbStepWidth_Validating);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(160, 82);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(17, 12);
            this.label11.TabIndex = 20;
            this.label11.Text = "mm";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(36, 29);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(41, 12);
            this.label7.TabIndex = 12;
            this.label7.Text = "踏步数";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(160, 54);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(17, 12);
            this.label12.TabIndex = 21;
            this.label12.Text = "mm";
            // 
            // nudStepCount
            // 
            this.nudStepCount.Location = new System.Drawing.Point(82, 24);
            this.nudStepCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudStepCount.Name = "nudStepCount";
            this.nudStepCount.Size = new System.Drawing.Size(75, 21);
            this.nudStepCount.TabIndex = 22;
            this.nudStepCount.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudStepCount.ValueChanged += new System.EventHandler(this.nudStepCount_ValueChanged);
            this.nudStepCount.Validating += new System.ComponentModel.CancelEventHandler(this.nudStepCount_Validating);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.nudStepCount);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Controls.Add(this.tbStepHeight);
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.tbStepWidth);
            this.groupBox3.Location = new System.Drawing.Point(225, 5);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(202, 118);
            this.groupBox3.TabIndex = 24;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "踏步参数";
            // 
            // btnFreedom
            // 
            this.btnFreedom.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnFreedom.Image = ((System.Drawing.Image)(resources.GetObject("btnFreedom.Image")));
            this.btnFreedom.Location = new System.Drawing.Point(353, 145);
            this.btnFreedom.Name = "btnFreedom";
            this.btnFreedom.Size = new System.Drawing.Size(25, 23);
            this.btnFreedom.TabIndex = 29;
            this.btnFreedom.UseVisualStyleBackColor = true;
            this.btnFreedom.Click += new System.EventHandler(this.btnFreedom_Click);
            // 
            // btnBow
            // 
            this.btnBow.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnBow.Image = ((System.Drawing.Image)(resources.GetObject("btnBow.Image")));
            this.btnBow.Location = new System.Drawing.Point(321, 145);
            this.btnBow.Name = "btnBow";
            this.btnBow.Size = new System.Drawing.Size(25, 23);
            this.btnBow.TabIndex = 28;
            this.btnBow.UseVisualStyleBackColor = true;
            this.btnBow.Click += new System.EventHandler(this.btnBow_Click);
            // 
            // btnRect3
            // 
            this.btnRect3.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnRect3.Image = ((System.Drawing.Image)(resources.GetObject("btnRect3.Image")));
            this.btnRect3.Location = new System.Drawing.Point(289, 145);
            this.btnRect3.Name = "btnRect3";
            this.btnRect3.Size = new System.Drawing.Size(25, 23);
            this.btnRect3.TabIndex = 27;
            this.btnRect3.UseVisualStyleBackColor = true;
            this.btnRect3.Click += new System.EventHandler(this.btnRect3_Click);
            // 
            // btnRect2
            // 
            this.btnRect2.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnRect2.Image = ((System.Drawing.Image)(resources.GetObject("btnRect2.Image")));
            this.btnRect2.Location = new System.Drawing.Point(257, 145);
            this.btnRect2.Name = "btnRect2";
            this.btnRect2.Size = new System.Drawing.Size(25, 23);
            this.btnRect2.TabIndex = 26;
            this.btnRect2.UseVisualStyleBackColor = true;
            this.btnRect2.Click += new System.EventHandler(this.btnRect2_Click);
            // 
            // btnRect1
            // 
            this.btnRect1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnRect1.Image = ((System.Drawing.Image)(resources.GetObject("btnRect1.Image")));
            this.btnRect1.Location = new System.Drawing.Point(225, 145);
            this.btnRect1.Name = "btnRect1";
            this.btnRect1.Size = new System.Drawing.Size(25, 23);
            this.btnRect1.TabIndex = 25;
            this.btnRect1.UseVisualStyleBackColor = true;
            this.btnRect1.Click += new System.EventHandler(this.btnRect1_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.cmbTopLevel);
            this.groupBox2.Controls.Add(this.cmbBottomLevel);
            this.groupBox2.Controls.Add(this.tbTopElevation);
            this.groupBox2.Controls.Add(this.tbBottomElevation);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Location = new System.Drawing.Point(8, 5);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(203, 83);
            this.groupBox2.TabIndex = 23;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "顶底高程";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(178, 28);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(17, 12);
            this.label10.TabIndex = 32;
            this.label10.Text = "mm";
            // 
            // tbPlatformWidth
            // 
            this.tbPlatformWidth.Location = new System.Drawing.Point(97, 23);
            this.tbPlatformWidth.Name = "tbPlatformWidth";
            this.tbPlatformWidth.Size = new System.Drawing.Size(75, 21);
            this.tbPlatformWidth.TabIndex = 31;
            this.tbPlatformWidth.Validating += new System.ComponentModel.CancelEventHandler(this.tbPlatformWidth_Validating);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdbPickPoint);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.rdbInput);
            this.groupBox1.Controls.Add(this.tbPlatformWidth);
            this.groupBox1.Location = new System.Drawing.Point(8, 90);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(203, 80);
            this.groupBox1.TabIndex = 33;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "底部平台宽度";
            // 
            // rdbPickPoint
            // 
            this.rdbPickPoint.AutoSize = true;
            this.rdbPickPoint.Location = new System.Drawing.Point(20, 52);
            this.rdbPickPoint.Name = "rdbPickPoint";
            this.rdbPickPoint.Size = new System.Drawing.Size(71, 16);
            this.rdbPickPoint.TabIndex = 1;
            this.rdbPickPoint.Text = "图上选取";
            this.rdbPickPoint.UseVisualStyleBackColor = true;
            // 
            // rdbInput
            // 
            this.rdbInput.AutoSize = true;
            this.rdbInput.Checked = true;
            this.rdbInput.Location = new System.Drawing.Point(20, 25);
            this.rdbInput.Name = "rdbInput";
            this.rdbInput.Size = new System.Drawing.Size(71, 16);
            this.rdbInput.TabIndex = 0;
            this.rdbInput.TabStop = true;
            this.rdbInput.Text = "界面输入";
            this.rdbInput.UseVisualStyleBackColor = true;
            this.rdbInput.CheckedChanged += new System.EventHandler(this.rdbInput_CheckedChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
            this.btnCancel.Location = new System.Drawing.Point(403, 145);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(25, 23);
            this.btnCancel.TabIndex = 34;
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // CreateFootstepForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(435, 182);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnFreedom);
            this.Controls.Add(this.btnBow);
            this.Controls.Add(this.btnRect3);
            this.Controls.Add(this.btnRect2);
            this.Controls.Add(this.btnRect1);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateFootstepForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "绘制台阶";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CreateFootstepForm_FormClosing);
            this.Load += new System.EventHandler(this.CreateFootstepForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudStepCount)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbTopLevel;
        private System.Windows.Forms.ComboBox cmbBottomLevel;
        private System.Windows.Forms.TextBox tbTopElevation;
        private System.Windows.Forms.TextBox tbBottomElevation;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tbStepHeight;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox tbStepWidth;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.NumericUpDown nudStepCount;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button btnFreedom;
        private System.Windows.Forms.Button btnBow;
        private System.Windows.Forms.Button btnRect3;
        private System.Windows.Forms.Button btnRect2;
        private System.Windows.Forms.Button btnRect1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox tbPlatformWidth;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rdbPickPoint;
        private System.Windows.Forms.RadioButton rdbInput;
        private System.Windows.Forms.Button btnCancel;
    }
}
