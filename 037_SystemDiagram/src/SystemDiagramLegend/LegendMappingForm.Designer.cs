namespace SystemDiagram.SystemDiagramLegend
{
    partial class LegendMappingForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LegendMappingForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lbMapping = new System.Windows.Forms.Label();
            this.treeViewFamily = new System.Windows.Forms.TreeView();
            this.imglstMapped = new System.Windows.Forms.ImageList(this.components);
            this.btnMapping = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.pbFamily = new System.Windows.Forms.PictureBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.treeViewLegend = new System.Windows.Forms.TreeView();
            this.rb270 = new System.Windows.Forms.RadioButton();
            this.rb180 = new System.Windows.Forms.RadioButton();
            this.rb90 = new System.Windows.Forms.RadioButton();
            this.rb0 = new System.Windows.Forms.RadioButton();
            this.btnOk = new System.Windows.Forms.Button();
            this.pnlLegend = new System.Windows.Forms.Panel();
            this.btnSearchLegend = new System.Windows.Forms.Button();
            this.tbSearchLegend = new System.Windows.Forms.TextBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbFamily)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lbMapping);
            this.groupBox1.Controls.Add(this.treeViewFamily);
            this.groupBox1.Controls.Add(this.btnMapping);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.pbFamily);
            this.groupBox1.Location = new System.Drawing.Point(6, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(392, 257);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "族信息";
            // 
            // lbMapping
            // 
            this.lbMapping.AutoSize = true;
            this.lbMapping.Location = new System.Drawing.Point(256, 193);
            this.lbMapping.Name = "lbMapping";
            this.lbMapping.Size = new System.Drawing.Size(41, 12);
            this.lbMapping.TabIndex = 33;
            this.lbMapping.Text = "label1";
            // 
            // treeViewFamily
            // 
            this.treeViewFamily.HideSelection = false;
            this.treeViewFamily.ImageIndex = 0;
            this.treeViewFamily.ImageList = this.imglstMapped;
            this.treeViewFamily.Location = new System.Drawing.Point(6, 15);
            this.treeViewFamily.Name = "treeViewFamily";
            this.treeViewFamily.SelectedImageIndex = 0;
            this.treeViewFamily.Size = new System.Drawing.Size(237, 233);
            this.treeViewFamily.TabIndex = 32;
            this.treeViewFamily.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewFamily_AfterSelect);
            // 
            // imglstMapped
            // 
            this.imglstMapped.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglstMapped.ImageStream")));
            this.imglstMapped.TransparentColor = System.Drawing.Color.Transparent;
            this.imglstMapped.Images.SetKeyName(0, "UnMapping.png");
            this.imglstMapped.Images.SetKeyName(1, "Mapping.png");
            this.imglstMapped.Images.SetKeyName(2, "Folder.png");
            // 
            // btnMapping
            // 
            this.btnMapping.Location = new System.Drawing.Point(250, 225);
            this.btnMapping.Name = "btnMapping";
            this.btnMapping.Size = new System.Drawing.Size(135, 23);
            this.btnMapping.TabIndex = 11;
            this.btnMapping.Text = "映射系统图图例";
            this.btnMapping.UseVisualStyleBackColor = true;
            this.btnMapping.Click += new System.EventHandler(this.btnMapping_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(248, 164);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(107, 12);
            this.label1.TabIndex = 10;
            this.label1.Text = "当前映射图例名称:";
            // 
            // pbFamily
            // 
            this.pbFamily.BackColor = System.Drawing.Color.White;
            this.pbFamily.Location = new System.Drawing.Point(250, 15);
            this.pbFamily.Name = "pbFamily";
            this.pbFamily.Size = new System.Drawing.Size(135, 135);
            this.pbFamily.TabIndex = 7;
            this.pbFamily.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tbSearchLegend);
            this.groupBox2.Controls.Add(this.btnSearchLegend);
            this.groupBox2.Controls.Add(this.treeViewLegend);
            this.groupBox2.Controls.Add(this.rb270);
            this.groupBox2.Controls.Add(this.rb180);
            this.groupBox2.Controls.Add(this.rb90);
            this.groupBox2.Controls.Add(this.rb0);
            this.groupBox2.Location = new System.Drawing.Point(404, 5);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(324, 257);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "图例信息";
            // 
            // treeViewLegend
            // 
            this.treeViewLegend.HideSelection = false;
            this.treeViewLegend.Location = new System.Drawing.Point(6, 15);
            this.treeViewLegend.Name = "treeViewLegend";
            this.treeViewLegend.Size = new System.Drawing.Size(170, 233);
            this.treeViewLegend.TabIndex = 31;
            this.treeViewLegend.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewLegend_AfterSelect);
            // 
            // rb270
            // 
            this.rb270.AutoSize = true;
            this.rb270.Location = new System.Drawing.Point(249, 190);
            this.rb270.Name = "rb270";
            this.rb270.Size = new System.Drawing.Size(53, 16);
            this.rb270.TabIndex = 6;
            this.rb270.TabStop = true;
            this.rb270.Text = "270°";
            this.rb270.UseVisualStyleBackColor = true;
            this.rb270.CheckedChanged += new System.EventHandler(this.rb270_CheckedChanged);
            // 
            // rb180
            // 
            this.rb180.AutoSize = true;
            this.rb180.Location = new System.Drawing.Point(186, 190);
            this.rb180.Name = "rb180";
            this.rb180.Size = new System.Drawing.Size(53, 16);
            this.rb180.TabIndex = 5;
            this.rb180.TabStop = true;
            this.rb180.Text = "180°";
            this.rb180.UseVisualStyleBackColor = true;
            this.rb180.CheckedChanged += new System.EventHandler(this.rb180_CheckedChanged);
            // 
            // rb90
            // 
            this.rb90.AutoSize = true;
            this.rb90.Location = new System.Drawing.Point(249, 164);
            this.rb90.Name = "rb90";
            this.rb90.Size = new System.Drawing.Size(47, 16);
            this.rb90.TabIndex = 4;
            this.rb90.TabStop = true;
            this.rb90.Text = "90°";
            this.rb90.UseVisualStyleBackColor = true;
            this.rb90.CheckedChanged += new System.EventHandler(this.rb90_CheckedChanged);
            // 
            // rb0
            // 
            this.rb0.AutoSize = true;
            this.rb0.Location = new System.Drawing.Point(186, 164);
            this.rb0.Name = "rb0";
            this.rb0.Size = new System.Drawing.Size(41, 16);
            this.rb0.TabIndex = 3;
            this.rb0.TabStop = true;
            this.rb0.Text = "0°";
            this.rb0.UseVisualStyleBackColor = true;
            this.rb0.CheckedChanged += new System.EventHandler(this.rb0_CheckedChanged);
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(653, 265);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "退出";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // pnlLegend
            // 
            this.pnlLegend.BackColor = System.Drawing.Color.White;
            this.pnlLegend.Location = new System.Drawing.Point(587, 20);
            this.pnlLegend.Name = "pnlLegend";
            this.pnlLegend.Size = new System.Drawing.Size(135, 135);
            this.pnlLegend.TabIndex = 12;
            // 
            // btnSearchLegend
            // 
            this.btnSearchLegend.Location = new System.Drawing.Point(279, 225);
            this.btnSearchLegend.Name = "btnSearchLegend";
            this.btnSearchLegend.Size = new System.Drawing.Size(39, 23);
            this.btnSearchLegend.TabIndex = 32;
            this.btnSearchLegend.Text = "查找";
            this.btnSearchLegend.UseVisualStyleBackColor = true;
            this.btnSearchLegend.Click += new System.EventHandler(this.btnSearchLegend_Click);
            // 
            // tbSearchLegend
            // 
            this.tbSearchLegend.ImeMode = System.Windows.Forms.ImeMode.On;
            this.tbSearchLegend.Location = new System.Drawing.Point(183, 225);
            this.tbSearchLegend.Name = "tbSearchLegend";
            this.tbSearchLegend.Size = new System.Drawing.Size(89, 21);
            this.tbSearchLegend.TabIndex = 33;
            // 
            // LegendMappingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(734, 291);
            this.Controls.Add(this.pnlLegend);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LegendMappingForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "系统图设置";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LegendMappingForm_FormClosing);
            this.Load += new System.EventHandler(this.LegendMappingForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbFamily)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pbFamily;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton rb270;
        private System.Windows.Forms.RadioButton rb180;
        private System.Windows.Forms.RadioButton rb90;
        private System.Windows.Forms.RadioButton rb0;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnMapping;
        private System.Windows.Forms.ImageList imglstMapped;
        private System.Windows.Forms.Panel pnlLegend;
        private System.Windows.Forms.TreeView treeViewLegend;
        private System.Windows.Forms.TreeView treeViewFamily;
        private System.Windows.Forms.Label lbMapping;
        private System.Windows.Forms.Button btnSearchLegend;
        private System.Windows.Forms.TextBox tbSearchLegend;
    }
}
