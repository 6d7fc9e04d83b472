namespace WelviVio.Revit.MEP.Calculator
{
    partial class DlgLightSourceLibrary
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
            this.btnQuit = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.cbxSelectByFactory = new System.Windows.Forms.ComboBox();
            this.cbxSelectByType = new System.Windows.Forms.ComboBox();
            this.rdbFactory = new System.Windows.Forms.RadioButton();
            this.rdbType = new System.Windows.Forms.RadioButton();
            this.btnDel = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.dgvLightSourceLibrary = new System.Windows.Forms.DataGridView();
            this.ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LampName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LampStyle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LampType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.LuminousFlux = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LampPower = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LampFactory = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLightSourceLibrary)).BeginInit();
            this.SuspendLayout();
            // 
            // btnQuit
            // 
            this.btnQuit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnQuit.Location = new System.Drawing.Point(649, 372);
            this.btnQuit.Name = "btnQuit";
            this.btnQuit.Size = new System.Drawing.Size(75, 23);
            this.btnQuit.TabIndex = 7;
            this.btnQuit.Text = "退出";
            this.btnQuit.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbxSelectByFactory);
            this.groupBox1.Controls.Add(this.cbxSelectByType);
            this.groupBox1.Controls.Add(this.rdbFactory);
            this.groupBox1.Controls.Add(this.rdbType);
            this.groupBox1.Location = new System.Drawing.Point(11, 15);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(713, 47);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "显示方式";
            // 
            // cbxSelectByFactory
            // 
            this.cbxSelectByFactory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxSelectByFactory.Enabled = false;
            this.cbxSelectByFactory.FormattingEnabled = true;
            this.cbxSelectByFactory.Location = new System.Drawing.Point(559, 19);
            this.cbxSelectByFactory.Name = "cbxSelectByFactory";
            this.cbxSelectByFactory.Size = new System.Drawing.Size(123, 20);
            this.cbxSelectByFactory.TabIndex = 3;
            this.cbxSelectByFactory.SelectedIndexChanged += new System.EventHandler(this.cbxSelectByFactory_SelectedIndexChanged);
            // 
            // cbxSelectByType
            // 
            this.cbxSelectByType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxSelectByType.FormattingEnabled = true;
            this.cbxSelectByType.Location = new System.Drawing.Point(140, 19);
            this.cbxSelectByType.Name = "cbxSelectByType";
            this.cbxSelectByType.Size = new System.Drawing.Size(121, 20);
            this.cbxSelectByType.TabIndex = 2;
            this.cbxSelectByType.SelectedIndexChanged += new System.EventHandler(this.cbxSelectByType_SelectedIndexChanged);
            // 
            // rdbFactory
            // 
            this.rdbFactory.AutoSize = true;
            this.rdbFactory.Location = new System.Drawing.Point(425, 21);
            this.rdbFactory.Name = "rdbFactory";
            this.rdbFactory.Size = new System.Drawing.Size(131, 16);
            this.rdbFactory.TabIndex = 1;
            this.rdbFactory.TabStop = true;
            this.rdbFactory.Text = "按光源生产厂商显示";
            this.rdbFactory.UseVisualStyleBackColor = true;
            this.rdbFactory.CheckedChanged += new System.EventHandler(this.rdbFactory_CheckedChanged);
            // 
            // rdbType
            // 
            this.rdbType.AutoSize = true;
            this.rdbType.Checked = true;
            this.rdbType.Location = new System.Drawing.Point(30, 21);
            this.rdbType.Name = "rdbType";
            this.rdbType.Size = new System.Drawing.Size(107, 16);
            this.rdbType.TabIndex = 0;
            this.rdbType.TabStop = true;
            this.rdbType.Text = "按光源类型显示";
            this.rdbType.UseVisualStyleBackColor = true;
            this.rdbType.CheckedChanged += new System.EventHandler(this.rdbType_CheckedChanged);
            // 
            // btnDel
            // 
            this.btnDel.Location = new System.Drawing.Point(565, 372);
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(75, 23);
            this.btnDel.TabIndex = 11;
            this.btnDel.Text = "删除";
            this.btnDel.UseVisualStyleBackColor = true;
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(481, 372);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 8;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // dgvLightSourceLibrary
            // 
            this.dgvLightSourceLibrary.AllowUserToDeleteRows = false;
            this.dgvLightSourceLibrary.AllowUserToResizeRows = false;
            this.dgvLightSourceLibrary.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvLightSourceLibrary.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ID,
            this.LampName,
            this.LampStyle,
            this.LampType,
            this.LuminousFlux,
            this.LampPower,
            this.LampFactory});
            this.dgvLightSourceLibrary.Location = new System.Drawing.Point(11, 71);
            this.dgvLightSourceLibrary.Name = "dgvLightSourceLibrary";
            this.dgvLightSourceLibrary.RowHeadersVisible = false;
            this.dgvLightSourceLibrary.RowTemplate.Height = 23;
            this.dgvLightSourceLibrary.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvLightSourceLibrary.Size = new System.Drawing.Size(713, 293);
            this.dgvLightSourceLibrary.TabIndex = 12;
            this.dgvLightSourceLibrary.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvLightSourceLibrary_DataError);
            // 
            // ID
            // 
            this.ID.DataPropertyName = "ID";
            this.ID.HeaderText = "ID";
            this.ID.Name = "ID";
            this.ID.Visible = false;
            // 
            // LampName
            // 
            this.LampName.DataPropertyName = "LampName";
            this.LampName.HeaderText = "名称";
            this.LampName.Name = "LampName";
            this.LampName.Width = 159;
            // 
            // LampStyle
            // 
            this.LampStyle.DataPropertyName = "LampStyle";
            this.LampStyle.HeaderText = "光源型号";
            this.LampStyle.Name = "LampStyle";
            this.LampStyle.Width = 175;
            // 
            // LampType
            // 
            this.LampType.DataPropertyName = "LampType";
            this.LampType.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.Nothing;
            this.LampType.HeaderText = "光源类别";
            this.LampType.Name = "LampType";
            this.LampType.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.LampType.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.LampType.Width = 105;
            // 
            // LuminousFlux
            // 
            this.LuminousFlux.DataPropertyName = "LuminousFlux";
            this.LuminousFlux.HeaderText = "光通量";
            this.LuminousFlux.Name = "LuminousFlux";
            this.LuminousFlux.Width = 80;
            // 
            // LampPower
            // 
            this.LampPower.DataPropertyName = "LampPower";
            this.LampPower.HeaderText = "功率";
            this.LampPower.Name = "LampPower";
            this.LampPower.Width = 80;
            // 
            // LampFactory
            // 
            this.LampFactory.DataPropertyName = "LampFactory";
            this.LampFactory.HeaderText = "厂家";
            this.LampFactory.Name = "LampFactory";
            this.LampFactory.Width = 111;
            // 
            // DlgLightSourceLibrary
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(735, 407);
            this.Controls.Add(this.dgvLightSourceLibrary);
            this.Controls.Add(this.btnDel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnQuit);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgLightSourceLibrary";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "光源库管理";
            this.Load += new System.EventHandler(this.DlgLightSourceLibrary_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLightSourceLibrary)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnQuit;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox cbxSelectByFactory;
        private System.Windows.Forms.ComboBox cbxSelectByType;
        private System.Windows.Forms.RadioButton rdbFactory;
        private System.Windows.Forms.RadioButton rdbType;
        private System.Windows.Forms.Button btnDel;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.DataGridView dgvLightSourceLibrary;
        private System.Windows.Forms.DataGridViewTextBoxColumn ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn LampName;
        private System.Windows.Forms.DataGridViewTextBoxColumn LampStyle;
        private System.Windows.Forms.DataGridViewComboBoxColumn LampType;
        private System.Windows.Forms.DataGridViewTextBoxColumn LuminousFlux;
        private System.Windows.Forms.DataGridViewTextBoxColumn LampPower;
        private System.Windows.Forms.DataGridViewTextBoxColumn LampFactory;
    }
}
