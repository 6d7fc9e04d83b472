namespace WelviVio.HVAC
{
    partial class FrmDrawBoostLine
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtYDis = new WelviVio.Controls.HYTextBox();
            this.txtXDis = new WelviVio.Controls.HYTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txtYSide = new WelviVio.Controls.HYTextBox();
            this.txtXSide = new WelviVio.Controls.HYTextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btnCancle = new System.Windows.Forms.Button();
            this.btnDraw = new System.Windows.Forms.Button();
            this.tsbLayPoint = new System.Windows.Forms.ToolStripButton();
            this.tsbLayLine = new System.Windows.Forms.ToolStripButton();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rdoHAngle = new System.Windows.Forms.RadioButton();
            this.rdoNAngle = new System.Windows.Forms.RadioButton();
            this.grpStyle = new System.Windows.Forms.GroupBox();
            this.rdoArc = new System.Windows.Forms.RadioButton();
            this.rdoLine = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.grpStyle.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtYDis);
            this.groupBox1.Controls.Add(this.txtXDis);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 75);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "辅助线间隔";
            // 
            // txtYDis
            // 
            this.txtYDis.Efficacious = -1;
            this.txtYDis.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtYDis.IsEmpty = false;
            this.txtYDis.IsInputMinus = false;
            this.txtYDis.IsInputPlus = false;
            this.txtYDis.IsInt = WelviVio.Controls.NumberType.Integer;
            this.txtYDis.IsNumber = WelviVio.Controls.InputSelection.Number;
            this.txtYDis.IsPositive = WelviVio.Controls.SymbolSelect.Positive;
            this.txtYDis.IsRecord = true;
            this.txtYDis.IsRemoveZero = true;
            this.txtYDis.Location = new System.Drawing.Point(94, 46);
            this.txtYDis.MostValue = new WelviVio.Controls.MostValue(0d, 0d);
            this.txtYDis.Name = "txtYDis";
            this.txtYDis.Prefix = "";
            this.txtYDis.Size = new System.Drawing.Size(100, 21);
            this.txtYDis.TabIndex = 3;
            // 
            // txtXDis
            // 
            this.txtXDis.Efficacious = -1;
            this.txtXDis.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtXDis.IsEmpty = false;
            this.txtXDis.IsInputMinus = false;
            this.txtXDis.IsInputPlus = false;
            this.txtXDis.IsInt = WelviVio.Controls.NumberType.Integer;
            this.txtXDis.IsNumber = WelviVio.Controls.InputSelection.Number;
            this.txtXDis.IsPositive = WelviVio.Controls.SymbolSelect.Positive;
            this.txtXDis.IsRecord = true;
            this.txtXDis.IsRemoveZero = true;
            this.txtXDis.Location = new System.Drawing.Point(94, 20);
            this.txtXDis.MostValue = new WelviVio.Controls.MostValue(0d, 0d);
            this.txtXDis.Name = "txtXDis";
            this.txtXDis.Prefix = "";
            this.txtXDis.Size = new System.Drawing.Size(100, 21);
            this.txtXDis.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "Y方向间隔(mm):";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "X方向间隔(mm):";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txtYSide);
            this.groupBox2.Controls.Add(this.txtXSide);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Location = new System.Drawing.Point(12, 93);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(200, 75);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "边距设置";
            // 
            // txtYSide
            // 
            this.txtYSide.Efficacious = -1;
            this.txtYSide.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtYSide.IsEmpty = false;
            this.txtYSide.IsInputMinus = false;
            this.txtYSide.IsInputPlus = false;
            this.txtYSide.IsInt = WelviVio.Controls.NumberType.Integer;
            this.txtYSide.IsNumber = WelviVio.Controls.InputSelection.Number;
            this.txtYSide.IsPositive = WelviVio.Controls.SymbolSelect.Positive;
            this.txtYSide.IsRecord = true;
            this.txtYSide.IsRemoveZero = true;
            this.txtYSide.Location = new System.Drawing.Point(94, 46);
            this.txtYSide.MostValue = new WelviVio.Controls.MostValue(0d, 0d);
            this.txtYSide.Name = "txtYSide";
            this.txtYSide.Prefix = "";
            this.txtYSide.Size = new System.Drawing.Size(100, 21);
            this.txtYSide.TabIndex = 3;
            // 
            // txtXSide
            // 
            this.txtXSide.Efficacious = -1;
            this.txtXSide.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.txtXSide.IsEmpty = false;
            this.txtXSide.IsInputMinus = false;
            this.txtXSide.IsInputPlus = false;
            this.txtXSide.IsInt = WelviVio.Controls.NumberType.Integer;
            this.txtXSide.IsNumber = WelviVio.Controls.InputSelection.Number;
            this.txtXSide.IsPositive = WelviVio.Controls.SymbolSelect.Positive;
            this.txtXSide.IsRecord = true;
            this.txtXSide.IsRemoveZero = true;
            this.txtXSide.Location = new System.Drawing.Point(94, 20);
            this.txtXSide.MostValue = new WelviVio.Controls.MostValue(0d, 0d);
            this.txtXSide.Name = "txtXSide";
            this.txtXSide.Prefix = "";
            this.txtXSide.Size = new System.Drawing.Size(100, 21);
            this.txtXSide.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 50);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(83, 12);
            this.label3.TabIndex = 1;
            this.label3.Text = "上边间距(mm):";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 24);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(83, 12);
            this.label4.TabIndex = 0;
            this.label4.Text = "左边间隔(mm):";
            // 
            // btnCancle
            // 
            this.btnCancle.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancle.Location = new System.Drawing.Point(162, 254);
            this.btnCancle.Name = "btnCancle";
            this.btnCancle.Size = new System.Drawing.Size(50, 25);
            this.btnCancle.TabIndex = 6;
            this.btnCancle.Text = "取消";
            this.btnCancle.UseVisualStyleBackColor = true;
            this.btnCancle.Click += new System.EventHandler(this.btnCancle_Click);
            // 
            // btnDraw
            // 
            this.btnDraw.Location = new System.Drawing.Point(105, 254);
            this.btnDraw.Name = "btnDraw";
            this.btnDraw.Size = new System.Drawing.Size(50, 25);
            this.btnDraw.TabIndex = 7;
            this.btnDraw.Text = "绘制";
            this.btnDraw.UseVisualStyleBackColor = true;
            this.btnDraw.Click += new System.EventHandler(this.btnDraw_Click);
            // 
            // tsbLayPoint
            // 
            this.tsbLayPoint.Checked = true;
            this.tsbLayPoint.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsbLayPoint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbLayPoint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLayPoint.Name = "tsbLayPoint";
            this.tsbLayPoint.Size = new System.Drawing.Size(23, 22);
            this.tsbLayPoint.Text = "toolStripButton1";
            this.tsbLayPoint.ToolTipText = "单个布置";
            // 
            // tsbLayLine
            // 
            this.tsbLayLine.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbLayLine.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLayLine.Name = "tsbLayLine";
            this.tsbLayLine.Size = new System.Drawing.Size(23, 4);
            this.tsbLayLine.Text = "toolStripButton1";
            this.tsbLayLine.ToolTipText = "沿线布置";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.rdoHAngle);
            this.groupBox3.Controls.Add(this.rdoNAngle);
            this.groupBox3.Location = new System.Drawing.Point(13, 174);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(95, 74);
            this.groupBox3.TabIndex = 8;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "绘制方式";
            // 
            // rdoHAngle
            // 
            this.rdoHAngle.AutoSize = true;
            this.rdoHAngle.Location = new System.Drawing.Point(14, 47);
            this.rdoHAngle.Name = "rdoHAngle";
            this.rdoHAngle.Size = new System.Drawing.Size(60, 20);
            this.rdoHAngle.TabIndex = 1;
            this.rdoHAngle.TabStop = true;
            this.rdoHAngle.Text = "带角度";
            this.rdoHAngle.UseCompatibleTextRendering = true;
            this.rdoHAngle.UseVisualStyleBackColor = true;
            this.rdoHAngle.CheckedChanged += new System.EventHandler(this.rdoHAngle_CheckedChanged);
            // 
            // rdoNAngle
            // 
            this.rdoNAngle.AutoSize = true;
            this.rdoNAngle.Location = new System.Drawing.Point(14, 21);
            this.rdoNAngle.Name = "rdoNAngle";
            this.rdoNAngle.Size = new System.Drawing.Size(60, 20);
            this.rdoNAngle.TabIndex = 0;
            this.rdoNAngle.TabStop = true;
            this.rdoNAngle.Text = "无角度";
            this.rdoNAngle.UseCompatibleTextRendering = true;
            this.rdoNAngle.UseVisualStyleBackColor = true;
            this.rdoNAngle.CheckedChanged += new System.EventHandler(this.rdoHAngle_CheckedChanged);
            // 
            // grpStyle
            // 
            this.grpStyle.Controls.Add(this.rdoArc);
            this.grpStyle.Controls.Add(this.rdoLine);
            this.grpStyle.Location = new System.Drawing.Point(114, 174);
            this.grpStyle.Name = "grpStyle";
            this.grpStyle.Size = new System.Drawing.Size(98, 74);
            this.grpStyle.TabIndex = 9;
            this.grpStyle.TabStop = false;
            this.grpStyle.Text = "绘制方式";
            // 
            // rdoArc
            // 
            this.rdoArc.AutoSize = true;
            this.rdoArc.Location = new System.Drawing.Point(14, 47);
            this.rdoArc.Name = "rdoArc";
            this.rdoArc.Size = new System.Drawing.Size(72, 20);
            this.rdoArc.TabIndex = 1;
            this.rdoArc.TabStop = true;
            this.rdoArc.Text = "绘制弧线";
            this.rdoArc.UseCompatibleTextRendering = true;
            this.rdoArc.UseVisualStyleBackColor = true;
            this.rdoArc.CheckedChanged += new System.EventHandler(this.rdoLine_CheckedChanged);
            // 
            // rdoLine
            // 
            this.rdoLine.AutoSize = true;
            this.rdoLine.Location = new System.Drawing.Point(14, 21);
            this.rdoLine.Name = "rdoLine";
            this.rdoLine.Size = new System.Drawing.Size(72, 20);
            this.rdoLine.TabIndex = 0;
            this.rdoLine.TabStop = true;
            this.rdoLine.Text = "绘制直线";
            this.rdoLine.UseCompatibleTextRendering = true;
            this.rdoLine.UseVisualStyleBackColor = true;
            this.rdoLine.CheckedChanged += new System.EventHandler(this.rdoLine_CheckedChanged);
            // 
            // FrmDrawBoostLine
            // 
            this.AcceptButton = this.btnDraw;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancle;
            this.ClientSize = new System.Drawing.Size(221, 285);
            this.Controls.Add(this.grpStyle);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.btnDraw);
            this.Controls.Add(this.btnCancle);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmDrawBoostLine";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "绘制辅助线";
            this.Load += new System.EventHandler(this.FrmDrawBoostLine_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.grpStyle.ResumeLayout(false);
            this.grpStyle.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private WelviVio.Controls.HYTextBox txtXDis;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private WelviVio.Controls.HYTextBox txtYDis;
        private System.Windows.Forms.GroupBox groupBox2;
        private WelviVio.Controls.HYTextBox txtYSide;
        private WelviVio.Controls.HYTextBox txtXSide;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnCancle;
        private System.Windows.Forms.Button btnDraw;
        private System.Windows.Forms.ToolStripButton tsbLayPoint;
        private System.Windows.Forms.ToolStripButton tsbLayLine;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton rdoNAngle;
        private System.Windows.Forms.RadioButton rdoHAngle;
        private System.Windows.Forms.GroupBox grpStyle;
        private System.Windows.Forms.RadioButton rdoArc;
        private System.Windows.Forms.RadioButton rdoLine;
    }
}
