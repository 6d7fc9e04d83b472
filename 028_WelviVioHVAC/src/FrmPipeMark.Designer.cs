namespace WelviVio.HVAC
{
    partial class FrmPipeMark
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.ckbInsideDia = new System.Windows.Forms.CheckBox();
            this.ckbOffSet = new System.Windows.Forms.CheckBox();
            this.ckbType = new System.Windows.Forms.CheckBox();
            this.ckbDiameter = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rbtnAuto = new System.Windows.Forms.RadioButton();
            this.rbtnMultiply = new System.Windows.Forms.RadioButton();
            this.rbtnSignle = new System.Windows.Forms.RadioButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.ckbDrawSlash = new System.Windows.Forms.CheckBox();
            this.txtAutoDis = new WelviVio.Controls.HYTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnCancle = new System.Windows.Forms.Button();
            this.btnMark = new System.Windows.Forms.Button();
            this.txtDistance = new WelviVio.Controls.HYTextBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.checkBox5 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.ckbInsideDia);
            this.groupBox1.Controls.Add(this.ckbOffSet);
            this.groupBox1.Controls.Add(this.ckbType);
            this.groupBox1.Controls.Add(this.ckbDiameter);
            this.groupBox1.Location = new System.Drawing.Point(9, 9);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(103, 100);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "标注内容";
            // 
            // ckbInsideDia
            // 
            this.ckbInsideDia.AutoSize = true;
            this.ckbInsideDia.Location = new System.Drawing.Point(11, 75);
            this.ckbInsideDia.Name = "ckbInsideDia";
            this.ckbInsideDia.Size = new System.Drawing.Size(48, 16);
            this.ckbInsideDia.TabIndex = 4;
            this.ckbInsideDia.Text = "外径";
            this.ckbInsideDia.UseVisualStyleBackColor = true;
            this.ckbInsideDia.CheckedChanged += new System.EventHandler(this.ckbType_CheckedChanged);
            // 
            // ckbOffSet
            // 
            this.ckbOffSet.AutoSize = true;
            this.ckbOffSet.Location = new System.Drawing.Point(11, 37);
            this.ckbOffSet.Name = "ckbOffSet";
            this.ckbOffSet.Size = new System.Drawing.Size(48, 16);
            this.ckbOffSet.TabIndex = 3;
            this.ckbOffSet.Text = "标高";
            this.ckbOffSet.UseVisualStyleBackColor = true;
            this.ckbOffSet.CheckedChanged += new System.EventHandler(this.ckbType_CheckedChanged);
            // 
            // ckbType
            // 
            this.ckbType.AutoSize = true;
            this.ckbType.Location = new System.Drawing.Point(11, 56);
            this.ckbType.Name = "ckbType";
            this.ckbType.Size = new System.Drawing.Size(72, 16);
            this.ckbType.TabIndex = 2;
            this.ckbType.Text = "系统类型";
            this.ckbType.UseVisualStyleBackColor = true;
            this.ckbType.CheckedChanged += new System.EventHandler(this.ckbType_CheckedChanged);
            // 
            // ckbDiameter
            // 
            this.ckbDiameter.AutoSize = true;
            this.ckbDiameter.Location = new System.Drawing.Point(11, 18);
            this.ckbDiameter.Name = "ckbDiameter";
            this.ckbDiameter.Size = new System.Drawing.Size(72, 16);
            this.ckbDiameter.TabIndex = 0;
            this.ckbDiameter.Text = "公称直径";
            this.ckbDiameter.UseVisualStyleBackColor = true;
            this.ckbDiameter.CheckedChanged += new System.EventHandler(this.ckbType_CheckedChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rbtnAuto);
            this.groupBox2.Controls.Add(this.rbtnMultiply);
            this.groupBox2.Controls.Add(this.rbtnSignle);
            this.groupBox2.Location = new System.Drawing.Point(118, 9);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(133, 100);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "标注方式";
            // 
            // rbtnAuto
            // 
            this.rbtnAuto.AutoSize = true;
            this.rbtnAuto.Location = new System.Drawing.Point(10, 74);
            this.rbtnAuto.Name = "rbtnAuto";
            this.rbtnAuto.Size = new System.Drawing.Size(95, 16);
            this.rbtnAuto.TabIndex = 2;
            this.rbtnAuto.Text = "同类自动标注";
            this.rbtnAuto.UseVisualStyleBackColor = true;
            this.rbtnAuto.CheckedChanged += new System.EventHandler(this.radioCheckedChanged);
            // 
            // rbtnMultiply
            // 
            this.rbtnMultiply.AutoSize = true;
            this.rbtnMultiply.Location = new System.Drawing.Point(10, 47);
            this.rbtnMultiply.Name = "rbtnMultiply";
            this.rbtnMultiply.Size = new System.Drawing.Size(95, 16);
            this.rbtnMultiply.TabIndex = 1;
            this.rbtnMultiply.Text = "多选引出标注";
            this.rbtnMultiply.UseVisualStyleBackColor = true;
            this.rbtnMultiply.CheckedChanged += new System.EventHandler(this.radioCheckedChanged);
            // 
            // rbtnSignle
            // 
            this.rbtnSignle.AutoSize = true;
            this.rbtnSignle.Location = new System.Drawing.Point(10, 20);
            this.rbtnSignle.Name = "rbtnSignle";
            this.rbtnSignle.Size = new System.Drawing.Size(71, 16);
            this.rbtnSignle.TabIndex = 0;
            this.rbtnSignle.Text = "单选标注";
            this.rbtnSignle.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.ckbDrawSlash);
            this.groupBox3.Controls.Add(this.txtAutoDis);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Location = new System.Drawing.Point(9, 116);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(242, 53);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "其他设置";
            // 
            // ckbDrawSlash
            // 
            this.ckbDrawSlash.AutoSize = true;
            this.ckbDrawSlash.BackColor = System.Drawing.SystemColors.Control;
            this.ckbDrawSlash.Location = new System.Drawing.Point(168, 22);
            this.ckbDrawSlash.Name = "ckbDrawSlash";
            this.ckbDrawSlash.Size = new System.Drawing.Size(72, 16);
            this.ckbDrawSlash.TabIndex = 2;
            this.ckbDrawSlash.Text = "绘制斜线";
            this.ckbDrawSlash.UseVisualStyleBackColor = false;
            // 
            // txtAutoDis
            // 
            this.txtAutoDis.Efficacious = -1;
            this.txtAutoDis.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtAutoDis.IsEmpty = false;
            this.txtAutoDis.IsInputMinus = true;
            this.txtAutoDis.IsInputPlus = false;
            this.txtAutoDis.IsInt = WelviVio.Controls.NumberType.Double;
            this.txtAutoDis.IsNumber = WelviVio.Controls.InputSelection.Number;
            this.txtAutoDis.IsPositive = WelviVio.Controls.SymbolSelect.All;
            this.txtAutoDis.IsRecord = true;
            this.txtAutoDis.IsRemoveZero = true;
            this.txtAutoDis.Location = new System.Drawing.Point(91, 20);
            this.txtAutoDis.Name = "txtAutoDis";
            this.txtAutoDis.Prefix = "";
            this.txtAutoDis.Size = new System.Drawing.Size(70, 21);
            this.txtAutoDis.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "自动间距(mm)：";
            // 
            // btnCancle
            // 
            this.btnCancle.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancle.Location = new System.Drawing.Point(186, 174);
            this.btnCancle.Name = "btnCancle";
            this.btnCancle.Size = new System.Drawing.Size(65, 25);
            this.btnCancle.TabIndex = 2;
            this.btnCancle.Text = "取消";
            this.btnCancle.UseVisualStyleBackColor = true;
            this.btnCancle.Click += new System.EventHandler(this.btnCancle_Click);
            // 
            // btnMark
            // 
            this.btnMark.Location = new System.Drawing.Point(115, 174);
            this.btnMark.Name = "btnMark";
            this.btnMark.Size = new System.Drawing.Size(65, 25);
            this.btnMark.TabIndex = 3;
            this.btnMark.Text = "标注";
            this.btnMark.UseVisualStyleBackColor = true;
            this.btnMark.Click += new System.EventHandler(this.btnMark_Click);
            // 
            // txtDistance
            // 
            this.txtDistance.Efficacious = -1;
            this.txtDistance.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtDistance.IsEmpty = false;
            this.txtDistance.IsInputMinus = true;
            this.txtDistance.IsInputPlus = false;
            this.txtDistance.IsInt = WelviVio.Controls.NumberType.Double;
            this.txtDistance.IsNumber = WelviVio.Controls.InputSelection.Number;
            this.txtDistance.IsPositive = WelviVio.Controls.SymbolSelect.All;
            this.txtDistance.IsRecord = true;
            this.txtDistance.IsRemoveZero = true;
            this.txtDistance.Location = new System.Drawing.Point(127, 20);
            this.txtDistance.Name = "txtDistance";
            this.txtDistance.Prefix = "";
            this.txtDistance.Size = new System.Drawing.Size(109, 21);
            this.txtDistance.TabIndex = 1;
            // 
            // checkBox4
            // 
            this.checkBox4.AutoSize = true;
            this.checkBox4.Location = new System.Drawing.Point(11, 47);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(108, 16);
            this.checkBox4.TabIndex = 2;
            this.checkBox4.Text = "绘制标注小斜线";
            this.checkBox4.UseVisualStyleBackColor = true;
            // 
            // checkBox5
            // 
            this.checkBox5.AutoSize = true;
            this.checkBox5.Location = new System.Drawing.Point(137, 47);
            this.checkBox5.Name = "checkBox5";
            this.checkBox5.Size = new System.Drawing.Size(96, 16);
            this.checkBox5.TabIndex = 3;
            this.checkBox5.Text = "删除所有标注";
            this.checkBox5.UseVisualStyleBackColor = true;
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(16, 42);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(48, 16);
            this.checkBox2.TabIndex = 1;
            this.checkBox2.Text = "标高";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Location = new System.Drawing.Point(10, 20);
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size(71, 16);
            this.radioButton1.TabIndex = 0;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "单选标注";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Location = new System.Drawing.Point(10, 62);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(95, 16);
            this.radioButton3.TabIndex = 2;
            this.radioButton3.TabStop = true;
            this.radioButton3.Text = "同类自动标注";
            this.radioButton3.UseVisualStyleBackColor = true;
            // 
            // FrmPipeMark
            // 
            this.AcceptButton = this.btnMark;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancle;
            this.ClientSize = new System.Drawing.Size(259, 204);
            this.Controls.Add(this.btnMark);
            this.Controls.Add(this.btnCancle);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmPipeMark";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "水管标注";
            this.Load += new System.EventHandler(this.FrmPipeMark_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button btnCancle;
        private System.Windows.Forms.Button btnMark;
        private System.Windows.Forms.CheckBox ckbType;
        private System.Windows.Forms.CheckBox ckbDiameter;
        private System.Windows.Forms.RadioButton rbtnAuto;
        private System.Windows.Forms.RadioButton rbtnMultiply;
        private System.Windows.Forms.RadioButton rbtnSignle;
        private System.Windows.Forms.Label label1;
        private Controls.HYTextBox txtAutoDis;
        private System.Windows.Forms.CheckBox ckbDrawSlash;
        private Controls.HYTextBox txtDistance;
        private System.Windows.Forms.CheckBox checkBox4;
        private System.Windows.Forms.CheckBox checkBox5;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.CheckBox ckbOffSet;
        private System.Windows.Forms.CheckBox ckbInsideDia;
    }
}
