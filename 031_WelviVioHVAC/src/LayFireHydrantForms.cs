/*
 * A WinForms dialog for choosing a family and one of its types, setting a relative elevation and a
 * tag flag, and then loading that type into a Revit document. The three-argument constructor
 * restores saved settings from UserSetting under a section picked by the type name. It then embeds
 * the caller's TreeView and preselects the saved node and type. Displaying a node records it in
 * treeSelectedNode, and every later step reads the family from that field. On OK the dialog saves
 * settings, builds equipmentPara and loads the symbol into fs before closing, so callers read fs
 * and equipmentPara after a DialogResult of OK.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using WelviVio.LIB;
using WelviVio.DataModel;
using SolneRio.DataManager;
using Document = Autodesk.Revit.DB.Document;
using FamilySymbol = Autodesk.Revit.DB.FamilySymbol;

namespace WelviVio.HVAC
{
    public class LayFireHydrantForms : Form
    {
        /// <summary> 
        /// 必要的设计器变量。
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
        /// <summary>
        /// Assigned only by FamilyLoad, so it stays null unless OK succeeds.
        /// </summary>
        public FamilySymbol fs;
        /// <summary>
        /// The three-argument constructor replaces this with the caller's tree; the parameterless
        /// constructor keeps this empty one and never adds it to Controls.
        /// </summary>
        private TreeView treeView = new TreeView();
        private Document doc;
        /// <summary>
        /// Built on every OK click before the family is loaded, so it is set even when loading
        /// later fails.
        /// </summary>
        public WelviVio.LIB.EquipmentParam equipmentPara;
        private UserSetting userSetting = new UserSetting();
        /// <summary>
        /// The node last shown by DisPlayImgAndParameter; it is used to undo its highlight and as
        /// the source family for loading and parameter lookup.
        /// </summary>
        private TreeNode treeSelectedNode;
        /// <summary>
        /// Created only by the three-argument constructor, so it is null after the parameterless
        /// one.
        /// </summary>
        private PlumbingDataReader plumbDR;
        private WelviVio.Controls.HYPropertys hyPropertys;
        private string typeName = "消火栓";
        /// <summary>
        /// The saved "node text|type name" pair, split by initFamilyTypeCB.
        /// </summary>
        private string[] name;
        /// <summary>
        /// Disposes the designer container, if any, before the base form.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayFireHydrantForms));
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.cbTag = new System.Windows.Forms.CheckBox();
            this.hyTbOffSet = new WelviVio.Controls.HYTextBox();
            this.btnMoreParameter = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.lsbFamilyType = new System.Windows.Forms.ListBox();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.picBoxpreview = new System.Windows.Forms.PictureBox();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picBoxpreview)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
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
            // cbTag
            // 
            this.cbTag.AutoSize = true;
            this.cbTag.Location = new System.Drawing.Point(20, 71);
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
            this.hyTbOffSet.IsInt = WelviVio.Controls.NumberType.Float;
            this.hyTbOffSet.IsNumber = WelviVio.Controls.InputSelection.Bilateral;
            this.hyTbOffSet.IsPositive = WelviVio.Controls.SymbolSelect.None;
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
            this.btnMoreParameter.Location = new System.Drawing.Point(90, 68);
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
            this.groupBox3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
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
            this.lsbFamilyType.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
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
            // LayFireHydrantForms
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(416, 472);
            this.Controls.Add(this.picBoxpreview);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "LayFireHydrantForms";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "消火栓布置";
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBoxpreview)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion


        /// <summary>
        /// 初始化
        /// </summary>
        public LayFireHydrantForms()
        {
            // Builds only the designer layout; no document, data reader or tree is attached.
            InitializeComponent();
        }

        /// <summary>
        /// The settings section used for both the offset and tag values and the saved family
        /// selection.
        /// </summary>
        private string userSetName = "firehydrant";

        /// <summary>
        /// 初始化
        /// </summary>
        public LayFireHydrantForms(TreeView tv, Document doc, string typeName)
        {
            InitializeComponent();
            this.Text = typeName + "布置";
            // Only the exact text 消火栓 maps to firehydrant; any other type name uses watertanks.
            if (typeName == "消火栓")
            {
                userSetName = "firehydrant";
            }
            else
            {
                userSetName = "watertanks";
            }
            plumbDR = new PlumbingDataReader(doc);
            // Restoring settings overwrites the designer default offset of 2.5.
            initParameterSetting();

            treeView = tv;
            // The tree must be in place before initFamilyTypeCB, which searches it for the saved
            // node.
            this.Controls.Add(treeView);

            initTreeView();

            this.doc = doc;
            initFamilyTypeCB();
        }
        private void initParameterSetting()
        {
            hyTbOffSet.Text = userSetting.GetValue(userSetName, "offset");
            // Values are written as bool.ToString(), so "True" or "False" parse. Any other text
            // throws, is swallowed, and leaves the box unchecked.
            try
            {
                cbTag.Checked = Convert.ToBoolean(userSetting.GetValue(userSetName, "tag"));
            }
            catch (Exception)
            { 
            }
        }
        private void initTreeView()
        {
            treeView.Location = new System.Drawing.Point(14, 16);
            treeView.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
            treeView.Width = 200;
            // The tree spans y = 16 to 258, which puts it just above the preview box at y = 263.
            treeView.Height = 242;
            treeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(treeView_NodeMouseClick);

        }

        /// <summary>
        /// 初始化族类型列表
        /// </summary>
        private void initFamilyTypeCB()
        {
            // For a stored "Hydrant A|DN65", name[0] is "Hydrant A" and name[1] is "DN65". Split
            // returns at least one element, so the first branch runs whenever a value was read.
            name = userSetting.GetValue("laysetting", userSetName).Split(new char[] { '|' });
            if (name.Count() > 0)
            {

                TreeNode tn = getUserFamilyNode(name[0]);
                if (tn != null)
                {
                    treeView.SelectedNode = tn;
                }
                else {

                    // If the saved node is not found, the node GetFirstNode returns from the first
                    // root is used instead.
                    if (treeView.Nodes != null && treeView.Nodes.Count > 0)
                    {
                        TreeNode treeNoderoot = treeView.Nodes[0];
                        tn = WelviVio.LIB.TreeViewTools.GetFirstNode(treeNoderoot);
                        treeView.SelectedNode = tn;
                    }
                }
                // A null node is ignored by DisPlayImgAndParameter, leaving the list empty.
                DisPlayImgAndParameter(tn);
            }
            if (name.Count() > 1)
            {
                // This must follow DisPlayImgAndParameter, because that call refills the list and
                // selects its first type; this then selects the saved type.
                this.lsbFamilyType.SelectedItem = name[1];
            }
        }

        /// <summary>
        /// Searches each root in turn with GetSelectedNode and stops at the first match. It returns
        /// null when nothing matches or the tree has no nodes.
        /// </summary>
        private TreeNode getUserFamilyNode(string name)
        {
            TreeNode treeNode = null;
            if (treeView.Nodes != null && treeView.Nodes.Count > 0)
            {
                foreach (TreeNode treeNoderoot in treeView.Nodes)
                {
                    treeNode = WelviVio.LIB.TreeViewTools.GetSelectedNode(treeNoderoot, name);
                    if (treeNode != null) break;
                }
            }
            return treeNode;
        }

        /// <summary>
        /// 改变树的选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void treeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            DisPlayImgAndParameter(e.Node);
        }

        /// <summary>
        /// 面板显示
        /// </summary>
        protected void DisPlayImgAndParameter(TreeNode treeNode)
        {
            // Only nodes whose Tag is a DbFamily take effect; other nodes leave the image, list
            // and highlight unchanged. Any exception is swallowed.
            try
            {
                if (treeNode != null && treeNode.Tag is DbFamily)
                {
                    Image myImage = (treeNode.Tag as DbFamily).Image;
                    picBoxpreview.Image = myImage;
                    DisPlayFamilyType(treeNode);
                    // Restores the previous node's colours so only one node stays highlighted.
                    if (treeSelectedNode != null)
                    {
                        treeSelectedNode.BackColor = Color.Transparent;
                        treeSelectedNode.ForeColor = Color.Black;
                    }
                    treeSelectedNode = treeNode;
                    treeNode.BackColor = Color.DodgerBlue;
                    treeNode.ForeColor = Color.White;
                    // Clearing the list drops its selection, so after a refill the first type is
                    // chosen.
                    if (lsbFamilyType.SelectedItem == null && lsbFamilyType.Items.Count > 0)
                    {
                        lsbFamilyType.SelectedItem = lsbFamilyType.Items[0];
                    }
                }
            }
            catch (Exception)
            {

            }

        }
        private void DisPlayFamilyType(TreeNode treeNode)
        {
            // Clears the list and adds the family's symbol names, sorted with ListSortByNumber.
            if (treeNode != null && treeNode.Tag is SolneRio.DataManager.DbFamily)
            {
                lsbFamilyType.Items.Clear();
                List<string> symbolList = (treeNode.Tag as SolneRio.DataManager.DbFamily).Symbols;
                IComparer<string> myComparer = new ListSortByNumber();
                symbolList.Sort(myComparer);
                foreach (string strsymbol in symbolList)
                {
                    lsbFamilyType.Items.Add(strsymbol);
                }
            }
        }
        /// <summary>
        /// 获取类型的参数
        /// </summary>
        private void GetFamilyTypeParameter()
        {
            // Assumes treeSelectedNode is set. The type list is filled only within
            // DisPlayImgAndParameter, which also sets that field.
            DbFamily dbf = treeSelectedNode.Tag as DbFamily;
            string seleType = "";
            if (lsbFamilyType.SelectedItem != null)
            {
                seleType = lsbFamilyType.SelectedItem.ToString();
                List<DbParameter> paraList = new List<DbParameter>();
                paraList = plumbDR.GetSymbolParameter(dbf, seleType);
                hyPropertys = new WelviVio.Controls.HYPropertys();

                // The array holds one slot per parameter, but index advances only for entries with
                // a definition and a value. A skipped slot is reused by the next parameter, so
                // hyPropertys gets only the valid ones.
                int count = paraList.Count;
                WelviVio.Controls.HYProperty[] hpproperty = new WelviVio.Controls.HYProperty[count];
                int index = 0;
                foreach (DbParameter parameter in paraList)
                {
                    hpproperty[index] = new WelviVio.Controls.HYProperty();
                    if (parameter != null && parameter.ParamDefinition != null && parameter.Value != null)
                    {
                        hpproperty[index].Name = parameter.ParamDefinition.Name;
                        hpproperty[index].Description = parameter.ParamDefinition.Name;
                        // A value of 65 with unit "mm" becomes "65 mm".
                        hpproperty[index].Value = parameter.Value + " " + parameter.ParamDefinition.Unit;
                        hpproperty[index].Category = "参数";
                        hyPropertys.Add(hpproperty[index]);
                        index++;
                    }
                }

            }
        }

        /// <summary>
        /// 确定按钮
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            if (hyTbOffSet.Text.Trim() == "")
            {
                MessageBox.Show("参数不能为空", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            else
            {
                // Settings are saved before the type selection is validated, so they persist even
                // if loading then fails.
                UserSettingWrite();
                try
                {
                    initEquipmentCoilParam();
                    if (lsbFamilyType.SelectedItem != null && treeSelectedNode != null && lsbFamilyType.SelectedItem.ToString() != "")
                    {
                        FamilyLoad();
                        // The dialog closes with OK only after fs was loaded; on any failure it
                        // stays open.
                        DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        MessageBox.Show("请选择族类型", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

            }
        }
        private void FamilyLoad()
        {
            // Any failure is raised as an exception with a message, which btnOk_Click shows to the
            // user.
            DbFamily dbf = treeSelectedNode.Tag as DbFamily;
            string seleType = lsbFamilyType.SelectedItem.ToString();
            DbFamilySymbol symbol = plumbDR.GetFamilySymbol(dbf, seleType);
            if (symbol != null)
            {
                // Creates the FamilySymbol in doc from the library symbol; a null result is
                // treated as a load failure.
                fs = symbol.Create(doc);
                if (fs == null)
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
        /// 记录上次参数设置
        /// </summary>
        private void UserSettingWrite()
        {
            try
            {
                string seleName = "";
                // The pair is written only when a node and a non-empty type are chosen, in the
                // same "node|type" form initFamilyTypeCB splits. Offset and tag are written every
                // time, and any error is swallowed.
                if (treeSelectedNode != null && lsbFamilyType.SelectedItem != null && lsbFamilyType.SelectedItem.ToString() != "")
                {
                    seleName = treeSelectedNode.Text + "|" + lsbFamilyType.SelectedItem.ToString();
                    userSetting.WriteValue("laysetting", userSetName, seleName);
                }
                userSetting.WriteValue(userSetName, "offset", hyTbOffSet.Text);
                userSetting.WriteValue(userSetName, "tag", cbTag.Checked.ToString());
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// 获取族类型参数值
        /// </summary>
        private void btnMoreParameter_Click(object sender, EventArgs e)
        {
            // Parameters are rebuilt for the current selection each time before the display form
            // is shown modally.
            if (lsbFamilyType.SelectedItem != null && lsbFamilyType.SelectedItem.ToString() != "")
            {
                GetFamilyTypeParameter();
                ParameterDisplayForm pfs = new ParameterDisplayForm(hyPropertys);
                pfs.ShowDialog();
            }
            else
            {
                MessageBox.Show("请选择族类型", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// 区域布置
        /// </summary>
        private void btnLayArea_Click(object sender, EventArgs e)
        {
            // This handler only checks that a family node and a type are chosen, and shows a
            // prompt when they are not.
            if (lsbFamilyType.SelectedItem == null || treeSelectedNode == null || lsbFamilyType.SelectedItem.ToString() == "")
            {
                MessageBox.Show("请选择族类型", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
        }
        private void initEquipmentCoilParam()
        {
            equipmentPara = new WelviVio.LIB.EquipmentParam();
            // The trimmed offset text, in metres per the label, is parsed with the current
            // culture.
            equipmentPara.OffSet = Convert.ToDouble(hyTbOffSet.Text.Trim());
            equipmentPara.Tag = cbTag.Checked;

        }
    }
}
