/*
 * Runs a modal dialog for placing radiators: the user picks a family in a tree supplied by the
 * caller and a type name in a list, and sets an offset, a distance to wall and a tag flag. Picking
 * a tree node shows the family's preview image and sorted type names, and it records that node in
 * treeSelectedNode, which later steps read. On confirm the dialog saves the choices to the user
 * settings, builds radiatorPara, creates the FamilySymbol in the document through the data reader,
 * sets layType and closes with DialogResult.OK. The next opening restores the saved node and type
 * name, so the stored string must keep its "node|type" shape.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using Autodesk.Revit.DB;
using SolneRio.DataManager;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 设备插入窗口
    /// </summary>
    public class LayRadiatorForms:Form
    {
        /// <summary>
        /// 族类型
        /// </summary>
        public FamilySymbol fs;
        /// <summary>
        /// 当前文档
        /// </summary>
        Document doc;
        /// <summary>
        /// 布置设备的参数结构
        /// </summary>
        public LIB.RadiatorParam radiatorPara;
        /// <summary>
        /// 布置线的参数结构
        /// </summary>
        public LIB.LayLineParameter layLineParam;
        /// <summary>
        /// 靠窗布置的参数结构
        /// </summary>
        public LIB.LayWindowParameter layWindowParam;
        /// <summary>
        /// 布置类型 
        /// 取值：
        /// //0:点布置
        /// //2:靠窗布置
        /// </summary>
        public int layType = 0;
        /// <summary>
        /// 设备树列表
        /// </summary>
        TreeView treeView = new TreeView();
        /// <summary>
        /// 当前选中的树节点
        /// </summary>
        TreeNode treeSelectedNode;

        /// <summary>
        /// 数据接口
        /// </summary>
        DataModel.HVACDataReader hvacDR;

        /// <summary>
        /// 用户配置，记录上次的设置
        /// </summary>
        DataModel.UserSetting userSetting = new DataModel.UserSetting();

        /// <summary>
        /// 参数列表
        /// </summary>
        Controls.HYPropertys hyPropertys;
        /// <summary>
        /// 记录用户上次操作的族类型名称
        /// </summary>
        string[] name;
        /// <summary>
        /// 构造函数
        /// </summary>
        public LayRadiatorForms()
        {
            // Builds only the designer controls; hvacDR and doc stay null, and the tree is the
            // empty field-initialized TreeView, which is never added to the form.
            InitializeComponent();  
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="tv"></param>
        /// <param name="doc"></param>
        public LayRadiatorForms(TreeView tv,Document doc)
        {
            // Settings restore first because it only touches designer controls; the caller's tree
            // must be in place before initFamilyTypeCB, which searches it and fills the type list.
            InitializeComponent();

            // The reader is built from the parameter, so it does not depend on this.doc being
            // assigned further down.
            hvacDR = new DataModel.HVACDataReader(doc);

            initParameterSetting();

            this.treeView = tv;
            // The passed tree is added as a child control here, so it sits alongside the designer
            // controls on this form.
            this.Controls.Add(this.treeView);
            initTreeView();

            this.doc = doc;

            initFamilyTypeCB();           
        }

        /// <summary>
        /// initial the control's value from last setting
        /// </summary>
        private void initParameterSetting()
        {
            // GetValue results go straight into the text boxes; the designer defaults "0.5" and
            // "50" are overwritten even when the stored value is empty.
            this.hyTbOffSet.Text = userSetting.GetValue("radiator","offset");
            this.hytbDistanceToWall.Text = userSetting.GetValue("radiator", "distancetowall");
            // Convert.ToBoolean accepts only "True"/"False" (case-insensitive); any other text
            // throws, and the catch leaves the checkbox at its designer state, unchecked.
            try { this.cbTag.Checked = Convert.ToBoolean(userSetting.GetValue("radiator", "tag")); }
            catch (Exception e) { }
        }


        /// <summary>
        /// 初始化树控件
        /// </summary>
        void initTreeView()
        {
            this.treeView.Location = new System.Drawing.Point(14, 16);
            this.treeView.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left | AnchorStyles.Right;
            this.treeView.Width = 200;
            this.treeView.Height = 242;
            this.treeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView_NodeMouseClick);
        }


        /// <summary>
        /// 初始化族类型选择框
        /// </summary>
        void initFamilyTypeCB()
        {
            // The stored value has the form written by UserSettingWrite, e.g. "FamA|Type1" gives
            // name[0] = "FamA" (node text) and name[1] = "Type1" (type name); Split always returns
            // at least one element, so the first branch runs even for an empty value.
            this.name = userSetting.GetValue("laysetting", "radiator").Split('|');
            if (this.name.Count() > 0)
            {
                TreeNode tn = GetUserFamilyNode(name[0]);

                if (tn != null)
                {
                    this.treeView.SelectedNode = tn;
                }
                else
                {
                    // When the saved node is not found, the fallback walks to the first node under
                    // the first root; with an empty tree tn stays null, which
                    // DisPlayImgAndParameter ignores.
                    if (this.treeView.Nodes != null && this.treeView.Nodes.Count > 0)
                    {
                        TreeNode treeNode = this.treeView.Nodes[0];
                        tn = LIB.TreeViewTools.GetFirstNode(treeNode);
                        this.treeView.SelectedNode = tn;
                    }
                }

                // This fills the type list and selects its first item, so the saved type name set
                // below replaces that default only after the list exists.
                DisPlayImgAndParameter(tn);
            }

            if (this.name.Count() > 1)
            {
                this.lsbFamilyType.SelectedItem = this.name[1];
            }
        }
        /// <summary>
        /// 获取用户上次选择的族类型对象
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private TreeNode GetUserFamilyNode(string name)
        {
            TreeNode treeNode = null;

            // Each root's subtree is searched in order and the first match wins; if no root yields
            // a match the result is null.
            foreach (TreeNode tn in this.treeView.Nodes)
            {
                treeNode = LIB.TreeViewTools.GetSelectedNode(tn, name);
                if (treeNode != null)
                {
                    break;
                }
            }

            return treeNode;
        }

        /// <summary>
        /// 鼠标选择族对象事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void treeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            DisPlayImgAndParameter(e.Node);
        }
        /// <summary>
        /// 显示预览图片，该族类型下的所有族名称
        /// </summary>
        /// <param name="treeNode"></param>
        protected void DisPlayImgAndParameter(TreeNode treeNode)
        {
            try
            {
                // Only nodes whose Tag is a DbFamily count; clicks on other nodes leave the
                // preview, the list and treeSelectedNode unchanged.
                if (treeNode != null && treeNode.Tag is DbFamily)
                {
                    Image image = (treeNode.Tag as DbFamily).Image;
                    this.picBoxpreview.Image = image;
                    // Refilling clears the list and its selection, which is why the first-item
                    // selection below applies after every family change.
                    DisPlayFamilyType(treeNode);

                    // The highlight is painted by hand: the previously recorded node is reset to
                    // transparent/black before the new one is recorded and coloured.
                    if (this.treeSelectedNode != null)
                    {
                        this.treeSelectedNode.BackColor = System.Drawing.Color.Transparent;
                        this.treeSelectedNode.ForeColor = System.Drawing.Color.Black;
                    }

                    // treeSelectedNode is the family that FamilyLoad, GetFamilyTypeParameter and
                    // UserSettingWrite read later.
                    this.treeSelectedNode = treeNode;
                    treeNode.BackColor = System.Drawing.Color.DodgerBlue;
                    treeNode.ForeColor = System.Drawing.Color.White;

                    //if no item of FamilyType is selected and have items in the lsbFamilyType, set the first item selected 
                    if (this.lsbFamilyType.SelectedItem == null && this.lsbFamilyType.Items.Count > 0)
                    {
                        this.lsbFamilyType.SelectedItem = this.lsbFamilyType.Items[0];
                    }
                }
            }
            catch (Exception e)
            {

            }
        }

        /// <summary>
        /// 显示该族对象的族类型名称
        /// </summary>
        /// <param name="treeNode"></param>
        private void DisPlayFamilyType(TreeNode treeNode)
        {
            if (treeNode != null && treeNode.Tag is DbFamily)
            {
                this.lsbFamilyType.Items.Clear();
                var lst = (treeNode.Tag as DbFamily).Symbols;

                // List.Sort reorders the list returned by Symbols in place, using the number-based
                // comparer, before it is copied into the list box.
                IComparer<string> comparer = new LIB.ListSortByNumber();
                lst.Sort(comparer);

                foreach (string str in lst)
                {
                    this.lsbFamilyType.Items.Add(str);
                }
            }
        }

        /// <summary>
        /// 获取族中类型参数
        /// </summary>
        private void GetFamilyTypeParameter()
        {

            // Requires treeSelectedNode to be set; the method reads its Tag before checking
            // anything.
            DbFamily type = treeSelectedNode.Tag as DbFamily;
            string Name = "";

            // With no type selected the method returns without rebuilding, so hyPropertys keeps
            // whatever it held before.
            if (lsbFamilyType.SelectedItem != null)
            {
                Name = lsbFamilyType.SelectedItem.ToString();

                List<DbParameter> dbparas = new List<DbParameter>();

                dbparas = hvacDR.GetSymbolParameter(type, Name);

                this.hyPropertys = new Controls.HYPropertys();

                int number = dbparas.Count;
                Controls.HYProperty[] hyProp = new Controls.HYProperty[number];

                int index = 0;
                foreach (DbParameter dbpara in dbparas)
                {
                    hyProp[index] = new Controls.HYProperty();

                    // Entries that are null or lack a definition or value are skipped; index
                    // advances only for added entries, so kept properties fill the array from the
                    // start.
                    if (dbpara != null && dbpara.ParamDefinition != null && dbpara.Value != null)
                    {
                        hyProp[index].Name = dbpara.ParamDefinition.Name;
                        hyProp[index].Description = dbpara.ParamDefinition.Name;
                        // The displayed value joins the value and unit with a space, e.g. value
                        // 1200 and unit "W" give "1200 W".
                        hyProp[index].Value = dbpara.Value + " " + dbpara.ParamDefinition.Unit;
                        hyProp[index].Category = "参数";
                        hyPropertys.Add(hyProp[index]);
                        index++;
                    }
                }


            }
        }

        /// <summary>
        /// 确认按钮实现函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Only blank fields are rejected here; non-numeric text is caught later when it is
            // converted.
            if (this.hyTbOffSet.Text.Trim() == "" || this.hytbDistanceToWall.Text.Trim() == "")
            {
                MessageBox.Show("所有参数均不能为空", "鸿业提示",
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }                       

            // Settings are written before conversion, so entered text is saved even if the
            // conversion below fails.
            UserSettingWrite();

            // This runs inside the try, so a conversion failure is reported by the message
            // box at the end of this method.
            try
            {
                initEquipmentCoilParam();
                if (lsbFamilyType.SelectedItem != null
                    && treeSelectedNode != null
                    && "" != lsbFamilyType.SelectedItem.ToString())
                {
                    // FamilyLoad shows its own message and leaves fs null when the symbol is not
                    // found, hence the silent return that follows.
                    FamilyLoad();
                    if (this.fs == null) { return; }

                    // By this point the symbol has already been created in the document, even if
                    // the version check below rejects the chosen mode.
                    InitLayType();

                    if (layType != 0 && WelviVio.Revit.RevitVersion.Version != "2012")
                    {
                        MessageBox.Show("基于面设备布置，不支持当前Revit版本", "鸿业提示",
                      MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    // Setting DialogResult closes the modal form, leaving fs, radiatorPara,
                    // layType and layWindowParam in the public fields.
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    MessageBox.Show("请选择族类型", "鸿业提示",
                       MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "鸿业提示",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 载入族
        /// </summary>
        private void FamilyLoad()
        {
            DbFamily type = treeSelectedNode.Tag as DbFamily;
            string Name = lsbFamilyType.SelectedItem.ToString();

            // The symbol is looked up by the selected family and the type name shown in the list.
            DbFamilySymbol dbsymbol = hvacDR.GetFamilySymbol(type, Name);

            if (dbsymbol != null)
            {
                this.fs = dbsymbol.Create(this.doc);
                // A null result from Create becomes an exception, which btnOk_Click's catch
                // reports in an error box.
                if (fs == null) { throw new Exception("加载族失败"); }
            }
            else
            { this.fs = null;
              MessageBox.Show("读取族库失败", "鸿业提示",
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// 写入配置文件
        /// </summary>
        private void UserSettingWrite()
        {
            try
            {
                string str = "";
                if (this.treeSelectedNode != null && this.lsbFamilyType.SelectedItem != null
                    && this.lsbFamilyType.SelectedItem.ToString() != "")
                {
                    // Written as "nodeText|typeName", the exact shape initFamilyTypeCB splits on
                    // '|' when the dialog next opens.
                    str = this.treeSelectedNode.Text + "|" + this.lsbFamilyType.SelectedItem.ToString();
                    userSetting.WriteValue("laysetting", "radiator", str);
                }

                // These three values are written on every confirm, whether or not a family and
                // type are selected.
                userSetting.WriteValue("radiator", "offset", this.hyTbOffSet.Text);
                userSetting.WriteValue("radiator", "distancetowall", this.hytbDistanceToWall.Text);
                userSetting.WriteValue("radiator", "tag", this.cbTag.Checked.ToString());

            }
            catch (Exception e) { }
        }
        /// <summary>
        /// 常规参数按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMoreParameter_Click(object sender, EventArgs e)
        {
            if (lsbFamilyType.SelectedItem != null && this.lsbFamilyType.SelectedItem.ToString() != "")
            {
                // Rebuilds hyPropertys from the current selection right before the viewer form
                // receives it.
                GetFamilyTypeParameter();

                ParameterDisplayForm paraForm = new ParameterDisplayForm(this.hyPropertys);
                paraForm.ShowDialog();
            }
            else
                MessageBox.Show("请选择族类型", "鸿业提示",
                   MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// 区域布置事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLayArea_Click(object sender, EventArgs e)
        {
            if (lsbFamilyType.SelectedItem == null
                    || treeSelectedNode == null
                    || "" == lsbFamilyType.SelectedItem.ToString())
            {
                MessageBox.Show("请选择族类型", "鸿业提示",
                      MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// 布置类型赋值
        /// </summary>
        private void InitLayType()
        {
            // If neither button is checked, layType keeps its previous value, starting at 0.
            if (tsbLayPoint.CheckState == CheckState.Checked)
            {
                layType = 0;
            }
            else if (tsbLayWall.CheckState == CheckState.Checked)
            {
                layType = 2;
            }
        }

        /// <summary>
        /// 初始化布置设备的参数
        /// </summary>
        private void initEquipmentCoilParam()
        {
            radiatorPara = new LIB.RadiatorParam();

            this.radiatorPara.OffSet = Convert.ToDouble(this.hyTbOffSet.Text.Trim());

            // The label gives this distance in millimetres, e.g. the designer default "50" becomes
            // 50.
            this.radiatorPara.DistanceToWall = Convert.ToDouble(this.hytbDistanceToWall.Text.Trim());

            radiatorPara.Tag = this.cbTag.Checked;

        }

        private void tsbLayLine_Click(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// 靠窗布置事件，输入参数，判定布置方式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbLayWall_Click(object sender, EventArgs e)
        {
            // The child dialog shares this form's userSetting object.
            LayRadiatorWindowForms layWindowForm = new LayRadiatorWindowForms(userSetting);
            layWindowForm.ShowDialog();

            // The parameter is taken however the child dialog was closed, including cancel.
            layWindowParam = layWindowForm.layWindowParameter;
        }

        private void tsLayButton_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Gives the strip's buttons radio-button behaviour: all are unchecked, then only the
            // clicked one is checked. The casts rely on every item in the strip being a
            // ToolStripButton, as the designer adds only two of them.
            ToolStripItemCollection items = this.tsLayButton.Items;

            foreach (ToolStripItem item in items)
            {
                ((ToolStripButton)item).CheckState = CheckState.Unchecked;
            }

            ((ToolStripButton)e.ClickedItem).CheckState = CheckState.Checked;
        }


        private void LayRadiatorForms_Load(object sender, EventArgs e)
        {
            // With the strip hidden neither mode button can be clicked, so the designer default
            // (point button checked) decides layType in InitLayType.
            this.tsLayButton.Hide();
        }

        #region Windows 窗体设计器生成的代码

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
            // Disposes only the designer's component container; the base class then disposes child
            // controls, including the tree added by the constructor.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// 设计器支持所需的方法
        /// 不要修改该方法的内容
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayRadiatorForms));
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.hytbDistanceToWall = new WelviVio.Controls.HYTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cbTag = new System.Windows.Forms.CheckBox();
            this.hyTbOffSet = new WelviVio.Controls.HYTextBox();
            this.btnMoreParameter = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lsbFamilyType = new System.Windows.Forms.ListBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tsLayButton = new System.Windows.Forms.ToolStrip();
            this.tsbLayPoint = new System.Windows.Forms.ToolStripButton();
            this.tsbLayWall = new System.Windows.Forms.ToolStripButton();
            this.picBoxpreview = new System.Windows.Forms.PictureBox();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.tsLayButton.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxpreview)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.groupBox2.Controls.Add(this.hytbDistanceToWall);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.cbTag);
            this.groupBox2.Controls.Add(this.hyTbOffSet);
            this.groupBox2.Controls.Add(this.btnMoreParameter);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Location = new System.Drawing.Point(226, 305);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(185, 114);
            this.groupBox2.TabIndex = 11;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "参数设置";
            // 
            // hytbDistanceToWall
            // 
            this.hytbDistanceToWall.Efficacious = 2;
            this.hytbDistanceToWall.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hytbDistanceToWall.IsEmpty = false;
            this.hytbDistanceToWall.IsInputMinus = true;
            this.hytbDistanceToWall.IsInputPlus = false;
            this.hytbDistanceToWall.IsInt = WelviVio.Controls.NumberType.FractionNumber;
            this.hytbDistanceToWall.IsNumber = WelviVio.Controls.InputSelection.EnglishNumber;
            this.hytbDistanceToWall.IsPositive = WelviVio.Controls.SymbolSelect.None;
            this.hytbDistanceToWall.IsRecord = false;
            this.hytbDistanceToWall.IsRemoveZero = true;
            this.hytbDistanceToWall.Location = new System.Drawing.Point(99, 56);
            this.hytbDistanceToWall.Name = "hytbDistanceToWall";
            this.hytbDistanceToWall.Prefix = "";
            this.hytbDistanceToWall.Size = new System.Drawing.Size(73, 21);
            this.hytbDistanceToWall.TabIndex = 24;
            this.hytbDistanceToWall.Text = "50";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 59);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(89, 12);
            this.label1.TabIndex = 23;
            this.label1.Text = "离墙距离(mm)：";
            // 
            // cbTag
            // 
            this.cbTag.AutoSize = true;
            this.cbTag.Location = new System.Drawing.Point(20, 88);
            this.cbTag.Name = "cbTag";
            this.cbTag.Size = new System.Drawing.Size(60, 16);
            this.cbTag.TabIndex = 22;
            this.cbTag.Text = "带标记";
            this.cbTag.UseVisualStyleBackColor = true;
            // 
            // hyTbOffSet
            // 
            this.hyTbOffSet.Efficacious = 2;
            this.hyTbOffSet.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hyTbOffSet.IsEmpty = false;
            this.hyTbOffSet.IsInputMinus = true;
            this.hyTbOffSet.IsInputPlus = false;
            this.hyTbOffSet.IsInt = WelviVio.Controls.NumberType.FractionNumber;
            this.hyTbOffSet.IsNumber = WelviVio.Controls.InputSelection.EnglishNumber;
            this.hyTbOffSet.IsPositive = WelviVio.Controls.SymbolSelect.None;
            this.hyTbOffSet.IsRecord = false;
            this.hyTbOffSet.IsRemoveZero = true;
            this.hyTbOffSet.Location = new System.Drawing.Point(99, 27);
            this.hyTbOffSet.Name = "hyTbOffSet";
            this.hyTbOffSet.Prefix = "";
            this.hyTbOffSet.Size = new System.Drawing.Size(73, 21);
            this.hyTbOffSet.TabIndex = 0;
            this.hyTbOffSet.Text = "0.5";
            // 
            // btnMoreParameter
            // 
            this.btnMoreParameter.Location = new System.Drawing.Point(90, 85);
            this.btnMoreParameter.Name = "btnMoreParameter";
            this.btnMoreParameter.Size = new System.Drawing.Size(89, 23);
            this.btnMoreParameter.TabIndex = 4;
            this.btnMoreParameter.Text = "查看更多参数";
            this.btnMoreParameter.UseVisualStyleBackColor = true;
            this.btnMoreParameter.Click += new System.EventHandler(this.btnMoreParameter_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 30);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(83, 12);
            this.label3.TabIndex = 17;
            this.label3.Text = "相对标高(m)：";
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right;
            this.groupBox3.Controls.Add(this.lsbFamilyType);
            this.groupBox3.Location = new System.Drawing.Point(226, 9);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(185, 287);
            this.groupBox3.TabIndex = 13;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "族类型选择";
            // 
            // lsbFamilyType
            // 
            this.lsbFamilyType.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right;
            this.lsbFamilyType.FormattingEnabled = true;
            this.lsbFamilyType.HorizontalScrollbar = true;
            this.lsbFamilyType.ItemHeight = 12;
            this.lsbFamilyType.Location = new System.Drawing.Point(7, 20);
            this.lsbFamilyType.Name = "lsbFamilyType";
            this.lsbFamilyType.Size = new System.Drawing.Size(172, 256);
            this.lsbFamilyType.TabIndex = 9;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnOk.Location = new System.Drawing.Point(246, 437);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 6;
            this.btnOk.Text = "布置";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(329, 437);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // tsLayButton
            // 
            this.tsLayButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.tsLayButton.Dock = System.Windows.Forms.DockStyle.None;
            this.tsLayButton.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsLayButton.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbLayPoint,
            this.tsbLayWall});
            this.tsLayButton.Location = new System.Drawing.Point(14, 435);
            this.tsLayButton.Name = "tsLayButton";
            this.tsLayButton.Padding = new System.Windows.Forms.Padding(0);
            this.tsLayButton.Size = new System.Drawing.Size(48, 25);
            this.tsLayButton.TabIndex = 14;
            this.tsLayButton.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsLayButton_ItemClicked);
            // 
            // tsbLayPoint
            // 
            this.tsbLayPoint.Checked = true;
            this.tsbLayPoint.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsbLayPoint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbLayPoint.Image = WelviVio.HVAC.Properties.Resources.laypoint;
            this.tsbLayPoint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLayPoint.Name = "tsbLayPoint";
            this.tsbLayPoint.Size = new System.Drawing.Size(23, 22);
            this.tsbLayPoint.Text = "toolStripButton1";
            this.tsbLayPoint.ToolTipText = "单个布置";
            // 
            // tsbLayWall
            // 
            this.tsbLayWall.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbLayWall.Image = WelviVio.HVAC.Properties.Resources.layWindow;
            this.tsbLayWall.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLayWall.Name = "tsbLayWall";
            this.tsbLayWall.Size = new System.Drawing.Size(23, 22);
            this.tsbLayWall.Text = "toolStripButton1";
            this.tsbLayWall.ToolTipText = "靠窗布置";
            this.tsbLayWall.Click += new System.EventHandler(this.tsbLayWall_Click);
            // 
            // picBoxpreview
            // 
            this.picBoxpreview.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.picBoxpreview.BackColor = System.Drawing.Color.White;
            this.picBoxpreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picBoxpreview.Location = new System.Drawing.Point(14, 263);
            this.picBoxpreview.Name = "picBoxpreview";
            this.picBoxpreview.Size = new System.Drawing.Size(200, 161);
            this.picBoxpreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picBoxpreview.TabIndex = 11;
            this.picBoxpreview.TabStop = false;
            // 
            // LayRadiatorForms
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(416, 472);
            this.Controls.Add(this.tsLayButton);
            this.Controls.Add(this.picBoxpreview);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "LayRadiatorForms";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "散热器布置";
            this.Load += new System.EventHandler(this.LayRadiatorForms_Load);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.tsLayButton.ResumeLayout(false);
            this.tsLayButton.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxpreview)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #endregion
        /// <summary>
        /// Controls created in InitializeComponent; groupBox2 holds the offset, distance, tag and
        /// more-parameters controls.
        /// </summary>
        protected GroupBox groupBox2;
        protected PictureBox picBoxpreview;
        private GroupBox groupBox3;
        /// <summary>
        /// Offset text box; its text is read as metres by initEquipmentCoilParam.
        /// </summary>
        private Controls.HYTextBox hyTbOffSet;
        private Label label3;
        /// <summary>
        /// Holds the type names of the selected family, sorted by DisPlayFamilyType; its selected
        /// item is the type that is loaded.
        /// </summary>
        private ListBox lsbFamilyType;
        protected Button btnOk;
        protected Button btnCancel;
        protected Button btnMoreParameter;
        private CheckBox cbTag;
        private ToolStrip tsLayButton;
        private ToolStripButton tsbLayPoint;
        /// <summary>
        /// Clicking this button also opens the window-placement dialog via tsbLayWall_Click,
        /// besides being checked by tsLayButton_ItemClicked.
        /// </summary>
        private ToolStripButton tsbLayWall;
        /// <summary>
        /// Distance-to-wall text box; its text is read as millimetres by initEquipmentCoilParam.
        /// </summary>
        private Controls.HYTextBox hytbDistanceToWall;
        private System.Windows.Forms.Label label1;
    }
}
