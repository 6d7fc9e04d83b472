/*
 * Lets the user pick a pipe fitting family from a tree and one of its types from a list, then
 * loads that type into the Revit document and exposes it through fs. The constructor that takes a
 * tree wires in that tree and an extra connect button, then restores the last choice saved under a
 * key derived from the fitting name. Clicking a node shows its preview image and its sorted type
 * names, and moves the highlight to that node. The OK and connect buttons both save the choice and
 * call FamilyLoad, then close with OK or Retry respectively so the caller can tell them apart.
 * ParameterDisplayForm shows a chosen type's parameters in a property grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using WelviVio.Controls;


namespace WelviVio.HVAC
{
    public class LayPipeFittingForms : Form
    {
        #region 变量

        private System.ComponentModel.IContainer components = null;
        protected PictureBox picBoxpreview;
        private GroupBox groupBox3;
        private ListBox lsbFamilyType;
        protected Button btnOk;
        protected Button btnCancel;
        protected Button btnMoreParameter;

        /// <summary>
        /// 所加载的族对象
        /// </summary>
        public Autodesk.Revit.DB.FamilySymbol fs;

        /// <summary>
        /// 当前文档
        /// </summary>
        private Autodesk.Revit.DB.Document doc;
        /// <summary>
        /// Node whose family is currently shown and highlighted; OK, connect and settings writes
        /// all refuse to proceed while it is null.
        /// </summary>
        private TreeNode treeSelectedNode;
        /// <summary>
        /// Empty placeholder that the tree-taking constructor replaces with the caller's tree.
        /// </summary>
        private TreeView treeView = new TreeView();
        /// <summary>
        /// Created here but placed, wired and made the accept button only by the tree-taking
        /// constructor.
        /// </summary>
        protected Button btnConnect = new Button();
        private WelviVio.DataModel.HVACDataReader hvacDR;
        private WelviVio.DataModel.UserSetting userSetting = new WelviVio.DataModel.UserSetting();
        private WelviVio.Controls.HYPropertys hyPropertys;
        /// <summary>
        /// Fitting display name; ChangeTypeName turns it into the key under which the last choice
        /// is stored, and it is appended to the window title.
        /// </summary>
        public string fittingType = "水管弯头";
        /// <summary>
        /// Last saved choice split on '|': element 0 is the tree node text and element 1 is the
        /// type name, matching what UserSettingWrite stores.
        /// </summary>
        private string[] name;

        #endregion

        #region 生成窗口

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
            System.ComponentModel.ComponentResourceManager resources = new
                System.ComponentModel.ComponentResourceManager(
                typeof(LayPipeFittingForms));
            this.btnMoreParameter = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lsbFamilyType = new System.Windows.Forms.ListBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.picBoxpreview = new System.Windows.Forms.PictureBox();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)
                (this.picBoxpreview)).BeginInit();
            this.SuspendLayout();
            // 
            // btnMoreParameter
            // 
            this.btnMoreParameter.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnMoreParameter.Location = new System.Drawing.Point(316, 289);
            this.btnMoreParameter.Name = "btnMoreParameter";
            this.btnMoreParameter.Size = new System.Drawing.Size(89, 23);
            this.btnMoreParameter.TabIndex = 8;
            this.btnMoreParameter.Text = "查看更多参数";
            this.btnMoreParameter.UseVisualStyleBackColor = true;
            this.btnMoreParameter.Click += new System.EventHandler(this.btnMoreParameter_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Right;
            this.groupBox3.Controls.Add(this.lsbFamilyType);
            this.groupBox3.Location = new System.Drawing.Point(205, 179);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(197, 95);
            this.groupBox3.TabIndex = 13;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "族类型选择";
            // 
            // lsbFamilyType
            // 
            this.lsbFamilyType.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Right;
            this.lsbFamilyType.FormattingEnabled = true;
            this.lsbFamilyType.HorizontalScrollbar = true;
            this.lsbFamilyType.ItemHeight = 12;
            this.lsbFamilyType.Location = new System.Drawing.Point(7, 20);
            this.lsbFamilyType.Name = "lsbFamilyType";
            this.lsbFamilyType.Size = new System.Drawing.Size(184, 64);
            this.lsbFamilyType.TabIndex = 9;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.Location = new System.Drawing.Point(152, 289);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "布置";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(235, 289);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // picBoxpreview
            // 
            this.picBoxpreview.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.picBoxpreview.BackColor = System.Drawing.Color.White;
            this.picBoxpreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picBoxpreview.Location = new System.Drawing.Point(205, 12);
            this.picBoxpreview.Name = "picBoxpreview";
            this.picBoxpreview.Size = new System.Drawing.Size(200, 161);
            this.picBoxpreview.SizeMode = PictureBoxSizeMode.Zoom;
            this.picBoxpreview.TabIndex = 11;
            this.picBoxpreview.TabStop = false;
            // 
            // LayPipeFittingForms
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new
                System.Drawing.Size(411, 329);
            this.Controls.Add(this.picBoxpreview);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnMoreParameter);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBox3);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "LayPipeFittingForms";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "水管管件";
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)
                (this.picBoxpreview)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region 构造函数
        public LayPipeFittingForms()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 构造用于连接模型的窗口
        /// </summary>
        /// <param name="tv"></param>
        /// <param name="doc"></param>
        /// <param name="fittingName"></param>
        public LayPipeFittingForms(TreeView tv, Autodesk.Revit.DB.Document doc, string fittingName)
        {
            InitializeComponent();

            // FamilyLoad and GetFamilyTypeParameter later use this reader to look up types and
            // parameters in the document.
            hvacDR = new WelviVio.DataModel.HVACDataReader(doc);
            treeView = tv;
            this.Controls.Add(treeView);
            initTreeView();

            this.Controls.Add(this.btnConnect);
            btnConnect.Location = new System.Drawing.Point(69, 289);
            btnConnect.Size = new System.Drawing.Size(75, 23);
            btnConnect.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnConnect.Click += new EventHandler(btnConnect_Click);
            btnConnect.Text = "连接";
            btnConnect.TabIndex = 2;
            // Enter now triggers connect instead of the designer's 布置 button.
            this.AcceptButton = btnConnect;
            this.CancelButton = btnCancel;

            this.doc = doc;
            // Must be set before initFamilyTypeCB, because the settings key comes from it; with
            // the default 水管弯头 the elbow key would be read instead.
            fittingType = fittingName;
            initFamilyTypeCB();
            this.Text = this.Text + " - " + fittingType;
        }

        #endregion

        /// <summary>
        /// 初始化树形控件
        /// </summary>
        private void initTreeView()
        {
            treeView.Location = new System.Drawing.Point(14, 12);
            treeView.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right;
            treeView.Width = 180;
            treeView.Height = 262;
            // Node clicks drive the preview and type-list refresh.
            treeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(
                treeView_NodeMouseClick);
        }

        /// <summary>
        /// 初始化族类型下拉框
        /// </summary>
        private void initFamilyTypeCB()
        {
            // A stored value such as A|B splits into {A, B}; a value without '|' gives a single
            // element, so only the node is restored.
            name = userSetting.GetValue("pipefitting",
                ChangeTypeName(fittingType)).Split('|');
            if (name.Count() > 0)
            {
                TreeNode treeNode = GetUserFamilyNode(name[0]);
                if (treeNode != null)
                {
                    treeView.SelectedNode = treeNode;
                }
                else
                {
                    // When the saved node name matches nothing, the first node that
                    // TreeViewTools.GetFirstNode finds under the first root is selected instead,
                    // so a stale setting still leaves a selection.
                    if (treeView.Nodes != null && treeView.Nodes.Count > 0)
                    {
                        TreeNode tn = treeView.Nodes[0];
                        treeNode = WelviVio.LIB.TreeViewTools.GetFirstNode(tn);
                        treeView.SelectedNode = treeNode;
                    }
                }
                // Runs even if treeNode is still null; DisPlayImgAndParameter ignores nodes
                // without a DbFamily tag.
                DisPlayImgAndParameter(treeNode);
            }
            if (name.Count() > 1)
            {
                // Applied after the list has been filled and its first item picked, so the saved
                // type overrides that default.
                lsbFamilyType.SelectedItem = name[1];
            }
        }

        /// <summary>
        /// 获取上次布置的族
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private TreeNode GetUserFamilyNode(string name)
        {
            // This local shadows the field, so the search never changes the highlighted node.
            TreeNode treeSelectedNode = null;
            foreach (TreeNode tn in treeView.Nodes)
            {
                // Roots are searched in order and the first match wins; null is returned when no
                // root holds a node with that name.
                treeSelectedNode = WelviVio.LIB.TreeViewTools.GetSelectedNode(tn, name);
                if (treeSelectedNode != null)
                    break;

            }
            return treeSelectedNode;
        }

        /// <summary>
        /// 单击树形控件节点,显示相应图片和族类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void treeView_NodeMouseClick(object sender,
            TreeNodeMouseClickEventArgs e)
        {
            DisPlayImgAndParameter(e.Node);
        }

        protected void DisPlayImgAndParameter(TreeNode treeNode)
        {
            // Any exception while showing the family is caught and ignored, leaving whatever was
            // already displayed.
            try
            {
                // Nodes whose Tag is not a DbFamily leave the preview, the types and the highlight
                // unchanged.
                if (treeNode != null && treeNode.Tag is SolneRio.DataManager.DbFamily)
                {
                    Image img = (treeNode.Tag as SolneRio.DataManager.DbFamily).Image;
                    picBoxpreview.Image = img;
                    DisPlayFamilyType(treeNode);
                    // The previous node's colors are restored first, so only one node carries the
                    // DodgerBlue highlight.
                    if (treeSelectedNode != null)
                    {
                        treeSelectedNode.BackColor = Color.Transparent;
                        treeSelectedNode.ForeColor = Color.Black;
                    }

                    treeSelectedNode = treeNode;
                    treeNode.BackColor = Color.DodgerBlue;
                    treeNode.ForeColor = Color.White;
                    // DisPlayFamilyType cleared the list, which drops the selection, so the first
                    // type becomes the default whenever the family has any types.
                    if (lsbFamilyType.SelectedItem == null && lsbFamilyType.Items.Count > 0)
                    {
                        lsbFamilyType.SelectedItem = lsbFamilyType.Items[0];
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// 显示族类型
        /// </summary>
        /// <param name="treeNode"></param>
        private void DisPlayFamilyType(TreeNode treeNode)
        {
            if (treeNode != null && treeNode.Tag is SolneRio.DataManager.DbFamily)
            {
                lsbFamilyType.Items.Clear();
                List<string> list = (treeNode.Tag as SolneRio.DataManager.DbFamily).Symbols;
                // Types are ordered with ListSortByNumber before being listed; the sort acts on
                // the list that Symbols returned.
                IComparer<string> comparerNumber = new WelviVio.LIB.ListSortByNumber();
                list.Sort(comparerNumber);
                foreach (string name in list)
                {
                    lsbFamilyType.Items.Add(name);
                }
            }
        }

        /// <summary>
        /// Builds hyPropertys for the selected type: each parameter that has a definition and a
        /// value becomes a HYProperty named after the definition, with value and unit joined by a
        /// space, so a value of 50 and a unit of mm give "50 mm". Parameters with missing parts are
        /// skipped, and i advances only for added ones.
        /// </summary>
        private void GetFamilyTypeParameter()
        {
            //树形控件当前节点所对应的族
            SolneRio.DataManager.DbFamily dbFamily = treeSelectedNode.Tag as SolneRio.DataManager.DbFamily;
            //当前选中的族类型名称
            string symbolName = "";
            List<SolneRio.DataManager.DbParameter> parameterList = new List<SolneRio.DataManager.DbParameter>();

            // With no type selected, hyPropertys is left as it was.
            if (lsbFamilyType.SelectedItem != null)
            {
                symbolName = lsbFamilyType.SelectedItem.ToString();
                parameterList = hvacDR.GetSymbolParameter(dbFamily, symbolName);
                // A fresh collection on each call keeps parameters of a previously viewed type out
                // of the grid.
                hyPropertys = new WelviVio.Controls.HYPropertys();
                int count = parameterList.Count;
                HYProperty[] hyProperty = new HYProperty[count];
                int i = 0;
                foreach (SolneRio.DataManager.DbParameter dbp in parameterList)
                {
                    hyProperty[i] = new HYProperty();
                    if (null != dbp && null != dbp.ParamDefinition && null != dbp.Value)
                    {
                        hyProperty[i].Name = dbp.ParamDefinition.Name;
                        hyProperty[i].Description = dbp.ParamDefinition.Name;
                        hyProperty[i].Value = dbp.Value + " " + dbp.ParamDefinition.Unit;
                        hyProperty[i].Category = "参数";
                        hyPropertys.Add(hyProperty[i]);
                        i++;
                    }
                }
            }
        }

        #region 事件

        /// <summary>
        /// 单击确定按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Saved before validation and loading, so the choice is kept even if FamilyLoad then
            // throws; UserSettingWrite writes nothing while the selection is incomplete.
            UserSettingWrite();

            try
            {
                if (lsbFamilyType.SelectedItem != null && treeSelectedNode != null
                    && "" != lsbFamilyType.SelectedItem.ToString())
                {
                    FamilyLoad();
                    // Reached only after FamilyLoad succeeded, so fs holds the created symbol when
                    // the dialog closes with OK.
                    DialogResult = DialogResult.OK;
                }
                else
                {
                    MessageBox.Show("请选择族类型", "系统提示", MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// 加载族类型
        /// </summary>
        private void FamilyLoad()
        {
            // A type missing from the library throws, as a failed load does, so the caller shows
            // the message and keeps the dialog open.
            SolneRio.DataManager.DbFamily dbFamily = treeSelectedNode.Tag as SolneRio.DataManager.DbFamily;
            string symbolName = lsbFamilyType.SelectedItem.ToString();
            // Looks up the type by family and name; Create then loads it into doc and returns the
            // FamilySymbol that is kept in fs.
            SolneRio.DataManager.DbFamilySymbol dbFamilySymbol = hvacDR.GetFamilySymbol(dbFamily, symbolName);
            if (null != dbFamilySymbol)
            {
                fs = dbFamilySymbol.Create(doc);
                if (null == fs)
                {
                    throw new Exception("加载族失败");
                }
            }
            else
            {
                throw new Exception("读取族库失败");
            }
        }

        /// <summary>
        /// 记录当前设置
        /// </summary>
        private void UserSettingWrite()
        {
            // A failed settings write is caught and ignored, so it never blocks loading.
            try
            {
                string str = "";
                if (treeSelectedNode != null && lsbFamilyType.SelectedItem != null
                    && lsbFamilyType.SelectedItem.ToString() != "")
                {
                    // Node text and type name joined by '|', the format initFamilyTypeCB splits
                    // when the form opens.
                    str = treeSelectedNode.Text + "|" + lsbFamilyType.SelectedItem.ToString();
                    userSetting.WriteValue("pipefitting", ChangeTypeName(fittingType), str);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 查询更多资料的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMoreParameter_Click(object sender, EventArgs e)
        {
            if (lsbFamilyType.SelectedItem != null
                    && lsbFamilyType.SelectedItem.ToString() != "")
            {
                // Parameters are rebuilt on each click, so the grid reflects the currently
                // selected type.
                GetFamilyTypeParameter();
                ParameterDisplayForm pr = new ParameterDisplayForm(hyPropertys);
                pr.ShowDialog();
            }
            else
            {
                MessageBox.Show("请选择族类型", "系统提示", MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// 布置区域
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLayArea_Click(object sender, EventArgs e)
        {
            if (lsbFamilyType.SelectedItem == null || treeSelectedNode == null
                    || "" == lsbFamilyType.SelectedItem.ToString())
            {
                MessageBox.Show("请选择族类型", "系统提示", MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);
            }
        }

        #endregion

        /// <summary>
        /// 单击连接按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnConnect_Click(object sender, EventArgs e)
        {
            UserSettingWrite();

            try
            {
                if (lsbFamilyType.SelectedItem != null && treeSelectedNode != null
                    && "" != lsbFamilyType.SelectedItem.ToString())
                {
                    FamilyLoad();
                    // Retry rather than OK tells the caller that connect closed the dialog;
                    // otherwise the flow matches btnOk_Click.
                    DialogResult = DialogResult.Retry;
                }
                else
                {
                    MessageBox.Show("请选择族类型", "系统提示", MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// 转换系统管件类型名称
        /// </summary>
        /// <param name="name">名称</param>
        /// <returns>英文名称</returns>
        private string ChangeTypeName(string name)
        {
            // Maps the fitting name to its settings key, so 水管三通 gives tee; any unlisted name
            // falls back to elbow and shares the elbow key's saved choice.
            string type = "elbow";
            switch (name)
            {
                case "水管弯头":
                    type = "elbow";
                    break;
                case "水管三通":
                    type = "tee";
                    break;
                case "水管四通":
                    type = "cross";
                    break;
                case "水管变径":
                    type = "transition";
                    break;
                default:
                    type = "elbow";
                    break;

            }
            return type;
        }

    }

    /// <summary>
    /// Shows a HYPropertys collection in a property grid with a single close button.
    /// </summary>
    public class ParameterDisplayForm : Form
    {
        #region 变量

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PropertyGrid propertyGrid1;
        private System.Windows.Forms.Button btnOk;

        #endregion

        /// <summary>
        /// 窗口
        /// </summary>
        public ParameterDisplayForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 构造属性表窗口
        /// </summary>
        /// <param name="hyPropertys">属性集</param>
        public ParameterDisplayForm(HYPropertys hyPropertys)
        {
            InitializeComponent();
            // The collection built by GetFamilyTypeParameter is handed to the grid as its selected
            // object.
            propertyGrid1.SelectedObject = hyPropertys;
        }

        /// <summary>
        /// 单击确定关闭窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // The designer gives this button a Cancel result, and this handler replaces it with
            // OK.
            DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new
                System.ComponentModel.ComponentResourceManager(typeof(ParameterDisplayForm));
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.btnOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.HelpVisible = false;
            this.propertyGrid1.Location = new System.Drawing.Point(7, 7);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(218, 343);
            this.propertyGrid1.TabIndex = 0;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnOk.Location = new System.Drawing.Point(145, 358);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 1;
            this.btnOk.Text = "关闭";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // ParameterDisplayForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOk;
            this.ClientSize = new System.Drawing.Size(232, 393);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.propertyGrid1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ParameterDisplayForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "更多参数";
            this.ResumeLayout(false);
        }

        #endregion

    }
}
