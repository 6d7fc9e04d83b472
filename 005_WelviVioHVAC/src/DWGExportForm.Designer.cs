namespace WelviVio.HVAC
{
    partial class DWGExportForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DWGExportForm));
            this.rdoCurrentView = new System.Windows.Forms.RadioButton();
            this.rdoMoreView = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkAll = new System.Windows.Forms.CheckBox();
            this.chklsViewList = new System.Windows.Forms.CheckedListBox();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnFolderBrowser = new System.Windows.Forms.Button();
            this.tbFilePath = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnExit = new System.Windows.Forms.Button();
            this.ttCHKLViewList = new System.Windows.Forms.ToolTip(this.components);
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // rdoCurrentView
            // 
            this.rdoCurrentView.AutoSize = true;
            this.rdoCurrentView.Checked = true;
            this.rdoCurrentView.Location = new System.Drawing.Point(11, 20);
            this.rdoCurrentView.Name = "rdoCurrentView";
            this.rdoCurrentView.Size = new System.Drawing.Size(71, 16);
            this.rdoCurrentView.TabIndex = 0;
            this.rdoCurrentView.TabStop = true;
            this.rdoCurrentView.Text = "当前视图";
            this.rdoCurrentView.UseVisualStyleBackColor = true;
            this.rdoCurrentView.CheckedChanged += new System.EventHandler(this.rdoCurrentView_CheckedChanged);
            // 
            // rdoMoreView
            // 
            this.rdoMoreView.AutoSize = true;
            this.rdoMoreView.Location = new System.Drawing.Point(87, 20);
            this.rdoMoreView.Name = "rdoMoreView";
            this.rdoMoreView.Size = new System.Drawing.Size(71, 16);
            this.rdoMoreView.TabIndex = 1;
            this.rdoMoreView.Text = "更多视图";
            this.rdoMoreView.UseVisualStyleBackColor = true;
            this.rdoMoreView.CheckedChanged += new System.EventHandler(this.rdoMoreView_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.chkAll);
            this.groupBox1.Controls.Add(this.chklsViewList);
            this.groupBox1.Controls.Add(this.rdoMoreView);
            this.groupBox1.Controls.Add(this.rdoCurrentView);
            this.groupBox1.Location = new System.Drawing.Point(8, 58);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(251, 296);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "视图选择";
            // 
            // chkAll
            // 
            this.chkAll.AutoSize = true;
            this.chkAll.Location = new System.Drawing.Point(166, 21);
            this.chkAll.Name = "chkAll";
            this.chkAll.Size = new System.Drawing.Size(72, 16);
            this.chkAll.TabIndex = 3;
            this.chkAll.Text = "选择全部";
            this.chkAll.UseVisualStyleBackColor = true;
            this.chkAll.CheckedChanged += new System.EventHandler(this.chkAll_CheckedChanged);
            // 
            // chklsViewList
            // 
            this.chklsViewList.CheckOnClick = true;
            this.chklsViewList.FormattingEnabled = true;
            this.chklsViewList.HorizontalScrollbar = true;
            this.chklsViewList.Location = new System.Drawing.Point(11, 42);
            this.chklsViewList.Name = "chklsViewList";
            this.chklsViewList.Size = new System.Drawing.Size(227, 244);
            this.chklsViewList.TabIndex = 2;
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(103, 364);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(75, 23);
            this.btnExport.TabIndex = 3;
            this.btnExport.Text = "导出";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnFolderBrowser
            // 
            this.btnFolderBrowser.Location = new System.Drawing.Point(220, 29);
            this.btnFolderBrowser.Name = "btnFolderBrowser";
            this.btnFolderBrowser.Size = new System.Drawing.Size(35, 23);
            this.btnFolderBrowser.TabIndex = 4;
            this.btnFolderBrowser.Text = "...";
            this.btnFolderBrowser.UseVisualStyleBackColor = true;
            this.btnFolderBrowser.Click += new System.EventHandler(this.btnFolderBrowser_Click);
            // 
            // tbFilePath
            // 
            this.tbFilePath.Location = new System.Drawing.Point(12, 31);
            this.tbFilePath.Name = "tbFilePath";
            this.tbFilePath.Size = new System.Drawing.Size(202, 21);
            this.tbFilePath.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(10, 9);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 2;
            this.label4.Text = "导出位置";
            // 
            // btnExit
            // 
            this.btnExit.Location = new System.Drawing.Point(184, 364);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 23);
            this.btnExit.TabIndex = 3;
            this.btnExit.Text = "退出";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // DWGExportForm
            // 
            this.AcceptButton = this.btnExport;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(268, 400);
            this.Controls.Add(this.btnFolderBrowser);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.tbFilePath);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DWGExportForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ACS数据文件导出";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Autodesk.Revit.DB.ViewSet printableViews = new Autodesk.Revit.DB.ViewSet();
        private System.Windows.Forms.RadioButton rdoCurrentView;
        private System.Windows.Forms.RadioButton rdoMoreView;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.CheckedListBox chklsViewList;
        private System.Windows.Forms.CheckBox chkAll;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnFolderBrowser;
        private System.Windows.Forms.TextBox tbFilePath;
        private System.Windows.Forms.ToolTip ttCHKLViewList;
        private string installLocation = WelviVio.LIB.Product.InstallLocation;
        private XMLOperation xmlOperation =
            new XMLOperation(WelviVio.LIB.Product.InstallLocation+ "\\Data\\HYDWGExport.xml");
    }
}
