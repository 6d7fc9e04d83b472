namespace WelviVio.BIM
{
    partial class MainForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer timerToClose;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label label1;
        private SplitButton btnRevit;
        private System.Windows.Forms.Button btnClose;
        private SplitButton btnType;
        private SplitButton btnWaitingTime;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripProduct;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripType;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripTime;
        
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.timerToClose = new System.Windows.Forms.Timer(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.btnRevit = new WelviVio.BIM.SplitButton();
            this.contextMenuStripProduct = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.btnClose = new System.Windows.Forms.Button();
            this.btnType = new WelviVio.BIM.SplitButton();
            this.contextMenuStripType = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.btnWaitingTime = new WelviVio.BIM.SplitButton();
            this.contextMenuStripTime = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SuspendLayout();
            // 
            // timerToClose
            // 
            this.timerToClose.Tick += new System.EventHandler(this.timerToClose_Tick);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.label1.Location = new System.Drawing.Point(634, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(141, 21);
            this.label1.TabIndex = 3;
            this.label1.Text = "剩余0秒启动 Revit";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip1.SetToolTip(this.label1, "启动倒计时");
            // 
            // btnRevit
            // 
            this.btnRevit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRevit.BackColor = System.Drawing.Color.Transparent;
            this.btnRevit.ClickedImage = "Clicked";
            this.btnRevit.ContextMenuStrip = this.contextMenuStripProduct;
            this.btnRevit.DisabledImage = "Disabled";
            this.btnRevit.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnRevit.FocusedImage = "Focused";
            this.btnRevit.ForeColor = System.Drawing.Color.White;
            this.btnRevit.HoverImage = "Hover";
            this.btnRevit.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnRevit.ImageKey = "Normal";
            this.btnRevit.Location = new System.Drawing.Point(645, 463);
            this.btnRevit.Name = "btnRevit";
            this.btnRevit.NormalImage = "Normal";
            this.btnRevit.Size = new System.Drawing.Size(191, 38);
            this.btnRevit.TabIndex = 0;
            this.btnRevit.Text = "Revit MEP 2012";
            this.btnRevit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.btnRevit, "选择下拉箭头选择Revit版本，点击按钮直接启动选定版本");
            this.btnRevit.UseVisualStyleBackColor = false;
            this.btnRevit.ButtonClick += new System.EventHandler(this.btnRevit_Click);
            this.btnRevit.Click += new System.EventHandler(this.btnRevit_Click_1);
            // 
            // contextMenuStripProduct
            // 
            this.contextMenuStripProduct.Name = "contextMenuStripProduct";
            this.contextMenuStripProduct.Size = new System.Drawing.Size(61, 4);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Image = ((System.Drawing.Image)(resources.GetObject("btnClose.Image")));
            this.btnClose.Location = new System.Drawing.Point(793, 1);
            this.btnClose.Margin = new System.Windows.Forms.Padding(0);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(43, 15);
            this.btnClose.TabIndex = 4;
            this.toolTip1.SetToolTip(this.btnClose, "取消启动");
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnType
            // 
            this.btnType.AlwaysDropDown = true;
            this.btnType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnType.BackColor = System.Drawing.Color.Transparent;
            this.btnType.ClickedImage = "Clicked";
            this.btnType.ContextMenuStrip = this.contextMenuStripType;
            this.btnType.DisabledImage = "Disabled";
            this.btnType.FlatAppearance.BorderSize = 0;
            this.btnType.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnType.FocusedImage = "Focused";
            this.btnType.ForeColor = System.Drawing.Color.White;
            this.btnType.HoverImage = "Hover";
            this.btnType.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnType.ImageKey = "Normal";
            this.btnType.Location = new System.Drawing.Point(565, 463);
            this.btnType.Name = "btnType";
            this.btnType.NormalImage = "Normal";
            this.btnType.Size = new System.Drawing.Size(74, 38);
            this.btnType.TabIndex = 1;
            this.btnType.Text = "试用版";
            this.btnType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.btnType, "选择软件启动类型");
            this.btnType.UseVisualStyleBackColor = false;
            // 
            // contextMenuStripType
            // 
            this.contextMenuStripType.Name = "contextMenuStripType";
            this.contextMenuStripType.Size = new System.Drawing.Size(61, 4);
            this.contextMenuStripType.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStripType_ItemClicked);
            // 
            // btnWaitingTime
            // 
            this.btnWaitingTime.AlwaysDropDown = true;
            this.btnWaitingTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnWaitingTime.BackColor = System.Drawing.Color.Transparent;
            this.btnWaitingTime.ClickedImage = "Clicked";
            this.btnWaitingTime.ContextMenuStrip = this.contextMenuStripTime;
            this.btnWaitingTime.DisabledImage = "Disabled";
            this.btnWaitingTime.FlatAppearance.BorderSize = 0;
            this.btnWaitingTime.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ActiveBorder;
            this.btnWaitingTime.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ActiveBorder;
            this.btnWaitingTime.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnWaitingTime.FocusedImage = "Focused";
            this.btnWaitingTime.ForeColor = System.Drawing.Color.White;
            this.btnWaitingTime.HoverImage = "Hover";
            this.btnWaitingTime.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnWaitingTime.ImageKey = "Normal";
            this.btnWaitingTime.Location = new System.Drawing.Point(488, 463);
            this.btnWaitingTime.Name = "btnWaitingTime";
            this.btnWaitingTime.NormalImage = "Normal";
            this.btnWaitingTime.Size = new System.Drawing.Size(71, 38);
            this.btnWaitingTime.TabIndex = 2;
            this.btnWaitingTime.Text = "  5 秒";
            this.btnWaitingTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolTip1.SetToolTip(this.btnWaitingTime, "设定启动等待时间");
            this.btnWaitingTime.UseVisualStyleBackColor = false;
            // 
            // contextMenuStripTime
            // 
            this.contextMenuStripTime.Name = "contextMenuStripTime";
            this.contextMenuStripTime.Size = new System.Drawing.Size(61, 4);
            this.contextMenuStripTime.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuStripTime_ItemClicked);
            // 
            // MainForm
            // 
            this.AcceptButton = this.btnRevit;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::WelviVio.BIM.Properties.Resources.StartUp;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(838, 504);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnRevit);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnWaitingTime);
            this.Controls.Add(this.btnType);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "StartRevit";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
