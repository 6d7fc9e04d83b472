namespace WelviVio.HVAC
{
    partial class LayAirTerminalMidForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayAirTerminalMidForm));
            this.label3 = new System.Windows.Forms.Label();
            this.hytbBottomDistance = new WelviVio.Controls.HYTextBox();
            this.hytbColCount = new WelviVio.Controls.HYTextBox();
            this.hytbTopDistance = new WelviVio.Controls.HYTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.hytbRightDistance = new WelviVio.Controls.HYTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.hytbLeftDistance = new WelviVio.Controls.HYTextBox();
            this.hytbRowCount = new WelviVio.Controls.HYTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpGrid = new System.Windows.Forms.TabPage();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tpDistance = new System.Windows.Forms.TabPage();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.label13 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.hytbCol = new WelviVio.Controls.HYTextBox();
            this.hytbRow = new WelviVio.Controls.HYTextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tpGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.tpDistance.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(170, 140);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 11;
            this.label3.Text = "底边距(mm)：";
            // 
            // hytbBottomDistance
            // 
            this.hytbBottomDistance.Efficacious = -1;
            this.hytbBottomDistance.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hytbBottomDistance.IsEmpty = false;
            this.hytbBottomDistance.IsInputMinus = true;
            this.hytbBottomDistance.IsInputPlus = false;
            this.hytbBottomDistance.IsInt = WelviVio.Controls.NumberType.Float;
            this.hytbBottomDistance.IsNumber = WelviVio.Controls.InputSelection.Numeric;
            this.hytbBottomDistance.IsPositive = WelviVio.Controls.SymbolSelect.Positive;
            this.hytbBottomDistance.IsRecord = false;
            this.hytbBottomDistance.IsRemoveZero = true;
            this.hytbBottomDistance.Location = new System.Drawing.Point(250, 140);
            this.hytbBottomDistance.MostValue = new WelviVio.Controls.MostValue(0D, 0D);
            this.hytbBottomDistance.Name = "hytbBottomDistance";
            this.hytbBottomDistance.Prefix = "";
            this.hytbBottomDistance.Size = new System.Drawing.Size(76, 21);
            this.hytbBottomDistance.TabIndex = 13;
            this.hytbBottomDistance.Text = "2000";
            // 
            // hytbColCount
            // 
            this.hytbColCount.Efficacious = -1;
            this.hytbColCount.ForeColor = System.Drawing.Color.Black;
            this.hytbColCount.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hytbColCount.IsEmpty = false;
            this.hytbColCount.IsInputMinus = true;
            this.hytbColCount.IsInputPlus = false;
            this.hytbColCount.IsInt = WelviVio.Controls.NumberType.Positive;
            this.hytbColCount.IsNumber = WelviVio.Controls.InputSelection.Numeric;
            this.hytbColCount.IsPositive = WelviVio.Controls.SymbolSelect.Positive;
            this.hytbColCount.IsRecord = false;
            this.hytbColCount.IsRemoveZero = true;
            this.hytbColCount.Location = new System.Drawing.Point(250, 34);
            this.hytbColCount.MostValue = new WelviVio.Controls.MostValue(1D, 100D);
            this.hytbColCount.Name = "hytbColCount";
            this.hytbColCount.Prefix = "";
            this.hytbColCount.Size = new System.Drawing.Size(76, 21);
            this.hytbColCount.TabIndex = 1;
            this.hytbColCount.Text = "4";
            // 
            // hytbTopDistance
            // 
            this.hytbTopDistance.Efficacious = -1;
            this.hytbTopDistance.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hytbTopDistance.IsEmpty = false;
            this.hytbTopDistance.IsInputMinus = true;
            this.hytbTopDistance.IsInputPlus = false;
            this.hytbTopDistance.IsInt = WelviVio.Controls.NumberType.Float;
            this.hytbTopDistance.IsNumber = WelviVio.Controls.InputSelection.Numeric;
            this.hytbTopDistance.IsPositive = WelviVio.Controls.SymbolSelect.Positive;
            this.hytbTopDistance.IsRecord = false;
            this.hytbTopDistance.IsRemoveZero = true;
            this.hytbTopDistance.Location = new System.Drawing.Point(250, 113);
            this.hytbTopDistance.MostValue = new WelviVio.Controls.MostValue(0D, 0D);
            this.hytbTopDistance.Name = "hytbTopDistance";
            this.hytbTopDistance.Prefix = "";
            this.hytbTopDistance.Size = new System.Drawing.Size(76, 21);
            this.hytbTopDistance.TabIndex = 12;
            this.hytbTopDistance.Text = "2000";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(170, 113);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 12);
            this.label4.TabIndex = 10;
            this.label4.Text = "上边距(mm)：";
            // 
            // hytbRightDistance
            // 
            this.hytbRightDistance.Efficacious = -1;
            this.hytbRightDistance.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hytbRightDistance.IsEmpty = false;
            this.hytbRightDistance.IsInputMinus = true;
            this.hytbRightDistance.IsInputPlus = false;
            this.hytbRightDistance.IsInt = WelviVio.Controls.NumberType.Float;
            this.hytbRightDistance.IsNumber = WelviVio.Controls.InputSelection.Numeric;
            this.hytbRightDistance.IsPositive = WelviVio.Controls.SymbolSelect.Positive;
            this.hytbRightDistance.IsRecord = false;
            this.hytbRightDistance.IsRemoveZero = true;
            this.hytbRightDistance.Location = new System.Drawing.Point(250, 86);
            this.hytbRightDistance.MostValue = new WelviVio.Controls.MostValue(0D, 0D);
            this.hytbRightDistance.Name = "hytbRightDistance";
            this.hytbRightDistance.Prefix = "";
            this.hytbRightDistance.Size = new System.Drawing.Size(76, 21);
            this.hytbRightDistance.TabIndex = 15;
            this.hytbRightDistance.Text = "1000";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(182, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "布置行数：";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(170, 86);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(77, 12);
            this.label6.TabIndex = 17;
            this.label6.Text = "右边距(mm)：";
            // 
            // hytbLeftDistance
            // 
            this.hytbLeftDistance.Efficacious = -1;
            this.hytbLeftDistance.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hytbLeftDistance.IsEmpty = false;
            this.hytbLeftDistance.IsInputMinus = true;
            this.hytbLeftDistance.IsInputPlus = false;
            this.hytbLeftDistance.IsInt = WelviVio.Controls.NumberType.Float;
            this.hytbLeftDistance.IsNumber = WelviVio.Controls.InputSelection.Numeric;
            this.hytbLeftDistance.IsPositive = WelviVio.Controls.SymbolSelect.Positive;
            this.hytbLeftDistance.IsRecord = false;
            this.hytbLeftDistance.IsRemoveZero = true;
            this.hytbLeftDistance.Location = new System.Drawing.Point(250, 59);
            this.hytbLeftDistance.MostValue = new WelviVio.Controls.MostValue(0D, 0D);
            this.hytbLeftDistance.Name = "hytbLeftDistance";
            this.hytbLeftDistance.Prefix = "";
            this.hytbLeftDistance.Size = new System.Drawing.Size(76, 21);
            this.hytbLeftDistance.TabIndex = 14;
            this.hytbLeftDistance.Text = "1000";
            // 
            // hytbRowCount
            // 
            this.hytbRowCount.Efficacious = -1;
            this.hytbRowCount.ForeColor = System.Drawing.Color.Black;
            this.hytbRowCount.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hytbRowCount.IsEmpty = false;
            this.hytbRowCount.IsInputMinus = true;
            this.hytbRowCount.IsInputPlus = false;
            this.hytbRowCount.IsInt = WelviVio.Controls.NumberType.Positive;
            this.hytbRowCount.IsNumber = WelviVio.Controls.InputSelection.Numeric;
            this.hytbRowCount.IsPositive = WelviVio.Controls.SymbolSelect.Positive;
            this.hytbRowCount.IsRecord = false;
            this.hytbRowCount.IsRemoveZero = true;
            this.hytbRowCount.Location = new System.Drawing.Point(250, 8);
            this.hytbRowCount.MostValue = new WelviVio.Controls.MostValue(1D, 100D);
            this.hytbRowCount.Name = "hytbRowCount";
            this.hytbRowCount.Prefix = "";
            this.hytbRowCount.Size = new System.Drawing.Size(76, 21);
            this.hytbRowCount.TabIndex = 0;
            this.hytbRowCount.Text = "4";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(182, 35);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "布置列数：";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(170, 59);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(77, 12);
            this.label7.TabIndex = 16;
            this.label7.Text = "左边距(mm)：";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(182, 214);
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
            this.btnCancel.Location = new System.Drawing.Point(263, 214);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpDistance);
            this.tabControl1.Controls.Add(this.tpGrid);
            this.tabControl1.Location = new System.Drawing.Point(6, 10);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(344, 192);
            this.tabControl1.TabIndex = 19;
            // 
            // tpGrid
            // 
            this.tpGrid.Controls.Add(this.pictureBox1);
            this.tpGrid.Controls.Add(this.label4);
            this.tpGrid.Controls.Add(this.label3);
            this.tpGrid.Controls.Add(this.label7);
            this.tpGrid.Controls.Add(this.hytbBottomDistance);
            this.tpGrid.Controls.Add(this.label2);
            this.tpGrid.Controls.Add(this.hytbColCount);
            this.tpGrid.Controls.Add(this.hytbRowCount);
            this.tpGrid.Controls.Add(this.hytbTopDistance);
            this.tpGrid.Controls.Add(this.hytbLeftDistance);
            this.tpGrid.Controls.Add(this.label6);
            this.tpGrid.Controls.Add(this.hytbRightDistance);
            this.tpGrid.Controls.Add(this.label1);
            this.tpGrid.Location = new System.Drawing.Point(4, 22);
            this.tpGrid.Name = "tpGrid";
            this.tpGrid.Padding = new System.Windows.Forms.Padding(3);
            this.tpGrid.Size = new System.Drawing.Size(336, 166);
            this.tpGrid.TabIndex = 0;
            this.tpGrid.Text = "按行列";
            this.tpGrid.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::WelviVio.HVAC.Properties.Resources.居中布置示意图;
            this.pictureBox1.Location = new System.Drawing.Point(7, 8);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(150, 150);
            this.pictureBox1.TabIndex = 18;
            this.pictureBox1.TabStop = false;
            // 
            // tpDistance
            // 
            this.tpDistance.Controls.Add(this.pictureBox2);
            this.tpDistance.Controls.Add(this.label13);
            this.tpDistance.Controls.Add(this.label11);
            this.tpDistance.Controls.Add(this.label9);
            this.tpDistance.Controls.Add(this.label8);
            this.tpDistance.Controls.Add(this.label10);
            this.tpDistance.Controls.Add(this.hytbCol);
            this.tpDistance.Controls.Add(this.hytbRow);
            this.tpDistance.Controls.Add(this.label12);
            this.tpDistance.Location = new System.Drawing.Point(4, 22);
            this.tpDistance.Name = "tpDistance";
            this.tpDistance.Padding = new System.Windows.Forms.Padding(3);
            this.tpDistance.Size = new System.Drawing.Size(336, 166);
            this.tpDistance.TabIndex = 1;
            this.tpDistance.Text = "按间距";
            this.tpDistance.UseVisualStyleBackColor = true;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::WelviVio.HVAC.Properties.Resources.laymidbig2;
            this.pictureBox2.Location = new System.Drawing.Point(7, 8);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(150, 150);
            this.pictureBox2.TabIndex = 31;
            this.pictureBox2.TabStop = false;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(175, 141);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(77, 12);
            this.label13.TabIndex = 19;
            this.label13.Text = "右边距相等。";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(175, 119);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(149, 12);
            this.label11.TabIndex = 19;
            this.label11.Text = "右边距，上下边距相等，左";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(175, 99);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(149, 12);
            this.label9.TabIndex = 19;
            this.label9.Text = "后，自动计算上下边距和左";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(176, 78);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(149, 12);
            this.label8.TabIndex = 19;
            this.label8.Text = "注：设置行间距和列间距以";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(172, 44);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(77, 12);
            this.label10.TabIndex = 19;
            this.label10.Text = "列间距(mm)：";
            // 
            // hytbCol
            // 
            this.hytbCol.Efficacious = -1;
            this.hytbCol.ForeColor = System.Drawing.Color.Black;
            this.hytbCol.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hytbCol.IsEmpty = false;
            this.hytbCol.IsInputMinus = true;
            this.hytbCol.IsInputPlus = false;
            this.hytbCol.IsInt = WelviVio.Controls.NumberType.Positive;
            this.hytbCol.IsNumber = WelviVio.Controls.InputSelection.Numeric;
            this.hytbCol.IsPositive = WelviVio.Controls.SymbolSelect.Positive;
            this.hytbCol.IsRecord = false;
            this.hytbCol.IsRemoveZero = true;
            this.hytbCol.Location = new System.Drawing.Point(249, 41);
            this.hytbCol.MostValue = new WelviVio.Controls.MostValue(1D, 10000D);
            this.hytbCol.Name = "hytbCol";
            this.hytbCol.Prefix = "";
            this.hytbCol.Size = new System.Drawing.Size(76, 21);
            this.hytbCol.TabIndex = 22;
            this.hytbCol.Text = "3000";
            // 
            // hytbRow
            // 
            this.hytbRow.Efficacious = -1;
            this.hytbRow.ForeColor = System.Drawing.Color.Black;
            this.hytbRow.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hytbRow.IsEmpty = false;
            this.hytbRow.IsInputMinus = true;
            this.hytbRow.IsInputPlus = false;
            this.hytbRow.IsInt = WelviVio.Controls.NumberType.Positive;
            this.hytbRow.IsNumber = WelviVio.Controls.InputSelection.Numeric;
            this.hytbRow.IsPositive = WelviVio.Controls.SymbolSelect.Positive;
            this.hytbRow.IsRecord = false;
            this.hytbRow.IsRemoveZero = true;
            this.hytbRow.Location = new System.Drawing.Point(249, 14);
            this.hytbRow.MostValue = new WelviVio.Controls.MostValue(1D, 10000D);
            this.hytbRow.Name = "hytbRow";
            this.hytbRow.Prefix = "";
            this.hytbRow.Size = new System.Drawing.Size(76, 21);
            this.hytbRow.TabIndex = 20;
            this.hytbRow.Text = "3000";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(173, 17);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(77, 12);
            this.label12.TabIndex = 21;
            this.label12.Text = "行间距(mm)：";
            // 
            // LayAirTerminalMidForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(355, 252);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LayAirTerminalMidForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "风口居中布置";
            this.Load += new System.EventHandler(this.LayAirTerminalAreaForm_Load);
            this.tabControl1.ResumeLayout(false);
            this.tpGrid.ResumeLayout(false);
            this.tpGrid.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.tpDistance.ResumeLayout(false);
            this.tpDistance.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private WelviVio.Controls.HYTextBox hytbColCount;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private WelviVio.Controls.HYTextBox hytbRowCount;
        private WelviVio.Controls.HYTextBox hytbBottomDistance;
        private WelviVio.Controls.HYTextBox hytbRightDistance;
        private WelviVio.Controls.HYTextBox hytbLeftDistance;
        private WelviVio.Controls.HYTextBox hytbTopDistance;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpGrid;
        private System.Windows.Forms.TabPage tpDistance;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label label10;
        private WelviVio.Controls.HYTextBox hytbCol;
        private WelviVio.Controls.HYTextBox hytbRow;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
    }
}
