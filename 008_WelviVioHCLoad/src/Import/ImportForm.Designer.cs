namespace WelviVio.HCLoad.Import
{
    partial class ImportForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportForm));
            this.label_SelectFile = new System.Windows.Forms.Label();
            this.textBox_FileName = new System.Windows.Forms.TextBox();
            this.button_SelectFile = new System.Windows.Forms.Button();
            this.groupBox_annotate_options = new System.Windows.Forms.GroupBox();
            this.button_UpdateSpace = new System.Windows.Forms.Button();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.treeView_Annotate_Options = new WelviVio.HCLoad.Controls.HcTriStateTreeView();
            this.groupBox_annotate_options.SuspendLayout();
            this.SuspendLayout();
            // 
            // label_SelectFile
            // 
            resources.ApplyResources(this.label_SelectFile, "label_SelectFile");
            this.label_SelectFile.Name = "label_SelectFile";
            // 
            // textBox_FileName
            // 
            resources.ApplyResources(this.textBox_FileName, "textBox_FileName");
            this.textBox_FileName.Name = "textBox_FileName";
            // 
            // button_SelectFile
            // 
            resources.ApplyResources(this.button_SelectFile, "button_SelectFile");
            this.button_SelectFile.Name = "button_SelectFile";
            this.button_SelectFile.UseVisualStyleBackColor = true;
            this.button_SelectFile.Click += new System.EventHandler(this.button_SelectFile_Click);
            // 
            // groupBox_annotate_options
            // 
            this.groupBox_annotate_options.Controls.Add(this.treeView_Annotate_Options);
            resources.ApplyResources(this.groupBox_annotate_options, "groupBox_annotate_options");
            this.groupBox_annotate_options.Name = "groupBox_annotate_options";
            this.groupBox_annotate_options.TabStop = false;
            // 
            // button_UpdateSpace
            // 
            resources.ApplyResources(this.button_UpdateSpace, "button_UpdateSpace");
            this.button_UpdateSpace.Name = "button_UpdateSpace";
            this.button_UpdateSpace.UseVisualStyleBackColor = true;
            this.button_UpdateSpace.Click += new System.EventHandler(this.button_UpdateSpace_Click);
            // 
            // button_Cancel
            // 
            resources.ApplyResources(this.button_Cancel, "button_Cancel");
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // treeView_Annotate_Options
            // 
            this.treeView_Annotate_Options.CheckBoxes = true;
            resources.ApplyResources(this.treeView_Annotate_Options, "treeView_Annotate_Options");
            this.treeView_Annotate_Options.Name = "treeView_Annotate_Options";
            this.treeView_Annotate_Options.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("treeView_Annotate_Options.Nodes"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("treeView_Annotate_Options.Nodes1"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("treeView_Annotate_Options.Nodes2")))});
            this.treeView_Annotate_Options.ShowNodeToolTips = true;
            // 
            // ImportForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_UpdateSpace);
            this.Controls.Add(this.groupBox_annotate_options);
            this.Controls.Add(this.button_SelectFile);
            this.Controls.Add(this.textBox_FileName);
            this.Controls.Add(this.label_SelectFile);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.ImportForm_Load);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.ImportForm_Layout);
            this.groupBox_annotate_options.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label_SelectFile;
        private System.Windows.Forms.TextBox textBox_FileName;
        private System.Windows.Forms.Button button_SelectFile;
        private System.Windows.Forms.GroupBox groupBox_annotate_options;
        private WelviVio.HCLoad.Controls.HcTriStateTreeView treeView_Annotate_Options;
        private System.Windows.Forms.Button button_UpdateSpace;
        private System.Windows.Forms.Button button_Cancel;
    }
}
