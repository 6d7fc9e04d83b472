namespace WelviVio.Temp
{
    partial class PipeModifyForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.hyTextBoxFlow = new WelviVio.Controls.HYTextBox();
            this.hyComboBoxDN = new WelviVio.Controls.HYComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.labelVelocity = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelRm = new System.Windows.Forms.Label();
            this.hyTextBoxP = new WelviVio.Controls.HYTextBox();
            this.hyTextBoxPl = new WelviVio.Controls.HYTextBox();
            this.hyTextBoxVelocity = new WelviVio.Controls.HYTextBox();
            this.hyTextBoxPd = new WelviVio.Controls.HYTextBox();
            this.hyTextBoxCoefficient = new WelviVio.Controls.HYTextBox();
            this.hyTextBoxRm = new WelviVio.Controls.HYTextBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonModify = new System.Windows.Forms.Button();
            this.checkBoxFlow = new System.Windows.Forms.CheckBox();
            this.checkBoxDN = new System.Windows.Forms.CheckBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.hyTextBoxLength = new WelviVio.Controls.HYTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.hyTextBoxDiameter = new WelviVio.Controls.HYTextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // hyTextBoxFlow
            // 
            this.hyTextBoxFlow.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.hyTextBoxFlow.Efficacious = -1;
            this.hyTextBoxFlow.Enabled = false;
            this.hyTextBoxFlow.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hyTextBoxFlow.IsEmpty = false;
            this.hyTextBoxFlow.IsInt = WelviVio.Controls.NumberType.Float;
            this.hyTextBoxFlow.IsNumber = WelviVio.Controls.InputSelection.Input;
            this.hyTextBoxFlow.IsPositive = WelviVio.Controls.SymbolSelect.OnlyPositive;
            this.hyTextBoxFlow.IsRecord = false;
            this.hyTextBoxFlow.IsRemoveZero = true;
            this.hyTextBoxFlow.Location = new System.Drawing.Point(116, 11);
            this.hyTextBoxFlow.Name = "hyTextBoxFlow";
            this.hyTextBoxFlow.Prefix = "";
            this.hyTextBoxFlow.Size = new System.Drawing.Size(85, 21);
            this.hyTextBoxFlow.TabIndex = 1;
            this.hyTextBoxFlow.TextChanged += new System.EventHandler(this.hyTextBoxFlow_TextChanged);
            // 
            // hyComboBoxDN
            // 
            this.hyComboBoxDN.AllowEdit = false;
            this.hyComboBoxDN.BackColor = System.Drawing.SystemColors.Window;
            this.hyComboBoxDN.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.hyComboBoxDN.DataSource = null;
            this.hyComboBoxDN.DisplayMember = "";
            this.hyComboBoxDN.DropDownWidth = 83;
            this.hyComboBoxDN.Enabled = false;
            this.hyComboBoxDN.IsInt = WelviVio.Controls.NumberType.Int;
            this.hyComboBoxDN.IsNumber = WelviVio.Controls.InputSelection.Input;
            this.hyComboBoxDN.IsPositive = WelviVio.Controls.SymbolSelect.OnlyPositive;
            this.hyComboBoxDN.Location = new System.Drawing.Point(116, 34);
            this.hyComboBoxDN.Name = "hyComboBoxDN";
            this.hyComboBoxDN.SelectedIndex = -1;
            this.hyComboBoxDN.SelectedItem = null;
            this.hyComboBoxDN.Size = new System.Drawing.Size(85, 21);
            this.hyComboBoxDN.TabIndex = 3;
            this.hyComboBoxDN.textChanged += new WelviVio.Controls.SelectedIndexChanged(this.hyComboBoxDN_textChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.labelVelocity);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.labelRm);
            this.groupBox1.Controls.Add(this.hyTextBoxP);
            this.groupBox1.Controls.Add(this.hyTextBoxPl);
            this.groupBox1.Controls.Add(this.hyTextBoxVelocity);
            this.groupBox1.Controls.Add(this.hyTextBoxPd);
            this.groupBox1.Controls.Add(this.hyTextBoxCoefficient);
            this.groupBox1.Controls.Add(this.hyTextBoxRm);
            this.groupBox1.Location = new System.Drawing.Point(12, 110);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(210, 195);
            this.groupBox1.TabIndex = 8;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "计算结果";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(14, 167);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(71, 12);
            this.label6.TabIndex = 10;
            this.label6.Text = "总阻力(Pa):";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(14, 111);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(83, 12);
            this.label4.TabIndex = 6;
            this.label4.Text = "沿程阻力(Pa):";
            // 
            // labelVelocity
            // 
            this.labelVelocity.AutoSize = true;
            this.labelVelocity.Location = new System.Drawing.Point(14, 27);
            this.labelVelocity.Name = "labelVelocity";
            this.labelVelocity.Size = new System.Drawing.Size(65, 12);
            this.labelVelocity.TabIndex = 0;
            this.labelVelocity.Text = "风速(m/s):";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(14, 139);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(83, 12);
            this.label5.TabIndex = 8;
            this.label5.Text = "局部阻力(Pa):";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(14, 83);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "局阻系数:";
            // 
            // labelRm
            // 
            this.labelRm.AutoSize = true;
            this.labelRm.Location = new System.Drawing.Point(14, 55);
            this.labelRm.Name = "labelRm";
            this.labelRm.Size = new System.Drawing.Size(47, 12);
            this.labelRm.TabIndex = 2;
            this.labelRm.Text = "比摩阻:";
            // 
            // hyTextBoxP
            // 
            this.hyTextBoxP.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.hyTextBoxP.Efficacious = -1;
            this.hyTextBoxP.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hyTextBoxP.IsEmpty = true;
            this.hyTextBoxP.IsInt = WelviVio.Controls.NumberType.Float;
            this.hyTextBoxP.IsNumber = WelviVio.Controls.InputSelection.Input;
            this.hyTextBoxP.IsPositive = WelviVio.Controls.SymbolSelect.OnlyPositive;
            this.hyTextBoxP.IsRecord = false;
            this.hyTextBoxP.IsRemoveZero = true;
            this.hyTextBoxP.Location = new System.Drawing.Point(104, 163);
            this.hyTextBoxP.Name = "hyTextBoxP";
            this.hyTextBoxP.Prefix = "";
            this.hyTextBoxP.ReadOnly = true;
            this.hyTextBoxP.Size = new System.Drawing.Size(85, 21);
            this.hyTextBoxP.TabIndex = 11;
            // 
            // hyTextBoxPl
            // 
            this.hyTextBoxPl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.hyTextBoxPl.Efficacious = -1;
            this.hyTextBoxPl.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hyTextBoxPl.IsEmpty = true;
            this.hyTextBoxPl.IsInt = WelviVio.Controls.NumberType.Float;
            this.hyTextBoxPl.IsNumber = WelviVio.Controls.InputSelection.Input;
            this.hyTextBoxPl.IsPositive = WelviVio.Controls.SymbolSelect.OnlyPositive;
            this.hyTextBoxPl.IsRecord = false;
            this.hyTextBoxPl.IsRemoveZero = true;
            this.hyTextBoxPl.Location = new System.Drawing.Point(104, 107);
            this.hyTextBoxPl.Name = "hyTextBoxPl";
            this.hyTextBoxPl.Prefix = "";
            this.hyTextBoxPl.ReadOnly = true;
            this.hyTextBoxPl.Size = new System.Drawing.Size(85, 21);
            this.hyTextBoxPl.TabIndex = 7;
            // 
            // hyTextBoxVelocity
            // 
            this.hyTextBoxVelocity.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.hyTextBoxVelocity.Efficacious = -1;
            this.hyTextBoxVelocity.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hyTextBoxVelocity.IsEmpty = true;
            this.hyTextBoxVelocity.IsInt = WelviVio.Controls.NumberType.Float;
            this.hyTextBoxVelocity.IsNumber = WelviVio.Controls.InputSelection.Input;
            this.hyTextBoxVelocity.IsPositive = WelviVio.Controls.SymbolSelect.OnlyPositive;
            this.hyTextBoxVelocity.IsRecord = false;
            this.hyTextBoxVelocity.IsRemoveZero = true;
            this.hyTextBoxVelocity.Location = new System.Drawing.Point(104, 23);
            this.hyTextBoxVelocity.Name = "hyTextBoxVelocity";
            this.hyTextBoxVelocity.Prefix = "";
            this.hyTextBoxVelocity.ReadOnly = true;
            this.hyTextBoxVelocity.Size = new System.Drawing.Size(85, 21);
            this.hyTextBoxVelocity.TabIndex = 1;
            // 
            // hyTextBoxPd
            // 
            this.hyTextBoxPd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.hyTextBoxPd.Efficacious = -1;
            this.hyTextBoxPd.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hyTextBoxPd.IsEmpty = true;
            this.hyTextBoxPd.IsInt = WelviVio.Controls.NumberType.Float;
            this.hyTextBoxPd.IsNumber = WelviVio.Controls.InputSelection.Input;
            this.hyTextBoxPd.IsPositive = WelviVio.Controls.SymbolSelect.OnlyPositive;
            this.hyTextBoxPd.IsRecord = false;
            this.hyTextBoxPd.IsRemoveZero = true;
            this.hyTextBoxPd.Location = new System.Drawing.Point(104, 135);
            this.hyTextBoxPd.Name = "hyTextBoxPd";
            this.hyTextBoxPd.Prefix = "";
            this.hyTextBoxPd.ReadOnly = true;
            this.hyTextBoxPd.Size = new System.Drawing.Size(85, 21);
            this.hyTextBoxPd.TabIndex = 9;
            // 
            // hyTextBoxCoefficient
            // 
            this.hyTextBoxCoefficient.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.hyTextBoxCoefficient.Efficacious = -1;
            this.hyTextBoxCoefficient.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hyTextBoxCoefficient.IsEmpty = true;
            this.hyTextBoxCoefficient.IsInt = WelviVio.Controls.NumberType.Float;
            this.hyTextBoxCoefficient.IsNumber = WelviVio.Controls.InputSelection.Input;
            this.hyTextBoxCoefficient.IsPositive = WelviVio.Controls.SymbolSelect.OnlyPositive;
            this.hyTextBoxCoefficient.IsRecord = false;
            this.hyTextBoxCoefficient.IsRemoveZero = true;
            this.hyTextBoxCoefficient.Location = new System.Drawing.Point(104, 79);
            this.hyTextBoxCoefficient.Name = "hyTextBoxCoefficient";
            this.hyTextBoxCoefficient.Prefix = "";
            this.hyTextBoxCoefficient.ReadOnly = true;
            this.hyTextBoxCoefficient.Size = new System.Drawing.Size(85, 21);
            this.hyTextBoxCoefficient.TabIndex = 5;
            // 
            // hyTextBoxRm
            // 
            this.hyTextBoxRm.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.hyTextBoxRm.Efficacious = -1;
            this.hyTextBoxRm.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hyTextBoxRm.IsEmpty = true;
            this.hyTextBoxRm.IsInt = WelviVio.Controls.NumberType.Float;
            this.hyTextBoxRm.IsNumber = WelviVio.Controls.InputSelection.Input;
            this.hyTextBoxRm.IsPositive = WelviVio.Controls.SymbolSelect.OnlyPositive;
            this.hyTextBoxRm.IsRecord = false;
            this.hyTextBoxRm.IsRemoveZero = true;
            this.hyTextBoxRm.Location = new System.Drawing.Point(104, 51);
            this.hyTextBoxRm.Name = "hyTextBoxRm";
            this.hyTextBoxRm.Prefix = "";
            this.hyTextBoxRm.ReadOnly = true;
            this.hyTextBoxRm.Size = new System.Drawing.Size(85, 21);
            this.hyTextBoxRm.TabIndex = 3;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(147, 311);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 10;
            this.buttonCancel.Text = "取消";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonModify
            // 
            this.buttonModify.Location = new System.Drawing.Point(66, 311);
            this.buttonModify.Name = "buttonModify";
            this.buttonModify.Size = new System.Drawing.Size(75, 23);
            this.buttonModify.TabIndex = 9;
            this.buttonModify.Text = "修改";
            this.buttonModify.UseVisualStyleBackColor = true;
            this.buttonModify.Click += new System.EventHandler(this.buttonModify_Click);
            // 
            // checkBoxFlow
            // 
            this.checkBoxFlow.AutoSize = true;
            this.checkBoxFlow.Location = new System.Drawing.Point(15, 13);
            this.checkBoxFlow.Name = "checkBoxFlow";
            this.checkBoxFlow.Size = new System.Drawing.Size(90, 16);
            this.checkBoxFlow.TabIndex = 0;
            this.checkBoxFlow.Text = "风量(m³/h):";
            this.checkBoxFlow.UseVisualStyleBackColor = true;
            this.checkBoxFlow.Visible = false;
            this.checkBoxFlow.CheckedChanged += new System.EventHandler(this.checkBoxFlow_CheckedChanged);
            // 
            // checkBoxDN
            // 
            this.checkBoxDN.AutoSize = true;
            this.checkBoxDN.Location = new System.Drawing.Point(15, 36);
            this.checkBoxDN.Name = "checkBoxDN";
            this.checkBoxDN.Size = new System.Drawing.Size(78, 16);
            this.checkBoxDN.TabIndex = 2;
            this.checkBoxDN.Text = "公称直径:";
            this.checkBoxDN.UseVisualStyleBackColor = true;
            this.checkBoxDN.CheckedChanged += new System.EventHandler(this.checkBoxDN_CheckedChanged);
            // 
            // checkBox4
            // 
            this.checkBox4.AutoSize = true;
            this.checkBox4.Enabled = false;
            this.checkBox4.Location = new System.Drawing.Point(15, 86);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(72, 16);
            this.checkBox4.TabIndex = 6;
            this.checkBox4.Text = "长度(m):";
            this.checkBox4.UseVisualStyleBackColor = true;
            this.checkBox4.Visible = false;
            // 
            // hyTextBoxLength
            // 
            this.hyTextBoxLength.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.hyTextBoxLength.Efficacious = -1;
            this.hyTextBoxLength.Enabled = false;
            this.hyTextBoxLength.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hyTextBoxLength.IsEmpty = false;
            this.hyTextBoxLength.IsInt = WelviVio.Controls.NumberType.Float;
            this.hyTextBoxLength.IsNumber = WelviVio.Controls.InputSelection.Input;
            this.hyTextBoxLength.IsPositive = WelviVio.Controls.SymbolSelect.OnlyPositive;
            this.hyTextBoxLength.IsRecord = false;
            this.hyTextBoxLength.IsRemoveZero = true;
            this.hyTextBoxLength.Location = new System.Drawing.Point(116, 84);
            this.hyTextBoxLength.Name = "hyTextBoxLength";
            this.hyTextBoxLength.Prefix = "";
            this.hyTextBoxLength.ReadOnly = true;
            this.hyTextBoxLength.Size = new System.Drawing.Size(85, 21);
            this.hyTextBoxLength.TabIndex = 7;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 88);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 11;
            this.label1.Text = "长度(m):";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(71, 12);
            this.label2.TabIndex = 11;
            this.label2.Text = "流量(m³/h):";
            // 
            // hyTextBoxDiameter
            // 
            this.hyTextBoxDiameter.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.hyTextBoxDiameter.Efficacious = -1;
            this.hyTextBoxDiameter.Enabled = false;
            this.hyTextBoxDiameter.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hyTextBoxDiameter.IsEmpty = false;
            this.hyTextBoxDiameter.IsInt = WelviVio.Controls.NumberType.Float;
            this.hyTextBoxDiameter.IsNumber = WelviVio.Controls.InputSelection.Input;
            this.hyTextBoxDiameter.IsPositive = WelviVio.Controls.SymbolSelect.OnlyPositive;
            this.hyTextBoxDiameter.IsRecord = false;
            this.hyTextBoxDiameter.IsRemoveZero = true;
            this.hyTextBoxDiameter.Location = new System.Drawing.Point(116, 60);
            this.hyTextBoxDiameter.Name = "hyTextBoxDiameter";
            this.hyTextBoxDiameter.Prefix = "";
            this.hyTextBoxDiameter.ReadOnly = true;
            this.hyTextBoxDiameter.Size = new System.Drawing.Size(85, 21);
            this.hyTextBoxDiameter.TabIndex = 7;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(15, 64);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(83, 12);
            this.label7.TabIndex = 11;
            this.label7.Text = "计算内径(mm):";
            // 
            // PipeModifyForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(233, 345);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.hyTextBoxDiameter);
            this.Controls.Add(this.hyTextBoxLength);
            this.Controls.Add(this.checkBoxDN);
            this.Controls.Add(this.checkBox4);
            this.Controls.Add(this.checkBoxFlow);
            this.Controls.Add(this.buttonModify);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.hyComboBoxDN);
            this.Controls.Add(this.hyTextBoxFlow);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PipeModifyForm";
            this.Text = "修改";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private WelviVio.Controls.HYTextBox hyTextBoxFlow;
        private WelviVio.Controls.HYComboBox hyComboBoxDN;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label labelVelocity;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelRm;
        private WelviVio.Controls.HYTextBox hyTextBoxP;
        private WelviVio.Controls.HYTextBox hyTextBoxPl;
        private WelviVio.Controls.HYTextBox hyTextBoxVelocity;
        private WelviVio.Controls.HYTextBox hyTextBoxPd;
        private WelviVio.Controls.HYTextBox hyTextBoxCoefficient;
        private WelviVio.Controls.HYTextBox hyTextBoxRm;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonModify;
        private System.Windows.Forms.CheckBox checkBoxFlow;
        private System.Windows.Forms.CheckBox checkBoxDN;
        private System.Windows.Forms.CheckBox checkBox4;
        private WelviVio.Controls.HYTextBox hyTextBoxLength;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private WelviVio.Controls.HYTextBox hyTextBoxDiameter;
        private System.Windows.Forms.Label label7;
    }
}
