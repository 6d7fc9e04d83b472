namespace SystemDiagram
{
    partial class LabelPipeElevationForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LabelPipeElevationForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdbSelectPoint = new System.Windows.Forms.RadioButton();
            this.rdbNearExternal = new System.Windows.Forms.RadioButton();
            this.rdbNearInside = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdbSelectPoint);
            this.groupBox1.Controls.Add(this.rdbNearExternal);
            this.groupBox1.Controls.Add(this.rdbNearInside);
            this.groupBox1.Location = new System.Drawing.Point(13, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(118, 100);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "标注位置";
            // 
            // rdbSelectPoint
            // 
            this.rdbSelectPoint.AutoSize = true;
            this.rdbSelectPoint.Location = new System.Drawing.Point(15, 74);
            this.rdbSelectPoint.Name = "rdbSelectPoint";
            this.rdbSelectPoint.Size = new System.Drawing.Size(59, 16);
            this.rdbSelectPoint.TabIndex = 5;
            this.rdbSelectPoint.Text = "选择点";
            this.rdbSelectPoint.UseVisualStyleBackColor = true;
            // 
            // rdbNearExternal
            // 
            this.rdbNearExternal.AutoSize = true;
            this.rdbNearExternal.Location = new System.Drawing.Point(15, 46);
            this.rdbNearExternal.Name = "rdbNearExternal";
            this.rdbNearExternal.Size = new System.Drawing.Size(83, 16);
            this.rdbNearExternal.TabIndex = 4;
            this.rdbNearExternal.Text = "最近端外侧";
            this.rdbNearExternal.UseVisualStyleBackColor = true;
            // 
            // rdbNearInside
            // 
            this.rdbNearInside.AutoSize = true;
            this.rdbNearInside.Checked = true;
            this.rdbNearInside.Location = new System.Drawing.Point(15, 18);
            this.rdbNearInside.Name = "rdbNearInside";
            this.rdbNearInside.Size = new System.Drawing.Size(83, 16);
            this.rdbNearInside.TabIndex = 3;
            this.rdbNearInside.TabStop = true;
            this.rdbNearInside.Text = "最近端内侧";
            this.rdbNearInside.UseVisualStyleBackColor = true;
            // 
            // LabelPipeElevationForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(145, 115);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LabelPipeElevationForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "标注管线标高";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LabelPipeElevationForm_FormClosing);
            this.Load += new System.EventHandler(this.LabelPipeElevationForm_Load);
            this.MouseLeave += new System.EventHandler(this.LabelPipeElevationForm_MouseLeave);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rdbSelectPoint;
        private System.Windows.Forms.RadioButton rdbNearExternal;
        private System.Windows.Forms.RadioButton rdbNearInside;
    }
}
