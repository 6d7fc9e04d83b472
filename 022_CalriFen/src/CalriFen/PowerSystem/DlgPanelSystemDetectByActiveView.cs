/*
 * Lists equipment ids found by PanelSystemDetectCommand for the active plan view, and lets the
 * user double-click an entry to select and show that element in Revit. The constructor computes
 * the id list, Load turns each id into a named, iconed ListView row whose Tag holds the Element,
 * and the double-click handler reads that Tag back. Resize uses the size recorded at load as a
 * minimum. Closing clears the command's static dialog reference.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;


using WelviVio.LIB;
using WelviVio.Revit;


namespace CalriFen.PowerSystem
{
    public class DlgPanelSystemDetectByActiveView : System.Windows.Forms.Form
    {
        Document doc;
        UIDocument uiDoc;

        ElementId viewId;
        List<ElementId> equSet = new List<ElementId>();

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        public System.Windows.Forms.ListView lvwDeviceName;

        public DlgPanelSystemDetectByActiveView()
        {
            InitializeComponent();
        }

        public bool Iszero{get;set;}

        public DlgPanelSystemDetectByActiveView(UIDocument uid)
        {
            InitializeComponent();
            doc = uid.Document;
            uiDoc = uid;
            // Precondition: the active view must be a ViewPlan; otherwise the cast yields null and
            // reading Id throws.
            viewId = (doc.ActiveView as ViewPlan).Id;
            equSet = PanelSystemDetectCommand.GetAllInvalidEquipment(doc, viewId);
            PanelSystemDetectCommand.GetAllInvalidPanel(equSet, doc, viewId);
            // Iszero is only ever set to true here, so it stays false whenever the list has
            // entries.
            if (equSet.Count == 0)
            {
                Iszero = true;
            }
        }

        int FrmW;
        int FrmH;
        private void DlgPanelSystemDetectByActiveView_Load(object sender, EventArgs e)
        {
            Icon = WelviVio.LIB.Resources.WelviVioIcon;
            // The size at load becomes the minimum size; Resize returns early while these are
            // still zero.
            FrmW = Width;
            FrmH = Height;

            this.Text = "配电检测—" + doc.ActiveView.ViewName;
            foreach (var item in equSet)
            {
                ListViewItem it = new ListViewItem();
                Element ele = doc.GetElementById(item);
                FamilyInstance fi = ele as FamilyInstance;
                // Every id is assumed to be a FamilyInstance, since Symbol is read without a null
                // check.
                it.Text = fi.Symbol.Family.Name + ":" + fi.Name;
                it.Tag = ele;
                it.ImageKey = PanelSystemDetectCommand.GetImageByType(ele);
                this.lvwDeviceName.Items.Add(it);
            }
        }

        private void lvwDeviceName_DoubleClick(object sender, EventArgs e)
        {
            if (lvwDeviceName.SelectedIndices.Count > 0)
            {
                Element f = lvwDeviceName.SelectedItems[0].Tag as Element;
                Selection sel = uiDoc.Selection;
                // Visibility is handled first, then the selection is replaced by this one element,
                // and then the view zooms to it.
                Command.SetElementVisibility(f, doc);
                sel.Elements.Clear();
                sel.Elements.Add(f);
                uiDoc.ShowElements(f);
            }
        }

        private void DlgPanelSystemDetectByActiveView_Resize(object sender, EventArgs e)
        {
            if (FrmW == 0 || FrmH == 0) return;

            #region //窗体变化调整事件
            // Example: with FrmW=329 and FrmH=473, dragging to 300 by 500 takes the second branch,
            // so only the width snaps back to 329.
            if (this.Width - FrmW <= 0 && this.Height - FrmH <= 0)
            {
                this.Height = FrmH;
                this.Width = FrmW;
            }
            else
            if (this.Width - FrmW <= 0 && this.Height - FrmH >= 0)
            {
                this.Width = FrmW;
            }
            else
            if (this.Width - FrmW >= 0 && this.Height - FrmH <= 0)
            {
                this.Height = FrmH;
            }
            #endregion

            // Keeps the single column as wide as the form.
            lvwDeviceName.Columns[0].Width = this.Width;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // base.OnLoad raises Load, so the list is already filled before SubWindow takes over
            // the list view's handle.
            SubWindow subWindow = new SubWindow();
            subWindow.AssignHandle(this.lvwDeviceName.Handle);
        }

        private void DlgPanelSystemDetectByActiveView_FormClosed(object sender, FormClosedEventArgs e)
        {
            PanelSystemDetectCommand.dlgViewDetect = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// GetImageByType must return one of the five key names set below for a row to show an
        /// icon.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgPanelSystemDetectByActiveView));
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.lvwDeviceName = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SuspendLayout();
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Light.png");
            this.imageList1.Images.SetKeyName(1, "Machinery.png");
            this.imageList1.Images.SetKeyName(2, "Panel.png");
            this.imageList1.Images.SetKeyName(3, "Socket.png");
            this.imageList1.Images.SetKeyName(4, "Switch.png");
            // 
            // lvwDeviceName
            // 
            this.lvwDeviceName.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lvwDeviceName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwDeviceName.GridLines = true;
            this.lvwDeviceName.Location = new System.Drawing.Point(0, 0);
            this.lvwDeviceName.MultiSelect = false;
            this.lvwDeviceName.Name = "lvwDeviceName";
            this.lvwDeviceName.Size = new System.Drawing.Size(313, 434);
            this.lvwDeviceName.SmallImageList = this.imageList1;
            this.lvwDeviceName.TabIndex = 0;
            this.lvwDeviceName.UseCompatibleStateImageBehavior = false;
            this.lvwDeviceName.View = System.Windows.Forms.View.Details;
            this.lvwDeviceName.DoubleClick += new System.EventHandler(this.lvwDeviceName_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "设备名称";
            this.columnHeader1.Width = 309;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "设备名称";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 314;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "Id";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Visible = false;
            // 
            // DlgPanelSystemDetectByActiveView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(313, 434);
            this.Controls.Add(this.lvwDeviceName);
            this.Name = "DlgPanelSystemDetectByActiveView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DlgPanelSystemDetectByActiveView";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DlgPanelSystemDetectByActiveView_FormClosed);
            this.Load += new System.EventHandler(this.DlgPanelSystemDetectByActiveView_Load);
            this.Resize += new System.EventHandler(this.DlgPanelSystemDetectByActiveView_Resize);
            this.ResumeLayout(false);
        }
    }
}
