namespace TableTools.Forms
{
    partial class MaterialTableCommonForm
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
            this.grpBoxHeader = new System.Windows.Forms.GroupBox();
            this.btnSelectTemplate = new System.Windows.Forms.Button();
            this.dbgPropertiesMapping = new System.Windows.Forms.DataGridView();
            this.cRoomKey = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cMainSpaceCategory = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.cEdit = new DataGridViewDisableButtonColumn();
            this.grpBoxHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dbgPropertiesMapping)).BeginInit();
            this.SuspendLayout();
            // 
            // grpBoxHeader
            // 
            this.grpBoxHeader.Controls.Add(this.btnSelectTemplate);
            this.grpBoxHeader.Controls.Add(this.dbgPropertiesMapping);
            this.grpBoxHeader.Location = new System.Drawing.Point(1, 2);
            this.grpBoxHeader.Name = "grpBoxHeader";
            this.grpBoxHeader.Size = new System.Drawing.Size(758, 297);
            this.grpBoxHeader.TabIndex = 25;
            this.grpBoxHeader.TabStop = false;
            this.grpBoxHeader.Text = "表头设置";
            // 
            // btnSelectTemplate
            // 
            this.btnSelectTemplate.Location = new System.Drawing.Point(471, 266);
            this.btnSelectTemplate.Name = "btnSelectTemplate";
            this.btnSelectTemplate.Size = new System.Drawing.Size(75, 23);
            this.btnSelectTemplate.TabIndex = 35;
            this.btnSelectTemplate.Text = "选择模板";
            this.btnSelectTemplate.UseVisualStyleBackColor = true;
            this.btnSelectTemplate.Click += new System.EventHandler(this.btnSelectTemplate_Click);
            // 
            // dbgPropertiesMapping
            // 
            this.dbgPropertiesMapping.AllowUserToAddRows = false;
            this.dbgPropertiesMapping.AllowUserToOrderColumns = true;
            this.dbgPropertiesMapping.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dbgPropertiesMapping.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dbgPropertiesMapping.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.cRoomKey,
            this.cMainSpaceCategory,
            this.cEdit});
            this.dbgPropertiesMapping.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dbgPropertiesMapping.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dbgPropertiesMapping.Location = new System.Drawing.Point(550, 18);
            this.dbgPropertiesMapping.MultiSelect = false;
            this.dbgPropertiesMapping.Name = "dbgPropertiesMapping";
            this.dbgPropertiesMapping.RowHeadersVisible = false;
            this.dbgPropertiesMapping.RowTemplate.Height = 20;
            this.dbgPropertiesMapping.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dbgPropertiesMapping.Size = new System.Drawing.Size(203, 241);
            this.dbgPropertiesMapping.StandardTab = true;
            this.dbgPropertiesMapping.TabIndex = 34;
            this.dbgPropertiesMapping.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dbgPropertiesMapping_CellClick);
            this.dbgPropertiesMapping.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dbgPropertiesMapping_EditingControlShowing);
            // 
            // cRoomKey
            // 
            this.cRoomKey.HeaderText = "列";
            this.cRoomKey.Name = "cRoomKey";
            this.cRoomKey.ReadOnly = true;
            this.cRoomKey.Width = 70;
            // 
            // cMainSpaceCategory
            // 
            this.cMainSpaceCategory.HeaderText = "表头属性";
            this.cMainSpaceCategory.Name = "cMainSpaceCategory";
            this.cMainSpaceCategory.Width = 90;
            // 
            // cEdit
            // 
            this.cEdit.HeaderText = "";
            this.cEdit.Name = "cEdit";
            this.cEdit.Width = 40;
            // 
            // MaterialTableCommonForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(760, 299);
            this.Controls.Add(this.grpBoxHeader);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MaterialTableCommonForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MaterialTableCommonForm";
            this.grpBoxHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dbgPropertiesMapping)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox grpBoxHeader;
        private System.Windows.Forms.DataGridView dbgPropertiesMapping;
        private System.Windows.Forms.Button btnSelectTemplate;
        private System.Windows.Forms.DataGridViewTextBoxColumn cRoomKey;
        private System.Windows.Forms.DataGridViewComboBoxColumn cMainSpaceCategory;
        private DataGridViewDisableButtonColumn cEdit;
    }
}
