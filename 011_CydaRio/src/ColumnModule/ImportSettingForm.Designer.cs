namespace CydaRio.ColumnModule {
    partial class ImportSettingForm {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportSettingForm));
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.tbFamilyName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbTopOffset = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tbBottomOffset = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cmbTopLevel = new System.Windows.Forms.ComboBox();
            this.cmbBottomLevel = new System.Windows.Forms.ComboBox();
            this.DGVPartLength = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CheckColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.DGVPartLength)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(319, 316);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 8;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(419, 316);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(317, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 11;
            this.label1.Text = "族名称";
            // 
            // tbFamilyName
            // 
            this.tbFamilyName.Location = new System.Drawing.Point(374, 7);
            this.tbFamilyName.Name = "tbFamilyName";
            this.tbFamilyName.Size = new System.Drawing.Size(120, 21);
            this.tbFamilyName.TabIndex = 12;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(317, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 13;
            this.label2.Text = "顶部标高";
            // 
            // tbTopOffset
            // 
            this.tbTopOffset.Location = new System.Drawing.Point(374, 61);
            this.tbTopOffset.Name = "tbTopOffset";
            this.tbTopOffset.Size = new System.Drawing.Size(95, 21);
            this.tbTopOffset.TabIndex = 16;
            this.tbTopOffset.Validating += new System.ComponentModel.CancelEventHandler(this.tbTopOffset_Validating);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(317, 65);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 15;
            this.label3.Text = "顶部偏移";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(317, 92);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 17;
            this.label4.Text = "底部标高";
            // 
            // tbBottomOffset
            // 
            this.tbBottomOffset.Location = new System.Drawing.Point(374, 115);
            this.tbBottomOffset.Name = "tbBottomOffset";
            this.tbBottomOffset.Size = new System.Drawing.Size(95, 21);
            this.tbBottomOffset.TabIndex = 20;
            this.tbBottomOffset.Validating += new System.ComponentModel.CancelEventHandler(this.tbBottomOffset_Validating);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(317, 119);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(53, 12);
            this.label5.TabIndex = 19;
            this.label5.Text = "底部偏移";
            // 
            // cmbTopLevel
            // 
            this.cmbTopLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTopLevel.FormattingEnabled = true;
            this.cmbTopLevel.Location = new System.Drawing.Point(374, 34);
            this.cmbTopLevel.Name = "cmbTopLevel";
            this.cmbTopLevel.Size = new System.Drawing.Size(120, 20);
            this.cmbTopLevel.TabIndex = 21;
            // 
            // cmbBottomLevel
            // 
            this.cmbBottomLevel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBottomLevel.FormattingEnabled = true;
            this.cmbBottomLevel.Location = new System.Drawing.Point(374, 88);
            this.cmbBottomLevel.Name = "cmbBottomLevel";
            this.cmbBottomLevel.Size = new System.Drawing.Size(120, 20);
            this.cmbBottomLevel.TabIndex = 22;
            // 
            // DGVPartLength
            // 
            this.DGVPartLength.AllowUserToAddRows = false;
            this.DGVPartLength.BackgroundColor = System.Drawing.SystemColors.Window;
            this.DGVPartLength.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.DGVPartLength.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            this.DGVPartLength.ColumnHeadersHeight = 20;
            this.DGVPartLength.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.DGVPartLength.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.CheckColumn});
            this.DGVPartLength.Location = new System.Drawing.Point(320, 145);
            this.DGVPartLength.MultiSelect = false;
            this.DGVPartLength.Name = "DGVPartLength";
            this.DGVPartLength.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.DGVPartLength.RowHeadersVisible = false;
            this.DGVPartLength.RowTemplate.Height = 18;
            this.DGVPartLength.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.DGVPartLength.Size = new System.Drawing.Size(174, 159);
            this.DGVPartLength.TabIndex = 30;
            this.DGVPartLength.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.DGVPartLength_CellContentClick);
            this.DGVPartLength.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.DGVPartLength_EditingControlShowing);
            // 
            // Column1
            // 
            this.Column1.HeaderText = "墙支编号";
            this.Column1.MaxInputLength = 100;
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column1.Width = 60;
            // 
            // Column2
            // 
            this.Column2.HeaderText = "长度(mm)";
            this.Column2.MaxInputLength = 100;
            this.Column2.Name = "Column2";
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Column2.ToolTipText = "长度(mm)";
            this.Column2.Width = 60;
            // 
            // CheckColumn
            // 
            this.CheckColumn.HeaderText = "开关";
            this.CheckColumn.Name = "CheckColumn";
            this.CheckColumn.Width = 35;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(480, 65);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(17, 12);
            this.label7.TabIndex = 31;
            this.label7.Text = "mm";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(480, 119);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(17, 12);
            this.label8.TabIndex = 32;
            this.label8.Text = "mm";
            // 
            // ImportSettingForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(502, 350);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.DGVPartLength);
            this.Controls.Add(this.cmbBottomLevel);
            this.Controls.Add(this.cmbTopLevel);
            this.Controls.Add(this.tbBottomOffset);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tbTopOffset);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbFamilyName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportSettingForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "暗柱插入";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ImportSettingForm_FormClosing);
            this.Load += new System.EventHandler(this.ImportSettingForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.DGVPartLength)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbFamilyName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbTopOffset;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tbBottomOffset;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cmbTopLevel;
        private System.Windows.Forms.ComboBox cmbBottomLevel;
        private System.Windows.Forms.DataGridView DGVPartLength;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewCheckBoxColumn CheckColumn;
    }
}
