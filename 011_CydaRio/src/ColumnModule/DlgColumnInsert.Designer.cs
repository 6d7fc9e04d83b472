namespace CydaRio.ColumnModule
{
    partial class DlgColumnInsert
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgColumnInsert));
            this.cmbColFamily = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbColType = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBoxYoff = new System.Windows.Forms.TextBox();
            this.textBoxXoff = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.checkBoxAutoRotate = new System.Windows.Forms.CheckBox();
            this.textBoxAngle = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pbPreview = new System.Windows.Forms.PictureBox();
            this.btnLoadFamily = new System.Windows.Forms.Button();
            this.btnNewType = new System.Windows.Forms.Button();
            this.cmbTopLevel = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbPick = new System.Windows.Forms.ToolStripButton();
            this.tsbAxis = new System.Windows.Forms.ToolStripButton();
            this.tsbRect = new System.Windows.Forms.ToolStripButton();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPreview)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmbColFamily
            // 
            this.cmbColFamily.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColFamily.FormattingEnabled = true;
            this.cmbColFamily.Location = new System.Drawing.Point(151, 6);
            this.cmbColFamily.Name = "cmbColFamily";
            this.cmbColFamily.Size = new System.Drawing.Size(139, 20);
            this.cmbColFamily.TabIndex = 0;
            this.cmbColFamily.SelectedIndexChanged += new System.EventHandler(this.cmbColFamily_SelectedIndexChanged);
            this.cmbColFamily.SelectionChangeCommitted += new System.EventHandler(this.cmbColFamily_SelectionChangeCommitted);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(35, 147);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(166, 147);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(117, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "样式";
            // 
            // cmbColType
            // 
            this.cmbColType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbColType.FormattingEnabled = true;
            this.cmbColType.Location = new System.Drawing.Point(151, 28);
            this.cmbColType.Name = "cmbColType";
            this.cmbColType.Size = new System.Drawing.Size(139, 20);
            this.cmbColType.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(117, 31);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "尺寸";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textBoxYoff);
            this.groupBox1.Controls.Add(this.textBoxXoff);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Location = new System.Drawing.Point(113, 78);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(83, 66);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "偏心";
            // 
            // textBoxYoff
            // 
            this.textBoxYoff.Location = new System.Drawing.Point(24, 44);
            this.textBoxYoff.Name = "textBoxYoff";
            this.textBoxYoff.Size = new System.Drawing.Size(53, 21);
            this.textBoxYoff.TabIndex = 0;
            this.textBoxYoff.Text = "0";
            this.textBoxYoff.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxYoff_KeyPress);
            // 
            // textBoxXoff
            // 
            this.textBoxXoff.Location = new System.Drawing.Point(24, 21);
            this.textBoxXoff.Name = "textBoxXoff";
            this.textBoxXoff.Size = new System.Drawing.Size(53, 21);
            this.textBoxXoff.TabIndex = 0;
            this.textBoxXoff.Text = "0";
            this.textBoxXoff.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxXoff_KeyPress);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(4, 47);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(23, 12);
            this.label4.TabIndex = 2;
            this.label4.Text = "Y：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(4, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(23, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "X：";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.checkBoxAutoRotate);
            this.groupBox2.Controls.Add(this.textBoxAngle);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Location = new System.Drawing.Point(202, 79);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(91, 66);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "转角";
            // 
            // checkBoxAutoRotate
            // 
            this.checkBoxAutoRotate.AutoSize = true;
            this.checkBoxAutoRotate.Location = new System.Drawing.Point(4, 48);
            this.checkBoxAutoRotate.Name = "checkBoxAutoRotate";
            this.checkBoxAutoRotate.Size = new System.Drawing.Size(84, 16);
            this.checkBoxAutoRotate.TabIndex = 3;
            this.checkBoxAutoRotate.Text = "依轴网自调";
            this.checkBoxAutoRotate.UseVisualStyleBackColor = true;
            this.checkBoxAutoRotate.CheckedChanged += new System.EventHandler(this.checkBoxAutoRotate_CheckedChanged);
            // 
            // textBoxAngle
            // 
            this.textBoxAngle.Location = new System.Drawing.Point(26, 21);
            this.textBoxAngle.Name = "textBoxAngle";
            this.textBoxAngle.Size = new System.Drawing.Size(53, 21);
            this.textBoxAngle.TabIndex = 0;
            this.textBoxAngle.Text = "0";
            this.textBoxAngle.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxAngle_KeyPress);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(2, 24);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(29, 12);
            this.label6.TabIndex = 2;
            this.label6.Text = "α：";
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 3000;
            this.toolTip.InitialDelay = 500;
            this.toolTip.ReshowDelay = 500;
            // 
            // pbPreview
            // 
            this.pbPreview.Location = new System.Drawing.Point(5, 12);
            this.pbPreview.Name = "pbPreview";
            this.pbPreview.Size = new System.Drawing.Size(105, 102);
            this.pbPreview.TabIndex = 5;
            this.pbPreview.TabStop = false;
            // 
            // btnLoadFamily
            // 
            this.btnLoadFamily.Location = new System.Drawing.Point(53, 28);
            this.btnLoadFamily.Name = "btnLoadFamily";
            this.btnLoadFamily.Size = new System.Drawing.Size(38, 23);
            this.btnLoadFamily.TabIndex = 6;
            this.btnLoadFamily.Text = "加载";
            this.btnLoadFamily.UseVisualStyleBackColor = true;
            this.btnLoadFamily.Visible = false;
            this.btnLoadFamily.Click += new System.EventHandler(this.btnLoadFamily_Click);
            // 
            // btnNewType
            // 
            this.btnNewType.Location = new System.Drawing.Point(53, 52);
            this.btnNewType.Name = "btnNewType";
            this.btnNewType.Size = new System.Drawing.Size(38, 21);
            this.btnNewType.TabIndex = 6;
            this.btnNewType.Text = "新建";
            this.btnNewType.UseVisualStyleBackColor = true;
            this.btnNewType.Visible = false;
            this.btnNewType.Click += new System.EventHandler(this.btnNewType_Click);
            // 
            // cmbTopLevel
            // 
            this.cmbTopLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTopLevel.FormattingEnabled = true;
            this.cmbTopLevel.Location = new System.Drawing.Point(151, 50);
            this.cmbTopLevel.Name = "cmbTopLevel";
            this.cmbTopLevel.Size = new System.Drawing.Size(139, 20);
            this.cmbTopLevel.TabIndex = 0;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(117, 53);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(29, 12);
            this.label5.TabIndex = 2;
            this.label5.Text = "顶高";
            // 
            // toolStrip1
            // 
            this.toolStrip1.AccessibleRole = System.Windows.Forms.AccessibleRole.TitleBar;
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbPick,
            this.tsbAxis,
            this.tsbRect});
            this.toolStrip1.Location = new System.Drawing.Point(5, 119);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(81, 25);
            this.toolStrip1.TabIndex = 7;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbPick
            // 
            this.tsbPick.Checked = true;
            this.tsbPick.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsbPick.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbPick.Image = ((System.Drawing.Image)(resources.GetObject("tsbPick.Image")));
            this.tsbPick.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbPick.Name = "tsbPick";
            this.tsbPick.Size = new System.Drawing.Size(23, 22);
            this.tsbPick.Text = "toolStripButton1";
            this.tsbPick.ToolTipText = "点取点插入柱子";
            this.tsbPick.Click += new System.EventHandler(this.tsbPick_Click);
            // 
            // tsbAxis
            // 
            this.tsbAxis.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAxis.Image = ((System.Drawing.Image)(resources.GetObject("tsbAxis.Image")));
            this.tsbAxis.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbAxis.Name = "tsbAxis";
            this.tsbAxis.Size = new System.Drawing.Size(23, 22);
            this.tsbAxis.Text = "toolStripButton2";
            this.tsbAxis.ToolTipText = "选取一根轴线插入柱子";
            this.tsbAxis.Click += new System.EventHandler(this.tsbAxis_Click);
            // 
            // tsbRect
            // 
            this.tsbRect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbRect.Image = ((System.Drawing.Image)(resources.GetObject("tsbRect.Image")));
            this.tsbRect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbRect.Name = "tsbRect";
            this.tsbRect.Size = new System.Drawing.Size(23, 22);
            this.tsbRect.Text = "toolStripButton3";
            this.tsbRect.ToolTipText = "选取轴网插入柱子";
            this.tsbRect.Click += new System.EventHandler(this.tsbRect_Click);
            // 
            // DlgColumnInsert
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(298, 174);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.btnNewType);
            this.Controls.Add(this.btnLoadFamily);
            this.Controls.Add(this.pbPreview);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.cmbTopLevel);
            this.Controls.Add(this.cmbColType);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cmbColFamily);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgColumnInsert";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "柱子插入";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DlgColumnInsert_FormClosing);
            this.MouseLeave += new System.EventHandler(this.DlgColumnInsert_MouseLeave);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPreview)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ComboBox cmbColFamily;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbColType;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox textBoxYoff;
        private System.Windows.Forms.TextBox textBoxXoff;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox checkBoxAutoRotate;
        private System.Windows.Forms.TextBox textBoxAngle;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.PictureBox pbPreview;
        private System.Windows.Forms.Button btnLoadFamily;
        private System.Windows.Forms.Button btnNewType;
        private System.Windows.Forms.ComboBox cmbTopLevel;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsbPick;
        private System.Windows.Forms.ToolStripButton tsbAxis;
        private System.Windows.Forms.ToolStripButton tsbRect;
    }
}
