using System;
using System.Collections.Generic;
using WelviVio.LIB;
using System.Windows.Forms;
using WelviVio.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using System.Data.OleDb;
using System.Collections;

namespace CalriFen.PowerSystem
{
    public class DlgPanelSystemDetect : Form
    {
        
        private System.ComponentModel.IContainer components = null;
        private SplitContainer splitContainer1;
        public ListView lvwViewName;
        public ListView lvwDeviceName;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private ImageList imageList1;
        private Document doc;
        private UIDocument uiDoc;
        private int FrmW;
        private int FrmH;
        private int PanelW;
        private int PanelH;
        private int panelSplit;

        ///<summary>
        /// 清理所有正在使用的资源。
        ///</summary>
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgPanelSystemDetect));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.lvwViewName = new System.Windows.Forms.ListView();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.lvwDeviceName = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.lvwViewName);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.lvwDeviceName);
            this.splitContainer1.Size = new System.Drawing.Size(476, 465);
            this.splitContainer1.SplitterDistance = 171;
            this.splitContainer1.TabIndex = 1;
            this.splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer1_SplitterMoved);
            // 
            // lvwViewName
            // 
            this.lvwViewName.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader2});
            this.lvwViewName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwViewName.Location = new System.Drawing.Point(0, 0);
            this.lvwViewName.MultiSelect = false;
            this.lvwViewName.Name = "lvwViewName";
            this.lvwViewName.Size = new System.Drawing.Size(171, 465);
            this.lvwViewName.TabIndex = 0;
            this.lvwViewName.UseCompatibleStateImageBehavior = false;
            this.lvwViewName.View = System.Windows.Forms.View.Details;
            this.lvwViewName.Click += new System.EventHandler(this.lvwViewName_Click);
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "平面名称";
            this.columnHeader2.Width = 167;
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
            this.lvwDeviceName.Size = new System.Drawing.Size(301, 465);
            this.lvwDeviceName.SmallImageList = this.imageList1;
            this.lvwDeviceName.TabIndex = 0;
            this.lvwDeviceName.UseCompatibleStateImageBehavior = false;
            this.lvwDeviceName.View = System.Windows.Forms.View.Details;
            this.lvwDeviceName.DoubleClick += new System.EventHandler(this.lvwDeviceName_DoubleClick);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "设备名称";
            this.columnHeader1.Width = 297;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Switch.png");
            this.imageList1.Images.SetKeyName(1, "Light.png");
            this.imageList1.Images.SetKeyName(2, "Machinery.png");
            this.imageList1.Images.SetKeyName(3, "Panel.png");
            this.imageList1.Images.SetKeyName(4, "Socket.png");
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "平面名称";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn1.Width = 171;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "Id";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Visible = false;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.HeaderText = "设备名称";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Width = 314;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.HeaderText = "Id";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.Visible = false;
            // 
            // DlgPanelSystemDetect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(476, 465);
            this.Controls.Add(this.splitContainer1);
            this.DoubleBuffered = true;
            this.Name = "DlgPanelSystemDetect";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "配电检测";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DlgPanelSystemDetect_FormClosed);
            this.Load += new System.EventHandler(this.DlgPanelSystemDetect_Load);
            this.Resize += new System.EventHandler(this.DlgPanelSystemDetect_Resize);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        public bool Iszero { get; set; }
        public DlgPanelSystemDetect()
        {
            InitializeComponent();
        }

        public DlgPanelSystemDetect(UIDocument uid)
        {
            InitializeComponent();
            this.doc = uid.Document;
            this.uiDoc = uid;
            this.ShowViewName();
        }

        private void DlgPanelSystemDetect_Load(object sender, EventArgs e)
        {

            Icon = WelviVio.LIB.Resources.WelviVioIcon;
            lvwViewName.Columns[0].Width = lvwViewName.Width;
            lvwDeviceName.Columns[0].Width = lvwDeviceName.Width;
            if (WindowState != FormWindowState.Minimized)
            {
                this.FrmW = this.Width;
                this.FrmH = this.Height;
                this.PanelW = splitContainer1.Width;
                this.PanelH = splitContainer1.Height;
                this.panelSplit = splitContainer1.SplitterDistance;
            }
        }

        /// <summary>
        /// 平面系统
        /// </summary>
        public void ShowViewName()
        {
            FilteredElementCollector collector = new FilteredElementCollector(uiDoc.Document);
            ICollection<Element> viewPlans = collector.OfClass(typeof(ViewPlan)).ToElements();
            if (viewPlans.Count > 0)
            {
                this.Iszero = true;
                foreach (Element e in viewPlans)
                {
                    ViewPlan view = e as ViewPlan;
                    if (!view.IsTemplate)
                    {
                        List<ElementId> idList = PanelSystemDetectCommand.GetAllInvalidEquipment(this.doc, e.Id);
                        PanelSystemDetectCommand.GetAllInvalidPanel(idList, this.doc, e.Id);
                        if (idList.Count > 0)
                        {
                            this.Iszero = false;
                            ListViewItem item = new ListViewItem();
                            item.Text = e.Name;
                            item.Tag = e.Id;
                            lvwViewName.Items.Add(item);
                        }
                    }
                }
            }

        }

        /// <summary>
        /// 定位图元
        /// </summary>
        private void lvwDeviceName_DoubleClick(object sender, EventArgs e)
        {
            if (lvwDeviceName.SelectedIndices.Count > 0)
            {
                Element element = lvwDeviceName.SelectedItems[0].Tag as Element;
                // 定位图元
                UIDocument uiDoc = this.uiDoc;
                Selection sel = uiDoc.Selection;
                Command.SetElementVisibility(element,doc);
                sel.Elements.Clear();
                sel.Elements.Add(element);
                uiDoc.ShowElements(element);
            }
        }

        /// <summary>
        /// 分隔条移动时执行的操作
        /// </summary>
        private void splitContainer1_SplitterMoved(object sender, SplitterEventArgs e)
        {
            panelSplit = splitContainer1.SplitterDistance;
            lvwViewName.Columns[0].Width = lvwViewName.Width;
            lvwDeviceName.Columns[0].Width = lvwDeviceName.Width;
        }

        /// <summary>
        /// 平面系统点击
        /// </summary>
        private void lvwViewName_Click(object sender, EventArgs e)
        {
            lvwDeviceName.Items.Clear();
            if (lvwViewName.SelectedIndices.Count > 0)
            {
                ElementId et = lvwViewName.SelectedItems[0].Tag as ElementId;
                List<ElementId> idList = PanelSystemDetectCommand.GetAllInvalidEquipment(this.doc, et);
                PanelSystemDetectCommand.GetAllInvalidPanel(idList, this.doc, et);
                if (idList.Count > 0)
                {
                    foreach (ElementId id in idList)
                    {
                        ListViewItem item = new ListViewItem();
                        Element element = doc.GetElementById(id);
                        FamilyInstance FamilyInstance = element as FamilyInstance;
                        item.Text = FamilyInstance.Symbol.Family.Name + ":" + FamilyInstance.Name;
                        item.Tag = element;
                        item.ImageKey = PanelSystemDetectCommand.GetImageByType(element);
                        lvwDeviceName.Items.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// 改变窗体大小时ListView列跟着改变
        /// </summary>
        private void DlgPanelSystemDetect_Resize(object sender, EventArgs e)
        {
            if (this.FrmW == 0 || this.FrmH == 0)
            {
                return;
            }
            if ((this.Width - FrmW) <= 0 && (this.Height - FrmH) <= 0)
            {
                this.Height = FrmH;
                this.Width = FrmW;
                splitContainer1.Width = PanelW;
                splitContainer1.Height = PanelH;
                splitContainer1.SplitterDistance = panelSplit;
            }
            else if ((this.Width - FrmW) <= 0 && (this.Height - FrmH) >= 0)
            {
                this.Width = FrmW;
                splitContainer1.Height = PanelH + (this.Height - FrmH);
                splitContainer1.Width = PanelW;
                splitContainer1.SplitterDistance = panelSplit;
            }
            else if ((this.Width - FrmW) >= 0 && (this.Height - FrmH) <= 0)
            {
                this.Height = FrmH;
                splitContainer1.Width = PanelW + (this.Width - FrmW);
                splitContainer1.Height = PanelH;
                splitContainer1.SplitterDistance = panelSplit;
            }
            else if ((this.Width - FrmW) >= 0 && (this.Height - FrmH) >= 0)
            {
                splitContainer1.Width = PanelW + (this.Width - FrmW);
                splitContainer1.Height = PanelH + (this.Height - FrmH);
                splitContainer1.SplitterDistance = panelSplit;
            }
            lvwDeviceName.Columns[0].Width = lvwDeviceName.Width;
            lvwViewName.Columns[0].Width = lvwViewName.Width;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            SubWindow sub = new SubWindow();
            sub.AssignHandle(this.lvwViewName.Handle);
            SubWindow sub1 = new SubWindow();
            sub1.AssignHandle(this.lvwDeviceName.Handle);
        }

        private void DlgPanelSystemDetect_FormClosed(object sender, FormClosedEventArgs e)
        {
            PanelSystemDetectCommand.dlgDetect = null;
        }




    }
}
