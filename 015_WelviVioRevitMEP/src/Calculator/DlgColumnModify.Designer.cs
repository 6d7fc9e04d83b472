namespace WelviVio.Revit.MEP.Calculator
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.chkRoomHeight = new System.Windows.Forms.CheckBox();
            this.chkWindowFactor = new System.Windows.Forms.CheckBox();
            this.chkLux = new System.Windows.Forms.CheckBox();
            this.chkFloorFactor = new System.Windows.Forms.CheckBox();
            this.chkWallDownFactor = new System.Windows.Forms.CheckBox();
            this.chkWallUpFactor = new System.Windows.Forms.CheckBox();
            this.chkCeilingFactor = new System.Windows.Forms.CheckBox();
            this.chkInstallHeight = new System.Windows.Forms.CheckBox();
            this.chkWorkHeight = new System.Windows.Forms.CheckBox();
            this.chkLpd = new System.Windows.Forms.CheckBox();
            this.tbRoomHeight = new System.Windows.Forms.TextBox();
            this.tbInstallHeight = new System.Windows.Forms.TextBox();
            this.tbWorkHeight = new System.Windows.Forms.TextBox();
            this.tbWindowFactor = new System.Windows.Forms.TextBox();
            this.btnLux = new System.Windows.Forms.Button();
            this.btnLpd = new System.Windows.Forms.Button();
            this.tbLpd = new System.Windows.Forms.TextBox();
            this.tbLux = new System.Windows.Forms.TextBox();
            this.cmbFloorFactor = new Assist.HYComboBox();
            this.cmbWallDownFactor = new Assist.HYComboBox();
            this.cmbWallUpFactor = new Assist.HYComboBox();
            this.cmbCeilingFactor = new Assist.HYComboBox();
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
            // chkRoomHeight
            // 
            this.chkRoomHeight.AutoSize = true;
            this.chkRoomHeight.Checked = true;
            this.chkRoomHeight.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRoomHeight.Location = new System.Drawing.Point(11, 11);
            this.chkRoomHeight.Name = "chkRoomHeight";
            this.chkRoomHeight.Size = new System.Drawing.Size(90, 16);
            this.chkRoomHeight.TabIndex = 15;
            this.chkRoomHeight.Text = "房间高度(m)";
            this.chkRoomHeight.UseVisualStyleBackColor = true;
            // 
            // chkWindowFactor
            // 
            this.chkWindowFactor.AutoSize = true;
            this.chkWindowFactor.Checked = true;
            this.chkWindowFactor.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkWindowFactor.Location = new System.Drawing.Point(11, 190);
            this.chkWindowFactor.Name = "chkWindowFactor";
            this.chkWindowFactor.Size = new System.Drawing.Size(84, 16);
            this.chkWindowFactor.TabIndex = 22;
            this.chkWindowFactor.Text = "窗反射系数";
            this.chkWindowFactor.UseVisualStyleBackColor = true;
            // 
            // chkLux
            // 
            this.chkLux.AutoSize = true;
            this.chkLux.Checked = true;
            this.chkLux.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkLux.Location = new System.Drawing.Point(11, 216);
            this.chkLux.Name = "chkLux";
            this.chkLux.Size = new System.Drawing.Size(72, 16);
            this.chkLux.TabIndex = 23;
            this.chkLux.Text = "标准照度";
            this.chkLux.UseVisualStyleBackColor = true;
            // 
            // chkFloorFactor
            // 
            this.chkFloorFactor.AutoSize = true;
            this.chkFloorFactor.Checked = true;
            this.chkFloorFactor.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkFloorFactor.Location = new System.Drawing.Point(11, 164);
            this.chkFloorFactor.Name = "chkFloorFactor";
            this.chkFloorFactor.Size = new System.Drawing.Size(96, 16);
            this.chkFloorFactor.TabIndex = 21;
            this.chkFloorFactor.Text = "地面反射系数";
            this.chkFloorFactor.UseVisualStyleBackColor = true;
            // 
            // chkWallDownFactor
            // 
            this.chkWallDownFactor.AutoSize = true;
            this.chkWallDownFactor.Checked = true;
            this.chkWallDownFactor.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkWallDownFactor.Location = new System.Drawing.Point(11, 139);
            this.chkWallDownFactor.Name = "chkWallDownFactor";
            this.chkWallDownFactor.Size = new System.Drawing.Size(108, 16);
            this.chkWallDownFactor.TabIndex = 20;
            this.chkWallDownFactor.Text = "墙下部反射系数";
            this.chkWallDownFactor.UseVisualStyleBackColor = true;
            // 
            // chkWallUpFactor
            // 
            this.chkWallUpFactor.AutoSize = true;
            this.chkWallUpFactor.Checked = true;
            this.chkWallUpFactor.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkWallUpFactor.Location = new System.Drawing.Point(11, 114);
            this.chkWallUpFactor.Name = "chkWallUpFactor";
            this.chkWallUpFactor.Size = new System.Drawing.Size(108, 16);
            this.chkWallUpFactor.TabIndex = 19;
            this.chkWallUpFactor.Text = "墙上部反射系数";
            this.chkWallUpFactor.UseVisualStyleBackColor = true;
            // 
            // chkCeilingFactor
            // 
            this.chkCeilingFactor.AutoSize = true;
            this.chkCeilingFactor.Checked = true;
            this.chkCeilingFactor.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkCeilingFactor.Location = new System.Drawing.Point(11, 89);
            this.chkCeilingFactor.Name = "chkCeilingFactor";
            this.chkCeilingFactor.Size = new System.Drawing.Size(96, 16);
            this.chkCeilingFactor.TabIndex = 18;
            this.chkCeilingFactor.Text = "顶棚反射系数";
            this.chkCeilingFactor.UseVisualStyleBackColor = true;
            // 
            // chkInstallHeight
            // 
            this.chkInstallHeight.AutoSize = true;
            this.chkInstallHeight.Checked = true;
            this.chkInstallHeight.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkInstallHeight.Location = new System.Drawing.Point(11, 63);
            this.chkInstallHeight.Name = "chkInstallHeight";
            this.chkInstallHeight.Size = new System.Drawing.Size(90, 16);
            this.chkInstallHeight.TabIndex = 17;
            this.chkInstallHeight.Text = "安装高度(m)";
            this.chkInstallHeight.UseVisualStyleBackColor = true;
            // 
            // chkWorkHeight
            // 
            this.chkWorkHeight.AutoSize = true;
            this.chkWorkHeight.Checked = true;
            this.chkWorkHeight.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkWorkHeight.Location = new System.Drawing.Point(11, 37);
            this.chkWorkHeight.Name = "chkWorkHeight";
            this.chkWorkHeight.Size = new System.Drawing.Size(102, 16);
            this.chkWorkHeight.TabIndex = 16;
            this.chkWorkHeight.Text = "工作面高度(m)";
            this.chkWorkHeight.UseVisualStyleBackColor = true;
            // 
            // chkLpd
            // 
            this.chkLpd.AutoSize = true;
            this.chkLpd.Checked = true;
            this.chkLpd.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkLpd.Location = new System.Drawing.Point(11, 243);
            this.chkLpd.Name = "chkLpd";
            this.chkLpd.Size = new System.Drawing.Size(96, 16);
            this.chkLpd.TabIndex = 24;
            this.chkLpd.Text = "标准功率密度";
            this.chkLpd.UseVisualStyleBackColor = true;
            // 
            // tbRoomHeight
            // 
            this.tbRoomHeight.Location = new System.Drawing.Point(123, 9);
            this.tbRoomHeight.Name = "tbRoomHeight";
            this.tbRoomHeight.Size = new System.Drawing.Size(130, 21);
            this.tbRoomHeight.TabIndex = 1;
            this.tbRoomHeight.Text = "3.0";
            this.tbRoomHeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbRoomHeight_KeyPress);
            // 
            // tbInstallHeight
            // 
            this.tbInstallHeight.Location = new System.Drawing.Point(123, 61);
            this.tbInstallHeight.Name = "tbInstallHeight";
            this.tbInstallHeight.Size = new System.Drawing.Size(130, 21);
            this.tbInstallHeight.TabIndex = 3;
            this.tbInstallHeight.Text = "3";
            this.tbInstallHeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbRoomHeight_KeyPress);
            // 
            // tbWorkHeight
            // 
            this.tbWorkHeight.Location = new System.Drawing.Point(123, 35);
            this.tbWorkHeight.Name = "tbWorkHeight";
            this.tbWorkHeight.Size = new System.Drawing.Size(130, 21);
            this.tbWorkHeight.TabIndex = 2;
            this.tbWorkHeight.Text = "2.0";
            this.tbWorkHeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbRoomHeight_KeyPress);
            // 
            // tbWindowFactor
            // 
            this.tbWindowFactor.Location = new System.Drawing.Point(123, 188);
            this.tbWindowFactor.Name = "tbWindowFactor";
            this.tbWindowFactor.Size = new System.Drawing.Size(130, 21);
            this.tbWindowFactor.TabIndex = 8;
            this.tbWindowFactor.Text = "20";
            this.tbWindowFactor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbRoomHeight_KeyPress);
            // 
            // btnLux
            // 
            this.btnLux.Location = new System.Drawing.Point(221, 213);
            this.btnLux.Name = "btnLux";
            this.btnLux.Size = new System.Drawing.Size(32, 23);
            this.btnLux.TabIndex = 12;
            this.btnLux.Text = "...";
            this.btnLux.UseVisualStyleBackColor = true;
            this.btnLux.Click += new System.EventHandler(this.btnLux_Click);
            // 
            // btnLpd
            // 
            this.btnLpd.Location = new System.Drawing.Point(221, 240);
            this.btnLpd.Name = "btnLpd";
            this.btnLpd.Size = new System.Drawing.Size(32, 23);
            this.btnLpd.TabIndex = 11;
            this.btnLpd.Text = "...";
            this.btnLpd.UseVisualStyleBackColor = true;
            this.btnLpd.Click += new System.EventHandler(this.btnLpd_Click);
            // 
            // tbLpd
            // 
            this.tbLpd.Location = new System.Drawing.Point(123, 241);
            this.tbLpd.Name = "tbLpd";
            this.tbLpd.Size = new System.Drawing.Size(91, 21);
            this.tbLpd.TabIndex = 10;
            this.tbLpd.Text = "11";
            this.tbLpd.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbRoomHeight_KeyPress);
            // 
            // tbLux
            // 
            this.tbLux.Location = new System.Drawing.Point(123, 214);
            this.tbLux.Name = "tbLux";
            this.tbLux.Size = new System.Drawing.Size(91, 21);
            this.tbLux.TabIndex = 9;
            this.tbLux.Text = "300";
            this.tbLux.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbRoomHeight_KeyPress);
            // 
            // cmbFloorFactor
            // 
            this.cmbFloorFactor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFloorFactor.FormattingEnabled = true;
            this.cmbFloorFactor.Location = new System.Drawing.Point(123, 162);
            this.cmbFloorFactor.Name = "cmbFloorFactor";
            this.cmbFloorFactor.Size = new System.Drawing.Size(130, 20);
            this.cmbFloorFactor.TabIndex = 7;
            // 
            // cmbWallDownFactor
            // 
            this.cmbWallDownFactor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbWallDownFactor.FormattingEnabled = true;
            this.cmbWallDownFactor.Location = new System.Drawing.Point(123, 137);
            this.cmbWallDownFactor.Name = "cmbWallDownFactor";
            this.cmbWallDownFactor.Size = new System.Drawing.Size(130, 20);
            this.cmbWallDownFactor.TabIndex = 6;
            // 
            // cmbWallUpFactor
            // 
            this.cmbWallUpFactor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbWallUpFactor.FormattingEnabled = true;
            this.cmbWallUpFactor.Location = new System.Drawing.Point(123, 112);
            this.cmbWallUpFactor.Name = "cmbWallUpFactor";
            this.cmbWallUpFactor.Size = new System.Drawing.Size(130, 20);
            this.cmbWallUpFactor.TabIndex = 5;
            // 
            // cmbCeilingFactor
            // 
            this.cmbCeilingFactor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCeilingFactor.FormattingEnabled = true;
            this.cmbCeilingFactor.Location = new System.Drawing.Point(123, 87);
            this.cmbCeilingFactor.Name = "cmbCeilingFactor";
            this.cmbCeilingFactor.Size = new System.Drawing.Size(130, 20);
            this.cmbCeilingFactor.TabIndex = 4;
            // 
            // DlgColumnModify
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(263, 304);
            this.Controls.Add(this.cmbFloorFactor);
            this.Controls.Add(this.cmbWallDownFactor);
            this.Controls.Add(this.cmbWallUpFactor);
            this.Controls.Add(this.cmbCeilingFactor);
            this.Controls.Add(this.btnLpd);
            this.Controls.Add(this.btnLux);
            this.Controls.Add(this.tbLux);
            this.Controls.Add(this.tbLpd);
            this.Controls.Add(this.tbWindowFactor);
            this.Controls.Add(this.tbWorkHeight);
            this.Controls.Add(this.tbInstallHeight);
            this.Controls.Add(this.tbRoomHeight);
            this.Controls.Add(this.chkLpd);
            this.Controls.Add(this.chkWorkHeight);
            this.Controls.Add(this.chkInstallHeight);
            this.Controls.Add(this.chkCeilingFactor);
            this.Controls.Add(this.chkWallUpFactor);
            this.Controls.Add(this.chkWallDownFactor);
            this.Controls.Add(this.chkFloorFactor);
            this.Controls.Add(this.chkLux);
            this.Controls.Add(this.chkWindowFactor);
            this.Controls.Add(this.chkRoomHeight);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgColumnModify";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "批量修改";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DlgColumnModify_FormClosed);
            this.Load += new System.EventHandler(this.DlgColumnModify_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.CheckBox chkRoomHeight;
        private System.Windows.Forms.CheckBox chkWindowFactor;
        private System.Windows.Forms.CheckBox chkLux;
        private System.Windows.Forms.CheckBox chkFloorFactor;
        private System.Windows.Forms.CheckBox chkWallDownFactor;
        private System.Windows.Forms.CheckBox chkWallUpFactor;
        private System.Windows.Forms.CheckBox chkCeilingFactor;
        private System.Windows.Forms.CheckBox chkInstallHeight;
        private System.Windows.Forms.CheckBox chkWorkHeight;
        private System.Windows.Forms.CheckBox chkLpd;
        private System.Windows.Forms.Button btnLux;
        private System.Windows.Forms.Button btnLpd;
        private Assist.HYComboBox cmbCeilingFactor;
        private Assist.HYComboBox cmbWallUpFactor;
        private Assist.HYComboBox cmbWallDownFactor;
        private Assist.HYComboBox cmbFloorFactor;
        private System.Windows.Forms.TextBox tbRoomHeight;
        private System.Windows.Forms.TextBox tbInstallHeight;
        private System.Windows.Forms.TextBox tbWorkHeight;
        private System.Windows.Forms.TextBox tbWindowFactor;
        private System.Windows.Forms.TextBox tbLpd;
        private System.Windows.Forms.TextBox tbLux;
    }
}
