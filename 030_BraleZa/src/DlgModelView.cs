/*
 * Builds a Revit model browser with two checkbox trees over the active document: one grouped
 * category → level → element, the other level → category → element. Both trees are filled from the
 * same fixed list of Revit element classes, plus the rebar category, through the SearchDocument*
 * helpers. A user check first cascades down the subtree, then setNodeElementVisible appends the
 * ids of the affected elements to es, sets vis from the check state and posts a SetVisible request
 * through Request. Selecting or double-clicking an element node selects and shows it in Revit.
 * Switching tabs rebuilds that tab's tree from the current document.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;

using Autodesk.Revit.DB.Structure;
using SolsaTo;
using WelviVio.HCLoad.Controls;

namespace BraleZa
{
    /// <summary>
    /// One instance is shared through GetInstance; its public es and vis fields carry the payload
    /// of every SetVisible request it raises.
    /// </summary>
    public class DlgModelView : Form
    {
        //窗体是否显示
        public Boolean vis;
        /// <summary>
        /// Holds the single instance handed out by GetInstance; it is replaced only after it has
        /// been disposed.
        /// </summary>
        private static DlgModelView dmv;
        /// <summary>
        /// Backing field of Request; it is set once in the constructor, so each form instance has
        /// its own Request.
        /// </summary>
        private Request m_request;
        //发送消息
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessageA", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// 释放所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose call, not on the
            // finalizer path where disposing is false.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DlgModelView));
            this.tvByCategory = new HcTriStateTreeView();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tvByLevel = new HcTriStateTreeView();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvByCategory
            // 
            this.tvByCategory.CheckBoxes = true;
            this.tvByCategory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvByCategory.Location = new System.Drawing.Point(3, 3);
            this.tvByCategory.Name = "tvByCategory";
            this.tvByCategory.Size = new System.Drawing.Size(210, 464);
            this.tvByCategory.TabIndex = 0;
            this.tvByCategory.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvByCategory_AfterCheck);
            this.tvByCategory.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvByCategory_AfterSelect);
            this.tvByCategory.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvByCategory_NodeMouseDoubleClick);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(224, 496);
            this.tabControl1.TabIndex = 1;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.tvByCategory);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(216, 470);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "类别";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.tvByLevel);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(216, 470);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "标高";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tvByLevel
            // 
            this.tvByLevel.CheckBoxes = true;
            this.tvByLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvByLevel.Location = new System.Drawing.Point(3, 3);
            this.tvByLevel.Name = "tvByLevel";
            this.tvByLevel.Size = new System.Drawing.Size(210, 464);
            this.tvByLevel.TabIndex = 1;
            this.tvByLevel.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvByLevel_AfterCheck);
            this.tvByLevel.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvByLevel_AfterSelect);
            this.tvByLevel.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvByLevel_NodeMouseDoubleClick);
            // 
            // DlgModelView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(224, 496);
            this.Controls.Add(this.tabControl1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgModelView";
            this.ShowInTaskbar = false;
            this.Text = "模型浏览器";
            this.Load += new System.EventHandler(this.DlgModelView_Load);
            this.MouseLeave += new System.EventHandler(this.DlgModelView_MouseLeave);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        /// <summary>
        /// 单态模式保证本对话框的单例
        /// </summary>
        /// <param name="app"></param>
        public static DlgModelView GetInstance(UIApplication app)
        {
            // A live instance is reused and the app argument is then ignored; only a missing or
            // disposed form is rebuilt from the given app.
            if (dmv == null || dmv.IsDisposed)
            {
                dmv = new DlgModelView(app);
            }
            return dmv;
        }
        /// <summary>
        /// Filled only by setNodeElementVisible, which appends and never removes in this class, so
        /// an id can appear more than once across checks.
        /// </summary>
        public List<ElementId> es = new List<ElementId>();

        public DlgModelView(UIApplication uiApp)
        {
            revit = uiApp;
            // The trees do not search this captured document. ShowByCategory, ShowByLevel and the
            // level lookups read the active document again each time instead.
            doc = uiApp.ActiveUIDocument.Document;
            InitializeComponent();
            // Created after InitializeComponent; the tree handlers that call MakeRequest only run
            // once the form is shown, by which time Request exists.
            this.Request = new Request();
        }
        private IContainer components;

        public HcTriStateTreeView tvByCategory;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        public HcTriStateTreeView tvByLevel;
        private UIApplication revit;//几乎每一处地方
        private Document doc;//只在获取当前项目时用到

        /// <summary>
        /// Tab 0 is selected at start and SelectedIndexChanged does not fire for that initial tab,
        /// so the category tree is built here; the level tree waits for the first switch to tab 1.
        /// </summary>
        private void DlgModelView_Load(object sender, EventArgs e)
        {
            ShowByCategory();
        }

        /// <summary>
        /// 显示按类别构建的树
        /// </summary>
        public void ShowByCategory()
        {
            // Shadows the doc field, so the tree always shows whichever document is active at the
            // time of the call.
            Document doc = revit.ActiveUIDocument.Document;
            // Clearing first keeps a rebuild after a tab switch from stacking a second root under
            // the old one.
            tvByCategory.Nodes.Clear();
            //类别->标高->实例列表
            Dictionary<string, Dictionary<string, List<Element>>> mapCatToFam = new Dictionary<string, Dictionary<string, List<Element>>>();
            // Every call below adds into the same nested map, so elements of different classes
            // that share a category name end up under one category node.
            SearchDocumentByCategory(mapCatToFam, doc, typeof(FamilyInstance));//收集族实例
            SearchDocumentByCategory(mapCatToFam, doc, typeof(AnalyticalModelSurface)); //收集分析模型表面
            SearchDocumentByCategory(mapCatToFam, doc, typeof(AnalyticalModel)); //收集分析模型
            SearchDocumentByCategory(mapCatToFam, doc, typeof(Wall));//收集墙体
            SearchDocumentByCategory(mapCatToFam, doc, typeof(Truss)); //收集桁架
            SearchDocumentByCategory(mapCatToFam, doc, typeof(Floor)); //收集楼板
            SearchDocumentByCategory(mapCatToFam, doc, typeof(Opening)); //收集开洞
            SearchDocumentByCategory(mapCatToFam, doc, typeof(AreaLoad)); //收集
            SearchDocumentByCategory(mapCatToFam, doc, typeof(LineLoad)); //收集
            SearchDocumentByCategory(mapCatToFam, doc, typeof(Autodesk.Revit.DB.Electrical.CableTray)); //收集
            SearchDocumentByCategory(mapCatToFam, doc, typeof(Autodesk.Revit.DB.Mechanical.Duct)); //收集
            SearchDocumentByCategory(mapCatToFam, doc, typeof(FootPrintRoof)); //收集
            SearchDocumentByCategory(mapCatToFam, doc, typeof(Autodesk.Revit.DB.Architecture.Railing)); //收集
            SearchDocumentByCategory(mapCatToFam, doc, typeof(Autodesk.Revit.DB.Architecture.Stairs)); //收集

            SearchDocumentByCategory(mapCatToFam, doc, typeof(CeilingAndFloor)); //收集
            SearchDocumentByCategory(mapCatToFam, doc, typeof(ContFooting)); //收集
            SearchDocumentByCategory(mapCatToFam, doc, typeof(Ceiling)); //收集
            SearchDocumentByCategory(mapCatToFam, doc, typeof(BeamSystem)); //收集
            // Rebar is gathered by category via the BuiltInCategory overload rather than by class.
            SearchDocumentByCategory(mapCatToFam, doc, BuiltInCategory.OST_Rebar); //收集
            SearchDocumentByCategory(mapCatToFam, doc, typeof(BoundaryConditions)); //收集
            //根节点
            TreeNode nroot = new System.Windows.Forms.TreeNode();
            // The root's Tag is a string, not an Element, so setNodeElementVisible treats it as a
            // group and recurses into it.
            nroot.Text = doc.Title;
            nroot.Tag = doc.Title;
            nroot.Checked = true;
            tvByCategory.Nodes.Add(nroot);
            //取出类别->标高->实例列表的层次结构
            foreach (KeyValuePair<string/*类别名*/, Dictionary<string/*标高名*/, List<Element>/*实例*/ >> x in mapCatToFam)
            {
                string strCatName = x.Key;
                TreeNode ncat = new System.Windows.Forms.TreeNode();
                ncat.Text = strCatName;
                ncat.Tag = strCatName;
                ncat.Checked = true;
                nroot.Nodes.Add(ncat);//类别为根节点根下的子节点
                foreach (KeyValuePair<string/*标高名*/, List<Element> /*实例*/> y in x.Value)
                {
                    string strFamName = y.Key;//标高名
                    TreeNode nfam = new System.Windows.Forms.TreeNode();
                    nfam.Text = strFamName;//标高名
                    nfam.Tag = strFamName;
                    nfam.Checked = true;
                    ncat.Nodes.Add(nfam);//标高为类别节点下的节点
                    foreach (Element zj in y.Value)//实例为标高节点下一层的节点
                    {
                        TreeNode nzj = new System.Windows.Forms.TreeNode();
                        // The Tag holds the Element itself; that is how every handler tells an
                        // element leaf from a group node.
                        nzj.Text = string.Format("{0}(id:{1})", zj.Name, zj.Id); //实例名
                        nzj.Tag = zj;
                        Autodesk.Revit.DB.View view = revit.ActiveUIDocument.Document.ActiveView;
                        // A leaf is checked when the element is visible in the active view. A
                        // single hidden element unchecks its level node, category node and the
                        // root, so a checked group means all of its elements were visible. For
                        // example, one hidden wall on L1 clears L1, Walls and the root. These
                        // assignments raise AfterCheck with action Unknown, which the handler
                        // ignores.
                        nzj.Checked = !zj.IsHidden(view);
                        if (!nzj.Checked)
                        {
                            ncat.Checked = false;
                            nfam.Checked = false;
                            nroot.Checked = false;
                        }
                        nfam.Nodes.Add(nzj);//实例为标高节点下一层的节点
                    }
                }
            }
            //和Autocad的模型树类似，逐层折叠
            tvByCategory.ExpandAll();
            foreach (TreeNode nLevel in tvByCategory.Nodes[0].Nodes)
            {
                nLevel.Collapse();
            }
        }

        private void tvByCategory_AfterSelect(object sender, TreeViewEventArgs e)
        {
        }
        /// <summary>
        /// 子节点的选中状态设置为与当前结点相同
        /// </summary>
        /// <param name="currNode"></param>
        /// <param name="state"></param>
        private void setChildNodeCheckedState(TreeNode currNode, bool state)
        {
            //定义一个TreeNode，它的值就是当前节点Node   
            TreeNodeCollection nodes = currNode.Nodes;
            //判断，如果currNode中有节点   
            if (nodes.Count > 0)
            {
                //定义一个节点，它的值就是当前节点   
                foreach (TreeNode tn in nodes)
                {
                    tn.Checked = state;//状态赋值   
                    setChildNodeCheckedState(tn, state);//状态传递   
                }
            }
        }
        /// <summary>
        /// 父节点的选中状态设置为与当前节点的相同
        /// </summary>
        /// <param name="currNode"></param>
        /// <param name="state"></param>
        private void setParentNodeCheckedState(TreeNode currNode, bool state)
        {
            //定义一个节点，它的值等于当前节点的父节点   
            TreeNode parentNode = currNode.Parent;
            // The caller must pass a node that has a parent, because Parent is read without a null
            // check.
            parentNode.Checked = state;//状态赋值   
            //判断父节点下是否还有父节点，如果有，此过程重复，直到再无父节点   
            if (currNode.Parent.Parent != null)
            {
                setParentNodeCheckedState(currNode.Parent, state);//状态传递   
            }
        }
        private void DlgModelView_MouseLeave(object sender, EventArgs e)
        {
            // 0x07 is the Win32 WM_SETFOCUS message id.
            const int WM_SETFOCUS = 0x07;
            // MouseLeave also fires when the pointer moves onto a child control, and the tab
            // control fills the client area. The point test separates that case, where the form
            // keeps focus, from a real exit, where focus is handed to the Revit main window held
            // in ShowDlgApp._hWndRevit.
            if (!this.ClientRectangle.Contains(this.PointToClient(Cursor.Position)))
            {
                SendMessage(ShowDlgApp._hWndRevit.Handle, WM_SETFOCUS, IntPtr.Zero, IntPtr.Zero);
            }
            else
            {
                this.Focus();
            }
        }

        /// <summary>
        /// Here a single selection is enough and hidden elements are selected too. The category
        /// tree's AfterSelect is empty, so there only a double-click acts.
        /// </summary>
        private void tvByLevel_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            //再判断是否能够选择element   
            if (tvByLevel.SelectedNode != null && tvByLevel.SelectedNode.Tag is Element)
            {
                //将模型树的节点转换为element，便于contral的成员变量之间传递值   
                Element element = (Element)tvByLevel.SelectedNode.Tag;
                //设置该element在revit中被选择即可   
                revit.ActiveUIDocument.Selection.Elements.Clear();
                // Clearing before adding makes the clicked element the only one selected in Revit.
                revit.ActiveUIDocument.Selection.Elements.Add(element);
                revit.ActiveUIDocument.ShowElements(element);
            }
        }
        //双击树节点显示
        private void tvByCategory_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node != null && e.Node.Tag is Element)
            {
                Element element = (Element)e.Node.Tag;
                Autodesk.Revit.DB.View view = revit.ActiveUIDocument.Document.ActiveView;
                // Double-click does nothing for an element that is hidden in the active view, so
                // ShowElements is only asked to show something visible.
                if (!element.IsHidden(view))
                {
                    revit.ActiveUIDocument.Selection.Elements.Clear();
                    revit.ActiveUIDocument.Selection.Elements.Add(element);
                    revit.ActiveUIDocument.ShowElements(element);
                }
            }
        }
        private void tvByLevel_NodeMouseDoubleClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            if (e.Node != null && e.Node.Tag is Element)
            {
                Element element = (Element)e.Node.Tag;
                Autodesk.Revit.DB.View view = revit.ActiveUIDocument.Document.ActiveView;
                // Same rule as the category tree: an element hidden in the active view is neither
                // selected nor shown.
                if (!element.IsHidden(view))
                {
                    revit.ActiveUIDocument.Selection.Elements.Clear();
                    revit.ActiveUIDocument.Selection.Elements.Add(element);
                    revit.ActiveUIDocument.ShowElements(element);
                }
            }
        }
        public void MakeRequest(RequestId request)
        {
            this.Request.Make(request);
        }
        /// <summary>
        /// 设置节点族实例可见
        /// </summary>
        /// <param name="tn"></param>
        public void setNodeElementVisible(TreeNode tn)
        {
            if (tn.Checked == false)
            {
                if (tn.Tag is Element)
                {
                    // es is not cleared between requests, so each request sees the ids of earlier
                    // checks as well.
                    es.Add((tn.Tag as Element).Id);
                    vis = false;
                    MakeRequest(RequestId.SetVisible);
                }
                else
                {
                    bool flag = false;
                    foreach (TreeNode node in tn.Nodes)
                    {
                        if (node.Tag is Element)
                        {
                            es.Add((node.Tag as Element).Id);
                            flag = true;
                        }
                        else
                        {
                            setNodeElementVisible(node);
                        }
                    }
                    // The flag keeps a group with no direct element children, such as a category
                    // node, from posting an empty request of its own.
                    if (flag)
                    {
                        vis = false;
                        MakeRequest(RequestId.SetVisible);
                    }
                }
            }
            else
            {
                if (tn.Tag is Element)
                {
                    es.Add((tn.Tag as Element).Id);
                    vis = true;
                    MakeRequest(RequestId.SetVisible);
                }
                else
                {
                    bool flag = false;
                    foreach (TreeNode node in tn.Nodes)
                    {
                        if (node.Tag is Element)
                        {
                            flag = true;
                            es.Add((node.Tag as Element).Id);
                        }
                        else
                        {
                            setNodeElementVisible(node);
                        }
                    }
                    if (flag)
                    {
                        vis = true;
                        MakeRequest(RequestId.SetVisible);
                    }
                }
            }
        }

        private void tvByCategory_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Only the user's check: the checks set below and while the tree is built come as Unknown.
            if (e.Action != TreeViewAction.Unknown)
            {
                // The cascade has to run first: setNodeElementVisible reads each child group's
                // Checked value when it recurses, and would otherwise see the old states.
                setChildNodeCheckedState(e.Node, e.Node.Checked);
                setNodeElementVisible(e.Node);
            }
        }

        private void tvByLevel_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Only the user's check: the checks set below and while the tree is built come as Unknown.
            if (e.Action != TreeViewAction.Unknown)
            {
                setChildNodeCheckedState(e.Node, e.Node.Checked);
                setNodeElementVisible(e.Node);
            }
        }

        /// <summary>
        /// Collects instances, not element types, of exactly the given class, and files them by
        /// category name, then level name. Elements without a category are skipped. The level name
        /// comes from Element.Level, else from the wall base constraint parameter, else stays "其他".
        /// For example, a wall with no Level but a base constraint on "L2" is filed under "L2",
        /// while a duct with neither goes under "其他".
        /// </summary>
        public void SearchDocumentByCategory(Dictionary<string, Dictionary<string, List<Element>>> mapCatToFam, Document myDoc, Type type)
        {
            IEnumerable<Element> elements = new FilteredElementCollector(myDoc).OfClass(type).WhereElementIsNotElementType();
            foreach (Element fi in elements)
            {
                if (fi.Category != null)
                {
                    string cat = fi.Category.Name;
                    string level = "其他";
                    if (fi.Level != null)
                    {
                        level = fi.Level.Name;
                    }
                    else
                    {
                        try
                        {
                            Parameter levelParameter = fi.get_Parameter(BuiltInParameter.WALL_BASE_CONSTRAINT);
                            if (levelParameter != null)
                            {
                                ElementId levelId = levelParameter.AsElementId();
                                // The id is resolved in the active document, not myDoc. If it is
                                // not a Level, level1 is null and the Name read throws; the empty
                                // catch then leaves "其他".
                                Level level1 = revit.ActiveUIDocument.Document.GetElement(levelId) as Level;
                                level = level1.Name;
                            }
                        }
                        catch { }

                    }
                    // Inner dictionaries and lists are created on first use, so duplicate category
                    // and level pairs merge into one list instead of throwing on Add.
                    if (mapCatToFam.ContainsKey(cat))
                    {
                        if (mapCatToFam[cat].ContainsKey(level))
                        {
                            mapCatToFam[cat][level].Add(fi);
                        }
                        else
                        {
                            mapCatToFam[cat].Add(level, new List<Element>() { fi });
                        }

                    }
                    else
                    {
                        Dictionary<string, List<Element>> mapFam = new Dictionary<string, List<Element>>();
                        mapFam.Add(level, new List<Element>() { fi });
                        mapCatToFam.Add(cat, mapFam);
                    }
                }
            }
        }
        /// <summary>
        /// 按内置类别搜索文档中的元素
        /// </summary>
        /// <param name="mapCatToFam"></param>
        /// <param name="myDoc"></param>
        /// <param name="category"></param>
        public void SearchDocumentByCategory(Dictionary<string, Dictionary<string, List<Element>>> mapCatToFam, Document myDoc, BuiltInCategory category)
        {
            IEnumerable<Element> elements = new FilteredElementCollector(myDoc).OfCategory(category).WhereElementIsNotElementType();
            foreach (Element fi in elements)
            {
                if (fi.Category != null)
                {
                    string cat = fi.Category.Name;
                    string level = "其他";
                    if (fi.Level != null)
                    {
                        level = fi.Level.Name;
                    }
                    else
                    {
                        try
                        {
                            Parameter levelParameter = fi.get_Parameter(BuiltInParameter.WALL_BASE_CONSTRAINT);
                            if (levelParameter != null)
                            {
                                ElementId levelId = levelParameter.AsElementId();
                                Level level1 = revit.ActiveUIDocument.Document.GetElement(levelId) as Level;
                                level = level1.Name;
                            }
                        }
                        catch { }

                    }
                    if (mapCatToFam.ContainsKey(cat))
                    {
                        if (mapCatToFam[cat].ContainsKey(level))
                        {
                            mapCatToFam[cat][level].Add(fi);
                        }
                        else
                        {
                            mapCatToFam[cat].Add(level, new List<Element>() { fi });
                        }

                    }
                    else
                    {
                        Dictionary<string, List<Element>> mapFam = new Dictionary<string, List<Element>>();
                        mapFam.Add(level, new List<Element>() { fi });
                        mapCatToFam.Add(cat, mapFam);
                    }
                }
            }
        }

        /// <summary>
        /// Same collection and level fallback as SearchDocumentByCategory, with the keys swapped:
        /// the outer key is the level name and the inner key is the category name, despite the
        /// parameter's name.
        /// </summary>
        public void SearchDocumentByLevel(Dictionary<string, Dictionary<string, List<Element>>> mapCatToFam, Document myDoc, Type type)
        {
            IEnumerable<Element> elements = new FilteredElementCollector(myDoc).OfClass(type).WhereElementIsNotElementType();
            foreach (Element fi in elements)
            {
                if (fi.Category != null)
                {
                    string catogory = fi.Category.Name;
                    string level = "其他";
                    if (fi.Level != null)
                    {
                        level = fi.Level.Name;
                    }
                    else
                    {
                        try
                        {
                            Parameter levelParameter = fi.get_Parameter(BuiltInParameter.WALL_BASE_CONSTRAINT);
                            if (levelParameter != null)
                            {
                                ElementId levelId = levelParameter.AsElementId();
                                Level level1 = revit.ActiveUIDocument.Document.GetElement(levelId) as Level;
                                level = level1.Name;
                            }
                        }
                        catch { }

                    }
                    if (mapCatToFam.ContainsKey(level))
                    {
                        if (mapCatToFam[level].ContainsKey(catogory))
                        {
                            mapCatToFam[level][catogory].Add(fi);
                        }
                        else
                        {
                            mapCatToFam[level].Add(catogory, new List<Element>() { fi });
                        }

                    }
                    else
                    {
                        Dictionary<string, List<Element>> mapFam1 = new Dictionary<string, List<Element>>();
                        mapFam1.Add(catogory, new List<Element>() { fi });
                        mapCatToFam.Add(level, mapFam1);
                    }
                }
            }
        }
        public void SearchDocumentByLevel(Dictionary<string, Dictionary<string, List<Element>>> mapCatToFam, Document myDoc, BuiltInCategory category)
        {
            // The outer try means an exception partway through the collection keeps the elements
            // already filed and silently drops the rest of this category.
            try
            {
                IEnumerable<Element> elements = new FilteredElementCollector(myDoc).OfCategory(category).WhereElementIsNotElementType();
                foreach (Element fi in elements)
                {
                    if (fi.Category != null)
                    {
                        string catogory = fi.Category.Name;
                        string level = "其他";
                        if (fi.Level != null)
                        {
                            level = fi.Level.Name;
                        }
                        else
                        {
                            try
                            {
                                Parameter levelParameter = fi.get_Parameter(BuiltInParameter.WALL_BASE_CONSTRAINT);
                                if (levelParameter != null)
                                {
                                    ElementId levelId = levelParameter.AsElementId();
                                    Level level1 = revit.ActiveUIDocument.Document.GetElement(levelId) as Level;
                                    level = level1.Name;
                                }
                            }
                            catch { }

                        }
                        if (mapCatToFam.ContainsKey(level))
                        {
                            if (mapCatToFam[level].ContainsKey(catogory))
                            {
                                mapCatToFam[level][catogory].Add(fi);
                            }
                            else
                            {
                                mapCatToFam[level].Add(catogory, new List<Element>() { fi });
                            }

                        }
                        else
                        {
                            Dictionary<string, List<Element>> mapFam1 = new Dictionary<string, List<Element>>();
                            mapFam1.Add(catogory, new List<Element>() { fi });
                            mapCatToFam.Add(level, mapFam1);
                        }
                    }
                }
            }
            catch { }
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Each switch rebuilds the chosen tree from scratch against the current document, so
            // its check marks reflect current visibility, while earlier expansion and selection
            // are lost.
            switch (this.tabControl1.SelectedIndex)
            {
                case 0:
                    ShowByCategory();
                    break;
                case 1:
                    ShowByLevel();
                    break;
                default:
                    break;
            }
        }
        public Request Request
        {
            get { return m_request; }
            // The private setter means Request is assigned only in the constructor.
            private set { m_request = value; }
        }
        /// <summary>
        /// 按标高构建的树
        /// </summary>
        public void ShowByLevel()
        {
            Document doc = revit.ActiveUIDocument.Document;
            tvByLevel.Nodes.Clear();
            //标高->类别_>实例列表的字典
            Dictionary<string, Dictionary<string, List<Element>>> mapCatToFam = new Dictionary<string, Dictionary<string, List<Element>>>();
            // This search uses the current active document, not the one captured in the
            // constructor.
            SearchDocumentByLevel(mapCatToFam, doc, typeof(FamilyInstance));
            SearchDocumentByLevel(mapCatToFam, doc, typeof(AnalyticalModelSurface));
            SearchDocumentByLevel(mapCatToFam, doc, typeof(AnalyticalModel));
            SearchDocumentByLevel(mapCatToFam, doc, typeof(Wall));
            SearchDocumentByLevel(mapCatToFam, doc, typeof(Truss));
            SearchDocumentByLevel(mapCatToFam, doc, typeof(Floor));
            SearchDocumentByLevel(mapCatToFam, doc, typeof(Opening));
            SearchDocumentByLevel(mapCatToFam, doc, typeof(AreaLoad));
            SearchDocumentByLevel(mapCatToFam, doc, typeof(LineLoad));
            SearchDocumentByLevel(mapCatToFam, doc, typeof(Autodesk.Revit.DB.Electrical.CableTray));
            SearchDocumentByLevel(mapCatToFam, doc, typeof(Autodesk.Revit.DB.Mechanical.Duct));
            SearchDocumentByLevel(mapCatToFam, doc, typeof(FootPrintRoof));
            SearchDocumentByLevel(mapCatToFam, doc, typeof(Autodesk.Revit.DB.Architecture.Railing));
            SearchDocumentByLevel(mapCatToFam, doc, typeof(Autodesk.Revit.DB.Architecture.Stairs));

            SearchDocumentByLevel(mapCatToFam, doc, typeof(CeilingAndFloor));
            SearchDocumentByLevel(mapCatToFam, doc, typeof(ContFooting));
            SearchDocumentByLevel(mapCatToFam, doc, typeof(Ceiling));
            SearchDocumentByLevel(mapCatToFam, doc, typeof(BeamSystem));
            SearchDocumentByLevel(mapCatToFam, doc, BuiltInCategory.OST_Rebar);
            SearchDocumentByLevel(mapCatToFam, doc, typeof(BoundaryConditions));

            //根节点
            TreeNode nroot = new System.Windows.Forms.TreeNode();
            nroot.Text = doc.Title;
            nroot.Tag = doc.Title;
            nroot.Checked = true;
            tvByLevel.Nodes.Add(nroot);
            //取出标高->类别->实例列表的层次结构
            foreach (KeyValuePair<string/*标高名*/, Dictionary<string/*类别名*/, List<Element>/*实例*/ >> x in mapCatToFam.OrderByDescending(c => c.Key).ToList())
            {
                // Despite the variable names, cat holds the level name here and fam holds the
                // category name below.
                string cat = x.Key;
                TreeNode ncat = new System.Windows.Forms.TreeNode();
                ncat.Text = cat;
                ncat.Tag = cat;
                ncat.Checked = true;
                nroot.Nodes.Add(ncat);//标高节点名为根下的节点
                foreach (KeyValuePair<string/*类别名*/, List<Element> /*实例*/> y in x.Value)
                {
                    string fam = y.Key;//类别名
                    TreeNode nfam = new System.Windows.Forms.TreeNode();
                    nfam.Text = fam;//类别名
                    nfam.Tag = fam;
                    nfam.Checked = true;
                    ncat.Nodes.Add(nfam);//类别为标高节点下的节点
                    foreach (Element zj in y.Value)//实例为类别节点下一层的节点
                    {
                        TreeNode nzj = new System.Windows.Forms.TreeNode();
                        nzj.Text = string.Format("{0}(id:{1})", zj.Name, zj.Id.ToString()); //实例名
                        nzj.Tag = zj;
                        Autodesk.Revit.DB.View view = revit.ActiveUIDocument.Document.ActiveView;
                        // Same visibility rule as the category tree: one hidden element unchecks
                        // its category node, level node and the root.
                        nzj.Checked = !zj.IsHidden(view);
                        if (!nzj.Checked)
                        {
                            nfam.Checked = false;
                            ncat.Checked = false;
                            nroot.Checked = false;
                        }
                        nfam.Nodes.Add(nzj);//实例为类别节点下一层的节点
                    }
                }
            }
            //逐层折叠
            tvByLevel.ExpandAll();
            // Collapses each level node, leaving the root expanded with the level list showing.
            foreach (TreeNode nLevel in tvByLevel.Nodes[0].Nodes)
            {
                nLevel.Collapse();
            }
        }


        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "keybd_event")]
        public static extern void keybd_event(
            byte bVk, //虚拟键值 ESC键对应的是27
            byte bScan,//0
            Int32 dwFlags,//0为按下，1按住，2释放
            Int32 dwExtraInfo//0
            );
    }
}
