namespace WelviVio.HVAC
{
    partial class FrmCount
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCount));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel3 = new System.Windows.Forms.Panel();
            this.chkFirstMater = new System.Windows.Forms.CheckBox();
            this.txtFirstMater = new System.Windows.Forms.TextBox();
            this.btnDropMater = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.chkFirstSpec = new System.Windows.Forms.CheckBox();
            this.txtFirstSpec = new System.Windows.Forms.TextBox();
            this.btnDropSpec = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtInfo = new System.Windows.Forms.TextBox();
            this.chkFirst = new System.Windows.Forms.CheckBox();
            this.txtFirst = new System.Windows.Forms.TextBox();
            this.btnFirstLock = new System.Windows.Forms.Button();
            this.btnFirstShow = new System.Windows.Forms.Button();
            this.btnDropDown = new System.Windows.Forms.Button();
            this.btnCount = new System.Windows.Forms.Button();
            this.btnSelectElement = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "hide.png");
            this.imageList1.Images.SetKeyName(1, "show.png");
            this.imageList1.Images.SetKeyName(2, "lock.png");
            this.imageList1.Images.SetKeyName(3, "unlock.png");
            this.imageList1.Images.SetKeyName(4, "selAll.png");
            this.imageList1.Images.SetKeyName(5, "btnCount.png");
            this.imageList1.Images.SetKeyName(6, "dropdown.png");
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.Color.White;
            this.panel3.Controls.Add(this.chkFirstMater);
            this.panel3.Controls.Add(this.txtFirstMater);
            this.panel3.Controls.Add(this.btnDropMater);
            this.panel3.Location = new System.Drawing.Point(349, 9);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(120, 25);
            this.panel3.TabIndex = 11;
            this.panel3.Paint += new System.Windows.Forms.PaintEventHandler(this.panel3_Paint);
            // 
            // chkFirstMater
            // 
            this.chkFirstMater.AutoSize = true;
            this.chkFirstMater.Location = new System.Drawing.Point(7, 6);
            this.chkFirstMater.Name = "chkFirstMater";
            this.chkFirstMater.Size = new System.Drawing.Size(15, 14);
            this.chkFirstMater.TabIndex = 6;
            this.chkFirstMater.UseVisualStyleBackColor = true;
            this.chkFirstMater.CheckedChanged += new System.EventHandler(this.chkFirstMater_CheckedChanged);
            // 
            // txtFirstMater
            // 
            this.txtFirstMater.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtFirstMater.Location = new System.Drawing.Point(26, 7);
            this.txtFirstMater.Name = "txtFirstMater";
            this.txtFirstMater.Size = new System.Drawing.Size(58, 14);
            this.txtFirstMater.TabIndex = 5;
            this.txtFirstMater.Text = "铜";
            // 
            // btnDropMater
            // 
            this.btnDropMater.FlatAppearance.BorderSize = 0;
            this.btnDropMater.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDropMater.ImageIndex = 6;
            this.btnDropMater.ImageList = this.imageList1;
            this.btnDropMater.Location = new System.Drawing.Point(96, 2);
            this.btnDropMater.Name = "btnDropMater";
            this.btnDropMater.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.btnDropMater.Size = new System.Drawing.Size(20, 20);
            this.btnDropMater.TabIndex = 2;
            this.btnDropMater.UseVisualStyleBackColor = true;
            this.btnDropMater.Click += new System.EventHandler(this.btnDropMater_Click);
            this.btnDropMater.Enter += new System.EventHandler(this.btnDropMater_Enter);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.White;
            this.panel2.Controls.Add(this.chkFirstSpec);
            this.panel2.Controls.Add(this.txtFirstSpec);
            this.panel2.Controls.Add(this.btnDropSpec);
            this.panel2.Location = new System.Drawing.Point(528, 9);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(120, 25);
            this.panel2.TabIndex = 12;
            this.panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.panel2_Paint);
            // 
            // chkFirstSpec
            // 
            this.chkFirstSpec.AutoSize = true;
            this.chkFirstSpec.Location = new System.Drawing.Point(7, 6);
            this.chkFirstSpec.Name = "chkFirstSpec";
            this.chkFirstSpec.Size = new System.Drawing.Size(15, 14);
            this.chkFirstSpec.TabIndex = 6;
            this.chkFirstSpec.UseVisualStyleBackColor = true;
            this.chkFirstSpec.CheckedChanged += new System.EventHandler(this.chkFirstSpec_CheckedChanged);
            // 
            // txtFirstSpec
            // 
            this.txtFirstSpec.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtFirstSpec.Location = new System.Drawing.Point(26, 7);
            this.txtFirstSpec.Name = "txtFirstSpec";
            this.txtFirstSpec.Size = new System.Drawing.Size(58, 14);
            this.txtFirstSpec.TabIndex = 5;
            this.txtFirstSpec.Text = "DN150";
            // 
            // btnDropSpec
            // 
            this.btnDropSpec.FlatAppearance.BorderSize = 0;
            this.btnDropSpec.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDropSpec.ImageIndex = 6;
            this.btnDropSpec.ImageList = this.imageList1;
            this.btnDropSpec.Location = new System.Drawing.Point(96, 2);
            this.btnDropSpec.Name = "btnDropSpec";
            this.btnDropSpec.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.btnDropSpec.Size = new System.Drawing.Size(20, 20);
            this.btnDropSpec.TabIndex = 2;
            this.btnDropSpec.UseVisualStyleBackColor = true;
            this.btnDropSpec.Click += new System.EventHandler(this.btnDropSpec_Click);
            this.btnDropSpec.Enter += new System.EventHandler(this.btnDropSpec_Enter);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(484, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 9;
            this.label2.Text = "规格：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 15);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 10;
            this.label3.Text = "选择集：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(305, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 8;
            this.label1.Text = "材质：";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.txtInfo);
            this.panel1.Controls.Add(this.chkFirst);
            this.panel1.Controls.Add(this.txtFirst);
            this.panel1.Controls.Add(this.btnFirstLock);
            this.panel1.Controls.Add(this.btnFirstShow);
            this.panel1.Controls.Add(this.btnDropDown);
            this.panel1.Location = new System.Drawing.Point(63, 9);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 25);
            this.panel1.TabIndex = 5;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // txtInfo
            // 
            this.txtInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtInfo.Location = new System.Drawing.Point(50, 5);
            this.txtInfo.Name = "txtInfo";
            this.txtInfo.Size = new System.Drawing.Size(100, 14);
            this.txtInfo.TabIndex = 7;
            this.txtInfo.Text = "数据为空！";
            this.txtInfo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtInfo.Visible = false;
            // 
            // chkFirst
            // 
            this.chkFirst.AutoSize = true;
            this.chkFirst.Location = new System.Drawing.Point(7, 6);
            this.chkFirst.Name = "chkFirst";
            this.chkFirst.Size = new System.Drawing.Size(15, 14);
            this.chkFirst.TabIndex = 6;
            this.chkFirst.UseVisualStyleBackColor = true;
            this.chkFirst.CheckedChanged += new System.EventHandler(this.chkFirst_CheckedChanged);
            // 
            // txtFirst
            // 
            this.txtFirst.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtFirst.Location = new System.Drawing.Point(26, 7);
            this.txtFirst.Name = "txtFirst";
            this.txtFirst.Size = new System.Drawing.Size(100, 14);
            this.txtFirst.TabIndex = 5;
            this.txtFirst.Text = "一层风管";
            this.txtFirst.TextChanged += new System.EventHandler(this.txtFirst_TextChanged);
            // 
            // btnFirstLock
            // 
            this.btnFirstLock.FlatAppearance.BorderSize = 0;
            this.btnFirstLock.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFirstLock.ImageIndex = 2;
            this.btnFirstLock.ImageList = this.imageList1;
            this.btnFirstLock.Location = new System.Drawing.Point(154, 1);
            this.btnFirstLock.Name = "btnFirstLock";
            this.btnFirstLock.Size = new System.Drawing.Size(20, 20);
            this.btnFirstLock.TabIndex = 3;
            this.btnFirstLock.UseVisualStyleBackColor = true;
            this.btnFirstLock.Click += new System.EventHandler(this.btnFirstLock_Click);
            // 
            // btnFirstShow
            // 
            this.btnFirstShow.FlatAppearance.BorderSize = 0;
            this.btnFirstShow.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFirstShow.ImageIndex = 0;
            this.btnFirstShow.ImageList = this.imageList1;
            this.btnFirstShow.Location = new System.Drawing.Point(134, 1);
            this.btnFirstShow.Name = "btnFirstShow";
            this.btnFirstShow.Size = new System.Drawing.Size(20, 20);
            this.btnFirstShow.TabIndex = 4;
            this.btnFirstShow.UseVisualStyleBackColor = true;
            this.btnFirstShow.Click += new System.EventHandler(this.btnFirstShow_Click);
            // 
            // btnDropDown
            // 
            this.btnDropDown.FlatAppearance.BorderSize = 0;
            this.btnDropDown.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDropDown.ImageIndex = 6;
            this.btnDropDown.ImageList = this.imageList1;
            this.btnDropDown.Location = new System.Drawing.Point(177, 2);
            this.btnDropDown.Name = "btnDropDown";
            this.btnDropDown.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.btnDropDown.Size = new System.Drawing.Size(20, 20);
            this.btnDropDown.TabIndex = 2;
            this.btnDropDown.UseVisualStyleBackColor = true;
            this.btnDropDown.Click += new System.EventHandler(this.btnDropDown_Click);
            this.btnDropDown.Enter += new System.EventHandler(this.btnDropDown_Enter);
            // 
            // btnCount
            // 
            this.btnCount.FlatAppearance.BorderSize = 0;
            this.btnCount.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnCount.ImageIndex = 5;
            this.btnCount.ImageList = this.imageList1;
            this.btnCount.Location = new System.Drawing.Point(653, 11);
            this.btnCount.Name = "btnCount";
            this.btnCount.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.btnCount.Size = new System.Drawing.Size(20, 20);
            this.btnCount.TabIndex = 6;
            this.btnCount.UseVisualStyleBackColor = true;
            this.btnCount.Click += new System.EventHandler(this.btnCount_Click);
            // 
            // btnSelectElement
            // 
            this.btnSelectElement.FlatAppearance.BorderSize = 0;
            this.btnSelectElement.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnSelectElement.ImageIndex = 4;
            this.btnSelectElement.ImageList = this.imageList1;
            this.btnSelectElement.Location = new System.Drawing.Point(269, 11);
            this.btnSelectElement.Name = "btnSelectElement";
            this.btnSelectElement.Padding = new System.Windows.Forms.Padding(0, 0, 1, 1);
            this.btnSelectElement.Size = new System.Drawing.Size(20, 20);
            this.btnSelectElement.TabIndex = 7;
            this.btnSelectElement.UseVisualStyleBackColor = true;
            this.btnSelectElement.Visible = false;
            this.btnSelectElement.Click += new System.EventHandler(this.btnSelectElement_Click);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(296, 31);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(0, 21);
            this.textBox1.TabIndex = 13;
            // 
            // FrmCount
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(685, 40);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnCount);
            this.Controls.Add(this.btnSelectElement);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmCount";
            this.Text = "工程量统计";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmCount_FormClosing);
            this.Load += new System.EventHandler(this.FrmCount_Load);
            this.Move += new System.EventHandler(this.FrmCount_Move);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.CheckBox chkFirstMater;
        private System.Windows.Forms.TextBox txtFirstMater;
        private System.Windows.Forms.Button btnDropMater;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.CheckBox chkFirstSpec;
        private System.Windows.Forms.TextBox txtFirstSpec;
        private System.Windows.Forms.Button btnDropSpec;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox txtInfo;
        private System.Windows.Forms.CheckBox chkFirst;
        private System.Windows.Forms.TextBox txtFirst;
        private System.Windows.Forms.Button btnFirstLock;
        private System.Windows.Forms.Button btnFirstShow;
        private System.Windows.Forms.Button btnDropDown;
        private System.Windows.Forms.Button btnCount;
        private System.Windows.Forms.Button btnSelectElement;
        private System.Windows.Forms.TextBox textBox1;
    }
}
