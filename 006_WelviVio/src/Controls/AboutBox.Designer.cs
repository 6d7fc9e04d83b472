namespace WelviVio.Controls
{
    partial class AboutBox
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutBox));
            this.textBoxProductNameVer = new System.Windows.Forms.TextBox();
            this.comboBoxType = new System.Windows.Forms.ComboBox();
            this.labelType = new System.Windows.Forms.Label();
            this.textBoxCopyRight = new System.Windows.Forms.TextBox();
            this.textBoxPhone = new System.Windows.Forms.TextBox();
            this.linkLabelWelviVioMainPage = new System.Windows.Forms.LinkLabel();
            this.linkLabelWelviVioForum = new System.Windows.Forms.LinkLabel();
            this.linkLabelEmail = new System.Windows.Forms.LinkLabel();
            this.textBoxTrialInfo = new System.Windows.Forms.TextBox();
            this.buttonShowUpdate = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.textBoxUpdateInfo = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // textBoxProductNameVer
            // 
            this.textBoxProductNameVer.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxProductNameVer.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxProductNameVer.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.textBoxProductNameVer.ForeColor = System.Drawing.SystemColors.Highlight;
            this.textBoxProductNameVer.Location = new System.Drawing.Point(153, 13);
            this.textBoxProductNameVer.Name = "textBoxProductNameVer";
            this.textBoxProductNameVer.ReadOnly = true;
            this.textBoxProductNameVer.Size = new System.Drawing.Size(239, 14);
            this.textBoxProductNameVer.TabIndex = 2;
            this.textBoxProductNameVer.Text = "HYBIM 解决方案            V1.0";
            // 
            // comboBoxType
            // 
            this.comboBoxType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxType.Enabled = false;
            this.comboBoxType.FormattingEnabled = true;
            this.comboBoxType.Items.AddRange(new object[] {
            "试用版",
            "单机版",
            "网络版"});
            this.comboBoxType.Location = new System.Drawing.Point(237, 43);
            this.comboBoxType.Name = "comboBoxType";
            this.comboBoxType.Size = new System.Drawing.Size(155, 20);
            this.comboBoxType.TabIndex = 4;
            // 
            // labelType
            // 
            this.labelType.AutoSize = true;
            this.labelType.Location = new System.Drawing.Point(151, 46);
            this.labelType.Name = "labelType";
            this.labelType.Size = new System.Drawing.Size(65, 12);
            this.labelType.TabIndex = 3;
            this.labelType.Text = "授权类型：";
            // 
            // textBoxCopyRight
            // 
            this.textBoxCopyRight.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxCopyRight.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxCopyRight.Location = new System.Drawing.Point(153, 79);
            this.textBoxCopyRight.Name = "textBoxCopyRight";
            this.textBoxCopyRight.ReadOnly = true;
            this.textBoxCopyRight.Size = new System.Drawing.Size(239, 14);
            this.textBoxCopyRight.TabIndex = 5;
            this.textBoxCopyRight.Text = "北京远航示例科技有限公司  版权所有(C)";
            // 
            // textBoxPhone
            // 
            this.textBoxPhone.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxPhone.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxPhone.Location = new System.Drawing.Point(153, 111);
            this.textBoxPhone.Name = "textBoxPhone";
            this.textBoxPhone.ReadOnly = true;
            this.textBoxPhone.Size = new System.Drawing.Size(239, 14);
            this.textBoxPhone.TabIndex = 6;
            this.textBoxPhone.Text = "电话：010-55500000         0379-55500001";
            // 
            // linkLabelWelviVioMainPage
            // 
            this.linkLabelWelviVioMainPage.AutoSize = true;
            this.linkLabelWelviVioMainPage.Location = new System.Drawing.Point(151, 146);
            this.linkLabelWelviVioMainPage.Name = "linkLabelWelviVioMainPage";
            this.linkLabelWelviVioMainPage.Size = new System.Drawing.Size(53, 12);
            this.linkLabelWelviVioMainPage.TabIndex = 7;
            this.linkLabelWelviVioMainPage.TabStop = true;
            this.linkLabelWelviVioMainPage.Text = "远航主页";
            this.linkLabelWelviVioMainPage.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelWelviVioMainPage_LinkClicked);
            // 
            // linkLabelWelviVioForum
            // 
            this.linkLabelWelviVioForum.AutoSize = true;
            this.linkLabelWelviVioForum.Location = new System.Drawing.Point(243, 146);
            this.linkLabelWelviVioForum.Name = "linkLabelWelviVioForum";
            this.linkLabelWelviVioForum.Size = new System.Drawing.Size(53, 12);
            this.linkLabelWelviVioForum.TabIndex = 8;
            this.linkLabelWelviVioForum.TabStop = true;
            this.linkLabelWelviVioForum.Text = "远航论坛";
            this.linkLabelWelviVioForum.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelWelviVioForum_LinkClicked);
            // 
            // linkLabelEmail
            // 
            this.linkLabelEmail.AutoSize = true;
            this.linkLabelEmail.Location = new System.Drawing.Point(339, 146);
            this.linkLabelEmail.Name = "linkLabelEmail";
            this.linkLabelEmail.Size = new System.Drawing.Size(53, 12);
            this.linkLabelEmail.TabIndex = 9;
            this.linkLabelEmail.TabStop = true;
            this.linkLabelEmail.Text = "联系远航";
            this.linkLabelEmail.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelEmail_LinkClicked);
            // 
            // textBoxTrialInfo
            // 
            this.textBoxTrialInfo.BackColor = System.Drawing.SystemColors.Control;
            this.textBoxTrialInfo.Location = new System.Drawing.Point(145, 185);
            this.textBoxTrialInfo.Name = "textBoxTrialInfo";
            this.textBoxTrialInfo.ReadOnly = true;
            this.textBoxTrialInfo.Size = new System.Drawing.Size(247, 21);
            this.textBoxTrialInfo.TabIndex = 10;
            this.textBoxTrialInfo.Visible = false;
            // 
            // buttonShowUpdate
            // 
            this.buttonShowUpdate.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonShowUpdate.Location = new System.Drawing.Point(237, 212);
            this.buttonShowUpdate.Name = "buttonShowUpdate";
            this.buttonShowUpdate.Size = new System.Drawing.Size(74, 23);
            this.buttonShowUpdate.TabIndex = 1;
            this.buttonShowUpdate.Text = "显示更新";
            this.buttonShowUpdate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonShowUpdate.UseVisualStyleBackColor = true;
            this.buttonShowUpdate.Click += new System.EventHandler(this.buttonShowUpdate_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(317, 212);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 0;
            this.buttonClose.Text = "关闭";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = WelviVio.LIB.Resources.HYRegister;
            this.pictureBox1.Location = new System.Drawing.Point(12, 10);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(127, 225);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 9;
            this.pictureBox1.TabStop = false;
            // 
            // textBoxUpdateInfo
            // 
            this.textBoxUpdateInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBoxUpdateInfo.Location = new System.Drawing.Point(13, 242);
            this.textBoxUpdateInfo.Name = "textBoxUpdateInfo";
            this.textBoxUpdateInfo.ReadOnly = true;
            this.textBoxUpdateInfo.Size = new System.Drawing.Size(379, 236);
            this.textBoxUpdateInfo.TabIndex = 11;
            this.textBoxUpdateInfo.Text = "";
            this.textBoxUpdateInfo.WordWrap = false;
            // 
            // AboutBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(404, 490);
            this.Controls.Add(this.textBoxUpdateInfo);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonShowUpdate);
            this.Controls.Add(this.textBoxTrialInfo);
            this.Controls.Add(this.linkLabelEmail);
            this.Controls.Add(this.linkLabelWelviVioForum);
            this.Controls.Add(this.linkLabelWelviVioMainPage);
            this.Controls.Add(this.textBoxPhone);
            this.Controls.Add(this.textBoxCopyRight);
            this.Controls.Add(this.labelType);
            this.Controls.Add(this.comboBoxType);
            this.Controls.Add(this.textBoxProductNameVer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "关于 HYMEP for Revit";
            this.Load += new System.EventHandler(this.AboutBox_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox textBoxProductNameVer;
        private System.Windows.Forms.ComboBox comboBoxType;
        private System.Windows.Forms.Label labelType;
        private System.Windows.Forms.TextBox textBoxCopyRight;
        private System.Windows.Forms.TextBox textBoxPhone;
        private System.Windows.Forms.LinkLabel linkLabelWelviVioMainPage;
        private System.Windows.Forms.LinkLabel linkLabelWelviVioForum;
        private System.Windows.Forms.LinkLabel linkLabelEmail;
        private System.Windows.Forms.TextBox textBoxTrialInfo;
        private System.Windows.Forms.Button buttonShowUpdate;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.RichTextBox textBoxUpdateInfo;
    }
}
