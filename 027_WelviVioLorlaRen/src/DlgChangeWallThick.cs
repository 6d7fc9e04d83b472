/*
 * Dialog that reads a new insulation-layer thickness in millimetres and applies it to the wall
 * type of a reference wall. The host passes in the Revit command data and the reference wall
 * through the constructor. On OK the entered value is checked against a 5 mm minimum and handed to
 * HYRevitTools.ChangeThickness with the wall's type. Every wall in the document whose type has the
 * same name is then selected, the value is saved for next time, and the dialog returns Retry. Load
 * restores the last saved value, and the hidden View button only selects the reference wall and
 * returns Cancel.
 */
namespace WelviVio.LorlaRen
{
    #region 命名空间
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;

    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;
    using Autodesk.Revit.UI.Selection;

    using WelviVio.BIM;
    using WelviVio.Controls;
    using WelviVio.DataModel;
    using WelviVio.Revit;
    using CydaRio.WallModule;
    #endregion

    /// <summary>
    ///类功能：修改保温层厚，如果不能修改则提示
    /// </summary>
    public class DlgChangeWallThick : Form
    {
        /// <summary>
        /// Thickness read from the spin box on OK; public so the caller can read it after the
        /// dialog closes.
        /// </summary>
        public double m_dNewThick;

        public DlgChangeWallThick()
        {
            InitializeComponent();
        }

        public DlgChangeWallThick(ExternalCommandData cmdData, ref string message, ElementSet elements,Wall refWall)
        {
            InitializeComponent();

            this.m_cmdData = cmdData;
            // Only a copy of the ref string is stored, so nothing written to m_msg reaches the
            // caller's variable.
            this.m_msg = message;
            this.m_elements=elements;
            this.m_refWall=refWall;

        }

        private ExternalCommandData m_cmdData;
        private string m_msg;
        private ElementSet m_elements;
        private Wall m_refWall;

        private void btnView_Click(object sender, EventArgs e)
        {
    
            Selection sel=m_cmdData.Application.ActiveUIDocument.Selection;
            sel.Elements.Add(m_refWall);

            // Setting DialogResult closes the modal dialog, so the reference wall stays selected
            // in Revit afterwards.
            this.DialogResult =DialogResult.Cancel;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            //重新设置保温厚

            this.m_dNewThick = tbNewThick.Text == null ? 0 : Convert.ToDouble(tbNewThick.Text);

            // Values under 5 return early and keep the dialog open, so neither the model nor the
            // selection changes.
            if(m_dNewThick<5)
            {
                HYMessageBox.Show("保温层厚度太小，请检查！");
                return;
            }

            CmdSetNewThick cmd = new CmdSetNewThick();
            Document doc = m_cmdData.Application.ActiveUIDocument.Document;
            Selection sel = m_cmdData.Application.ActiveUIDocument.Selection;
            // Clearing first means the selection ends up holding only the walls of the changed
            // type.
            sel.Elements.Clear();
            cmd.m_dNewThick = this.m_dNewThick;
            cmd.m_refWall = this.m_refWall;


            HYRevitTools.ChangeThickness(doc, cmd.m_refWall.WallType, cmd.m_dNewThick);

            List<Element> listWall = HYElementFilter.GetElementByClass(typeof(Wall),doc);

            foreach(Element elem in listWall)
            {
                Wall refWall=elem as Wall;
                // Walls are matched by type name, not ElementId, so the reference wall itself is
                // selected too.
                if(refWall.WallType.Name==cmd.m_refWall.WallType.Name)
                {
                    sel.Elements.Add(refWall);
                }
            }

            // The raw text is stored and read back by the Load handler as the next default.
            WallInfoOperate.SaveWallThickValue(this.tbNewThick.Text);

            // Retry lets the caller tell an applied change apart from Cancel, which the other
            // buttons return.
            this.DialogResult = DialogResult.Retry;

        }

        private void DlgChangeWallThick_Load(object sender, EventArgs e)
        {
            this.tbNewThick.Text = WallInfoOperate.GetWallThickValue();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        private void tbNewThick_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (string.IsNullOrEmpty(tbNewThick.Text))
            {
                // Cancelling validation keeps the focus in the box while it is empty.
                e.Cancel = true;
            }
        }

        private void tbNewThick_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(tbNewThick.Text))
            {
                HYMessageBox.Show("保温厚度不能为空！");
                tbNewThick.Focus();
                tbNewThick.Select();
                // Refilling with 5, the control's minimum, gives a later OK a value that passes
                // the minimum check.
                tbNewThick.Text = "5";
            }
        }

        private IContainer components;
        private Button btnOK;
        private Button btnCancel;
        private Button btnView;
        private Label label1;
        private NumericUpDown tbNewThick;
        private GroupBox groupBox1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The spin box is limited to 5–1000 in steps of 5, Enter triggers OK and Escape triggers
        /// Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DlgChangeWallThick));
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.btnView = new Button();
            this.label1 = new Label();
            this.tbNewThick = new NumericUpDown();
            this.groupBox1 = new GroupBox();
            ((ISupportInitialize)this.tbNewThick).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            this.btnOK.Location = new System.Drawing.Point(26, 76);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(65, 25);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "设置";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(115, 76);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(65, 25);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.btnView.Location = new System.Drawing.Point(12, 29);
            this.btnView.Name = "btnView";
            this.btnView.Size = new System.Drawing.Size(65, 25);
            this.btnView.TabIndex = 2;
            this.btnView.Text = "查看";
            this.btnView.UseVisualStyleBackColor = true;
            this.btnView.Visible = false;
            this.btnView.Click += new EventHandler(this.btnView_Click);
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(101, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "新保温层厚(mm)：";
            this.tbNewThick.Increment = new decimal(new int[] { 5, 0, 0, 0 });
            this.tbNewThick.Location = new System.Drawing.Point(107, 20);
            this.tbNewThick.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.tbNewThick.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
            this.tbNewThick.Name = "tbNewThick";
            this.tbNewThick.Size = new System.Drawing.Size(60, 21);
            this.tbNewThick.TabIndex = 6;
            this.tbNewThick.Value = new decimal(new int[] { 5, 0, 0, 0 });
            this.tbNewThick.Leave += new EventHandler(this.tbNewThick_Leave);
            this.tbNewThick.Validating += new CancelEventHandler(this.tbNewThick_Validating);
            this.groupBox1.Controls.Add(this.tbNewThick);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(8, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(183, 55);
            this.groupBox1.TabIndex = 7;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "设置厚度";
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6f, 12f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(202, 113);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnView);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgChangeWallThick";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "设置保温层厚";
            this.Load += new EventHandler(this.DlgChangeWallThick_Load);
            ((ISupportInitialize)this.tbNewThick).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }

    }
}
