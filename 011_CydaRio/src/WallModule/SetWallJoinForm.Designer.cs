namespace CydaRio.WallModule
{
    partial class SetWallJoinForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SetWallJoinForm));
            this.toolTipSetWallJoin = new System.Windows.Forms.ToolTip(this.components);
            this.btnMulti = new System.Windows.Forms.Button();
            this.btnOne = new System.Windows.Forms.Button();
            this.btnSingle = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnMulti
            // 
            this.btnMulti.Image = ((System.Drawing.Image)(resources.GetObject("btnMulti.Image")));
            this.btnMulti.Location = new System.Drawing.Point(148, 10);
            this.btnMulti.Name = "btnMulti";
            this.btnMulti.Size = new System.Drawing.Size(44, 40);
            this.btnMulti.TabIndex = 2;
            this.btnMulti.Tag = "多选墙，断开所有墙的两端与相交墙的连接";
            this.btnMulti.UseVisualStyleBackColor = true;
            this.btnMulti.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnMulti_MouseMove);
            this.btnMulti.Click += new System.EventHandler(this.btnMulti_Click);
            // 
            // btnOne
            // 
            this.btnOne.Image = ((System.Drawing.Image)(resources.GetObject("btnOne.Image")));
            this.btnOne.Location = new System.Drawing.Point(83, 10);
            this.btnOne.Name = "btnOne";
            this.btnOne.Size = new System.Drawing.Size(44, 40);
            this.btnOne.TabIndex = 1;
            this.btnOne.Tag = "单选墙，断开墙体两端与相交墙的连接";
            this.btnOne.UseVisualStyleBackColor = true;
            this.btnOne.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnOne_MouseMove);
            this.btnOne.Click += new System.EventHandler(this.btnOne_Click);
            // 
            // btnSingle
            // 
            this.btnSingle.Image = ((System.Drawing.Image)(resources.GetObject("btnSingle.Image")));
            this.btnSingle.Location = new System.Drawing.Point(18, 10);
            this.btnSingle.Name = "btnSingle";
            this.btnSingle.Size = new System.Drawing.Size(44, 40);
            this.btnSingle.TabIndex = 0;
            this.btnSingle.Tag = "单选墙，断开选择点近的一端与相交墙的连接";
            this.btnSingle.UseVisualStyleBackColor = true;
            this.btnSingle.MouseMove += new System.Windows.Forms.MouseEventHandler(this.btnSingle_MouseMove);
            this.btnSingle.Click += new System.EventHandler(this.btnSingle_Click);
            // 
            // SetWallJoinForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(210, 60);
            this.Controls.Add(this.btnMulti);
            this.Controls.Add(this.btnOne);
            this.Controls.Add(this.btnSingle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetWallJoinForm";
            this.ShowInTaskbar = false;
            this.Text = "墙断开";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SetWallJoinForm_FormClosed);
            this.MouseLeave += new System.EventHandler(this.SetWallJoinForm_MouseLeave);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ToolTip toolTipSetWallJoin;
        private System.Windows.Forms.Button btnMulti;
        private System.Windows.Forms.Button btnOne;
        private System.Windows.Forms.Button btnSingle;

    }
}
