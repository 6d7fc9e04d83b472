namespace WelviVio.HVAC
{
    partial class SelectPlaneForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectPlaneForm));
            this.rdoLevel = new System.Windows.Forms.RadioButton();
            this.rdoVertical = new System.Windows.Forms.RadioButton();
            this.lsbPlane = new System.Windows.Forms.ListBox();
            this.rdoCustom = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.hytbPlaneOffset = new WelviVio.Controls.HYTextBox();
            this.hytbPlaneName = new WelviVio.Controls.HYTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.tbLevelOffset = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // rdoLevel
            // 
            this.rdoLevel.AutoSize = true;
            this.rdoLevel.Checked = true;
            this.rdoLevel.Location = new System.Drawing.Point(13, 12);
            this.rdoLevel.Name = "rdoLevel";
            this.rdoLevel.Size = new System.Drawing.Size(59, 16);
            this.rdoLevel.TabIndex = 0;
            this.rdoLevel.TabStop = true;
            this.rdoLevel.Text = "水平面";
            this.rdoLevel.UseVisualStyleBackColor = true;
            this.rdoLevel.CheckedChanged += new System.EventHandler(this.rdoLevel_CheckedChanged);
            // 
            // rdoVertical
            // 
            this.rdoVertical.AutoSize = true;
            this.rdoVertical.Location = new System.Drawing.Point(78, 12);
            this.rdoVertical.Name = "rdoVertical";
            this.rdoVertical.Size = new System.Drawing.Size(59, 16);
            this.rdoVertical.TabIndex = 0;
            this.rdoVertical.Text = "竖直面";
            this.rdoVertical.UseVisualStyleBackColor = true;
            // 
            // lsbPlane
            // 
            this.lsbPlane.FormattingEnabled = true;
            this.lsbPlane.HorizontalScrollbar = true;
            this.lsbPlane.ItemHeight = 12;
            this.lsbPlane.Location = new System.Drawing.Point(12, 34);
            this.lsbPlane.Name = "lsbPlane";
            this.lsbPlane.Size = new System.Drawing.Size(120, 112);
            this.lsbPlane.TabIndex = 1;
            this.lsbPlane.SelectedIndexChanged += new System.EventHandler(this.lsbPlane_SelectedIndexChanged);
            // 
            // rdoCustom
            // 
            this.rdoCustom.AutoSize = true;
            this.rdoCustom.Location = new System.Drawing.Point(149, 12);
            this.rdoCustom.Name = "rdoCustom";
            this.rdoCustom.Size = new System.Drawing.Size(59, 16);
            this.rdoCustom.TabIndex = 0;
            this.rdoCustom.Text = "自定义";
            this.rdoCustom.UseVisualStyleBackColor = true;
            this.rdoCustom.CheckedChanged += new System.EventHandler(this.rdoCustom_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.hytbPlaneOffset);
            this.groupBox1.Controls.Add(this.hytbPlaneName);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(143, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(135, 161);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "groupBox1";
            // 
            // hytbPlaneOffset
            // 
            this.hytbPlaneOffset.Efficacious = 2;
            this.hytbPlaneOffset.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hytbPlaneOffset.IsEmpty = false;
            this.hytbPlaneOffset.IsInt = WelviVio.Controls.NumberType.Decimal;
            this.hytbPlaneOffset.IsNumber = WelviVio.Controls.InputSelection.Number;
            this.hytbPlaneOffset.IsPositive = WelviVio.Controls.SymbolSelect.Whatever;
            this.hytbPlaneOffset.IsRemoveZero = true;
            this.hytbPlaneOffset.Location = new System.Drawing.Point(7, 119);
            this.hytbPlaneOffset.MostValue = new WelviVio.Controls.MostValue(0D, 0D);
            this.hytbPlaneOffset.Name = "hytbPlaneOffset";
            this.hytbPlaneOffset.Prefix = "";
            this.hytbPlaneOffset.Size = new System.Drawing.Size(118, 21);
            this.hytbPlaneOffset.TabIndex = 2;
            // 
            // hytbPlaneName
            // 
            this.hytbPlaneName.Efficacious = -1;
            this.hytbPlaneName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.hytbPlaneName.IsEmpty = false;
            this.hytbPlaneName.IsInt = WelviVio.Controls.NumberType.Int;
            this.hytbPlaneName.IsNumber = WelviVio.Controls.InputSelection.Char;
            this.hytbPlaneName.IsPositive = WelviVio.Controls.SymbolSelect.Whatever;
            this.hytbPlaneName.IsRemoveZero = false;
            this.hytbPlaneName.Location = new System.Drawing.Point(8, 56);
            this.hytbPlaneName.MostValue = new WelviVio.Controls.MostValue(0D, 0D);
            this.hytbPlaneName.Name = "hytbPlaneName";
            this.hytbPlaneName.Prefix = null;
            this.hytbPlaneName.Size = new System.Drawing.Size(118, 21);
            this.hytbPlaneName.TabIndex = 1;
            this.hytbPlaneName.Text = "未命名";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 97);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(107, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "参照平面高度(m)：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "参照平面名称：";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(112, 185);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 3;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(193, 185);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 156);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 5;
            this.label3.Text = "面偏移量：";
            // 
            // tbLevelOffset
            // 
            this.tbLevelOffset.Enabled = false;
            this.tbLevelOffset.Location = new System.Drawing.Point(67, 152);
            this.tbLevelOffset.Name = "tbLevelOffset";
            this.tbLevelOffset.Size = new System.Drawing.Size(64, 21);
            this.tbLevelOffset.TabIndex = 6;
            // 
            // SelectPlaneForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(290, 223);
            this.Controls.Add(this.tbLevelOffset);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.rdoCustom);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lsbPlane);
            this.Controls.Add(this.rdoVertical);
            this.Controls.Add(this.rdoLevel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectPlaneForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "参照平面选择";
            this.Load += new System.EventHandler(this.SelectPlaneForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.RadioButton rdoVertical;
        private System.Windows.Forms.RadioButton rdoLevel;
        private System.Windows.Forms.ListBox lsbPlane;
        private System.Windows.Forms.RadioButton rdoCustom;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private WelviVio.Controls.HYTextBox hytbPlaneName;
        private WelviVio.Controls.HYTextBox hytbPlaneOffset;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tbLevelOffset;
    }
}
