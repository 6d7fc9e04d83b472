namespace WelviVio.HVAC
{
    partial class LayAirTerminalAreaForm
    {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayAirTerminalAreaForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.hytbColDistanceSide = new Controls.HYTextBox();
            this.hytbRowDistanceSide = new Controls.HYTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.hytbColDistance = new Controls.HYTextBox();
            this.hytbRowDistance = new Controls.HYTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.rdoLimitDistance = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.hytbRatio = new Controls.HYTextBox();
            this.hytbColCount = new Controls.HYTextBox();
            this.hytbRowCount = new Controls.HYTextBox();
            this.rdoLimitNumber = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.ckbRadius = new System.Windows.Forms.CheckBox();
            this.hytbRadius = new Controls.HYTextBox();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.groupBox3);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Location = new System.Drawing.Point(6, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(324, 182);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "矩形布置";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.groupBox5);
            this.groupBox3.Controls.Add(this.hytbColDistance);
            this.groupBox3.Controls.Add(this.hytbRowDistance);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.rdoLimitDistance);
            this.groupBox3.Location = new System.Drawing.Point(153, 20);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(165, 155);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "  ";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.hytbColDistanceSide);
            this.groupBox5.Controls.Add(this.hytbRowDistanceSide);
            this.groupBox5.Controls.Add(this.label6);
            this.groupBox5.Controls.Add(this.label7);
            this.groupBox5.Location = new System.Drawing.Point(6, 73);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(153, 77);
            this.groupBox5.TabIndex = 8;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "第一个风口与边的距离";
            // 
            // hytbColDistanceSide
            // 
            this.hytbColDistanceSide.Efficacious = -1;
            this.hytbColDistanceSide.Enabled = false;
            this.hytbColDistanceSide.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hytbColDistanceSide.IsEmpty = false;
            this.hytbColDistanceSide.IsInt = WelviVio.Controls.NumberType.UnInt;
            this.hytbColDistanceSide.IsNumber = WelviVio.Controls.InputSelection.Number;
            this.hytbColDistanceSide.IsPositive = WelviVio.Controls.SymbolSelect.Positive;
            this.hytbColDistanceSide.IsRemoveZero = true;
            this.hytbColDistanceSide.Location = new System.Drawing.Point(74, 45);
            this.hytbColDistanceSide.MostValue = new Controls.MostValue(0D, 0D);
            this.hytbColDistanceSide.Name = "hytbColDistanceSide";
            this.hytbColDistanceSide.Prefix = "";
            this.hytbColDistanceSide.Size = new System.Drawing.Size(70, 21);
            this.hytbColDistanceSide.TabIndex = 8;
            this.hytbColDistanceSide.Text = "1000";
            // 
            // hytbRowDistanceSide
            // 
            this.hytbRowDistanceSide.Efficacious = -1;
            this.hytbRowDistanceSide.Enabled = false;
            this.hytbRowDistanceSide.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hytbRowDistanceSide.IsEmpty = false;
            this.hytbRowDistanceSide.IsInt = WelviVio.Controls.NumberType.UnInt;
            this.hytbRowDistanceSide.IsNumber = WelviVio.Controls.InputSelection.Number;
            this.hytbRowDistanceSide.IsPositive = WelviVio.Controls.SymbolSelect.Positive;
            this.hytbRowDistanceSide.IsRemoveZero = true;
            this.hytbRowDistanceSide.Location = new System.Drawing.Point(74, 20);
            this.hytbRowDistanceSide.MostValue = new Controls.MostValue(0D, 0D);
            this.hytbRowDistanceSide.Name = "hytbRowDistanceSide";
            this.hytbRowDistanceSide.Prefix = "";
            this.hytbRowDistanceSide.Size = new System.Drawing.Size(70, 21);
            this.hytbRowDistanceSide.TabIndex = 7;
            this.hytbRowDistanceSide.Text = "1000";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(5, 49);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(77, 12);
            this.label6.TabIndex = 9;
            this.label6.Text = "列边距(mm)：";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(4, 24);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(77, 12);
            this.label7.TabIndex = 8;
            this.label7.Text = "行边距(mm)：";
            // 
            // hytbColDistance
            // 
            this.hytbColDistance.Efficacious = -1;
            this.hytbColDistance.Enabled = false;
            this.hytbColDistance.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hytbColDistance.IsEmpty = false;
            this.hytbColDistance.IsInt = WelviVio.Controls.NumberType.UnInt;
            this.hytbColDistance.IsNumber = WelviVio.Controls.InputSelection.Number;
            this.hytbColDistance.IsPositive = WelviVio.Controls.SymbolSelect.Positive;
            this.hytbColDistance.IsRemoveZero = true;
            this.hytbColDistance.Location = new System.Drawing.Point(80, 45);
            this.hytbColDistance.MostValue = new Controls.MostValue(10D, 20000D);
            this.hytbColDistance.Name = "hytbColDistance";
            this.hytbColDistance.Prefix = "";
            this.hytbColDistance.Size = new System.Drawing.Size(70, 21);
            this.hytbColDistance.TabIndex = 6;
            this.hytbColDistance.Text = "2000";
            // 
            // hytbRowDistance
            // 
            this.hytbRowDistance.Efficacious = -1;
            this.hytbRowDistance.Enabled = false;
            this.hytbRowDistance.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hytbRowDistance.IsEmpty = false;
            this.hytbRowDistance.IsInt = WelviVio.Controls.NumberType.UnInt;
            this.hytbRowDistance.IsNumber = WelviVio.Controls.InputSelection.Number;
            this.hytbRowDistance.IsPositive = WelviVio.Controls.SymbolSelect.Positive;
            this.hytbRowDistance.IsRemoveZero = true;
            this.hytbRowDistance.Location = new System.Drawing.Point(80, 20);
            this.hytbRowDistance.MostValue = new Controls.MostValue(10D, 20000D);
            this.hytbRowDistance.Name = "hytbRowDistance";
            this.hytbRowDistance.Prefix = "";
            this.hytbRowDistance.Size = new System.Drawing.Size(70, 21);
            this.hytbRowDistance.TabIndex = 5;
            this.hytbRowDistance.Text = "2000";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 49);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "列间距(mm)：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 24);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 12);
            this.label4.TabIndex = 3;
            this.label4.Text = "行间距(mm)：";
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
            this.groupBox2.Size = new System.Drawing.Size(141, 155);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "  ";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label5);
            this.groupBox4.Controls.Add(this.hytbRatio);
            this.groupBox4.Location = new System.Drawing.Point(5, 73);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(129, 77);
            this.groupBox4.TabIndex = 6;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "首个风口与边的距离";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(7, 23);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(113, 12);
            this.label5.TabIndex = 0;
            this.label5.Text = "和风口间距的比值：";
            // 
            // hytbRatio
            // 
            this.hytbRatio.Efficacious = -1;
            this.hytbRatio.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hytbRatio.IsEmpty = false;
            this.hytbRatio.IsInt = WelviVio.Controls.NumberType.UnInt;
            this.hytbRatio.IsNumber = WelviVio.Controls.InputSelection.Number;
            this.hytbRatio.IsPositive = WelviVio.Controls.SymbolSelect.Positive;
            this.hytbRatio.IsRemoveZero = true;
            this.hytbRatio.Location = new System.Drawing.Point(9, 44);
            this.hytbRatio.MostValue = new Controls.MostValue(0D, 0D);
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
            this.hytbColCount.IsInt = WelviVio.Controls.NumberType.Int;
            this.hytbColCount.IsNumber = WelviVio.Controls.InputSelection.Number;
            this.hytbColCount.IsPositive = WelviVio.Controls.SymbolSelect.Positive;
            this.hytbColCount.IsRemoveZero = true;
            this.hytbColCount.Location = new System.Drawing.Point(45, 45);
            this.hytbColCount.MostValue = new Controls.MostValue(1D, 100D);
            this.hytbColCount.Name = "hytbColCount";
            this.hytbColCount.Prefix = "";
            this.hytbColCount.Size = new System.Drawing.Size(80, 21);
            this.hytbColCount.TabIndex = 1;
            this.hytbColCount.Text = "4";
            // 
            // hytbRowCount
            // 
            this.hytbRowCount.Efficacious = -1;
            this.hytbRowCount.ForeColor = System.Drawing.Color.Black;
            this.hytbRowCount.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hytbRowCount.IsEmpty = false;
            this.hytbRowCount.IsInt = WelviVio.Controls.NumberType.Int;
            this.hytbRowCount.IsNumber = WelviVio.Controls.InputSelection.Number;
            this.hytbRowCount.IsPositive = WelviVio.Controls.SymbolSelect.Positive;
            this.hytbRowCount.IsRemoveZero = true;
            this.hytbRowCount.Location = new System.Drawing.Point(45, 20);
            this.hytbRowCount.MostValue = new Controls.MostValue(1D, 100D);
            this.hytbRowCount.Name = "hytbRowCount";
            this.hytbRowCount.Prefix = "";
            this.hytbRowCount.Size = new System.Drawing.Size(80, 21);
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
            this.label2.Location = new System.Drawing.Point(8, 48);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "列数：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "行数：";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(168, 196);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(249, 196);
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
            this.ckbRadius.Location = new System.Drawing.Point(12, 200);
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
            this.hytbRadius.IsInt = WelviVio.Controls.NumberType.UnInt;
            this.hytbRadius.IsNumber = WelviVio.Controls.InputSelection.Number;
            this.hytbRadius.IsPositive = WelviVio.Controls.SymbolSelect.Positive;
            this.hytbRadius.IsRemoveZero = false;
            this.hytbRadius.Location = new System.Drawing.Point(87, 197);
            this.hytbRadius.MostValue = new Controls.MostValue(0D, 0D);
            this.hytbRadius.Name = "hytbRadius";
            this.hytbRadius.Prefix = "";
            this.hytbRadius.Size = new System.Drawing.Size(59, 21);
            this.hytbRadius.TabIndex = 4;
            this.hytbRadius.Visible = false;
            // 
            // LayAirTerminalAreaForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(336, 228);
            this.Controls.Add(this.hytbRadius);
            this.Controls.Add(this.ckbRadius);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LayAirTerminalAreaForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "风口区域布置";
            this.Load += new System.EventHandler(this.LayAirTerminalAreaForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
