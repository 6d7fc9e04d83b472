namespace WelviVio.HVAC
{
    partial class DuctFittingSetForm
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
            this.hybtnOK = new System.Windows.Forms.Button();
            this.hybtnCancel = new System.Windows.Forms.Button();
            this.hycmbElbowRect = new System.Windows.Forms.ComboBox();
            this.hycmbTeeRect = new System.Windows.Forms.ComboBox();
            this.hycmbCrossRect = new System.Windows.Forms.ComboBox();
            this.hycmbTakeOffRect = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.hycmbTransRect = new System.Windows.Forms.ComboBox();
            this.hycmbTydfRect = new System.Windows.Forms.ComboBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpRect = new System.Windows.Forms.TabPage();
            this.tpRound = new System.Windows.Forms.TabPage();
            this.hycmbElbowRound = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.hycmbTeeRound = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.hycmbCrossRound = new System.Windows.Forms.ComboBox();
            this.label10 = new System.Windows.Forms.Label();
            this.hycmbTransRound = new System.Windows.Forms.ComboBox();
            this.label11 = new System.Windows.Forms.Label();
            this.hycmbTydfRound = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.tabControl1.SuspendLayout();
            this.tpRect.SuspendLayout();
            this.tpRound.SuspendLayout();
            this.SuspendLayout();
            // 
            // hybtnOK
            // 
            this.hybtnOK.Location = new System.Drawing.Point(88, 226);
            this.hybtnOK.Name = "hybtnOK";
            this.hybtnOK.Size = new System.Drawing.Size(80, 23);
            this.hybtnOK.TabIndex = 0;
            this.hybtnOK.Text = "确定并加载";
            this.hybtnOK.UseVisualStyleBackColor = true;
            this.hybtnOK.Click += new System.EventHandler(this.hybtnOK_Click);
            // 
            // hybtnCancel
            // 
            this.hybtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.hybtnCancel.Location = new System.Drawing.Point(174, 226);
            this.hybtnCancel.Name = "hybtnCancel";
            this.hybtnCancel.Size = new System.Drawing.Size(75, 23);
            this.hybtnCancel.TabIndex = 0;
            this.hybtnCancel.Text = "取消";
            this.hybtnCancel.UseVisualStyleBackColor = true;
            this.hybtnCancel.Click += new System.EventHandler(this.hybtnCancel_Click);
            // 
            // hycmbElbowRect
            // 
            this.hycmbElbowRect.FormattingEnabled = true;
            this.hycmbElbowRect.Location = new System.Drawing.Point(73, 9);
            this.hycmbElbowRect.Name = "hycmbElbowRect";
            this.hycmbElbowRect.Size = new System.Drawing.Size(155, 20);
            this.hycmbElbowRect.TabIndex = 1;
            // 
            // hycmbTeeRect
            // 
            this.hycmbTeeRect.FormattingEnabled = true;
            this.hycmbTeeRect.Location = new System.Drawing.Point(73, 38);
            this.hycmbTeeRect.Name = "hycmbTeeRect";
            this.hycmbTeeRect.Size = new System.Drawing.Size(155, 20);
            this.hycmbTeeRect.TabIndex = 1;
            // 
            // hycmbCrossRect
            // 
            this.hycmbCrossRect.FormattingEnabled = true;
            this.hycmbCrossRect.Location = new System.Drawing.Point(73, 66);
            this.hycmbCrossRect.Name = "hycmbCrossRect";
            this.hycmbCrossRect.Size = new System.Drawing.Size(155, 20);
            this.hycmbCrossRect.TabIndex = 1;
            // 
            // hycmbTakeOffRect
            // 
            this.hycmbTakeOffRect.FormattingEnabled = true;
            this.hycmbTakeOffRect.Location = new System.Drawing.Point(73, 95);
            this.hycmbTakeOffRect.Name = "hycmbTakeOffRect";
            this.hycmbTakeOffRect.Size = new System.Drawing.Size(155, 20);
            this.hycmbTakeOffRect.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(30, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "弯头：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(30, 41);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "三通：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(30, 69);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "四通：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(18, 99);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 2;
            this.label4.Text = "侧连接：";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(30, 126);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(41, 12);
            this.label5.TabIndex = 2;
            this.label5.Text = "变径：";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 156);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 2;
            this.label6.Text = "天圆地方：";
            // 
            // hycmbTransRect
            // 
            this.hycmbTransRect.FormattingEnabled = true;
            this.hycmbTransRect.Location = new System.Drawing.Point(73, 123);
            this.hycmbTransRect.Name = "hycmbTransRect";
            this.hycmbTransRect.Size = new System.Drawing.Size(155, 20);
            this.hycmbTransRect.TabIndex = 1;
            // 
            // hycmbTydfRect
            // 
            this.hycmbTydfRect.FormattingEnabled = true;
            this.hycmbTydfRect.Location = new System.Drawing.Point(73, 153);
            this.hycmbTydfRect.Name = "hycmbTydfRect";
            this.hycmbTydfRect.Size = new System.Drawing.Size(155, 20);
            this.hycmbTydfRect.TabIndex = 1;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpRect);
            this.tabControl1.Controls.Add(this.tpRound);
            this.tabControl1.Location = new System.Drawing.Point(7, 8);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(246, 208);
            this.tabControl1.TabIndex = 3;
            // 
            // tpRect
            // 
            this.tpRect.Controls.Add(this.hycmbElbowRect);
            this.tpRect.Controls.Add(this.label6);
            this.tpRect.Controls.Add(this.hycmbTeeRect);
            this.tpRect.Controls.Add(this.label5);
            this.tpRect.Controls.Add(this.hycmbCrossRect);
            this.tpRect.Controls.Add(this.label4);
            this.tpRect.Controls.Add(this.hycmbTakeOffRect);
            this.tpRect.Controls.Add(this.label3);
            this.tpRect.Controls.Add(this.hycmbTransRect);
            this.tpRect.Controls.Add(this.label2);
            this.tpRect.Controls.Add(this.hycmbTydfRect);
            this.tpRect.Controls.Add(this.label1);
            this.tpRect.Location = new System.Drawing.Point(4, 22);
            this.tpRect.Name = "tpRect";
            this.tpRect.Padding = new System.Windows.Forms.Padding(3);
            this.tpRect.Size = new System.Drawing.Size(238, 182);
            this.tpRect.TabIndex = 0;
            this.tpRect.Text = "矩形风管";
            this.tpRect.UseVisualStyleBackColor = true;
            // 
            // tpRound
            // 
            this.tpRound.Controls.Add(this.hycmbElbowRound);
            this.tpRound.Controls.Add(this.label7);
            this.tpRound.Controls.Add(this.hycmbTeeRound);
            this.tpRound.Controls.Add(this.label8);
            this.tpRound.Controls.Add(this.hycmbCrossRound);
            this.tpRound.Controls.Add(this.label10);
            this.tpRound.Controls.Add(this.hycmbTransRound);
            this.tpRound.Controls.Add(this.label11);
            this.tpRound.Controls.Add(this.hycmbTydfRound);
            this.tpRound.Controls.Add(this.label12);
            this.tpRound.Location = new System.Drawing.Point(4, 22);
            this.tpRound.Name = "tpRound";
            this.tpRound.Padding = new System.Windows.Forms.Padding(3);
            this.tpRound.Size = new System.Drawing.Size(238, 182);
            this.tpRound.TabIndex = 1;
            this.tpRound.Text = "圆形风管";
            this.tpRound.UseVisualStyleBackColor = true;
            // 
            // hycmbElbowRound
            // 
            this.hycmbElbowRound.FormattingEnabled = true;
            this.hycmbElbowRound.Location = new System.Drawing.Point(73, 9);
            this.hycmbElbowRound.Name = "hycmbElbowRound";
            this.hycmbElbowRound.Size = new System.Drawing.Size(155, 20);
            this.hycmbElbowRound.TabIndex = 3;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 156);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(65, 12);
            this.label7.TabIndex = 9;
            this.label7.Text = "天圆地方：";
            // 
            // hycmbTeeRound
            // 
            this.hycmbTeeRound.FormattingEnabled = true;
            this.hycmbTeeRound.Location = new System.Drawing.Point(73, 42);
            this.hycmbTeeRound.Name = "hycmbTeeRound";
            this.hycmbTeeRound.Size = new System.Drawing.Size(155, 20);
            this.hycmbTeeRound.TabIndex = 4;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(30, 120);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(41, 12);
            this.label8.TabIndex = 10;
            this.label8.Text = "变径：";
            // 
            // hycmbCrossRound
            // 
            this.hycmbCrossRound.FormattingEnabled = true;
            this.hycmbCrossRound.Location = new System.Drawing.Point(73, 78);
            this.hycmbCrossRound.Name = "hycmbCrossRound";
            this.hycmbCrossRound.Size = new System.Drawing.Size(155, 20);
            this.hycmbCrossRound.TabIndex = 5;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(30, 81);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(41, 12);
            this.label10.TabIndex = 12;
            this.label10.Text = "四通：";
            // 
            // hycmbTransRound
            // 
            this.hycmbTransRound.FormattingEnabled = true;
            this.hycmbTransRound.Location = new System.Drawing.Point(73, 117);
            this.hycmbTransRound.Name = "hycmbTransRound";
            this.hycmbTransRound.Size = new System.Drawing.Size(155, 20);
            this.hycmbTransRound.TabIndex = 7;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(30, 45);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(41, 12);
            this.label11.TabIndex = 13;
            this.label11.Text = "三通：";
            // 
            // hycmbTydfRound
            // 
            this.hycmbTydfRound.FormattingEnabled = true;
            this.hycmbTydfRound.Location = new System.Drawing.Point(73, 153);
            this.hycmbTydfRound.Name = "hycmbTydfRound";
            this.hycmbTydfRound.Size = new System.Drawing.Size(155, 20);
            this.hycmbTydfRound.TabIndex = 8;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(30, 12);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(41, 12);
            this.label12.TabIndex = 14;
            this.label12.Text = "弯头：";
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(7, 226);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(75, 23);
            this.progressBar1.TabIndex = 4;
            // 
            // DuctFittingSetForm
            // 
            this.AcceptButton = this.hybtnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.hybtnCancel;
            this.ClientSize = new System.Drawing.Size(259, 267);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.hybtnCancel);
            this.Controls.Add(this.hybtnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DuctFittingSetForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "风管连接设置";
            this.Load += new System.EventHandler(this.DuctFittingSetForm_Load);
            this.tabControl1.ResumeLayout(false);
            this.tpRect.ResumeLayout(false);
            this.tpRect.PerformLayout();
            this.tpRound.ResumeLayout(false);
            this.tpRound.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Button hybtnOK;
        private System.Windows.Forms.Button hybtnCancel;
        private System.Windows.Forms.ComboBox hycmbElbowRect;
        private System.Windows.Forms.ComboBox hycmbTeeRect;
        private System.Windows.Forms.ComboBox hycmbCrossRect;
        private System.Windows.Forms.ComboBox hycmbTakeOffRect;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ComboBox hycmbTransRect;
        private System.Windows.Forms.ComboBox hycmbTydfRect;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpRect;
        private System.Windows.Forms.TabPage tpRound;
        private System.Windows.Forms.ComboBox hycmbElbowRound;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox hycmbTeeRound;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox hycmbCrossRound;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox hycmbTransRound;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.ComboBox hycmbTydfRound;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ProgressBar progressBar1;
    }
}
