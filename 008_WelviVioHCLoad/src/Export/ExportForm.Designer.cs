namespace WelviVio.HCLoad.Export
{
    public partial class ExportForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportForm));
            this.comboBox_Area = new System.Windows.Forms.ComboBox();
            this.textBox_Name = new System.Windows.Forms.TextBox();
            this.comboBox_Name = new System.Windows.Forms.ComboBox();
            this.checkBox_Area = new System.Windows.Forms.CheckBox();
            this.checkBox_Name = new System.Windows.Forms.CheckBox();
            this.Label_TargetFileName = new System.Windows.Forms.Label();
            this.groupBox_LoadItemFilter = new System.Windows.Forms.GroupBox();
            this.checkBox_LoadItem_Ceiling = new System.Windows.Forms.CheckBox();
            this.checkBox_LoadItem_Floor = new System.Windows.Forms.CheckBox();
            this.checkBox_LoadItem_Roof = new System.Windows.Forms.CheckBox();
            this.checkBox_LoadItem_InteriorFloor = new System.Windows.Forms.CheckBox();
            this.checkBox_LoadItem_Opening = new System.Windows.Forms.CheckBox();
            this.checkBox_LoadItem_InteriorWall = new System.Windows.Forms.CheckBox();
            this.checkBox_LoadItem_ExteriorWall = new System.Windows.Forms.CheckBox();
            this.button_Exoport = new System.Windows.Forms.Button();
            this.button_cancel = new System.Windows.Forms.Button();
            this.textBox_TargetFileName = new System.Windows.Forms.TextBox();
            this.button_TargetFile = new System.Windows.Forms.Button();
            this.button_LevelInfo = new System.Windows.Forms.Button();
            this.groupBox_SpaceFilter = new System.Windows.Forms.GroupBox();
            this.textBox_Area_max = new WelviVio.HCLoad.Controls.HcNumberTextBox();
            this.textBox_Area_min = new WelviVio.HCLoad.Controls.HcNumberTextBox();
            this.groupBox_Filter = new System.Windows.Forms.GroupBox();
            this.groupBox_LoadItemFilter.SuspendLayout();
            this.groupBox_SpaceFilter.SuspendLayout();
            this.groupBox_Filter.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBox_Area
            // 
            resources.ApplyResources(this.comboBox_Area, "comboBox_Area");
            this.comboBox_Area.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Area.FormattingEnabled = true;
            this.comboBox_Area.Items.AddRange(new object[] {
            resources.GetString("comboBox_Area.Items"),
            resources.GetString("comboBox_Area.Items1"),
            resources.GetString("comboBox_Area.Items2")});
            this.comboBox_Area.Name = "comboBox_Area";
            this.comboBox_Area.SelectedIndexChanged += new System.EventHandler(this.comboBox_Area_SelectedIndexChanged);
            // 
            // textBox_Name
            // 
            resources.ApplyResources(this.textBox_Name, "textBox_Name");
            this.textBox_Name.Name = "textBox_Name";
            // 
            // comboBox_Name
            // 
            resources.ApplyResources(this.comboBox_Name, "comboBox_Name");
            this.comboBox_Name.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_Name.FormattingEnabled = true;
            this.comboBox_Name.Items.AddRange(new object[] {
            resources.GetString("comboBox_Name.Items"),
            resources.GetString("comboBox_Name.Items1"),
            resources.GetString("comboBox_Name.Items2")});
            this.comboBox_Name.Name = "comboBox_Name";
            // 
            // checkBox_Area
            // 
            resources.ApplyResources(this.checkBox_Area, "checkBox_Area");
            this.checkBox_Area.Name = "checkBox_Area";
            this.checkBox_Area.UseVisualStyleBackColor = true;
            this.checkBox_Area.CheckedChanged += new System.EventHandler(this.checkBox_Area_CheckedChanged);
            // 
            // checkBox_Name
            // 
            resources.ApplyResources(this.checkBox_Name, "checkBox_Name");
            this.checkBox_Name.Name = "checkBox_Name";
            this.checkBox_Name.UseVisualStyleBackColor = true;
            this.checkBox_Name.CheckedChanged += new System.EventHandler(this.checkBox_Name_CheckedChanged);
            // 
            // Label_TargetFileName
            // 
            resources.ApplyResources(this.Label_TargetFileName, "Label_TargetFileName");
            this.Label_TargetFileName.Name = "Label_TargetFileName";
            // 
            // groupBox_LoadItemFilter
            // 
            resources.ApplyResources(this.groupBox_LoadItemFilter, "groupBox_LoadItemFilter");
            this.groupBox_LoadItemFilter.Controls.Add(this.checkBox_LoadItem_Ceiling);
            this.groupBox_LoadItemFilter.Controls.Add(this.checkBox_LoadItem_Floor);
            this.groupBox_LoadItemFilter.Controls.Add(this.checkBox_LoadItem_Roof);
            this.groupBox_LoadItemFilter.Controls.Add(this.checkBox_LoadItem_InteriorFloor);
            this.groupBox_LoadItemFilter.Controls.Add(this.checkBox_LoadItem_Opening);
            this.groupBox_LoadItemFilter.Controls.Add(this.checkBox_LoadItem_InteriorWall);
            this.groupBox_LoadItemFilter.Controls.Add(this.checkBox_LoadItem_ExteriorWall);
            this.groupBox_LoadItemFilter.Name = "groupBox_LoadItemFilter";
            this.groupBox_LoadItemFilter.TabStop = false;
            // 
            // checkBox_LoadItem_Ceiling
            // 
            resources.ApplyResources(this.checkBox_LoadItem_Ceiling, "checkBox_LoadItem_Ceiling");
            this.checkBox_LoadItem_Ceiling.Checked = true;
            this.checkBox_LoadItem_Ceiling.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_LoadItem_Ceiling.Name = "checkBox_LoadItem_Ceiling";
            this.checkBox_LoadItem_Ceiling.UseVisualStyleBackColor = true;
            // 
            // checkBox_LoadItem_Floor
            // 
            resources.ApplyResources(this.checkBox_LoadItem_Floor, "checkBox_LoadItem_Floor");
            this.checkBox_LoadItem_Floor.Checked = true;
            this.checkBox_LoadItem_Floor.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_LoadItem_Floor.Name = "checkBox_LoadItem_Floor";
            this.checkBox_LoadItem_Floor.UseVisualStyleBackColor = true;
            // 
            // checkBox_LoadItem_Roof
            // 
            resources.ApplyResources(this.checkBox_LoadItem_Roof, "checkBox_LoadItem_Roof");
            this.checkBox_LoadItem_Roof.Checked = true;
            this.checkBox_LoadItem_Roof.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_LoadItem_Roof.Name = "checkBox_LoadItem_Roof";
            this.checkBox_LoadItem_Roof.UseVisualStyleBackColor = true;
            // 
            // checkBox_LoadItem_InteriorFloor
            // 
            resources.ApplyResources(this.checkBox_LoadItem_InteriorFloor, "checkBox_LoadItem_InteriorFloor");
            this.checkBox_LoadItem_InteriorFloor.Checked = true;
            this.checkBox_LoadItem_InteriorFloor.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_LoadItem_InteriorFloor.Name = "checkBox_LoadItem_InteriorFloor";
            this.checkBox_LoadItem_InteriorFloor.UseVisualStyleBackColor = true;
            // 
            // checkBox_LoadItem_Opening
            // 
            resources.ApplyResources(this.checkBox_LoadItem_Opening, "checkBox_LoadItem_Opening");
            this.checkBox_LoadItem_Opening.Checked = true;
            this.checkBox_LoadItem_Opening.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_LoadItem_Opening.Name = "checkBox_LoadItem_Opening";
            this.checkBox_LoadItem_Opening.UseVisualStyleBackColor = true;
            // 
            // checkBox_LoadItem_InteriorWall
            // 
            resources.ApplyResources(this.checkBox_LoadItem_InteriorWall, "checkBox_LoadItem_InteriorWall");
            this.checkBox_LoadItem_InteriorWall.Checked = true;
            this.checkBox_LoadItem_InteriorWall.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_LoadItem_InteriorWall.Name = "checkBox_LoadItem_InteriorWall";
            this.checkBox_LoadItem_InteriorWall.UseVisualStyleBackColor = true;
            // 
            // checkBox_LoadItem_ExteriorWall
            // 
            resources.ApplyResources(this.checkBox_LoadItem_ExteriorWall, "checkBox_LoadItem_ExteriorWall");
            this.checkBox_LoadItem_ExteriorWall.Checked = true;
            this.checkBox_LoadItem_ExteriorWall.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBox_LoadItem_ExteriorWall.Name = "checkBox_LoadItem_ExteriorWall";
            this.checkBox_LoadItem_ExteriorWall.UseVisualStyleBackColor = true;
            // 
            // button_Exoport
            // 
            resources.ApplyResources(this.button_Exoport, "button_Exoport");
            this.button_Exoport.Name = "button_Exoport";
            this.button_Exoport.UseVisualStyleBackColor = true;
            this.button_Exoport.Click += new System.EventHandler(this.button_Exoport_Click);
            // 
            // button_cancel
            // 
            resources.ApplyResources(this.button_cancel, "button_cancel");
            this.button_cancel.Name = "button_cancel";
            this.button_cancel.UseVisualStyleBackColor = true;
            this.button_cancel.Click += new System.EventHandler(this.button_cancel_Click);
            // 
            // textBox_TargetFileName
            // 
            resources.ApplyResources(this.textBox_TargetFileName, "textBox_TargetFileName");
            this.textBox_TargetFileName.Name = "textBox_TargetFileName";
            // 
            // button_TargetFile
            // 
            resources.ApplyResources(this.button_TargetFile, "button_TargetFile");
            this.button_TargetFile.Name = "button_TargetFile";
            this.button_TargetFile.UseVisualStyleBackColor = true;
            this.button_TargetFile.Click += new System.EventHandler(this.button_TargetFile_Click);
            // 
            // button_LevelInfo
            // 
            resources.ApplyResources(this.button_LevelInfo, "button_LevelInfo");
            this.button_LevelInfo.Name = "button_LevelInfo";
            this.button_LevelInfo.UseVisualStyleBackColor = true;
            this.button_LevelInfo.Click += new System.EventHandler(this.button_LevelInfo_Click);
            // 
            // groupBox_SpaceFilter
            // 
            resources.ApplyResources(this.groupBox_SpaceFilter, "groupBox_SpaceFilter");
            this.groupBox_SpaceFilter.Controls.Add(this.textBox_Area_max);
            this.groupBox_SpaceFilter.Controls.Add(this.textBox_Area_min);
            this.groupBox_SpaceFilter.Controls.Add(this.comboBox_Area);
            this.groupBox_SpaceFilter.Controls.Add(this.textBox_Name);
            this.groupBox_SpaceFilter.Controls.Add(this.comboBox_Name);
            this.groupBox_SpaceFilter.Controls.Add(this.checkBox_Area);
            this.groupBox_SpaceFilter.Controls.Add(this.checkBox_Name);
            this.groupBox_SpaceFilter.Name = "groupBox_SpaceFilter";
            this.groupBox_SpaceFilter.TabStop = false;
            // 
            // textBox_Area_max
            // 
            resources.ApplyResources(this.textBox_Area_max, "textBox_Area_max");
            this.textBox_Area_max.Name = "textBox_Area_max";
            this.textBox_Area_max.Value = 0D;
            // 
            // textBox_Area_min
            // 
            resources.ApplyResources(this.textBox_Area_min, "textBox_Area_min");
            this.textBox_Area_min.Name = "textBox_Area_min";
            this.textBox_Area_min.Value = 0D;
            this.textBox_Area_min.TextChanged += new System.EventHandler(this.textBox_Area_TextChanged);
            // 
            // groupBox_Filter
            // 
            resources.ApplyResources(this.groupBox_Filter, "groupBox_Filter");
            this.groupBox_Filter.Controls.Add(this.groupBox_LoadItemFilter);
            this.groupBox_Filter.Controls.Add(this.groupBox_SpaceFilter);
            this.groupBox_Filter.Name = "groupBox_Filter";
            this.groupBox_Filter.TabStop = false;
            // 
            // ExportForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox_Filter);
            this.Controls.Add(this.button_LevelInfo);
            this.Controls.Add(this.button_TargetFile);
            this.Controls.Add(this.textBox_TargetFileName);
            this.Controls.Add(this.button_cancel);
            this.Controls.Add(this.button_Exoport);
            this.Controls.Add(this.Label_TargetFileName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.OnLoad);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ExportForm_KeyPress);
            this.Resize += new System.EventHandler(this.ExportForm_Resize);
            this.groupBox_LoadItemFilter.ResumeLayout(false);
            this.groupBox_LoadItemFilter.PerformLayout();
            this.groupBox_SpaceFilter.ResumeLayout(false);
            this.groupBox_SpaceFilter.PerformLayout();
            this.groupBox_Filter.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label Label_TargetFileName;
        private System.Windows.Forms.ComboBox comboBox_Name;
        private System.Windows.Forms.CheckBox checkBox_Area;
        private System.Windows.Forms.CheckBox checkBox_Name;
        private System.Windows.Forms.GroupBox groupBox_LoadItemFilter;
        private WelviVio.HCLoad.Controls.HcNumberTextBox textBox_Area_min;
        private WelviVio.HCLoad.Controls.HcNumberTextBox textBox_Area_max;
        private System.Windows.Forms.ComboBox comboBox_Area;
        private System.Windows.Forms.TextBox textBox_Name;
        private System.Windows.Forms.CheckBox checkBox_LoadItem_InteriorFloor;
        private System.Windows.Forms.CheckBox checkBox_LoadItem_Opening;
        private System.Windows.Forms.CheckBox checkBox_LoadItem_InteriorWall;
        private System.Windows.Forms.CheckBox checkBox_LoadItem_ExteriorWall;
        private System.Windows.Forms.Button button_Exoport;
        private System.Windows.Forms.Button button_cancel;
        private System.Windows.Forms.CheckBox checkBox_LoadItem_Ceiling;
        private System.Windows.Forms.CheckBox checkBox_LoadItem_Floor;
        private System.Windows.Forms.CheckBox checkBox_LoadItem_Roof;
        private System.Windows.Forms.TextBox textBox_TargetFileName;
        private System.Windows.Forms.Button button_TargetFile;
        private System.Windows.Forms.Button button_LevelInfo;
        private System.Windows.Forms.GroupBox groupBox_SpaceFilter;
        private System.Windows.Forms.GroupBox groupBox_Filter;
    }
}
