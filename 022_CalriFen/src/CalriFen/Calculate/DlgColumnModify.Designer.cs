namespace CalriFen.Calculate
{
    partial class DlgColumnModify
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
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.chkKJGD = new System.Windows.Forms.CheckBox();
            this.chkCFSXS = new System.Windows.Forms.CheckBox();
            this.chkPJZD = new System.Windows.Forms.CheckBox();
            this.chkDMFSXS = new System.Windows.Forms.CheckBox();
            this.chkXBFSXS = new System.Windows.Forms.CheckBox();
            this.chkSBFSXS = new System.Windows.Forms.CheckBox();
            this.chkDPFSXS = new System.Windows.Forms.CheckBox();
            this.chkAZGD = new System.Windows.Forms.CheckBox();
            this.chkGZMGD = new System.Windows.Forms.CheckBox();
            this.chkYQGLMD = new System.Windows.Forms.CheckBox();
            this.tbKJGD = new System.Windows.Forms.TextBox();
            this.tbAZGD = new System.Windows.Forms.TextBox();
            this.tbGZMGD = new System.Windows.Forms.TextBox();
            this.tbCFSXS = new System.Windows.Forms.TextBox();
            this.btnYQZD = new System.Windows.Forms.Button();
            this.btnYQGLMD = new System.Windows.Forms.Button();
            this.tbYQGLMD = new System.Windows.Forms.TextBox();
            this.tbPJZD = new System.Windows.Forms.TextBox();
            this.cmbDMFSXS = new global::Assist.HYComboBox();
            this.cmbXBFSXS = new global::Assist.HYComboBox();
            this.cmbSBFSXS = new global::Assist.HYComboBox();
            this.cmbDPFSXS = new global::Assist.HYComboBox();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(178, 271);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 14;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(101, 271);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 13;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // chkKJGD
            // 
            this.chkKJGD.AutoSize = true;
            this.chkKJGD.Checked = true;
            this.chkKJGD.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkKJGD.Location = new System.Drawing.Point(11, 11);
            this.chkKJGD.Name = "chkKJGD";
            this.chkKJGD.Size = new System.Drawing.Size(90, 16);
            this.chkKJGD.TabIndex = 15;
            this.chkKJGD.Text = "空间高度(m)";
            this.chkKJGD.UseVisualStyleBackColor = true;
            // 
            // chkCFSXS
            // 
            this.chkCFSXS.AutoSize = true;
            this.chkCFSXS.Checked = true;
            this.chkCFSXS.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCFSXS.Location = new System.Drawing.Point(11, 190);
            this.chkCFSXS.Name = "chkCFSXS";
            this.chkCFSXS.Size = new System.Drawing.Size(84, 16);
            this.chkCFSXS.TabIndex = 22;
            this.chkCFSXS.Text = "窗反射系数";
            this.chkCFSXS.UseVisualStyleBackColor = true;
            // 
            // chkPJZD
            // 
            this.chkPJZD.AutoSize = true;
            this.chkPJZD.Checked = true;
            this.chkPJZD.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkPJZD.Location = new System.Drawing.Point(11, 216);
            this.chkPJZD.Name = "chkPJZD";
            this.chkPJZD.Size = new System.Drawing.Size(84, 16);
            this.chkPJZD.TabIndex = 23;
            this.chkPJZD.Text = "平均照度值";
            this.chkPJZD.UseVisualStyleBackColor = true;
            // 
            // chkDMFSXS
            // 
            this.chkDMFSXS.AutoSize = true;
            this.chkDMFSXS.Checked = true;
            this.chkDMFSXS.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDMFSXS.Location = new System.Drawing.Point(11, 164);
            this.chkDMFSXS.Name = "chkDMFSXS";
            this.chkDMFSXS.Size = new System.Drawing.Size(96, 16);
            this.chkDMFSXS.TabIndex = 21;
            this.chkDMFSXS.Text = "地面反射系数";
            this.chkDMFSXS.UseVisualStyleBackColor = true;
            // 
            // chkXBFSXS
            // 
            this.chkXBFSXS.AutoSize = true;
            this.chkXBFSXS.Checked = true;
            this.chkXBFSXS.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkXBFSXS.Location = new System.Drawing.Point(11, 139);
            this.chkXBFSXS.Name = "chkXBFSXS";
            this.chkXBFSXS.Size = new System.Drawing.Size(108, 16);
            this.chkXBFSXS.TabIndex = 20;
            this.chkXBFSXS.Text = "墙下部反射系数";
            this.chkXBFSXS.UseVisualStyleBackColor = true;
            // 
            // chkSBFSXS
            // 
            this.chkSBFSXS.AutoSize = true;
            this.chkSBFSXS.Checked = true;
            this.chkSBFSXS.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSBFSXS.Location = new System.Drawing.Point(11, 114);
            this.chkSBFSXS.Name = "chkSBFSXS";
            this.chkSBFSXS.Size = new System.Drawing.Size(108, 16);
            this.chkSBFSXS.TabIndex = 19;
            this.chkSBFSXS.Text = "墙上部反射系数";
            this.chkSBFSXS.UseVisualStyleBackColor = true;
            // 
            // chkDPFSXS
            // 
            this.chkDPFSXS.AutoSize = true;
            this.chkDPFSXS.Checked = true;
            this.chkDPFSXS.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkDPFSXS.Location = new System.Drawing.Point(11, 89);
            this.chkDPFSXS.Name = "chkDPFSXS";
            this.chkDPFSXS.Size = new System.Drawing.Size(96, 16);
            this.chkDPFSXS.TabIndex = 18;
            this.chkDPFSXS.Text = "顶棚反射系数";
            this.chkDPFSXS.UseVisualStyleBackColor = true;
            // 
            // chkAZGD
            // 
            this.chkAZGD.AutoSize = true;
            this.chkAZGD.Checked = true;
            this.chkAZGD.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAZGD.Location = new System.Drawing.Point(11, 63);
            this.chkAZGD.Name = "chkAZGD";
            this.chkAZGD.Size = new System.Drawing.Size(90, 16);
            this.chkAZGD.TabIndex = 17;
            this.chkAZGD.Text = "安装高度(m)";
            this.chkAZGD.UseVisualStyleBackColor = true;
            // 
            // chkGZMGD
            // 
            this.chkGZMGD.AutoSize = true;
            this.chkGZMGD.Checked = true;
            this.chkGZMGD.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkGZMGD.Location = new System.Drawing.Point(11, 37);
            this.chkGZMGD.Name = "chkGZMGD";
            this.chkGZMGD.Size = new System.Drawing.Size(102, 16);
            this.chkGZMGD.TabIndex = 16;
            this.chkGZMGD.Text = "工作面高度(m)";
            this.chkGZMGD.UseVisualStyleBackColor = true;
            // 
            // chkYQGLMD
            // 
            this.chkYQGLMD.AutoSize = true;
            this.chkYQGLMD.Checked = true;
            this.chkYQGLMD.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkYQGLMD.Location = new System.Drawing.Point(11, 243);
            this.chkYQGLMD.Name = "chkYQGLMD";
            this.chkYQGLMD.Size = new System.Drawing.Size(96, 16);
            this.chkYQGLMD.TabIndex = 24;
            this.chkYQGLMD.Text = "要求功率密度";
            this.chkYQGLMD.UseVisualStyleBackColor = true;
            // 
            // tbKJGD
            // 
            this.tbKJGD.Location = new System.Drawing.Point(123, 9);
            this.tbKJGD.Name = "tbKJGD";
            this.tbKJGD.Size = new System.Drawing.Size(130, 21);
            this.tbKJGD.TabIndex = 1;
            this.tbKJGD.Text = "3.0";
            this.tbKJGD.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbKJGD_KeyPress);
            this.tbKJGD.Leave += new System.EventHandler(this.tbKJGD_Leave);
            // 
            // tbAZGD
            // 
            this.tbAZGD.Location = new System.Drawing.Point(123, 61);
            this.tbAZGD.Name = "tbAZGD";
            this.tbAZGD.Size = new System.Drawing.Size(130, 21);
            this.tbAZGD.TabIndex = 3;
            this.tbAZGD.Text = "3";
            this.tbAZGD.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbKJGD_KeyPress);
            this.tbAZGD.Leave += new System.EventHandler(this.tbAZGD_Leave);
            // 
            // tbGZMGD
            // 
            this.tbGZMGD.Location = new System.Drawing.Point(123, 35);
            this.tbGZMGD.Name = "tbGZMGD";
            this.tbGZMGD.Size = new System.Drawing.Size(130, 21);
            this.tbGZMGD.TabIndex = 2;
            this.tbGZMGD.Text = "2.0";
            this.tbGZMGD.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbKJGD_KeyPress);
            // 
            // tbCFSXS
            // 
            this.tbCFSXS.Location = new System.Drawing.Point(123, 188);
            this.tbCFSXS.Name = "tbCFSXS";
            this.tbCFSXS.Size = new System.Drawing.Size(130, 21);
            this.tbCFSXS.TabIndex = 8;
            this.tbCFSXS.Text = "20";
            this.tbCFSXS.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbKJGD_KeyPress);
            // 
            // btnYQZD
            // 
            this.btnYQZD.Location = new System.Drawing.Point(221, 213);
            this.btnYQZD.Name = "btnYQZD";
            this.btnYQZD.Size = new System.Drawing.Size(32, 23);
            this.btnYQZD.TabIndex = 12;
            this.btnYQZD.Text = "...";
            this.btnYQZD.UseVisualStyleBackColor = true;
            this.btnYQZD.Click += new System.EventHandler(this.btnYQZD_Click);
            // 
            // btnYQGLMD
            // 
            this.btnYQGLMD.Location = new System.Drawing.Point(221, 240);
            this.btnYQGLMD.Name = "btnYQGLMD";
            this.btnYQGLMD.Size = new System.Drawing.Size(32, 23);
            this.btnYQGLMD.TabIndex = 11;
            this.btnYQGLMD.Text = "...";
            this.btnYQGLMD.UseVisualStyleBackColor = true;
            this.btnYQGLMD.Click += new System.EventHandler(this.btnYQGLMD_Click);
            // 
            // tbYQGLMD
            // 
            this.tbYQGLMD.Location = new System.Drawing.Point(123, 241);
            this.tbYQGLMD.Name = "tbYQGLMD";
            this.tbYQGLMD.Size = new System.Drawing.Size(91, 21);
            this.tbYQGLMD.TabIndex = 10;
            this.tbYQGLMD.Text = "11";
            this.tbYQGLMD.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbKJGD_KeyPress);
            // 
            // tbPJZD
            // 
            this.tbPJZD.Location = new System.Drawing.Point(123, 214);
            this.tbPJZD.Name = "tbPJZD";
            this.tbPJZD.Size = new System.Drawing.Size(91, 21);
            this.tbPJZD.TabIndex = 9;
            this.tbPJZD.Text = "300";
            this.tbPJZD.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbKJGD_KeyPress);
            // 
            // cmbDMFSXS
            // 
            this.cmbDMFSXS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDMFSXS.FormattingEnabled = true;
            this.cmbDMFSXS.Location = new System.Drawing.Point(123, 162);
            this.cmbDMFSXS.Name = "cmbDMFSXS";
            this.cmbDMFSXS.Size = new System.Drawing.Size(130, 20);
            this.cmbDMFSXS.TabIndex = 7;
            // 
            // cmbXBFSXS
            // 
            this.cmbXBFSXS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbXBFSXS.FormattingEnabled = true;
            this.cmbXBFSXS.Location = new System.Drawing.Point(123, 137);
            this.cmbXBFSXS.Name = "cmbXBFSXS";
            this.cmbXBFSXS.Size = new System.Drawing.Size(130, 20);
            this.cmbXBFSXS.TabIndex = 6;
            // 
            // cmbSBFSXS
            // 
            this.cmbSBFSXS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSBFSXS.FormattingEnabled = true;
            this.cmbSBFSXS.Location = new System.Drawing.Point(123, 112);
            this.cmbSBFSXS.Name = "cmbSBFSXS";
            this.cmbSBFSXS.Size = new System.Drawing.Size(130, 20);
            this.cmbSBFSXS.TabIndex = 5;
            // 
            // cmbDPFSXS
            // 
            this.cmbDPFSXS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDPFSXS.FormattingEnabled = true;
            this.cmbDPFSXS.Location = new System.Drawing.Point(123, 87);
            this.cmbDPFSXS.Name = "cmbDPFSXS";
            this.cmbDPFSXS.Size = new System.Drawing.Size(130, 20);
            this.cmbDPFSXS.TabIndex = 4;
            // 
            // DlgColumnModify
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(263, 304);
            this.Controls.Add(this.cmbDMFSXS);
            this.Controls.Add(this.cmbXBFSXS);
            this.Controls.Add(this.cmbSBFSXS);
            this.Controls.Add(this.cmbDPFSXS);
            this.Controls.Add(this.btnYQGLMD);
            this.Controls.Add(this.btnYQZD);
            this.Controls.Add(this.tbPJZD);
            this.Controls.Add(this.tbYQGLMD);
            this.Controls.Add(this.tbCFSXS);
            this.Controls.Add(this.tbGZMGD);
            this.Controls.Add(this.tbAZGD);
            this.Controls.Add(this.tbKJGD);
            this.Controls.Add(this.chkYQGLMD);
            this.Controls.Add(this.chkGZMGD);
            this.Controls.Add(this.chkAZGD);
            this.Controls.Add(this.chkDPFSXS);
            this.Controls.Add(this.chkSBFSXS);
            this.Controls.Add(this.chkXBFSXS);
            this.Controls.Add(this.chkDMFSXS);
            this.Controls.Add(this.chkPJZD);
            this.Controls.Add(this.chkCFSXS);
            this.Controls.Add(this.chkKJGD);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgColumnModify";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "批量修改";
            this.Load += new System.EventHandler(this.DlgColumnModify_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.CheckBox chkKJGD;
        private System.Windows.Forms.CheckBox chkCFSXS;
        private System.Windows.Forms.CheckBox chkPJZD;
        private System.Windows.Forms.CheckBox chkDMFSXS;
        private System.Windows.Forms.CheckBox chkXBFSXS;
        private System.Windows.Forms.CheckBox chkSBFSXS;
        private System.Windows.Forms.CheckBox chkDPFSXS;
        private System.Windows.Forms.CheckBox chkAZGD;
        private System.Windows.Forms.CheckBox chkGZMGD;
        private System.Windows.Forms.CheckBox chkYQGLMD;
        private System.Windows.Forms.Button btnYQZD;
        private System.Windows.Forms.Button btnYQGLMD;
        private global::Assist.HYComboBox cmbDPFSXS;
        private global::Assist.HYComboBox cmbSBFSXS;
        private global::Assist.HYComboBox cmbXBFSXS;
        private global::Assist.HYComboBox cmbDMFSXS;
        private System.Windows.Forms.TextBox tbKJGD;
        private System.Windows.Forms.TextBox tbAZGD;
        private System.Windows.Forms.TextBox tbGZMGD;
        private System.Windows.Forms.TextBox tbCFSXS;
        private System.Windows.Forms.TextBox tbYQGLMD;
        private System.Windows.Forms.TextBox tbPJZD;
    }
}
