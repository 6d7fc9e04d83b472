using System;
using System.Windows.Forms;

namespace WelviVio.HVAC
{
    partial class LayRadiatorWindowForms
    {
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
        /// 这是窗口布局图代码
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new
                System.ComponentModel.ComponentResourceManager
                (typeof(LayRadiatorWindowForms));
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.hytbDistance = new WelviVio.Controls.HYTextBox();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(157, 91);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 10;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOk.Location = new System.Drawing.Point(76, 91);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 9;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 43);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(89, 12);
            this.label5.TabIndex = 11;
            this.label5.Text = "距窗边距(mm)：";
            // 
            // hytbDistance
            // 
            this.hytbDistance.Efficacious = -1;
            this.hytbDistance.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.hytbDistance.IsEmpty = true;
            this.hytbDistance.IsInputMinus = true;
            this.hytbDistance.IsInputPlus = false;
            this.hytbDistance.IsInt = WelviVio.Controls.NumberType.Double;
            this.hytbDistance.IsNumber = WelviVio.Controls.InputSelection.NumberContain;
            this.hytbDistance.IsPositive = WelviVio.Controls.SymbolSelect.None;
            this.hytbDistance.IsRecord = false;
            this.hytbDistance.IsRemoveZero = false;
            this.hytbDistance.Location = new System.Drawing.Point(107, 40);
            this.hytbDistance.Name = "hytbDistance";
            this.hytbDistance.Prefix = null;
            this.hytbDistance.Size = new System.Drawing.Size(100, 21);
            this.hytbDistance.TabIndex = 13;
            this.hytbDistance.Text = "1000";
            // 
            // LayRadiatorWindowForms
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(257, 135);
            this.Controls.Add(this.hytbDistance);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LayRadiatorWindowForms";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "散热器靠窗布置设置";
            this.Load += new System.EventHandler(this.LayRadiatorWindowForms_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Button btnCancel;
        private Button btnOk;
        private Label label5;
        private WelviVio.Controls.HYTextBox hytbDistance;
    }
}
