namespace CalriFen.EquipmentLayout
{
    partial class DlgLampLayoutForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgLampLayoutForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lsbFamilyType = new System.Windows.Forms.ListBox();
            this.picBoxpreview = new System.Windows.Forms.PictureBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lbFamilyNames = new System.Windows.Forms.GroupBox();
            this.rdoSelectTypeCeiling = new System.Windows.Forms.RadioButton();
            this.rdoSelectTypeWall = new System.Windows.Forms.RadioButton();
            this.rdoSelectTypePlace = new System.Windows.Forms.RadioButton();
            this.rdoSelectTypeNone = new System.Windows.Forms.RadioButton();
            this.lsbFamilyName = new System.Windows.Forms.ListBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.ilvEquipCatagorys = new WelviVio.Controls.ImgListView.ImageListView();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxpreview)).BeginInit();
            this.lbFamilyNames.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lsbFamilyType);
            this.groupBox1.Location = new System.Drawing.Point(225, 297);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 201);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "规格名称";
            // 
            // lsbFamilyType
            // 
            this.lsbFamilyType.FormattingEnabled = true;
            this.lsbFamilyType.ItemHeight = 12;
            this.lsbFamilyType.Location = new System.Drawing.Point(8, 20);
            this.lsbFamilyType.Name = "lsbFamilyType";
            this.lsbFamilyType.Size = new System.Drawing.Size(184, 172);
            this.lsbFamilyType.TabIndex = 0;
            this.lsbFamilyType.SelectedIndexChanged += new System.EventHandler(this.lsbFamilyType_SelectedIndexChanged);
            this.lsbFamilyType.DoubleClick += new System.EventHandler(this.lsbFamilyType_DoubleClick);
            // 
            // picBoxpreview
            // 
            this.picBoxpreview.BackColor = System.Drawing.Color.White;
            this.picBoxpreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picBoxpreview.Location = new System.Drawing.Point(15, 333);
            this.picBoxpreview.Name = "picBoxpreview";
            this.picBoxpreview.Size = new System.Drawing.Size(200, 161);
            this.picBoxpreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picBoxpreview.TabIndex = 25;
            this.picBoxpreview.TabStop = false;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.Location = new System.Drawing.Point(16, 503);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(109, 25);
            this.toolStrip1.TabIndex = 27;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(268, 506);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 29;
            this.btnOk.Text = "布置";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(351, 506);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 30;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // lbFamilyNames
            // 
            this.lbFamilyNames.Controls.Add(this.rdoSelectTypeCeiling);
            this.lbFamilyNames.Controls.Add(this.rdoSelectTypeWall);
            this.lbFamilyNames.Controls.Add(this.rdoSelectTypePlace);
            this.lbFamilyNames.Controls.Add(this.rdoSelectTypeNone);
            this.lbFamilyNames.Controls.Add(this.lsbFamilyName);
            this.lbFamilyNames.Location = new System.Drawing.Point(225, 12);
            this.lbFamilyNames.Name = "lbFamilyNames";
            this.lbFamilyNames.Size = new System.Drawing.Size(200, 278);
            this.lbFamilyNames.TabIndex = 32;
            this.lbFamilyNames.TabStop = false;
            this.lbFamilyNames.Text = "族名称";
            // 
            // rdoSelectTypeCeiling
            // 
            this.rdoSelectTypeCeiling.AutoSize = true;
            this.rdoSelectTypeCeiling.Location = new System.Drawing.Point(53, 21);
            this.rdoSelectTypeCeiling.Name = "rdoSelectTypeCeiling";
            this.rdoSelectTypeCeiling.Size = new System.Drawing.Size(59, 16);
            this.rdoSelectTypeCeiling.TabIndex = 4;
            this.rdoSelectTypeCeiling.TabStop = true;
            this.rdoSelectTypeCeiling.Text = "天花板";
            this.rdoSelectTypeCeiling.UseVisualStyleBackColor = true;
            this.rdoSelectTypeCeiling.CheckedChanged += new System.EventHandler(this.rdoSelectTypeCeiling_CheckedChanged);
            // 
            // rdoSelectTypeWall
            // 
            this.rdoSelectTypeWall.AutoSize = true;
            this.rdoSelectTypeWall.Location = new System.Drawing.Point(161, 21);
            this.rdoSelectTypeWall.Name = "rdoSelectTypeWall";
            this.rdoSelectTypeWall.Size = new System.Drawing.Size(35, 16);
            this.rdoSelectTypeWall.TabIndex = 3;
            this.rdoSelectTypeWall.TabStop = true;
            this.rdoSelectTypeWall.Text = "墙";
            this.rdoSelectTypeWall.UseVisualStyleBackColor = true;
            this.rdoSelectTypeWall.CheckedChanged += new System.EventHandler(this.rdoSelectTypeWall_CheckedChanged);
            // 
            // rdoSelectTypePlace
            // 
            this.rdoSelectTypePlace.AutoSize = true;
            this.rdoSelectTypePlace.Location = new System.Drawing.Point(119, 21);
            this.rdoSelectTypePlace.Name = "rdoSelectTypePlace";
            this.rdoSelectTypePlace.Size = new System.Drawing.Size(35, 16);
            this.rdoSelectTypePlace.TabIndex = 2;
            this.rdoSelectTypePlace.TabStop = true;
            this.rdoSelectTypePlace.Text = "面";
            this.rdoSelectTypePlace.UseVisualStyleBackColor = true;
            this.rdoSelectTypePlace.CheckedChanged += new System.EventHandler(this.rdoSelectTypePlace_CheckedChanged);
            // 
            // rdoSelectTypeNone
            // 
            this.rdoSelectTypeNone.AutoSize = true;
            this.rdoSelectTypeNone.Location = new System.Drawing.Point(11, 21);
            this.rdoSelectTypeNone.Name = "rdoSelectTypeNone";
            this.rdoSelectTypeNone.Size = new System.Drawing.Size(35, 16);
            this.rdoSelectTypeNone.TabIndex = 1;
            this.rdoSelectTypeNone.TabStop = true;
            this.rdoSelectTypeNone.Text = "无";
            this.rdoSelectTypeNone.UseVisualStyleBackColor = true;
            this.rdoSelectTypeNone.CheckedChanged += new System.EventHandler(this.rdoSelectTypeNone_CheckedChanged);
            // 
            // lsbFamilyName
            // 
            this.lsbFamilyName.FormattingEnabled = true;
            this.lsbFamilyName.ItemHeight = 12;
            this.lsbFamilyName.Location = new System.Drawing.Point(9, 44);
            this.lsbFamilyName.Name = "lsbFamilyName";
            this.lsbFamilyName.Size = new System.Drawing.Size(184, 220);
            this.lsbFamilyName.Sorted = true;
            this.lsbFamilyName.TabIndex = 0;
            this.lsbFamilyName.MouseClick += new System.Windows.Forms.MouseEventHandler(this.lsbFamilyName_MouseClick);
            this.lsbFamilyName.SelectedIndexChanged += new System.EventHandler(this.lsbFamilyName_SelectedIndexChanged);
            // 
            // ilvEquipCatagorys
            // 
            this.ilvEquipCatagorys.Cursor = System.Windows.Forms.Cursors.Default;
            this.ilvEquipCatagorys.DefaultImage = ((System.Drawing.Image)(resources.GetObject("ilvEquipCatagorys.DefaultImage")));
            this.ilvEquipCatagorys.ErrorImage = ((System.Drawing.Image)(resources.GetObject("ilvEquipCatagorys.ErrorImage")));
            this.ilvEquipCatagorys.HeaderFont = new System.Drawing.Font("SimSun", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.ilvEquipCatagorys.Location = new System.Drawing.Point(15, 19);
            this.ilvEquipCatagorys.Name = "ilvEquipCatagorys";
            this.ilvEquipCatagorys.Size = new System.Drawing.Size(200, 301);
            this.ilvEquipCatagorys.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.ilvEquipCatagorys.TabIndex = 31;
            this.ilvEquipCatagorys.Text = "";
            this.ilvEquipCatagorys.ItemClick += new WelviVio.Controls.ImgListView.ItemClickEventHandler(this.ilvEquipCatagorys_ItemClick);
            // 
            // DlgLampLayoutForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(437, 540);
            this.Controls.Add(this.lbFamilyNames);
            this.Controls.Add(this.ilvEquipCatagorys);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.picBoxpreview);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgLampLayoutForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "灯具布置";
            this.Load += new System.EventHandler(this.DlgLampLayoutForm_Load);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBoxpreview)).EndInit();
            this.lbFamilyNames.ResumeLayout(false);
            this.lbFamilyNames.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.GroupBox groupBox1;
        protected System.Windows.Forms.PictureBox picBoxpreview;
        private System.Windows.Forms.ListBox lsbFamilyType;
        private System.Windows.Forms.ToolStrip toolStrip1;
        protected System.Windows.Forms.Button btnOk;
        protected System.Windows.Forms.Button btnCancel;
        private WelviVio.Controls.ImgListView.ImageListView ilvEquipCatagorys;
        private System.Windows.Forms.GroupBox lbFamilyNames;
        private System.Windows.Forms.ListBox lsbFamilyName;
        private System.Windows.Forms.RadioButton rdoSelectTypeCeiling;
        private System.Windows.Forms.RadioButton rdoSelectTypeWall;
        private System.Windows.Forms.RadioButton rdoSelectTypePlace;
        private System.Windows.Forms.RadioButton rdoSelectTypeNone;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolTip toolTip2;
    }
}
