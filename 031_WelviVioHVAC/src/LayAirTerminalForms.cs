/*
 * Shows a modal dialog for placing air terminals in a Revit document. The user picks a category in
 * the combo box, a family in a tree built by HVACDataReader and a type in the list box. The user
 * also enters offset, flow, speed, drop and an optional angle, and chooses a layout mode on the
 * tool strip. Construction reads saved settings from UserSetting and restores the last category,
 * family and type; the combo's change handler swaps in a freshly built tree. On 布置 the inputs are
 * saved back and parsed into airTerminalPara, a FamilySymbol is created into fs, and layType,
 * isOnFace and planeParameter are set before DialogResult closes the form for the caller to read
 * these public fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using Color = System.Drawing.Color;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit;
using Autodesk.Revit.DB;

using SolneRio.DataManager;
using DbFamily = SolneRio.DataManager.DbFamily;
using SolneRio;

using WelviVio.DataModel;
using WelviVio.Controls;
using DbParameter = SolneRio.DataManager.DbParameter;
using WelviVio.LIB;

namespace WelviVio.HVAC
{
    public  class LayAirTerminalForms : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        protected System.Windows.Forms.GroupBox groupBox2;
        protected PictureBox picBoxpreview;
        private GroupBox groupBox3;

        #region 参数的数据源


        /// <summary>
        /// Rebuilt by GetFamilyTypeParameter from the selected type's parameters and handed to
        /// ParameterDisplayForm; stays null until 查看更多参数 is first used with a type selected.
        /// </summary>
        HYPropertys hyPropertys;

        #endregion

        /// <summary>
        /// Set by FamilyLoad when 布置 gets past validation; stays null if the dialog closes any
        /// other way.
        /// </summary>
        public FamilySymbol fs = null;

        private WelviVio.Controls.HYTextBox hyTbDrop;
        private WelviVio.Controls.HYTextBox hyTbSpeed;
        private WelviVio.Controls.HYTextBox hyTbFlow;
        private WelviVio.Controls.HYTextBox hyTbOffSet;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private ListBox lsbFamilyType;
        protected System.Windows.Forms.Button btnOk;
        protected System.Windows.Forms.Button btnCancel;
        protected System.Windows.Forms.Button btnLayArea;
        private Label label1;
        private ComboBox cmbSystemType;
        protected System.Windows.Forms.Button btnMoreParameter;
        private CheckBox cbTag;
        /// <summary>
        /// Starts as an empty placeholder. cmbSystemType_SelectedIndexChanged replaces it with the
        /// tree returned by HVACDataReader, so layout and the click handler are reapplied through
        /// initTreeView after each swap.
        /// </summary>
        private System.Windows.Forms.TreeView treeView  = new System.Windows.Forms.TreeView();

        #region "参数"

        /// <summary>
        /// 族的放置类型，5 表示基于面
        /// </summary>
        public int isOnFace = 0;

        /// <summary>
        /// Revit的图形操作接口
        /// </summary>
        private Document doc = null;

        #endregion

        /// <summary>
        /// 区域布置器的参数
        /// </summary>
        public LayAreaParameter layAreaParam = null;
        /// <summary>
        /// 沿线布置器的参数
        /// </summary>
        public LayLineParameter layLineParam = null;
        /// <summary>
        /// 风口参数
        /// </summary>
        public AirTerminalParam airTerminalPara = null;

        /// <summary>
        /// 居中布置器的参数
        /// </summary>
        public LayMidParameter layMidParam = null;

        /// <summary>
        /// 面设备的布置类型 
        /// 0 点的方式布置
        /// 1 线的方式布置
        /// 2 网格的方式布置
        /// 3 矩形布置
        /// 4 居中布置
        /// </summary>
        public int layType = 0;

        /// <summary>
        /// 基于面布置的面参数
        /// </summary>
        public ListItemPlane planeParameter = null;

        #region "私有变量"
        private ToolStripContainer toolStripContainer1;
        private ToolStrip tsLayButton;
        private ToolStripButton tsbLayPoint;
        private ToolStripButton tsbLayLine;
        private ToolStripButton tsbLayGrid;
        private ToolStripButton tsbLayRect;
        private ToolStripButton tsbLayMid;
        /// <summary>
        /// 选中的节点
        /// </summary>
        private TreeNode treeSelectedNode = null;

        /// <summary>
        /// 族类型的数据读写
        /// </summary>
         HVACDataReader hvacDR = null;

         /// <summary>
         /// Passed to the three layout sub-dialogs; the methods that read or write settings create
         /// their own local UserSetting instead of using this field.
         /// </summary>
         UserSetting us = null;

        /// <summary>
        /// 当前值
        /// </summary>
        private string[] name;

        /// <summary>
        /// Enabled only while cbAngle is checked, and initAirTerminalParam reads it only then.
        /// </summary>
        HYTextBox hytbAngle;
        Label label6;
        CheckBox cbAngle;
        #endregion

        public LayAirTerminalForms()
        {
            // Builds the controls only; the data-loading steps of the other constructor do not run
            // here, so hvacDR and doc remain null.
            InitializeComponent();
        }
        public LayAirTerminalForms(System.Windows.Forms.TreeView tv, Document doc)
        {
            InitializeComponent();
            // The reader must exist before initFamilyTypeCB, which queries it for categories and
            // trees.
            this.hvacDR = new HVACDataReader(doc);
            // Runs after InitializeComponent so the text boxes exist; setting cbAngle.Checked here
            // raises cbAngle_CheckedChanged, which enables or disables the angle box.
            this.initParameterSetting();
            // Selecting the combo item inside this call raises cmbSystemType_SelectedIndexChanged,
            // which replaces treeView before the saved family is searched for.
            this.initFamilyTypeCB();
            this.Controls.Add(this.treeView);
            this.initTreeView();
            // doc is read only later, by FamilyLoad and by SelectPlaneForm in btnOk_Click, so
            // assigning it last does not affect the setup above.
            this.doc = doc;
        }

        /// <summary>
        /// 初始化参数设置
        /// </summary>
        private void initParameterSetting()
        {
            // Restores the values stored under the "airterminal" section by UserSettingWrite; the
            // text values are copied as stored, without parsing.
            UserSetting us = new UserSetting();

            this.hyTbOffSet.Text = us.GetValue("airterminal", "offset");
            this.hyTbFlow.Text = us.GetValue("airterminal", "flow");
            this.hyTbSpeed.Text = us.GetValue("airterminal", "speed");
            this.hyTbDrop.Text = us.GetValue("airterminal", "drop");
            this.hytbAngle.Text = us.GetValue("airterminal", "angle");
            // Convert.ToBoolean throws on text that is not a Boolean word such as True or False,
            // for example an empty value. The catch keeps the designer defaults, and a failure on
            // "tag" also skips reading "angletag".
            try
            {
                this.cbTag.Checked = Convert.ToBoolean(us.GetValue("airterminal", "tag"));
                this.cbAngle.Checked = Convert.ToBoolean(us.GetValue("airterminal", "angletag"));
            }
            catch (Exception)
            {
                
            }
            
        }

        /// <summary>
        /// 初始化树形目录
        /// </summary>
        private void initTreeView()
        {
            // Fixed placement at the top left above the preview picture; the anchors let it grow
            // with the form.
            this.treeView.Location = new System.Drawing.Point(14, 36);
            this.treeView.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
            this.treeView.Width = 200;
            this.treeView.Height = 222;
            // Needed after every tree swap, because each new TreeView arrives without this
            // handler.
            this.treeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.treeView_NodeMouseClick);
            

            // Expands only the root nodes; deeper levels keep their own state.
            foreach (System.Windows.Forms.TreeNode item in treeView.Nodes)
            {
                item.Expand();
            }
        }

        /// <summary>
        /// 初始化族类型的下拉框
        /// </summary>
        private void initFamilyTypeCB()
        {
            // "全部" is added first, at index 0; choosing it loads every family under "风口" instead
            // of a single category.
            this.cmbSystemType.Items.Add("全部");
            List<String> SortList = hvacDR.GetFamilySort("风口");
            foreach (string sort in SortList)
            {
                this.cmbSystemType.Items.Add(sort);
            }

            UserSetting us = new UserSetting();
            // The stored value has the form category|family node text|type, as written by
            // UserSettingWrite. For example "X|Y|Z" splits into three parts, while an empty value
            // gives one empty part, so only the category step below runs.
            this.name = us.GetValue("laysetting", "airterminal").Split('|');
            // Nothing saved yet (or a category no longer listed) starts on "全部".
            if (this.cmbSystemType.Items.Contains(this.name[0]))
            {
                // Assigning SelectedItem raises cmbSystemType_SelectedIndexChanged, so the tree is
                // rebuilt for this category before the family lookup below.
                this.cmbSystemType.SelectedItem = this.name[0];
            }
            else
            {
                this.cmbSystemType.SelectedItem = "全部";
            }
            if (this.name.Count() > 1)
            {
                // Searches the tree the combo handler just installed; when the saved family is not
                // found, the node reached by TreeViewTools.GetFirstNode from the first root is
                // used instead.
                TreeNode tempuTreeNode = GetUserFamilyNode(this.name[1]);
                if (tempuTreeNode != null)
                {
                    this.treeView.SelectedNode = tempuTreeNode;
                }
                else
                {
                    if (this.treeView.Nodes != null && this.treeView.Nodes.Count > 0)
                    {
                        TreeNode firstTreeNode = this.treeView.Nodes[0];
                        tempuTreeNode = TreeViewTools.GetFirstNode(firstTreeNode);
                        this.treeView.SelectedNode = tempuTreeNode;
                    }

                }
                // Fills the type list and highlights the node; a null node leaves everything
                // unchanged.
                DisPlayImgAndParameter(tempuTreeNode, ref this.treeSelectedNode);

            }
            if (this.name.Count() > 2)
            {
                // Replaces the first-item default that DisPlayImgAndParameter chose with the saved
                // type name.
                this.lsbFamilyType.SelectedItem = this.name[2];
            }
        }

        /// <summary>
        /// 取得节点
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private TreeNode GetUserFamilyNode(string name)
        {
            // Returns the match from the first root whose subtree TreeViewTools.GetSelectedNode
            // searches successfully, or null when no root matches.
            TreeNode userNode = null;
            foreach (TreeNode trNode in this.treeView.Nodes)
            {
                userNode = TreeViewTools.GetSelectedNode(trNode, name);
                if (userNode != null)
                {
                    break;
                }
            }

            return userNode;
        }

        /// <summary>
        /// 改变不同的风口类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbSystemType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores null or empty selections; a new tree is installed only when the reader
            // returns one, otherwise the current tree and type list stay.
            if (this.cmbSystemType.SelectedItem != null && "" != this.cmbSystemType.SelectedItem.ToString())
            {
                TreeView tvTemp = null;
                if ("全部" == this.cmbSystemType.SelectedItem.ToString() || "" == this.cmbSystemType.SelectedItem.ToString())
                {
                    tvTemp = hvacDR.GetFamilyAllInfoTree("风口");
                }
                else
                {
                    tvTemp = hvacDR.GetFamilyAllInfoTree(this.cmbSystemType.SelectedItem.ToString());
                }

                if (tvTemp != null)
                {
                    // The old control is removed before the new one is added, so the form holds a
                    // single tree; the type list is cleared because its entries belonged to the
                    // previous tree's family.
                    this.Controls.Remove(this.treeView);
                    this.treeView = tvTemp;
                    this.Controls.Add(this.treeView);
                    this.initTreeView();
                    this.lsbFamilyType.Items.Clear();
                }
            }

        }

        /// <summary>
        /// 单击树节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void treeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // treeSelectedNode is passed by ref so the helper can move the highlight from the
            // previous node to this one.
            DisPlayImgAndParameter(e.Node, ref this.treeSelectedNode);
        }
         
        /// <summary>
        /// 展示选择的族的类型和图片
        /// </summary>
        /// <param name="treeNode"></param>
        /// <param name="tSelectedNode"></param>
        protected  void DisPlayImgAndParameter(TreeNode treeNode, ref TreeNode tSelectedNode)
        {
            // Only nodes tagged with a DbFamily count as families; category nodes and null leave
            // the preview, list and highlight unchanged, and any exception is swallowed.
            try
            {
                if (treeNode != null)
                {
                    if (treeNode.Tag is DbFamily)
                    {
                        Image img = (treeNode.Tag as DbFamily).Image;
                        this.picBoxpreview.Image = img;
                        this.DisPlayFamilyType(treeNode);
                        // Restores the previous node's colours so only one node is highlighted at
                        // a time.
                        if (tSelectedNode != null)
                        {
                            tSelectedNode.BackColor = Color.Transparent;
                            tSelectedNode.ForeColor = Color.Black;
                        }

                        tSelectedNode = treeNode;
                        treeNode.BackColor = Color.DodgerBlue;
                        treeNode.ForeColor = Color.White;


                        // After DisPlayFamilyType clears the list nothing is selected, so the
                        // first type gets selected whenever the family has one.
                        if (this.lsbFamilyType.SelectedItem == null && this.lsbFamilyType.Items.Count > 0)
                        {
                            this.lsbFamilyType.SelectedItem = this.lsbFamilyType.Items[0];
                        }
                    }
                }

            }
            catch (System.Exception e)
            { }
        }

        /// <summary>
        /// 展现族的类型
        /// </summary>
        /// <param name="treeNode"></param>
        private void DisPlayFamilyType(TreeNode treeNode)
        {
            if (treeNode != null)
            {
                if (treeNode.Tag is DbFamily)
                {
                    // The list is refilled from the family's Symbols, ordered by ListSortByNumber;
                    // Sort reorders the list object that Symbols returned.
                    this.lsbFamilyType.Items.Clear();
                    List<string> list = (treeNode.Tag as DbFamily).Symbols;
                    IComparer<string> comparer = new ListSortByNumber();
                    list.Sort(comparer);

                    foreach (string item in list)
                    {
                        this.lsbFamilyType.Items.Add(item);
                    }
                }
            }
        }

        /// <summary>
        /// 变化族类型后参数不变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lsbFamilyType_SelectedIndexChanged(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// 取得族类型的参数
        /// </summary>
        private void GetFamilyTypeParameter()
        {
            // Called only from btnMoreParameter_Click after it has checked the type selection;
            // treeSelectedNode must already point at a family node.
            DbFamily dbfamily = this.treeSelectedNode.Tag as DbFamily;
            string Symbol = "";
            if (this.lsbFamilyType.SelectedItem != null)
            {
                Symbol = this.lsbFamilyType.SelectedItem.ToString();
                List<DbParameter> listPara = new List<DbParameter>();
                listPara = hvacDR.GetSymbolParameter(dbfamily, Symbol);              
                this.hyPropertys = new WelviVio.Controls.HYPropertys();

                int count = listPara.Count;
                WelviVio.Controls.HYProperty[] HYpropertys = new WelviVio.Controls.HYProperty[count];
                // index advances only for kept parameters, so skipped ones (null, no definition,
                // blank value) leave later array slots unused. Each kept entry is shown as value
                // and unit under the category 参数; for example, Value 300 with Unit mm gives "300
                // mm".
                int index = 0;
                foreach (DbParameter p in listPara)
                {
                    HYpropertys[index] = new HYProperty();
                    if (null != p && null != p.ParamDefinition && null != p.Value && "" != p.Value.ToString().Trim())
                    {
                        HYpropertys[index].Name = p.ParamDefinition.Name;
                        HYpropertys[index].Description = p.ParamDefinition.Name;
                        HYpropertys[index].Value = p.Value + " " + p.ParamDefinition.Unit;
                        HYpropertys[index].Category = "参数";
                        this.hyPropertys.Add(HYpropertys[index]);
                        index++;

                    }
                }
            }
        }

        /// <summary>
        /// 单点布置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Every numeric box must be non-blank, including the angle box while it is disabled.
            if (this.hyTbOffSet.Text.Trim() == "" || this.hyTbFlow.Text.Trim() == "" || this.hyTbSpeed.Text.Trim() == ""
                || this.hyTbDrop.Text.Trim() == "" || this.hytbAngle.Text.Trim()=="")
            {
                MessageBox.Show("所有参数均不能为空", "天工提示", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return;
            }
            // Settings are saved before the values are parsed, so they are kept even if a later
            // step fails.
            this.UserSettingWrite();
            initAirTerminalParam();
            try
            {
                // Needs both a family node and a non-empty type; otherwise the user is prompted
                // and the dialog stays open.
                if (this.lsbFamilyType.SelectedItem != null && this.treeSelectedNode != null && "" != this.lsbFamilyType.SelectedItem.ToString())
                {
                    //族的加载
                    this.FamilyLoad();
                    // FamilyLoad must run before the isOnFace test, since CreateFamilySymbol sets
                    // isOnFace through its ref argument.
                    this.InitLayType();
                    //基于面的设备的布置
                    if (5 == isOnFace)
                    {
                        // For face-based families, any layout other than single point (layType 0)
                        // is refused unless RevitVersion.Version is "2012".
                        if (layType != 0 && WelviVio.Revit.RevitVersion.Version != "2012")
                        {
                            MessageBox.Show("基于面设备的批量布置，不支持当前Revit版本", "天工提示", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                            return;
                        }
                        SelectPlaneForm selectPlaneForm = new SelectPlaneForm(layType, this.hyTbOffSet.Text, doc);
                        DialogResult dr = selectPlaneForm.ShowDialog();
                        if (DialogResult.OK == dr)
                        {
                            this.planeParameter = selectPlaneForm.planeParam;
                        }
                        // This dialog closes with the plane dialog's result, so cancelling plane
                        // selection also cancels here and planeParameter keeps its earlier value.
                        this.DialogResult = dr;
                    }
                    else
                    {
                        this.DialogResult = DialogResult.OK;
                    }


                }
                else
                {
                    MessageBox.Show("请选择族类型", "天工提示", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                // Failures from family loading or the plane dialog are reported here and leave the
                // dialog open.
                System.Windows.Forms.MessageBox.Show(ex.Message, "天工提示", MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }


        /// <summary>
        /// 取得布置类型
        /// 单点  线  居中  网格
        /// </summary>
        private void InitLayType()
        {
            // The first checked button in tool strip order wins; if none is checked, layType keeps
            // its previous value. The designer checks tsbLayPoint, so the default is 0.
            if (this.tsbLayPoint.CheckState == CheckState.Checked)
            {
                this.layType = 0;
            }
            else if (this.tsbLayLine.CheckState == CheckState.Checked)
            {
                this.layType = 1;
            }
            else if (this.tsbLayGrid.CheckState == CheckState.Checked)
            {
                this.layType = 2;
            }
            else if(this.tsbLayRect.CheckState==CheckState.Checked)
            {
                this.layType =3;
            }
            else if (this.tsbLayMid.CheckState == CheckState.Checked)
            {
                this.layType =4;
            }

        }

        /// <summary>
        /// 族的加载
        /// </summary>
        private void FamilyLoad()
        {
            //重新制作族
            DbFamily df = this.treeSelectedNode.Tag as DbFamily;
            // The selected type name and this document are handed to the family's type table to
            // build the symbol.
            string SymbolType = this.lsbFamilyType.SelectedItem.ToString();
            // The ref value lands in isOnFace; 5 marks a face-based family.
            this.fs = df.Database.TypeTable.CreateFamilySymbol(df, SymbolType, this.doc, ref isOnFace);
        }

        /// <summary>
        /// 风口布置用户设置的存储
        /// </summary>
        private void UserSettingWrite()
        {
            try
            {

                // Each value goes under the "airterminal" section that initParameterSetting reads
                // back; Checked states are stored with bool.ToString, which Convert.ToBoolean
                // accepts.
                UserSetting us = new UserSetting();
                string name = "";

                if (null != treeSelectedNode && null != this.lsbFamilyType.SelectedItem && "" != this.lsbFamilyType.SelectedItem.ToString())
                {
                    // Written only when a family node and a type are selected, in the
                    // category|family|type form that initFamilyTypeCB splits; the catch swallows
                    // any write failure.
                    name = cmbSystemType.SelectedItem.ToString() + "|" + this.treeSelectedNode.Text + "|" + this.lsbFamilyType.SelectedItem.ToString();
                    us.WriteValue("laysetting", "airterminal", name);
                }
                us.WriteValue("airterminal", "offset", this.hyTbOffSet.Text);
                us.WriteValue("airterminal", "flow", this.hyTbFlow.Text);
                us.WriteValue("airterminal", "speed", this.hyTbSpeed.Text);
                us.WriteValue("airterminal", "drop", this.hyTbDrop.Text);
                us.WriteValue("airterminal", "angle", this.hytbAngle.Text);
                us.WriteValue("airterminal", "tag", this.cbTag.Checked.ToString());
                us.WriteValue("airterminal", "angletag", this.cbAngle.Checked.ToString());
            }
            catch (System.Exception e)
            { }
        }

        /// <summary>
        /// 查看更多参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnMoreParameter_Click(object sender, System.EventArgs e)
        {
            // Shows the parameter table only with a type selected; otherwise the user is prompted.
            if (this.lsbFamilyType.SelectedItem != null && "" != this.lsbFamilyType.SelectedItem.ToString())
            {
                this.GetFamilyTypeParameter();
                ParameterDisplayForm pdf = new ParameterDisplayForm(this.hyPropertys);
                pdf.ShowDialog();
            }
            else
            {
                MessageBox.Show("请选择族类型", "天工提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return;
            }
        }


        /// <summary>
        /// 区域布置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLayArea_Click(object sender, EventArgs e)
        {
            // The designer hides the 区域布置 button, and this handler only checks the selection.
            if (this.lsbFamilyType.SelectedItem == null || this.treeSelectedNode == null || "" == this.lsbFamilyType.SelectedItem.ToString())
            {
                MessageBox.Show("请选择族类型", "天工提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// 初始化风口参数
        /// </summary>
        private void initAirTerminalParam()
        {
            this.airTerminalPara = new AirTerminalParam();
            this.airTerminalPara.OffSet =Convert.ToDouble(this.hyTbOffSet.Text.Trim());
            this.airTerminalPara.Flow = Convert.ToDouble(this.hyTbFlow.Text.Trim());
            this.airTerminalPara.Speed = Convert.ToDouble(this.hyTbSpeed.Text.Trim());
            this.airTerminalPara.Drop = Convert.ToDouble(this.hyTbDrop.Text.Trim());
            if (this.hytbAngle.Enabled)
            {
                this.airTerminalPara.Angle = Convert.ToDouble(this.hytbAngle.Text.Trim());
            }
            
            this.airTerminalPara.Tag = cbTag.Checked;
        }
        /// <summary>
        /// toolStrip单击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsLayButton_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Acts as a radio group: every button is cleared and the clicked one is checked, which
            // InitLayType relies on. The loop casts each item, so the strip must hold only
            // ToolStripButton items.
            ToolStripItemCollection toolItems = this.tsLayButton.Items;
            foreach (ToolStripButton button in toolItems)
            {
                button.CheckState = CheckState.Unchecked;
            }
            (e.ClickedItem as ToolStripButton).CheckState = CheckState.Checked;
            
        }

        /// <summary>
        /// 区域布置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbLayRect_Click(object sender, EventArgs e)
        {
            // The returned parameter is stored whatever the sub-dialog's result; the grid button
            // has no Click handler and opens no sub-dialog.
            LayAirTerminalAreaForm layDevAreaForm = new LayAirTerminalAreaForm(this.us,"风口");
            layDevAreaForm.ShowDialog();
            layAreaParam = layDevAreaForm.layAreaParameter;

        }
        
        /// <summary>
        /// 沿线布置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbLayLine_Click(object sender, EventArgs e)
        {
            // Same pattern for line layout: layLineParam takes the sub-dialog's layLineParameter
            // after it closes.
            LayAirTerminalLineForm layAirTerminalLineForm = new LayAirTerminalLineForm(this.us,"风口");
            layAirTerminalLineForm.ShowDialog();
            layLineParam = layAirTerminalLineForm.layLineParameter;
        }
        /// <summary>
        /// 居中布置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbLayMid_Click(object sender, EventArgs e)
        {
            // Same pattern for centred layout, storing into layMidParam.
            LayAirTerminalMidForm layAirTerminalMidForm = new LayAirTerminalMidForm(this.us,"风口");
            layAirTerminalMidForm.ShowDialog();
            layMidParam = layAirTerminalMidForm.layMidParameter;
        }

        /// <summary>
        /// 单个布置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbLayPoint_Click(object sender, EventArgs e)
        {
        }

        private void cbAngle_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the angle box editable only while the checkbox is ticked; this also runs when
            // initParameterSetting restores the saved state.
            if (this.cbAngle.Checked)
            {
                this.hytbAngle.Enabled = true;
            }
            else
            {
                this.hytbAngle.Enabled = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components holds designer-created components and is disposed only on explicit
            // disposal.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the controls with these defaults: tsbLayPoint is checked (layType 0) and
        /// hytbAngle is disabled until cbAngle is ticked. btnLayArea is hidden, btnOk is the
        /// AcceptButton so Enter runs btnOk_Click, and btnCancel carries DialogResult.Cancel so it
        /// closes the dialog without a handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayAirTerminalForms));
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbTag = new System.Windows.Forms.CheckBox();
            this.hyTbDrop = new WelviVio.Controls.HYTextBox();
            this.hyTbSpeed = new WelviVio.Controls.HYTextBox();
            this.hyTbFlow = new WelviVio.Controls.HYTextBox();
            this.hyTbOffSet = new WelviVio.Controls.HYTextBox();
            this.btnMoreParameter = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lsbFamilyType = new System.Windows.Forms.ListBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnLayArea = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbSystemType = new System.Windows.Forms.ComboBox();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.tsLayButton = new System.Windows.Forms.ToolStrip();
            this.tsbLayPoint = new System.Windows.Forms.ToolStripButton();
            this.tsbLayLine = new System.Windows.Forms.ToolStripButton();
            this.tsbLayGrid = new System.Windows.Forms.ToolStripButton();
            this.tsbLayRect = new System.Windows.Forms.ToolStripButton();
            this.tsbLayMid = new System.Windows.Forms.ToolStripButton();
            this.picBoxpreview = new System.Windows.Forms.PictureBox();
            this.label6 = new System.Windows.Forms.Label();
            this.hytbAngle = new WelviVio.Controls.HYTextBox();
            this.cbAngle = new System.Windows.Forms.CheckBox();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.tsLayButton.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxpreview)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.groupBox2.Controls.Add(this.cbAngle);
            this.groupBox2.Controls.Add(this.cbTag);
            this.groupBox2.Controls.Add(this.hytbAngle);
            this.groupBox2.Controls.Add(this.hyTbDrop);
            this.groupBox2.Controls.Add(this.hyTbSpeed);
            this.groupBox2.Controls.Add(this.hyTbFlow);
            this.groupBox2.Controls.Add(this.hyTbOffSet);
            this.groupBox2.Controls.Add(this.btnMoreParameter);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Location = new System.Drawing.Point(226, 241);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(185, 183);
            this.groupBox2.TabIndex = 11;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "参数设置";
            // 
            // cbTag
            // 
            this.cbTag.AutoSize = true;
            this.cbTag.Location = new System.Drawing.Point(18, 158);
            this.cbTag.Name = "cbTag";
            this.cbTag.Size = new System.Drawing.Size(60, 16);
            this.cbTag.TabIndex = 22;
            this.cbTag.Text = "带标记";
            this.cbTag.UseVisualStyleBackColor = true;
            // 
            // hyTbDrop
            // 
            this.hyTbDrop.Efficacious = -1;
            this.hyTbDrop.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hyTbDrop.IsEmpty = false;
            this.hyTbDrop.IsInputMinus = true;
            this.hyTbDrop.IsInputPlus = false;
            this.hyTbDrop.IsInt = WelviVio.Controls.NumberType.NoInt;
            this.hyTbDrop.IsNumber = WelviVio.Controls.InputSelection.OnlyNumber;
            this.hyTbDrop.IsPositive = WelviVio.Controls.SymbolSelect.Both;
            this.hyTbDrop.IsRecord = false;
            this.hyTbDrop.IsRemoveZero = true;
            this.hyTbDrop.Location = new System.Drawing.Point(106, 98);
            this.hyTbDrop.MostValue = new WelviVio.Controls.MostValue(0,0);
            this.hyTbDrop.Name = "hyTbDrop";
            this.hyTbDrop.Prefix = "";
            this.hyTbDrop.Size = new System.Drawing.Size(73, 21);
            this.hyTbDrop.TabIndex = 3;
            this.hyTbDrop.Text = "50";
            // 
            // hyTbSpeed
            // 
            this.hyTbSpeed.Efficacious = -1;
            this.hyTbSpeed.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hyTbSpeed.IsEmpty = false;
            this.hyTbSpeed.IsInputMinus = true;
            this.hyTbSpeed.IsInputPlus = false;
            this.hyTbSpeed.IsInt = WelviVio.Controls.NumberType.NoInt;
            this.hyTbSpeed.IsNumber = WelviVio.Controls.InputSelection.OnlyNumber;
            this.hyTbSpeed.IsPositive = WelviVio.Controls.SymbolSelect.Both;
            this.hyTbSpeed.IsRecord = false;
            this.hyTbSpeed.IsRemoveZero = true;
            this.hyTbSpeed.Location = new System.Drawing.Point(106, 71);
            this.hyTbSpeed.MostValue = new WelviVio.Controls.MostValue(0,0);
            this.hyTbSpeed.Name = "hyTbSpeed";
            this.hyTbSpeed.Prefix = "";
            this.hyTbSpeed.Size = new System.Drawing.Size(73, 21);
            this.hyTbSpeed.TabIndex = 2;
            this.hyTbSpeed.Text = "2.5";
            // 
            // hyTbFlow
            // 
            this.hyTbFlow.Efficacious = -1;
            this.hyTbFlow.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hyTbFlow.IsEmpty = false;
            this.hyTbFlow.IsInputMinus = true;
            this.hyTbFlow.IsInputPlus = false;
            this.hyTbFlow.IsInt = WelviVio.Controls.NumberType.NoInt;
            this.hyTbFlow.IsNumber = WelviVio.Controls.InputSelection.OnlyNumber;
            this.hyTbFlow.IsPositive = WelviVio.Controls.SymbolSelect.Both;
            this.hyTbFlow.IsRecord = false;
            this.hyTbFlow.IsRemoveZero = true;
            this.hyTbFlow.Location = new System.Drawing.Point(106, 46);
            this.hyTbFlow.MostValue = new WelviVio.Controls.MostValue(0,0);
            this.hyTbFlow.Name = "hyTbFlow";
            this.hyTbFlow.Prefix = "";
            this.hyTbFlow.Size = new System.Drawing.Size(73, 21);
            this.hyTbFlow.TabIndex = 1;
            this.hyTbFlow.Text = "500";
            // 
            // hyTbOffSet
            // 
            this.hyTbOffSet.Efficacious = 2;
            this.hyTbOffSet.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hyTbOffSet.IsEmpty = false;
            this.hyTbOffSet.IsInputMinus = true;
            this.hyTbOffSet.IsInputPlus = false;
            this.hyTbOffSet.IsInt = WelviVio.Controls.NumberType.Int;
            this.hyTbOffSet.IsNumber = WelviVio.Controls.InputSelection.OnlyNumber;
            this.hyTbOffSet.IsPositive = WelviVio.Controls.SymbolSelect.NoPositive;
            this.hyTbOffSet.IsRecord = false;
            this.hyTbOffSet.IsRemoveZero = true;
            this.hyTbOffSet.Location = new System.Drawing.Point(106, 20);
            this.hyTbOffSet.MostValue = new WelviVio.Controls.MostValue(0,0);
            this.hyTbOffSet.Name = "hyTbOffSet";
            this.hyTbOffSet.Prefix = "";
            this.hyTbOffSet.Size = new System.Drawing.Size(73, 21);
            this.hyTbOffSet.TabIndex = 0;
            this.hyTbOffSet.Text = "2.5";
            // 
            // btnMoreParameter
            // 
            this.btnMoreParameter.Location = new System.Drawing.Point(90, 154);
            this.btnMoreParameter.Name = "btnMoreParameter";
            this.btnMoreParameter.Size = new System.Drawing.Size(89, 23);
            this.btnMoreParameter.TabIndex = 4;
            this.btnMoreParameter.Text = "查看更多参数";
            this.btnMoreParameter.UseVisualStyleBackColor = true;
            this.btnMoreParameter.Click += new System.EventHandler(this.btnMoreParameter_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(23, 101);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(89, 12);
            this.label5.TabIndex = 21;
            this.label5.Text = "局部阻力(Pa)：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(17, 74);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(95, 12);
            this.label4.TabIndex = 19;
            this.label4.Text = "风口风速(m/s)：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(29, 23);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(83, 12);
            this.label3.TabIndex = 17;
            this.label3.Text = "相对标高(m)：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 49);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(107, 12);
            this.label2.TabIndex = 15;
            this.label2.Text = "风口风量(m^3/h)：";
            // 
            // groupBox3
            // 
            this.groupBox3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.groupBox3.Controls.Add(this.lsbFamilyType);
            this.groupBox3.Location = new System.Drawing.Point(226, 9);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(185, 226);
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
            this.lsbFamilyType.Size = new System.Drawing.Size(172, 196);
            this.lsbFamilyType.TabIndex = 9;
            this.lsbFamilyType.SelectedIndexChanged += new System.EventHandler(this.lsbFamilyType_SelectedIndexChanged);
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
            // btnLayArea
            // 
            this.btnLayArea.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnLayArea.Location = new System.Drawing.Point(165, 437);
            this.btnLayArea.Name = "btnLayArea";
            this.btnLayArea.Size = new System.Drawing.Size(75, 23);
            this.btnLayArea.TabIndex = 5;
            this.btnLayArea.Text = "区域布置";
            this.btnLayArea.UseVisualStyleBackColor = true;
            this.btnLayArea.Visible = false;
            this.btnLayArea.Click += new System.EventHandler(this.btnLayArea_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 18;
            this.label1.Text = "风口类型：";
            // 
            // cmbSystemType
            // 
            this.cmbSystemType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSystemType.FormattingEnabled = true;
            this.cmbSystemType.Location = new System.Drawing.Point(78, 9);
            this.cmbSystemType.Name = "cmbSystemType";
            this.cmbSystemType.Size = new System.Drawing.Size(132, 20);
            this.cmbSystemType.TabIndex = 17;
            this.cmbSystemType.SelectedIndexChanged += new System.EventHandler(this.cmbSystemType_SelectedIndexChanged);
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(150, 2);
            this.toolStripContainer1.Location = new System.Drawing.Point(14, 434);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(150, 27);
            this.toolStripContainer1.TabIndex = 19;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.tsLayButton);
            this.toolStripContainer1.TopToolStripPanel.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            // 
            // tsLayButton
            // 
            this.tsLayButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.tsLayButton.Dock = System.Windows.Forms.DockStyle.None;
            this.tsLayButton.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsLayButton.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbLayPoint,
            this.tsbLayLine,
            this.tsbLayGrid,
            this.tsbLayRect,
            this.tsbLayMid});
            this.tsLayButton.Location = new System.Drawing.Point(3, 0);
            this.tsLayButton.Name = "tsLayButton";
            this.tsLayButton.Padding = new System.Windows.Forms.Padding(0);
            this.tsLayButton.Size = new System.Drawing.Size(117, 25);
            this.tsLayButton.TabIndex = 0;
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
            this.tsbLayPoint.Click += new System.EventHandler(this.tsbLayPoint_Click);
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
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(47, 129);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 23;
            this.label6.Text = "旋转角度：";
            // 
            // hytbAngle
            // 
            this.hytbAngle.Efficacious = -1;
            this.hytbAngle.Enabled = false;
            this.hytbAngle.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.hytbAngle.IsEmpty = false;
            this.hytbAngle.IsInputMinus = true;
            this.hytbAngle.IsInputPlus = false;
            this.hytbAngle.IsInt = WelviVio.Controls.NumberType.NoInt;
            this.hytbAngle.IsNumber = WelviVio.Controls.InputSelection.OnlyNumber;
            this.hytbAngle.IsPositive = WelviVio.Controls.SymbolSelect.NoPositive;
            this.hytbAngle.IsRecord = false;
            this.hytbAngle.IsRemoveZero = true;
            this.hytbAngle.Location = new System.Drawing.Point(106, 125);
            this.hytbAngle.MostValue = new WelviVio.Controls.MostValue(0,0);
            this.hytbAngle.Name = "hytbAngle";
            this.hytbAngle.Prefix = "";
            this.hytbAngle.Size = new System.Drawing.Size(73, 21);
            this.hytbAngle.TabIndex = 3;
            this.hytbAngle.Text = "30";
            // 
            // cbAngle
            // 
            this.cbAngle.AutoSize = true;
            this.cbAngle.Location = new System.Drawing.Point(25, 129);
            this.cbAngle.Name = "cbAngle";
            this.cbAngle.Size = new System.Drawing.Size(15, 14);
            this.cbAngle.TabIndex = 22;
            this.cbAngle.UseVisualStyleBackColor = true;
            this.cbAngle.CheckedChanged += new System.EventHandler(this.cbAngle_CheckedChanged);
            // 
            // LayAirTerminalForms
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(416, 472);
            this.Controls.Add(this.toolStripContainer1);
            this.Controls.Add(this.picBoxpreview);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cmbSystemType);
            this.Controls.Add(this.btnLayArea);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "LayAirTerminalForms";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "风口布置";
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.tsLayButton.ResumeLayout(false);
            this.tsLayButton.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxpreview)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
