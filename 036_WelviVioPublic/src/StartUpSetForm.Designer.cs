namespace WelviVio.Public
{
    partial class StartUpSetForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StartUpSetForm));
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonESC = new System.Windows.Forms.Button();
            this.comboBoxRevitType = new System.Windows.Forms.ComboBox();
            this.comboBoxEncryptionType = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(88, 87);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 5;
            this.buttonOK.Text = "确定";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonESC
            // 
            this.buttonESC.Location = new System.Drawing.Point(169, 87);
            this.buttonESC.Name = "buttonESC";
            this.buttonESC.Size = new System.Drawing.Size(75, 23);
            this.buttonESC.TabIndex = 6;
            this.buttonESC.Text = "取消";
            this.buttonESC.UseVisualStyleBackColor = true;
            this.buttonESC.Click += new System.EventHandler(this.buttonESC_Click);
            // 
            // comboBoxRevitType
            // 
            this.comboBoxRevitType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRevitType.FormattingEnabled = true;
            this.comboBoxRevitType.Location = new System.Drawing.Point(74, 16);
            this.comboBoxRevitType.Name = "comboBoxRevitType";
            this.comboBoxRevitType.Size = new System.Drawing.Size(170, 20);
            this.comboBoxRevitType.TabIndex = 7;
            // 
            // comboBoxEncryptionType
            // 
            this.comboBoxEncryptionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEncryptionType.FormattingEnabled = true;
            this.comboBoxEncryptionType.Location = new System.Drawing.Point(74, 53);
            this.comboBoxEncryptionType.Name = "comboBoxEncryptionType";
            this.comboBoxEncryptionType.Size = new System.Drawing.Size(170, 20);
            this.comboBoxEncryptionType.TabIndex = 8;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 9;
            this.label1.Text = "Revit版本";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 56);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 10;
            this.label2.Text = "加密类型";
            // 
            // StartUpSetForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(259, 118);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboBoxEncryptionType);
            this.Controls.Add(this.comboBoxRevitType);
            this.Controls.Add(this.buttonESC);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StartUpSetForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "启动设置";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonESC;
        private System.Windows.Forms.ComboBox comboBoxRevitType;
        private System.Windows.Forms.ComboBox comboBoxEncryptionType;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
    }
}
