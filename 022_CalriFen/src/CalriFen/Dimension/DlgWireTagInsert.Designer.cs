namespace CalriFen.Dimension
{
    partial class DlgWireTagInsert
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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbxLeadDim = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cbxFamily = new global::Assist.HYComboBox();
            this.cbxTag = new global::Assist.HYComboBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 47);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 7;
            this.label1.Text = "标注样式：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(9, 72);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 8;
            this.label2.Text = "标注文字：";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbxLeadDim);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.cbxFamily);
            this.groupBox1.Controls.Add(this.cbxTag);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Location = new System.Drawing.Point(11, 11);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(205, 98);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "分组框";
            // 
            // cbxLeadDim
            // 
            this.cbxLeadDim.AutoSize = true;
            this.cbxLeadDim.Checked = true;
            this.cbxLeadDim.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbxLeadDim.Location = new System.Drawing.Point(75, 21);
            this.cbxLeadDim.Name = "cbxLeadDim";
            this.cbxLeadDim.Size = new System.Drawing.Size(15, 14);
            this.cbxLeadDim.TabIndex = 13;
            this.cbxLeadDim.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 23);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 12;
            this.label3.Text = "引线标注";
            // 
            // cbxFamily
            // 
            this.cbxFamily.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxFamily.FormattingEnabled = true;
            this.cbxFamily.Location = new System.Drawing.Point(75, 43);
            this.cbxFamily.Name = "cbxFamily";
            this.cbxFamily.Size = new System.Drawing.Size(120, 20);
            this.cbxFamily.TabIndex = 11;
            this.cbxFamily.SelectedIndexChanged += new System.EventHandler(this.cbxFamily_SelectedIndexChanged);
            // 
            // cbxTag
            // 
            this.cbxTag.FormattingEnabled = true;
            this.cbxTag.Location = new System.Drawing.Point(75, 68);
            this.cbxTag.Name = "cbxTag";
            this.cbxTag.Size = new System.Drawing.Size(120, 20);
            this.cbxTag.TabIndex = 10;
            this.cbxTag.SelectedIndexChanged += new System.EventHandler(this.cbxTag_SelectedIndexChanged);
            this.cbxTag.Leave += new System.EventHandler(this.cbxTag_Leave);
            // 
            // DlgWireTagInsert
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(227, 120);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgWireTagInsert";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "导线回路标注";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DlgWireTagInsert_FormClosed);
            this.Load += new System.EventHandler(this.DlgWireTagInsert_Load);
            this.MouseLeave += new System.EventHandler(this.DlgWireTagInsert_MouseLeave);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox groupBox1;
        private global::Assist.HYComboBox cbxTag;
        private global::Assist.HYComboBox cbxFamily;
        private System.Windows.Forms.Label label3;
        public System.Windows.Forms.CheckBox cbxLeadDim;


    }
}
