namespace TableTools.Forms
{
    partial class GraphPaperDirectoryForm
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
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GraphPaperDirectoryForm));
            this.grpBoxGraphPaper = new System.Windows.Forms.GroupBox();
            this.cklbTablePaper = new System.Windows.Forms.CheckedListBox();
            this.contextMSTablePaper = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tSMISelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tSMISelectNull = new System.Windows.Forms.ToolStripMenuItem();
            this.tSMIContrary = new System.Windows.Forms.ToolStripMenuItem();
            this.btDrawing = new System.Windows.Forms.Button();
            this.btExport = new System.Windows.Forms.Button();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnCommnForm = new System.Windows.Forms.Panel();
            this.grpBoxGraphPaper.SuspendLayout();
            this.contextMSTablePaper.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpBoxGraphPaper
            // 
            this.grpBoxGraphPaper.Controls.Add(this.cklbTablePaper);
            this.grpBoxGraphPaper.Location = new System.Drawing.Point(691, 4);
            this.grpBoxGraphPaper.Name = "grpBoxGraphPaper";
            this.grpBoxGraphPaper.Size = new System.Drawing.Size(163, 268);
            this.grpBoxGraphPaper.TabIndex = 4;
            this.grpBoxGraphPaper.TabStop = false;
            this.grpBoxGraphPaper.Text = "图纸列表";
            // 
            // cklbTablePaper
            // 
            this.cklbTablePaper.ContextMenuStrip = this.contextMSTablePaper;
            this.cklbTablePaper.FormattingEnabled = true;
            this.cklbTablePaper.HorizontalScrollbar = true;
            this.cklbTablePaper.Location = new System.Drawing.Point(8, 17);
            this.cklbTablePaper.Name = "cklbTablePaper";
            this.cklbTablePaper.Size = new System.Drawing.Size(148, 244);
            this.cklbTablePaper.TabIndex = 0;
            // 
            // contextMSTablePaper
            // 
            this.contextMSTablePaper.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tSMISelectAll,
            this.tSMISelectNull,
            this.tSMIContrary});
            this.contextMSTablePaper.Name = "contextMSTablePaper";
            this.contextMSTablePaper.Size = new System.Drawing.Size(153, 92);
            // 
            // tSMISelectAll
            // 
            this.tSMISelectAll.Name = "tSMISelectAll";
            this.tSMISelectAll.Size = new System.Drawing.Size(152, 22);
            this.tSMISelectAll.Text = "全部勾选";
            this.tSMISelectAll.Click += new System.EventHandler(this.tSMISelectAll_Click);
            // 
            // tSMISelectNull
            // 
            this.tSMISelectNull.Name = "tSMISelectNull";
            this.tSMISelectNull.Size = new System.Drawing.Size(152, 22);
            this.tSMISelectNull.Text = "全部不选";
            this.tSMISelectNull.Click += new System.EventHandler(this.tSMISelectNull_Click);
            // 
            // tSMIContrary
            // 
            this.tSMIContrary.Name = "tSMIContrary";
            this.tSMIContrary.Size = new System.Drawing.Size(152, 22);
            this.tSMIContrary.Text = "反选";
            this.tSMIContrary.Click += new System.EventHandler(this.tSMIContrary_Click);
            // 
            // btDrawing
            // 
            this.btDrawing.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btDrawing.Location = new System.Drawing.Point(691, 278);
            this.btDrawing.Name = "btDrawing";
            this.btDrawing.Size = new System.Drawing.Size(75, 24);
            this.btDrawing.TabIndex = 5;
            this.btDrawing.Text = "绘制目录";
            this.btDrawing.UseVisualStyleBackColor = true;
            this.btDrawing.Click += new System.EventHandler(this.btDrawing_Click);
            // 
            // btExport
            // 
            this.btExport.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btExport.Location = new System.Drawing.Point(779, 278);
            this.btExport.Name = "btExport";
            this.btExport.Size = new System.Drawing.Size(75, 24);
            this.btExport.TabIndex = 6;
            this.btExport.Text = "生成Excel";
            this.btExport.UseVisualStyleBackColor = true;
            this.btExport.Click += new System.EventHandler(this.btExport_Click);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "列名称";
            this.dataGridViewTextBoxColumn1.MaxInputLength = 100;
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn1.Width = 76;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "宽度";
            this.dataGridViewTextBoxColumn2.MaxInputLength = 100;
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn2.Width = 40;
            // 
            // pnCommnForm
            // 
            this.pnCommnForm.Location = new System.Drawing.Point(6, 4);
            this.pnCommnForm.Name = "pnCommnForm";
            this.pnCommnForm.Size = new System.Drawing.Size(679, 299);
            this.pnCommnForm.TabIndex = 7;
            // 
            // GraphPaperDirectoryForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(859, 312);
            this.Controls.Add(this.pnCommnForm);
            this.Controls.Add(this.btExport);
            this.Controls.Add(this.btDrawing);
            this.Controls.Add(this.grpBoxGraphPaper);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GraphPaperDirectoryForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "图纸目录";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.GraphPaperDirectoryForm_FormClosing);
            this.grpBoxGraphPaper.ResumeLayout(false);
            this.contextMSTablePaper.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpBoxGraphPaper;
        private System.Windows.Forms.CheckedListBox cklbTablePaper;
        private System.Windows.Forms.Button btDrawing;
        private System.Windows.Forms.Button btExport;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.ContextMenuStrip contextMSTablePaper;
        private System.Windows.Forms.ToolStripMenuItem tSMISelectAll;
        private System.Windows.Forms.ToolStripMenuItem tSMISelectNull;
        private System.Windows.Forms.ToolStripMenuItem tSMIContrary;
        private System.Windows.Forms.Panel pnCommnForm;

    }
}
