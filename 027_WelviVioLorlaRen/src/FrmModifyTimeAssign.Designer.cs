using WelviVio.Controls;

namespace WelviVio.LorlaRen
{
    partial class FrmModifyTimeAssign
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtType = new System.Windows.Forms.TextBox();
            this.txtTimeName = new WelviVio.Controls.HYTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtTimeType = new WelviVio.Controls.HYTextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.ucTimeAssign1 = new UCTimeAssign();
            this.btnCancle = new System.Windows.Forms.Button();
            this.btnSure = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtType);
            this.groupBox1.Controls.Add(this.txtTimeName);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.txtTimeType);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(223, 71);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "当前时间表名称类型";
            // 
            // txtType
            // 
            this.txtType.Location = new System.Drawing.Point(83, 43);
            this.txtType.Multiline = true;
            this.txtType.Name = "txtType";
            this.txtType.Size = new System.Drawing.Size(128, 21);
            this.txtType.TabIndex = 1;
            this.txtType.Visible = false;
            this.txtType.Leave += new System.EventHandler(this.txtType_Leave);
            // 
            // txtTimeName
            // 
            this.txtTimeName.Efficacious = -1;
            this.txtTimeName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.txtTimeName.IsEmpty = true;
            this.txtTimeName.IsInt = default(NumberType);
            this.txtTimeName.IsNumber = default(InputSelection);
            this.txtTimeName.IsPositive = default(SymbolSelect);
            this.txtTimeName.IsRecord = false;
            this.txtTimeName.IsRemoveZero = false;
            this.txtTimeName.Location = new System.Drawing.Point(83, 43);
            this.txtTimeName.Multiline = true;
            this.txtTimeName.Name = "txtTimeName";
            this.txtTimeName.Prefix = null;
            this.txtTimeName.Size = new System.Drawing.Size(128, 21);
            this.txtTimeName.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "时间表名称：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "时间表类型：";
            // 
            // txtTimeType
            // 
            this.txtTimeType.BackColor = System.Drawing.Color.AliceBlue;
            this.txtTimeType.Efficacious = -1;
            this.txtTimeType.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.txtTimeType.IsEmpty = true;
            this.txtTimeType.IsInt = default(NumberType);
            this.txtTimeType.IsNumber = default(InputSelection);
            this.txtTimeType.IsPositive = default(SymbolSelect);
            this.txtTimeType.IsRecord = false;
            this.txtTimeType.IsRemoveZero = false;
            this.txtTimeType.Location = new System.Drawing.Point(83, 19);
            this.txtTimeType.Multiline = true;
            this.txtTimeType.Name = "txtTimeType";
            this.txtTimeType.Prefix = null;
            this.txtTimeType.Size = new System.Drawing.Size(128, 21);
            this.txtTimeType.TabIndex = 0;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.ucTimeAssign1);
            this.groupBox2.Location = new System.Drawing.Point(12, 90);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(223, 277);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "详细时间信息";
            // 
            // ucTimeAssign1
            // 
            this.ucTimeAssign1.Location = new System.Drawing.Point(6, 18);
            this.ucTimeAssign1.Name = "ucTimeAssign1";
            this.ucTimeAssign1.Size = new System.Drawing.Size(212, 257);
            this.ucTimeAssign1.TabIndex = 0;
            // 
            // btnCancle
            // 
            this.btnCancle.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancle.Location = new System.Drawing.Point(170, 375);
            this.btnCancle.Name = "btnCancle";
            this.btnCancle.Size = new System.Drawing.Size(65, 25);
            this.btnCancle.TabIndex = 2;
            this.btnCancle.Text = "取消";
            this.btnCancle.UseVisualStyleBackColor = true;
            this.btnCancle.Click += new System.EventHandler(this.btnCancle_Click);
            // 
            // btnSure
            // 
            this.btnSure.Location = new System.Drawing.Point(99, 375);
            this.btnSure.Name = "btnSure";
            this.btnSure.Size = new System.Drawing.Size(65, 25);
            this.btnSure.TabIndex = 3;
            this.btnSure.Text = "确定";
            this.btnSure.UseVisualStyleBackColor = true;
            this.btnSure.Click += new System.EventHandler(this.btnSure_Click);
            // 
            // FrmModifyTimeAssign
            // 
            this.AcceptButton = this.btnSure;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancle;
            this.ClientSize = new System.Drawing.Size(247, 408);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnSure);
            this.Controls.Add(this.btnCancle);
            this.Controls.Add(this.groupBox2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmModifyTimeAssign";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "修改时间表";
            this.Load += new System.EventHandler(this.FrmModifyTimeAssign_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private WelviVio.Controls.HYTextBox txtTimeType;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private WelviVio.Controls.HYTextBox txtTimeName;
        private System.Windows.Forms.GroupBox groupBox2;
        private UCTimeAssign ucTimeAssign1;
        private System.Windows.Forms.Button btnCancle;
        private System.Windows.Forms.Button btnSure;
        private System.Windows.Forms.TextBox txtType;
    }
}
