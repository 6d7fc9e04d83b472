/*
 * Loads a row's category, CAD layer name and colour into three text boxes and, on OK, writes the
 * trimmed name and colour back into the same LayerInformation object it was given, so the caller's
 * row holds the edit. Cancel closes the form without touching the row.
 */
using System;
using System.Windows.Forms;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 图层信息: edits the CAD layer name and colour of one category row. The category is shown
    /// only; on OK the name and colour entered are written back into the row's LayerInformation.
    /// </summary>
    public class LayerInformationForm : Form
    {
        private LayerInformation layInfo;
        private Label label1;
        private Label label2;
        private Label label3;
        private TextBox tbCategory;
        private TextBox tbCADName;
        private TextBox tbCADColor;
        private Button btnOK;
        private Button btnCancel;

        public LayerInformationForm(LayerInformation layInfo)
        {
            InitializeComponent();
            this.layInfo = layInfo;
            tbCategory.Text = layInfo.RevitType;
            tbCADName.Text = layInfo.CADName;
            tbCADColor.Text = layInfo.CADColor;
        }

        /// <summary>
        /// Trims before storing, so " A-HVAC " is saved as "A-HVAC". Setting DialogResult closes a
        /// form shown with ShowDialog.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            layInfo.CADName = tbCADName.Text.Trim();
            layInfo.CADColor = tbCADColor.Text.Trim();
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tbCategory = new System.Windows.Forms.TextBox();
            this.tbCADName = new System.Windows.Forms.TextBox();
            this.tbCADColor = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Text = "Revit类别";
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 42);
            this.label2.Text = "CAD图层名称";
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 69);
            this.label3.Text = "颜色";
            this.tbCategory.Location = new System.Drawing.Point(95, 12);
            this.tbCategory.ReadOnly = true;
            this.tbCategory.Size = new System.Drawing.Size(160, 21);
            this.tbCADName.Location = new System.Drawing.Point(95, 39);
            this.tbCADName.Size = new System.Drawing.Size(160, 21);
            this.tbCADColor.Location = new System.Drawing.Point(95, 66);
            this.tbCADColor.Size = new System.Drawing.Size(160, 21);
            this.btnOK.Location = new System.Drawing.Point(99, 99);
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(180, 99);
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = "取消";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(267, 134);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbCategory);
            this.Controls.Add(this.tbCADName);
            this.Controls.Add(this.tbCADColor);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "图层信息";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
