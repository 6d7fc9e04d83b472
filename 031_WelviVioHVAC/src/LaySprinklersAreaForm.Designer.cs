namespace WelviVio.HVAC
{
    partial class LaySprinklersAreaForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LaySprinklersAreaForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.cmbDanger = new System.Windows.Forms.ComboBox();
            this.hytbColDistanceSide = new System.Windows.Forms.TextBox();
            this.hytbSmallDistance = new System.Windows.Forms.TextBox();
            this.hytbColDistance = new System.Windows.Forms.TextBox();
            this.hytbRowDistanceSide = new System.Windows.Forms.TextBox();
            this.hytbRowDistance = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.rdoLimitDistance = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.hytbRatio = new WelviVio.Controls.HYTextBox();
            this.hytbColCount = new WelviVio.Controls.HYTextBox();
            this.hytbRowCount = new WelviVio.Controls.HYTextBox();
            this.rdoLimitNumber = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.ckbRadius = new System.Windows.Forms.CheckBox();
            this.hytbRadius = new WelviVio.Controls.HYTextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label10 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Location = new System.Drawing.Point(6, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(395, 208);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "矩形布置";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cmbDanger);
            this.groupBox3.Controls.Add(this.hytbColDistanceSide);
            this.groupBox3.Controls.Add(this.hytbSmallDistance);
            this.groupBox3.Controls.Add(this.hytbColDistance);
            this.groupBox3.Controls.Add(this.hytbRowDistanceSide);
            this.groupBox3.Controls.Add(this.hytbRowDistance);
            this.groupBox3.Controls.Add(this.label6);
            this.groupBox3.Controls.Add(this.label8);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.label9);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.rdoLimitDistance);
            this.groupBox3.Location = new System.Drawing.Point(170, 20);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(219, 182);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "  ";
            // 
            // cmbDanger
            // 
            this.cmbDanger.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDanger.Enabled = false;
            this.cmbDanger.FormattingEnabled = true;
            this.cmbDanger.Location = new System.Drawing.Point(105, 17);
            this.cmbDanger.Name = "cmbDanger";
            this.cmbDanger.Size = new System.Drawing.Size(108, 20);
            this.cmbDanger.TabIndex = 10;
            this.cmbDanger.SelectedIndexChanged += new System.EventHandler(this.cmbDanger_SelectedIndexChanged);
            // 
            // hytbColDistanceSide
            // 
            this.hytbColDistanceSide.Enabled = false;
            this.hytbColDistanceSide.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hytbColDistanceSide.Location = new System.Drawing.Point(105, 154);
            this.hytbColDistanceSide.Name = "hytbColDistanceSide";
            this.hytbColDistanceSide.Size = new System.Drawing.Size(108, 21);
            this.hytbColDistanceSide.TabIndex = 8;
            this.hytbColDistanceSide.Text = "500";
            this.hytbColDistanceSide.TextChanged += new System.EventHandler(this.hytbColDistanceSide_TextChanged);
            this.hytbColDistanceSide.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.hytbRowDistance_KeyPress);
            // 
            // hytbSmallDistance
            // 
            this.hytbSmallDistance.Enabled = false;
            this.hytbSmallDistance.ForeColor = System.Drawing.Color.Black;
            this.hytbSmallDistance.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hytbSmallDistance.Location = new System.Drawing.Point(105, 99);
            this.hytbSmallDistance.Name = "hytbSmallDistance";
            this.hytbSmallDistance.Size = new System.Drawing.Size(108, 21);
            this.hytbSmallDistance.TabIndex = 6;
            this.hytbSmallDistance.Text = "2400";
            this.hytbSmallDistance.TextChanged += new System.EventHandler(this.hytbSmallDistance_TextChanged);
            this.hytbSmallDistance.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.hytbRowDistance_KeyPress);
            // 
            // hytbColDistance
            // 
            this.hytbColDistance.Enabled = false;
            this.hytbColDistance.ForeColor = System.Drawing.Color.Black;
            this.hytbColDistance.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hytbColDistance.Location = new System.Drawing.Point(105, 72);
            this.hytbColDistance.Name = "hytbColDistance";
            this.hytbColDistance.Size = new System.Drawing.Size(108, 21);
            this.hytbColDistance.TabIndex = 6;
            this.hytbColDistance.Text = "3400";
            this.hytbColDistance.TextChanged += new System.EventHandler(this.hytbColDistance_TextChanged);
            this.hytbColDistance.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.hytbRowDistance_KeyPress);
            // 
            // hytbRowDistanceSide
            // 
            this.hytbRowDistanceSide.Enabled = false;
            this.hytbRowDistanceSide.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hytbRowDistanceSide.Location = new System.Drawing.Point(105, 127);
            this.hytbRowDistanceSide.Name = "hytbRowDistanceSide";
            this.hytbRowDistanceSide.Size = new System.Drawing.Size(108, 21);
            this.hytbRowDistanceSide.TabIndex = 7;
            this.hytbRowDistanceSide.Text = "500";
            this.hytbRowDistanceSide.TextChanged += new System.EventHandler(this.hytbRowDistanceSide_TextChanged);
            this.hytbRowDistanceSide.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.hytbRowDistance_KeyPress);
            // 
            // hytbRowDistance
            // 
            this.hytbRowDistance.Enabled = false;
            this.hytbRowDistance.ForeColor = System.Drawing.Color.Black;
            this.hytbRowDistance.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hytbRowDistance.Location = new System.Drawing.Point(105, 45);
            this.hytbRowDistance.Name = "hytbRowDistance";
            this.hytbRowDistance.Size = new System.Drawing.Size(108, 21);
            this.hytbRowDistance.TabIndex = 5;
            this.hytbRowDistance.Text = "3400";
            this.hytbRowDistance.TextChanged += new System.EventHandler(this.hytbRowDistance_TextChanged);
            this.hytbRowDistance.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.hytbRowDistance_KeyPress);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 157);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(101, 12);
            this.label6.TabIndex = 9;
            this.label6.Text = "最大列边距(mm)：";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(18, 103);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(89, 12);
            this.label8.TabIndex = 4;
            this.label8.Text = "最小间距(mm)：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 75);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(101, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "最大列间距(mm)：";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 130);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(101, 12);
            this.label7.TabIndex = 8;
            this.label7.Text = "最大行边距(mm)：";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(42, 22);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(65, 12);
            this.label9.TabIndex = 3;
            this.label9.Text = "危险等级：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 49);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(101, 12);
            this.label4.TabIndex = 3;
            this.label4.Text = "最大行间距(mm)：";
            // 
            // rdoLimitDistance
            // 
            this.rdoLimitDistance.AutoSize = true;
            this.rdoLimitDistance.Location = new System.Drawing.Point(8, 0);
            this.rdoLimitDistance.Name = "rdoLimitDistance";
            this.rdoLimitDistance.Size = new System.Drawing.Size(71, 16);
            this.rdoLimitDistance.TabIndex = 2;
            this.rdoLimitDistance.Text = "限定间距";
            this.rdoLimitDistance.UseVisualStyleBackColor = true;
            this.rdoLimitDistance.CheckedChanged += new System.EventHandler(this.rdoLimitDistance_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.groupBox4);
            this.groupBox2.Controls.Add(this.hytbColCount);
            this.groupBox2.Controls.Add(this.hytbRowCount);
            this.groupBox2.Controls.Add(this.rdoLimitNumber);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Location = new System.Drawing.Point(6, 20);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(158, 182);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "  ";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label5);
            this.groupBox4.Controls.Add(this.hytbRatio);
            this.groupBox4.Location = new System.Drawing.Point(5, 93);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(147, 77);
            this.groupBox4.TabIndex = 6;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "第一个喷头与边的距离";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(7, 17);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(113, 12);
            this.label5.TabIndex = 0;
            this.label5.Text = "和喷头间距的比值：";
            // 
            // hytbRatio
            // 
            this.hytbRatio.Efficacious = -1;
            this.hytbRatio.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hytbRatio.IsEmpty = false;
            this.hytbRatio.IsInputMinus = true;
            this.hytbRatio.IsInputPlus = false;
            this.hytbRatio.IsInt = WelviVio.Controls.NumberType.Double;
            this.hytbRatio.IsNumber = WelviVio.Controls.InputSelection.Number;
            this.hytbRatio.IsPositive = WelviVio.Controls.SymbolSelect.Positive;
            this.hytbRatio.IsRecord = true;
            this.hytbRatio.IsRemoveZero = true;
            this.hytbRatio.Location = new System.Drawing.Point(9, 44);
            this.hytbRatio.MostValue = new WelviVio.Controls.MostValue(0, 0);
            this.hytbRatio.Name = "hytbRatio";
            this.hytbRatio.Prefix = "";
            this.hytbRatio.Size = new System.Drawing.Size(111, 21);
            this.hytbRatio.TabIndex = 3;
            this.hytbRatio.Text = "0";
            // 
            // hytbColCount
            // 
            this.hytbColCount.Efficacious = -1;
            this.hytbColCount.ForeColor = System.Drawing.Color.Black;
            this.hytbColCount.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hytbColCount.IsEmpty = false;
            this.hytbColCount.IsInputMinus = true;
            this.hytbColCount.IsInputPlus = false;
            this.hytbColCount.IsInt = WelviVio.Controls.NumberType.Int;
            this.hytbColCount.IsNumber = WelviVio.Controls.InputSelection.Number;
            this.hytbColCount.IsPositive = WelviVio.Controls.SymbolSelect.Positive;
            this.hytbColCount.IsRecord = false;
            this.hytbColCount.IsRemoveZero = true;
            this.hytbColCount.Location = new System.Drawing.Point(50, 59);
            this.hytbColCount.MostValue = new WelviVio.Controls.MostValue(0, 0);
            this.hytbColCount.Name = "hytbColCount";
            this.hytbColCount.Prefix = "";
            this.hytbColCount.Size = new System.Drawing.Size(102, 21);
            this.hytbColCount.TabIndex = 1;
            this.hytbColCount.Text = "4";
            // 
            // hytbRowCount
            // 
            this.hytbRowCount.Efficacious = -1;
            this.hytbRowCount.ForeColor = System.Drawing.Color.Black;
            this.hytbRowCount.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hytbRowCount.IsEmpty = false;
            this.hytbRowCount.IsInputMinus = true;
            this.hytbRowCount.IsInputPlus = false;
            this.hytbRowCount.IsInt = WelviVio.Controls.NumberType.Int;
            this.hytbRowCount.IsNumber = WelviVio.Controls.InputSelection.Number;
            this.hytbRowCount.IsPositive = WelviVio.Controls.SymbolSelect.Positive;
            this.hytbRowCount.IsRecord = false;
            this.hytbRowCount.IsRemoveZero = true;
            this.hytbRowCount.Location = new System.Drawing.Point(50, 25);
            this.hytbRowCount.MostValue = new WelviVio.Controls.MostValue(0, 0);
            this.hytbRowCount.Name = "hytbRowCount";
            this.hytbRowCount.Prefix = "";
            this.hytbRowCount.Size = new System.Drawing.Size(102, 21);
            this.hytbRowCount.TabIndex = 0;
            this.hytbRowCount.Text = "4";
            // 
            // rdoLimitNumber
            // 
            this.rdoLimitNumber.AutoSize = true;
            this.rdoLimitNumber.Checked = true;
            this.rdoLimitNumber.Location = new System.Drawing.Point(8, 0);
            this.rdoLimitNumber.Name = "rdoLimitNumber";
            this.rdoLimitNumber.Size = new System.Drawing.Size(71, 16);
            this.rdoLimitNumber.TabIndex = 1;
            this.rdoLimitNumber.TabStop = true;
            this.rdoLimitNumber.Text = "限定个数";
            this.rdoLimitNumber.UseVisualStyleBackColor = true;
            this.rdoLimitNumber.CheckedChanged += new System.EventHandler(this.rdoLimitNumber_CheckedChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 62);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "列数：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "行数：";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.Location = new System.Drawing.Point(233, 228);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "布置";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(314, 228);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ckbRadius
            // 
            this.ckbRadius.AutoSize = true;
            this.ckbRadius.Location = new System.Drawing.Point(17, 232);
            this.ckbRadius.Name = "ckbRadius";
            this.ckbRadius.Size = new System.Drawing.Size(84, 16);
            this.ckbRadius.TabIndex = 2;
            this.ckbRadius.Text = "作用半径：";
            this.ckbRadius.UseVisualStyleBackColor = true;
            this.ckbRadius.Visible = false;
            // 
            // hytbRadius
            // 
            this.hytbRadius.Efficacious = -1;
            this.hytbRadius.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hytbRadius.IsEmpty = true;
            this.hytbRadius.IsInputMinus = true;
            this.hytbRadius.IsInputPlus = false;
            this.hytbRadius.IsInt = WelviVio.Controls.NumberType.Double;
            this.hytbRadius.IsNumber = WelviVio.Controls.InputSelection.Number;
            this.hytbRadius.IsPositive = WelviVio.Controls.SymbolSelect.Positive;
            this.hytbRadius.IsRecord = false;
            this.hytbRadius.IsRemoveZero = false;
            this.hytbRadius.Location = new System.Drawing.Point(92, 229);
            this.hytbRadius.MostValue = new WelviVio.Controls.MostValue(0, 0);
            this.hytbRadius.Name = "hytbRadius";
            this.hytbRadius.Prefix = "";
            this.hytbRadius.Size = new System.Drawing.Size(59, 21);
            this.hytbRadius.TabIndex = 4;
            this.hytbRadius.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = Properties.Resources.喷头矩形布置;
            this.pictureBox1.Location = new System.Drawing.Point(407, 45);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(180, 168);
            this.pictureBox1.TabIndex = 5;
            this.pictureBox1.TabStop = false;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(407, 23);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(77, 12);
            this.label10.TabIndex = 6;
            this.label10.Text = "间距示意图：";
            // 
            // LaySprinklersAreaForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(405, 268);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.hytbRadius);
            this.Controls.Add(this.ckbRadius);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "LaySprinklersAreaForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "喷头区域布置";
            this.Load += new System.EventHandler(this.LayAirTerminalAreaForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton rdoLimitDistance;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox hytbColDistance;
        private System.Windows.Forms.TextBox hytbRowDistance;
        private System.Windows.Forms.GroupBox groupBox4;
        private WelviVio.Controls.HYTextBox hytbColCount;
        private WelviVio.Controls.HYTextBox hytbRowCount;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label5;
        private WelviVio.Controls.HYTextBox hytbRatio;
        private System.Windows.Forms.TextBox hytbColDistanceSide;
        private System.Windows.Forms.TextBox hytbRowDistanceSide;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox ckbRadius;
        private WelviVio.Controls.HYTextBox hytbRadius;
        private System.Windows.Forms.RadioButton rdoLimitNumber;
        private System.Windows.Forms.TextBox hytbSmallDistance;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox cmbDanger;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label10;
    }
}
