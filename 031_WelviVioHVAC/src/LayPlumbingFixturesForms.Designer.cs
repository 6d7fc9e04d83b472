namespace WelviVio.HVAC
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;
    using WelviVio.Controls;
    using WelviVio.HVAC.Properties;
    using WelviVio.LIB;
    using WelviVio.Revit;
    using Autodesk.Revit.DB;

    public partial class LayPlumbingFixturesForms
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        protected GroupBox groupBox2;
        protected PictureBox picBoxpreview;
        private GroupBox groupBox3;
        private WelviVio.Controls.HYTextBox hyTbOffSet;
        private Label label3;
        private ListBox lsbFamilyType;
        protected Button btnOk;
        protected Button btnCancel;
        protected Button btnMoreParameter;
        private CheckBox cbTag;
        private CheckBox cbAngle;
        private HYTextBox hytbAngle;
        private Label label6;
        private ToolStrip tsLayButton;
        private ToolStripButton tsbLayPoint;
        private ToolStripButton tsbLayLine;
        private ToolStripButton tsbLayGrid;
        private ToolStripButton tsbLayRect;
        private ToolStripButton tsbLayMid;
        public int isOnFace;
        public ListItemPlane planeParameter;
        public FamilySymbol fs;
        private Document doc;
        public PlumbingFixturesParam plumbingFixturesPara;
        public LayAreaParameter layAreaParam;
        public LayLineParameter layLineParam;
        public LayMidParameter layMidParam;
        public int layType;
        private TreeNode treeSelectedNode;
        private WelviVio.DataModel.PlumbingDataReader plumbingDR;
        private HYPropertys hyPropertys;
        private WelviVio.DataModel.UserSetting us;
        private string[] name;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayPlumbingFixturesForms));
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbAngle = new System.Windows.Forms.CheckBox();
            this.cbTag = new System.Windows.Forms.CheckBox();
            this.hytbAngle = new WelviVio.Controls.HYTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.hyTbOffSet = new WelviVio.Controls.HYTextBox();
            this.btnMoreParameter = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lsbFamilyType = new System.Windows.Forms.ListBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.picBoxpreview = new System.Windows.Forms.PictureBox();
            this.tsLayButton = new System.Windows.Forms.ToolStrip();
            this.tsbLayPoint = new System.Windows.Forms.ToolStripButton();
            this.tsbLayLine = new System.Windows.Forms.ToolStripButton();
            this.tsbLayGrid = new System.Windows.Forms.ToolStripButton();
            this.tsbLayRect = new System.Windows.Forms.ToolStripButton();
            this.tsbLayMid = new System.Windows.Forms.ToolStripButton();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxpreview)).BeginInit();
            this.tsLayButton.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox2.Controls.Add(this.cbAngle);
            this.groupBox2.Controls.Add(this.cbTag);
            this.groupBox2.Controls.Add(this.hytbAngle);
            this.groupBox2.Controls.Add(this.label6);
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
            // cbAngle
            // 
            this.cbAngle.AutoSize = true;
            this.cbAngle.Location = new System.Drawing.Point(18, 62);
            this.cbAngle.Name = "cbAngle";
            this.cbAngle.Size = new System.Drawing.Size(15, 14);
            this.cbAngle.TabIndex = 25;
            this.cbAngle.UseVisualStyleBackColor = true;
            this.cbAngle.CheckedChanged += new System.EventHandler(this.cbAngle_CheckedChanged);
            // 
            // cbTag
            // 
            this.cbTag.AutoSize = true;
            this.cbTag.Location = new System.Drawing.Point(18, 89);
            this.cbTag.Name = "cbTag";
            this.cbTag.Size = new System.Drawing.Size(60, 16);
            this.cbTag.TabIndex = 22;
            this.cbTag.Text = "带标记";
            this.cbTag.UseVisualStyleBackColor = true;
            // 
            // hytbAngle
            // 
            this.hytbAngle.Efficacious = -1;
            this.hytbAngle.Enabled = false;
            this.hytbAngle.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hytbAngle.IsEmpty = false;
            this.hytbAngle.IsInputMinus = true;
            this.hytbAngle.IsInputPlus = false;
            this.hytbAngle.IsInt = WelviVio.Controls.NumberType.Double;
            this.hytbAngle.IsNumber = WelviVio.Controls.InputSelection.Number;
            this.hytbAngle.IsPositive = WelviVio.Controls.SymbolSelect.Negative;
            this.hytbAngle.IsRecord = false;
            this.hytbAngle.IsRemoveZero = true;
            this.hytbAngle.Location = new System.Drawing.Point(99, 58);
            this.hytbAngle.MostValue = new WelviVio.Controls.MostValue(0D, 0D);
            this.hytbAngle.Name = "hytbAngle";
            this.hytbAngle.Prefix = "";
            this.hytbAngle.Size = new System.Drawing.Size(73, 21);
            this.hytbAngle.TabIndex = 24;
            this.hytbAngle.Text = "30";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(40, 62);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 26;
            this.label6.Text = "旋转角度：";
            // 
            // hyTbOffSet
            // 
            this.hyTbOffSet.Efficacious = 2;
            this.hyTbOffSet.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hyTbOffSet.IsEmpty = false;
            this.hyTbOffSet.IsInputMinus = true;
            this.hyTbOffSet.IsInputPlus = false;
            this.hyTbOffSet.IsInt = WelviVio.Controls.NumberType.Integer;
            this.hyTbOffSet.IsNumber = WelviVio.Controls.InputSelection.Number;
            this.hyTbOffSet.IsPositive = WelviVio.Controls.SymbolSelect.Negative;
            this.hyTbOffSet.IsRecord = false;
            this.hyTbOffSet.IsRemoveZero = true;
            this.hyTbOffSet.Location = new System.Drawing.Point(99, 31);
            this.hyTbOffSet.MostValue = new WelviVio.Controls.MostValue(0D, 0D);
            this.hyTbOffSet.Name = "hyTbOffSet";
            this.hyTbOffSet.Prefix = "";
            this.hyTbOffSet.Size = new System.Drawing.Size(73, 21);
            this.hyTbOffSet.TabIndex = 0;
            this.hyTbOffSet.Text = "2.5";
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
            this.label3.Location = new System.Drawing.Point(22, 34);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(83, 12);
            this.label3.TabIndex = 17;
            this.label3.Text = "相对标高(m)：";
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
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
            this.lsbFamilyType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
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
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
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
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(329, 437);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // picBoxpreview
            // 
            this.picBoxpreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.picBoxpreview.BackColor = System.Drawing.Color.White;
            this.picBoxpreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picBoxpreview.Location = new System.Drawing.Point(14, 263);
            this.picBoxpreview.Name = "picBoxpreview";
            this.picBoxpreview.Size = new System.Drawing.Size(200, 161);
            this.picBoxpreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picBoxpreview.TabIndex = 11;
            this.picBoxpreview.TabStop = false;
            // 
            // tsLayButton
            // 
            this.tsLayButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.tsLayButton.Dock = System.Windows.Forms.DockStyle.None;
            this.tsLayButton.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsLayButton.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbLayPoint,
            this.tsbLayLine,
            this.tsbLayGrid,
            this.tsbLayRect,
            this.tsbLayMid});
            this.tsLayButton.Location = new System.Drawing.Point(14, 438);
            this.tsLayButton.Name = "tsLayButton";
            this.tsLayButton.Padding = new System.Windows.Forms.Padding(0);
            this.tsLayButton.Size = new System.Drawing.Size(117, 25);
            this.tsLayButton.TabIndex = 27;
            this.tsLayButton.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tsLayButton_ItemClicked);
            // 
            // tsbLayPoint
            // 
            this.tsbLayPoint.Checked = true;
            this.tsbLayPoint.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsbLayPoint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbLayPoint.Image = global::WelviVio.HVAC.Properties.Resources.laypoint;
            this.tsbLayPoint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLayPoint.Name = "tsbLayPoint";
            this.tsbLayPoint.Size = new System.Drawing.Size(23, 22);
            this.tsbLayPoint.Text = "toolStripButton1";
            this.tsbLayPoint.ToolTipText = "单个布置";
            // 
            // tsbLayLine
            // 
            this.tsbLayLine.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbLayLine.Image = global::WelviVio.HVAC.Properties.Resources.layline;
            this.tsbLayLine.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLayLine.Name = "tsbLayLine";
            this.tsbLayLine.Size = new System.Drawing.Size(23, 22);
            this.tsbLayLine.Text = "toolStripButton1";
            this.tsbLayLine.ToolTipText = "沿线布置";
            this.tsbLayLine.Click += new System.EventHandler(this.tsbLayLine_Click);
            // 
            // tsbLayGrid
            // 
            this.tsbLayGrid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbLayGrid.Image = global::WelviVio.HVAC.Properties.Resources.laygrid;
            this.tsbLayGrid.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLayGrid.Name = "tsbLayGrid";
            this.tsbLayGrid.Size = new System.Drawing.Size(23, 22);
            this.tsbLayGrid.Text = "toolStripButton1";
            this.tsbLayGrid.ToolTipText = "辅助线交点布置";
            // 
            // tsbLayRect
            // 
            this.tsbLayRect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbLayRect.Image = global::WelviVio.HVAC.Properties.Resources.layrect;
            this.tsbLayRect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLayRect.Name = "tsbLayRect";
            this.tsbLayRect.Size = new System.Drawing.Size(23, 22);
            this.tsbLayRect.Text = "toolStripButton1";
            this.tsbLayRect.ToolTipText = "矩形布置";
            this.tsbLayRect.Click += new System.EventHandler(this.tsbLayRect_Click);
            // 
            // tsbLayMid
            // 
            this.tsbLayMid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbLayMid.Image = global::WelviVio.HVAC.Properties.Resources.laymid;
            this.tsbLayMid.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbLayMid.Name = "tsbLayMid";
            this.tsbLayMid.Size = new System.Drawing.Size(23, 22);
            this.tsbLayMid.Text = "toolStripButton1";
            this.tsbLayMid.ToolTipText = "居中布置";
            this.tsbLayMid.Click += new System.EventHandler(this.tsbLayMid_Click);
            // 
            // LayPlumbingFixturesForms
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
            this.Name = "LayPlumbingFixturesForms";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "卫浴装置布置";
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBoxpreview)).EndInit();
            this.tsLayButton.ResumeLayout(false);
            this.tsLayButton.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// 用于显示族类型
        /// </summary>
        private TreeView treeView = new TreeView();

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public LayPlumbingFixturesForms()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 带参构造函数
        /// </summary>
        /// <param name="tv">传过来树形控件</param>
        public LayPlumbingFixturesForms(TreeView tv,Document doc)
        {
            InitializeComponent();

            plumbingDR = new WelviVio.DataModel.PlumbingDataReader(doc);

            initParameterSetting();

            treeView = tv;

            this.Controls.Add(treeView);
            initTreeView();
            this.doc = doc;

            //初始化族类型下拉框
            initFamilyTypeCB();
        }

        /// <summary>
        /// 初始化参数
        /// </summary>
        private void initParameterSetting()
        {
            us = new WelviVio.DataModel.UserSetting();
            hyTbOffSet.Text = us.GetValue("plumbingfixtures", "offset");
            hytbAngle.Text = us.GetValue("plumbingfixtures", "angle");

            try
            {
                cbTag.Checked = Convert.ToBoolean(us.GetValue("plumbingfixtures", "tag"));
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 初始化树形图
        /// </summary>
        private void initTreeView()
        {
            treeView.Location = new System.Drawing.Point(14, 16);
            treeView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            treeView.Width = 200;
            treeView.Height = 242;

            treeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(treeView_NodeMouseClick);
        }

        /// <summary>
        ///  初始化族类型下拉框
        /// </summary>
        private void initFamilyTypeCB()
        {
            WelviVio.DataModel.UserSetting us = new WelviVio.DataModel.UserSetting();
            name = us.GetValue("laysetting", "plumbingfixtures").Split('|');

            //初始化树形菜单
            if (name.Count() > 0)
            {
                TreeNode selectedNode = this.GetUserFamilyNode(name[0]);
                if (selectedNode != null)
                {
                    treeView.SelectedNode = selectedNode;
                }
                else if (treeView.Nodes != null && treeView.Nodes.Count > 0)
                {
                    TreeNode rootNode = treeView.Nodes[0];
                    selectedNode = TreeViewTools.GetFirstNode(rootNode);
                    treeView.SelectedNode = selectedNode;  //确保显示
                }
                this.DisPlayImgAndParameter(selectedNode);
            }

            //设置选中的族类型
            if (name.Count() > 1)
            {
                lsbFamilyType.SelectedItem = name[1];
            }
        }

        /// <summary>
        /// 获取用户设置的族文件夹的TreeNode
        /// </summary>
        /// <param name="name">文件夹名</param>
        /// <returns>TreeNode</returns>
        private TreeNode GetUserFamilyNode(string name)
        {
            TreeNode result = null;
            foreach (TreeNode node in this.treeView.Nodes)
            {
                result = TreeViewTools.GetSelectedNode(node, name);
                if (result != null)
                {
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// 树形控件鼠标单击事件
        /// </summary>
        protected void treeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            this.DisPlayImgAndParameter(e.Node);
        }

        /// <summary>
        /// 显示族类型图片
        /// </summary>
        /// <param name="treeNode">TreeNode</param>
        protected void DisPlayImgAndParameter(System.Windows.Forms.TreeNode treeNode)
        {
            try
            {
                if (treeNode != null && treeNode.Tag is SolneRio.DataManager.DbFamily)
                {
                    System.Drawing.Image treeImage = (treeNode.Tag as SolneRio.DataManager.DbFamily).Image;
                    this.picBoxpreview.Image = treeImage;
                    DisPlayFamilyType(treeNode);

                    //treeNode的Text不变，将TreeNode是否选中的依据改为鼠标左键是否点击
                    if (this.treeSelectedNode != null)
                    {
                        this.treeSelectedNode.BackColor = System.Drawing.Color.Transparent;
                        this.treeSelectedNode.ForeColor = System.Drawing.Color.Black;
                    }
                    this.treeSelectedNode = treeNode;
                    treeNode.BackColor = System.Drawing.Color.DodgerBlue;
                    treeNode.ForeColor = System.Drawing.Color.White;

                    //初始选中第一个项
                    if ((this.lsbFamilyType.SelectedItem == null) && (this.lsbFamilyType.Items.Count > 0))
                    {
                        this.lsbFamilyType.SelectedItem = this.lsbFamilyType.Items[0];
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 显示族类型
        /// </summary>
        /// <param name="treeNode">TreeNode</param>
        private void DisPlayFamilyType(TreeNode treeNode)
        {
            if (treeNode != null && treeNode.Tag is SolneRio.DataManager.DbFamily)
            {
                this.lsbFamilyType.Items.Clear();
                System.Collections.Generic.List<string> symbolNames = (treeNode.Tag as SolneRio.DataManager.DbFamily).Symbols;

                //将族名排序
                System.Collections.Generic.IComparer<string> scompare = new ListSortByNumber();
                symbolNames.Sort(scompare);

                foreach (string str in symbolNames)
                {
                    this.lsbFamilyType.Items.Add(str);
                }
            }
        }

        /// <summary>
        /// 参数设置，查看其他参数时用到
        /// </summary>
        private void GetFamilyTypeParameter()
        {
            SolneRio.DataManager.DbFamily dbFamily = this.treeSelectedNode.Tag as SolneRio.DataManager.DbFamily;
            string name = "";
            if (this.lsbFamilyType.SelectedItem != null)
            {
                name = this.lsbFamilyType.SelectedItem.ToString();
                System.Collections.Generic.List<SolneRio.DataManager.DbParameter> parameterList = new System.Collections.Generic.List<SolneRio.DataManager.DbParameter>();
                parameterList = plumbingDR.GetSymbolParameter(dbFamily, name);
                this.hyPropertys = new HYPropertys();
                int count = parameterList.Count;
                HYProperty[] parameter = new HYProperty[count];

                int inx = 0;
                foreach (SolneRio.DataManager.DbParameter item in parameterList)
                {
                    parameter[inx] = new HYProperty();
                    //最好也过滤掉长度是因为部件族 引起的
                    if (item != null && item.ParamDefinition != null && item.Value != null)
                    {
                        parameter[inx].Name = item.ParamDefinition.Name;
                        parameter[inx].Description = item.ParamDefinition.Name;
                        parameter[inx].Value = item.Value + " " + item.ParamDefinition.Unit;
                        parameter[inx].Category = "参数";
                        this.hyPropertys.Add(parameter[inx]);
                        inx++;
                    }
                }
            }
        }

        /// <summary>
        /// “放置”按钮的Click事件
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            UserSettingWrite();

            try
            {
                initEquipmentCoilParam();
                if ((lsbFamilyType.SelectedItem != null) && (treeSelectedNode != null) && lsbFamilyType.SelectedItem.ToString() != "")
                {
                    FamilyLoad();//加载族

                    InitLayType();//初始化布置方式

                    if (5 == isOnFace)//基于面的族，并且不是放置在凹槽内的
                    {
                        if ((0 != layType) && (Revit.RevitVersion.Version!="2012"))//非单个布置
                        {
                            MessageBox.Show("基于面设备的批量布置，不支持该Revit版本", "恒远提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        else//单个布置
                        {
                            SelectPlaneForm selectPlaneForm = new SelectPlaneForm(layType,hyTbOffSet.Text,doc);
                            DialogResult result = selectPlaneForm.ShowDialog();
                            if (DialogResult.OK == result)
                            {
                                this.planeParameter = selectPlaneForm.planeParam;
                            }
                            this.DialogResult = result;                         
                        }
                    }
                    else
                    {
                         //窗口关闭
                        this.DialogResult = DialogResult.OK;                                           
                    }
                }
                else
                {
                    MessageBox.Show("请选择族类型", "恒远提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "恒远提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// 毯体布置方式
        /// </summary>
        private void InitLayType()
        {
            // 点形式
            if (this.tsbLayPoint.CheckState == CheckState.Checked)
            {
                this.layType = 0;
                return;
            }

            //沿线布置
            if (this.tsbLayLine.CheckState == CheckState.Checked)
            {
                this.layType = 1;
                return;
            }

            //辅助线交点
            if (this.tsbLayGrid.CheckState == CheckState.Checked)
            {
                this.layType = 2;
                return;
            }

            //矩形布置
            if (this.tsbLayRect.CheckState == CheckState.Checked)
            {
                this.layType = 3;
                return;
            }

            //居中布置
            if (this.tsbLayMid.CheckState == CheckState.Checked)
            {
                this.layType = 4;
                return;
            }
        }

        /// <summary>
        /// 加载族
        /// </summary>
        private void FamilyLoad()
        {
            SolneRio.DataManager.DbFamily dbFamily = this.treeSelectedNode.Tag as SolneRio.DataManager.DbFamily;
            string name = this.lsbFamilyType.SelectedItem.ToString();
            SolneRio.DataManager.DbFamilySymbol dbFamilysymbol = plumbingDR.GetFamilySymbol(dbFamily, name);
            if (null != dbFamilysymbol)
            {
                this.fs = dbFamilysymbol.Create(doc,ref this.isOnFace);
                if (null == this.fs)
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
        /// 对用户设置进行写操作
        /// </summary>
        private void UserSettingWrite()
        {
            try
            {
                WelviVio.DataModel.UserSetting us = new WelviVio.DataModel.UserSetting();

                string path = "";
                if (this.treeSelectedNode != null && this.lsbFamilyType.SelectedItem != null && this.lsbFamilyType.SelectedItem.ToString() != "")
                {
                    path = this.treeSelectedNode.Text + "|" + this.lsbFamilyType.SelectedItem.ToString();
                    us.WriteValue("laysetting", "plumbingfixtures", path);
                }
                us.WriteValue("plumbingfixtures", "offset", hyTbOffSet.Text);
                us.WriteValue("plumbingfixtures", "angle", hytbAngle.Text);
                us.WriteValue("plumbingfixtures", "tag", cbTag.Checked.ToString());
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// 查看其他参数
        /// </summary> 
        private void btnMoreParameter_Click(object sender, EventArgs e)
        {
            if (lsbFamilyType.SelectedItem != null && this.lsbFamilyType.SelectedItem.ToString() != "")
            {
                this.GetFamilyTypeParameter();
                ParameterDisplayForm parameterForm = new ParameterDisplayForm(this.hyPropertys);
                parameterForm.ShowDialog();
            }
            else
            {
                MessageBox.Show("请选择族类型", "恒远提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }       

        /// <summary>
        /// 区域布置按钮单击事件
        /// </summary>
        private void btnLayArea_Click(object sender, EventArgs e)
        {
            if (lsbFamilyType.SelectedItem == null || treeSelectedNode == null || this.lsbFamilyType.SelectedItem.ToString() == "")
            {
                MessageBox.Show("请选择族类型", "恒远提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// 初始化设备盘管参数
        /// </summary>
        private void initEquipmentCoilParam()
        {
            this.plumbingFixturesPara = new PlumbingFixturesParam();

            this.plumbingFixturesPara.OffSet = Convert.ToDouble(hyTbOffSet.Text.Trim());
            this.plumbingFixturesPara.Tag = cbTag.Checked;
            if (hytbAngle.Enabled)
            {
                this.plumbingFixturesPara.Angle = Convert.ToDouble(hytbAngle.Text.Trim());
            }
        }

        /// <summary>
        /// 设置角度文本框是否可用
        /// </summary>
        private void cbAngle_CheckedChanged(object sender, EventArgs e)
        {
            if (this.cbAngle.Checked)
            {
                hytbAngle.Enabled = true;
            }
            else
            {
                hytbAngle.Enabled = false;
            }
        }

        /// <summary>
        /// ToolStrip单击盘管的布局方式
        /// </summary>
        private void tsLayButton_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            ToolStripItemCollection ts = this.tsLayButton.Items;
            foreach (var item in ts)
            {
                (item as ToolStripButton).CheckState = CheckState.Unchecked;
            }
            (e.ClickedItem as ToolStripButton).CheckState = CheckState.Checked;
        }


        /// <summary>
        /// 按线方式布置
        /// </summary>
        private void tsbLayLine_Click(object sender, EventArgs e)
        {
            LayAirTerminalLineForm layLineForm = new LayAirTerminalLineForm(us,"器具");
            layLineForm.ShowDialog();
            this.layLineParam = layLineForm.layLineParameter;
        }

        /// <summary>
        /// 矩形布置
        /// </summary>
        private void tsbLayRect_Click(object sender, EventArgs e)
        {
            LayAirTerminalAreaForm layAreaForm = new LayAirTerminalAreaForm(us, "器具");
            layAreaForm.ShowDialog();
            this.layAreaParam = layAreaForm.layAreaParameter;
        }

        /// <summary>
        /// 居中布置
        /// </summary>
        private void tsbLayMid_Click(object sender, EventArgs e)
        {
            LayAirTerminalMidForm layMidForm = new LayAirTerminalMidForm(us, "器具");
            layMidForm.ShowDialog();
            this.layMidParam = layMidForm.layMidParameter;
        } 
    }
}
