namespace SystemDiagram.SystemDiagramLegend
{
	partial class LegendManageForm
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

		/// <summary>
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SystemDiagram.SystemDiagramLegend.LegendManageForm));
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.btnSetLegenScale = new System.Windows.Forms.Button();
			this.trackBarLegend = new System.Windows.Forms.TrackBar();
			this.btnSetLegendGraph = new System.Windows.Forms.Button();
			this.treeViewLegend = new System.Windows.Forms.TreeView();
			this.contextMenuStripLegend = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItemAdd = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemRename = new System.Windows.Forms.ToolStripMenuItem();
			this.rb270 = new System.Windows.Forms.RadioButton();
			this.rb180 = new System.Windows.Forms.RadioButton();
			this.rb90 = new System.Windows.Forms.RadioButton();
			this.rb0 = new System.Windows.Forms.RadioButton();
			this.btnCancel = new System.Windows.Forms.Button();
			this.imglstMapped = new System.Windows.Forms.ImageList(this.components);
			this.btnDrawing = new System.Windows.Forms.Button();
			this.tbScale = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.pnlLegend = new System.Windows.Forms.Panel();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackBarLegend)).BeginInit();
			this.contextMenuStripLegend.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.treeViewLegend);
			this.groupBox2.Location = new System.Drawing.Point(3, 1);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(203, 376);
			this.groupBox2.TabIndex = 3;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "图例分类列表";
			// 
			// btnSetLegenScale
			// 
			this.btnSetLegenScale.Location = new System.Drawing.Point(124, 25);
			this.btnSetLegenScale.Name = "btnSetLegenScale";
			this.btnSetLegenScale.Size = new System.Drawing.Size(39, 23);
			this.btnSetLegenScale.TabIndex = 35;
			this.btnSetLegenScale.Text = "设定";
			this.btnSetLegenScale.UseVisualStyleBackColor = true;
			this.btnSetLegenScale.Click += new System.EventHandler(this.btnSetLegenScale_Click);
			// 
			// trackBarLegend
			// 
			this.trackBarLegend.Location = new System.Drawing.Point(6, 14);
			this.trackBarLegend.Minimum = -10;
			this.trackBarLegend.Name = "trackBarLegend";
			this.trackBarLegend.Size = new System.Drawing.Size(119, 45);
			this.trackBarLegend.TabIndex = 34;
			this.trackBarLegend.TickStyle = System.Windows.Forms.TickStyle.Both;
			this.trackBarLegend.Scroll += new System.EventHandler(this.trackBarLegend_Scroll);
			// 
			// btnSetLegendGraph
			// 
			this.btnSetLegendGraph.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnSetLegendGraph.Location = new System.Drawing.Point(20, 17);
			this.btnSetLegendGraph.Name = "btnSetLegendGraph";
			this.btnSetLegendGraph.Size = new System.Drawing.Size(126, 23);
			this.btnSetLegendGraph.TabIndex = 33;
			this.btnSetLegendGraph.Text = "设置图例图形";
			this.btnSetLegendGraph.UseVisualStyleBackColor = true;
			this.btnSetLegendGraph.Click += new System.EventHandler(this.btnSetLegendGraph_Click);
			// 
			// treeViewLegend
			// 
			this.treeViewLegend.ContextMenuStrip = this.contextMenuStripLegend;
			this.treeViewLegend.Location = new System.Drawing.Point(7, 15);
			this.treeViewLegend.Name = "treeViewLegend";
			this.treeViewLegend.Size = new System.Drawing.Size(189, 355);
			this.treeViewLegend.TabIndex = 31;
			this.treeViewLegend.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeViewLegend_BeforeSelect);
			this.treeViewLegend.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewLegend_AfterSelect);
			this.treeViewLegend.Leave += new System.EventHandler(this.treeViewLegend_Leave);
			// 
			// contextMenuStripLegend
			// 
			this.contextMenuStripLegend.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAdd,
            this.toolStripMenuItemDelete,
            this.toolStripMenuItemRename});
			this.contextMenuStripLegend.Name = "contextMenuStripLegend";
			this.contextMenuStripLegend.Size = new System.Drawing.Size(113, 70);
			// 
			// toolStripMenuItemAdd
			// 
			this.toolStripMenuItemAdd.Name = "toolStripMenuItemAdd";
			this.toolStripMenuItemAdd.Size = new System.Drawing.Size(112, 22);
			this.toolStripMenuItemAdd.Text = "添加";
			this.toolStripMenuItemAdd.Click += new System.EventHandler(this.toolStripMenuItemAdd_Click);
			// 
			// toolStripMenuItemDelete
			// 
			this.toolStripMenuItemDelete.Name = "toolStripMenuItemDelete";
			this.toolStripMenuItemDelete.Size = new System.Drawing.Size(112, 22);
			this.toolStripMenuItemDelete.Text = "删除";
			this.toolStripMenuItemDelete.Click += new System.EventHandler(this.toolStripMenuItemDelete_Click);
			// 
			// toolStripMenuItemRename
			// 
			this.toolStripMenuItemRename.Name = "toolStripMenuItemRename";
			this.toolStripMenuItemRename.Size = new System.Drawing.Size(112, 22);
			this.toolStripMenuItemRename.Text = "重命名";
			this.toolStripMenuItemRename.Click += new System.EventHandler(this.toolStripMenuItemRename_Click);
			// 
			// rb270
			// 
			this.rb270.AutoSize = true;
			this.rb270.Location = new System.Drawing.Point(87, 177);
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
			this.rb180.Location = new System.Drawing.Point(23, 177);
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
			this.rb90.Location = new System.Drawing.Point(87, 155);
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
			this.rb0.Location = new System.Drawing.Point(23, 155);
			this.rb0.Name = "rb0";
			this.rb0.Size = new System.Drawing.Size(41, 16);
			this.rb0.TabIndex = 3;
			this.rb0.TabStop = true;
			this.rb0.Text = "0°";
			this.rb0.UseVisualStyleBackColor = true;
			this.rb0.CheckedChanged += new System.EventHandler(this.rb0_CheckedChanged);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(310, 353);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(65, 23);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "退出";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// imglstMapped
			// 
			this.imglstMapped.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imglstMapped.ImageStream")));
			this.imglstMapped.TransparentColor = System.Drawing.Color.Transparent;
			this.imglstMapped.Images.SetKeyName(0, "UnMapping.png");
			this.imglstMapped.Images.SetKeyName(1, "Mapping.png");
			// 
			// btnDrawing
			// 
			this.btnDrawing.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnDrawing.Location = new System.Drawing.Point(20, 49);
			this.btnDrawing.Name = "btnDrawing";
			this.btnDrawing.Size = new System.Drawing.Size(65, 23);
			this.btnDrawing.TabIndex = 13;
			this.btnDrawing.Text = "绘制图例";
			this.btnDrawing.UseVisualStyleBackColor = true;
			this.btnDrawing.Click += new System.EventHandler(this.btnDrawing_Click);
			// 
			// tbScale
			// 
			this.tbScale.Location = new System.Drawing.Point(120, 51);
			this.tbScale.Name = "tbScale";
			this.tbScale.Size = new System.Drawing.Size(25, 21);
			this.tbScale.TabIndex = 14;
			this.tbScale.Validating += new System.ComponentModel.CancelEventHandler(this.tbScale_Validating);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(87, 55);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(29, 12);
			this.label1.TabIndex = 15;
			this.label1.Text = "比例";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.trackBarLegend);
			this.groupBox1.Controls.Add(this.btnSetLegenScale);
			this.groupBox1.Location = new System.Drawing.Point(212, 202);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(170, 62);
			this.groupBox1.TabIndex = 16;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "图例尺寸缩放";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.btnSetLegendGraph);
			this.groupBox3.Controls.Add(this.btnDrawing);
			this.groupBox3.Controls.Add(this.tbScale);
			this.groupBox3.Controls.Add(this.label1);
			this.groupBox3.Location = new System.Drawing.Point(212, 266);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(170, 81);
			this.groupBox3.TabIndex = 17;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "图例操作";
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.rb0);
			this.groupBox4.Controls.Add(this.rb270);
			this.groupBox4.Controls.Add(this.rb90);
			this.groupBox4.Controls.Add(this.rb180);
			this.groupBox4.Location = new System.Drawing.Point(211, 1);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(170, 199);
			this.groupBox4.TabIndex = 37;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "图例预览";
			// 
			// pnlLegend
			// 
			this.pnlLegend.Location = new System.Drawing.Point(228, 17);
			this.pnlLegend.Name = "pnlLegend";
			this.pnlLegend.Size = new System.Drawing.Size(135, 135);
			this.pnlLegend.TabIndex = 38;
			// 
			// LegendManageForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(386, 382);
			this.Controls.Add(this.pnlLegend);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.groupBox2);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LegendManageForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "图例管理";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LegendMappingForm_FormClosing);
			this.Load += new System.EventHandler(this.LegendMappingForm_Load);
			this.groupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.trackBarLegend)).EndInit();
			this.contextMenuStripLegend.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.RadioButton rb270;
		private System.Windows.Forms.RadioButton rb180;
		private System.Windows.Forms.RadioButton rb90;
		private System.Windows.Forms.RadioButton rb0;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.ImageList imglstMapped;
		private System.Windows.Forms.TreeView treeViewLegend;
		private System.Windows.Forms.Button btnSetLegendGraph;
		private System.Windows.Forms.TrackBar trackBarLegend;
		private System.Windows.Forms.Button btnSetLegenScale;
		private System.Windows.Forms.Button btnDrawing;
		private System.Windows.Forms.TextBox tbScale;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ContextMenuStrip contextMenuStripLegend;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAdd;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDelete;
		private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRename;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.Panel pnlLegend;
	}
}
