/*
 * Lets the user pick an equipment family and one of its types from a family tree, shows the
 * family's preview image and sorted type names, and on confirm loads the chosen type into the
 * Revit document. The constructor fills the offset box and tag checkbox from saved settings,
 * attaches the tree view passed in, and restores the last selection from a saved "node|type"
 * string. Clicking a node fills the type list and moves the highlight, and treeSelectedNode
 * records which family is current. On OK the settings are saved, equipmentPara is built from the
 * offset and checkbox, and fs is created from the library; the caller reads fs and equipmentPara
 * after DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using Color = System.Drawing.Color;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using SolneRio.DataManager;
using SolneRio;
using Autodesk.Revit.DB.Mechanical;

using WelviVio.Controls;
using WelviVio.DataModel;
using WelviVio.LIB;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 风机布置窗体
    /// </summary>
    public class LayDuctEquipmentForms : System.Windows.Forms.Form
    {
        #region 变量
       
        #region 组件

        protected System.Windows.Forms.GroupBox groupBox2;//参数设置组
        protected System.Windows.Forms.PictureBox picBoxpreview;//图片信息
 
        private System.Windows.Forms.GroupBox groupBox3;//族类型选择
        private HYTextBox hyTbOffSet;
        private System.Windows.Forms.Label label3;//相对标高

        private System.Windows.Forms.ListBox lsbFamilyType;//族类型列表
        protected System.Windows.Forms.Button btnOk;//布置
        protected System.Windows.Forms.Button btnCancel;//取消
        protected System.Windows.Forms.Button btnMoreParameter;//更多参数
        /// <summary>
        /// Its state is saved as "True"/"False" and copied into equipmentPara.Tag.
        /// </summary>
        private CheckBox cbTag;

        #endregion

        /// <summary>
        /// 族集合
        /// </summary>
        TreeView treeView = new TreeView();

        #region 属性
        /// <summary>
        /// 得到族类型
        /// </summary>
        public FamilySymbol fs;
        
        #endregion


        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;
        #region 实体类 

        private Document doc;
        /// <summary>
        /// Built anew on every OK press, before the selection is checked.
        /// </summary>
        public EquipmentParam equipmentPara;
        /// <summary>
        /// Last family node passed to DisPlayImgAndParameter; it is the source for the highlight
        /// reset, FamilyLoad, the parameter list and the saved setting.
        /// </summary>
        private TreeNode treeSelectedNode;

        /// <summary>
        /// Built from the document in the constructor; supplies symbol parameters and family
        /// symbols for the selected DbFamily.
        /// </summary>
        private HVACDataReader hvacDR;
        //用户配置
        private UserSetting userSetting = new UserSetting();

        /// <summary>
        /// Rebuilt by GetFamilyTypeParameter each time the parameter button is pressed.
        /// </summary>
        private HYPropertys hyPropertys;

        #endregion
        /// <summary>
        /// Saved selection split on '|': index 0 is the tree node text and index 1 is the type
        /// name.
        /// </summary>
        private string[] name;
        #endregion
        #region 初始化
        public LayDuctEquipmentForms()
        {

            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
        }

       
        /// <summary>
        /// The order matters: controls must exist before initParameterSetting writes into them, and
        /// the tree must be attached before initFamilyTypeCB searches its nodes.
        /// </summary>
        public LayDuctEquipmentForms(TreeView tv, Document doc)
        {
            InitializeComponent();
            hvacDR = new HVACDataReader(doc);
            initParameterSetting();
            treeView = tv;
            this.Controls.Add(treeView);
            initTreeView();
            this.doc = doc;
            initFamilyTypeCB();
        }

        private void initParameterSetting()
        {
            hyTbOffSet.Text = userSetting.GetValue("equipment", "offset");
            // Convert.ToBoolean throws on any text other than "true"/"false" (case ignored), such
            // as an empty string; the catch then leaves the checkbox at its designer state,
            // unchecked.
            try
            {
                cbTag.Checked = Convert.ToBoolean(userSetting.GetValue("equipment", "tag"));
            }
            catch (Exception)
            {

            }
        }
        #endregion

        #region 加载时触发事件

        private void initTreeView()
        {
            // Puts the tree in the left column above the preview box, which starts at y 263 (16 +
            // 242 = 258).
            treeView.Location = new Point(14, 16);
            treeView.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
            treeView.Width = 200;
            treeView.Height = 242;
            // Every node click goes through DisPlayImgAndParameter, which ignores nodes that are
            // not families.
            treeView.NodeMouseClick += treeView_NodeMouseClick;
        }

        
        private void initFamilyTypeCB()
        {
            // Split always returns at least one element, so the first branch runs even for an
            // empty setting; "FamA|T1" gives node text "FamA" and type "T1".
            name = userSetting.GetValue("laysetting", "equipment").Split('|');
            if (name.Count() > 0)
            {
                // If the saved node text is not found, falls back to the node
                // TreeViewTools.GetFirstNode returns for the first root.
                TreeNode tn = GetUserFamilyNode(name[0]);
                if (tn != null)
                {
                    treeView.SelectedNode = tn;
                }
                else if(treeView.Nodes!=null&&treeView.Nodes.Count>0)
                {
                    TreeNode tn1 = treeView.Nodes[0];
                    tn = TreeViewTools.GetFirstNode(tn1);
                    treeView.SelectedNode = tn;
                }
                // tn is still null when the tree has no nodes; DisPlayImgAndParameter then does
                // nothing.
                DisPlayImgAndParameter(tn);
            }
            if (name.Count() > 1)
            {
                // Matched against the items loaded by the call above, so it must follow it; it
                // replaces the default first item chosen there.
                lsbFamilyType.SelectedItem = name[1];
            }
        }

        /// <summary>
        /// Searches each root in order and returns the first match, or null if no root yields one.
        /// </summary>
        private TreeNode GetUserFamilyNode(string name)
        {
            TreeNode tn = null;
            foreach (TreeNode t in treeView.Nodes)
            {
                tn = TreeViewTools.GetSelectedNode(t, name);
                if (tn != null)
                {
                    break;
                }
            }
            return tn;
        }
        #endregion

        #region 触发事件

        #region treeView树形列表点击触发事件

        protected void treeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            DisPlayImgAndParameter(e.Node);
        }
        /// <summary>
        /// 显示图片与参数
        /// </summary>
        /// <param name="treeNode"></param>
        protected void DisPlayImgAndParameter(TreeNode treeNode)
        {
            // Any exception is swallowed, so a failure partway can leave the preview updated but
            // the list or highlight unchanged.
            try
            {
                // Nodes whose Tag is not a DbFamily, such as grouping nodes, leave the current
                // image, list and selection as they were.
                if (treeNode != null && treeNode.Tag is DbFamily)
                {
                    Image image = (treeNode.Tag as DbFamily).Image;
                    picBoxpreview.Image = image;

                    // Clearing the list also clears SelectedItem, so the check below selects the
                    // first type of the new family.
                    DisPlayFamilyType(treeNode);
                    if (treeSelectedNode != null)
                    {
                        // Resets the previously highlighted node before the new one is coloured,
                        // so only one node shows as selected.
                        treeSelectedNode.BackColor = Color.Transparent;
                        treeSelectedNode.ForeColor = Color.Black;
                    }
                    treeSelectedNode = treeNode;
                    treeNode.BackColor = Color.DodgerBlue;
                    treeNode.ForeColor = Color.White;
                    if (lsbFamilyType.SelectedItem == null
                        && lsbFamilyType.Items.Count > 0)
                    {
                        lsbFamilyType.SelectedItem = lsbFamilyType.Items[0];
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
        /// <param name="treeNode"></param>
        private void DisPlayFamilyType(TreeNode treeNode)
        {
            if (treeNode != null && treeNode.Tag is DbFamily)
            {
                lsbFamilyType.Items.Clear();
                List<String> list = (treeNode.Tag as DbFamily).Symbols;
                // Type names are sorted with ListSortByNumber before they are listed.
                IComparer<string> sortByNumber = new ListSortByNumber();
                list.Sort(sortByNumber);
                foreach (String item in list)
                {
                    lsbFamilyType.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// 得到族类型下的参数
        /// </summary>
        private void GetFamilyTypeParameter()
        {
            // The type list is only filled from a family node, so a selected type implies this
            // node was set.
            DbFamily df = treeSelectedNode.Tag as DbFamily;
            string symbol = "";
            if (lsbFamilyType.SelectedItem != null)
            {
                symbol = lsbFamilyType.SelectedItem.ToString();
                List<DbParameter> paranterList = new List<DbParameter>();
                paranterList = hvacDR.GetSymbolParameter(df, symbol);

                hyPropertys = new HYPropertys();
                // The array is sized to every returned parameter, but i only advances for entries
                // with a definition and a value, so trailing slots can stay null; only filled
                // entries are added to hyPropertys.
                int count=paranterList.Count;

                HYProperty[] hProperty = new HYProperty[count];
                int i = 0;
                foreach (var dbPara in paranterList)
                {
                    hProperty[i] = new HYProperty();
                   
                    if (dbPara != null && dbPara.ParamDefinition != null && dbPara.Value != null)
                    {
                        hProperty[i].Name = dbPara.ParamDefinition.Name;
                        hProperty[i].Description = dbPara.ParamDefinition.Name;
                        // A value of 500 with unit "Pa" is shown as "500 Pa".
                        hProperty[i].Value = dbPara.Value + " " + dbPara.ParamDefinition.Unit;
                        hProperty[i].Category = "参数";
                        hyPropertys.Add(hProperty[i]);
                        i++;
                    }
                   
                }

            }
        }

        #endregion

        #region btnSelectSymbol点击触发事件
        /// <summary>
        /// 选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            // Settings are written before the offset is parsed or the selection is checked, so
            // they are saved even when placement does not go ahead.
            UserSettingWrite();
            try
            {
                initEquipmentCoilParam();
                if (lsbFamilyType.SelectedItem != null && treeSelectedNode != null && ""!=lsbFamilyType.SelectedItem.ToString())
                {
                    FamilyLoad();
                    // Set only after FamilyLoad returns without throwing; setting it closes the
                    // modal dialog with OK.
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

        /// <summary>
        /// 族的加载
        /// </summary>
        private void FamilyLoad()
        {
            DbFamily dbFamily = treeSelectedNode.Tag as DbFamily;
            string symbolName = lsbFamilyType.SelectedItem.ToString();
           // A null result means the type was not found for this family, which is reported as a
           // library read failure.
           DbFamilySymbol df= hvacDR.GetFamilySymbol(dbFamily, symbolName);
            if (df!=null)
            {
                //放置族
                fs = df.Create(doc);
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
        /// 用户配置选择族类型（族类型写入到ini文件中）,写入默认标高
        /// </summary>
        private void UserSettingWrite()
        {
            try
            {
                string setting = "";
                if (treeSelectedNode != null && lsbFamilyType.SelectedItem != null
                    && lsbFamilyType.SelectedItem.ToString() != "")
                {
                    // Written as node text, '|' and type name, the format initFamilyTypeCB splits
                    // on.
                    setting = treeSelectedNode.Text + "|" + lsbFamilyType.SelectedItem.ToString();
                    userSetting.WriteValue("laysetting", "equipment", setting);
                }
                userSetting.WriteValue("equipment", "offset", hyTbOffSet.Text);
                userSetting.WriteValue("equipment", "tag", cbTag.Checked.ToString());
            }
            catch (Exception)
            {

            }

        }

        #endregion

        #region btnMoreParameter更多参数

        private void btnMoreParameter_Click(object sender, EventArgs e)
        {
            if (lsbFamilyType.SelectedItem != null && lsbFamilyType.SelectedItem.ToString() != "")
            {
                GetFamilyTypeParameter();
                // Shown modally with the list just built for the selected type.
                ParameterDisplayForm pdf = new ParameterDisplayForm(hyPropertys);
                pdf.ShowDialog();
            }
            else
            {
                MessageBox.Show("请选择族类型", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #endregion

      
        #region 距离列布置按钮
        private void btnLayArea_Click(object sender, EventArgs e)
        {
            if ((lsbFamilyType.SelectedItem == null || treeSelectedNode == null || "" == lsbFamilyType.SelectedItem.ToString()))
            {
                MessageBox.Show("请选择族类型", "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
        }
        #endregion
        #endregion

        private void initEquipmentCoilParam()
        {
            
            equipmentPara = new EquipmentParam();
            // Parsed with the current culture, so "2.5" gives 2.5 where '.' is the decimal
            // separator.
            equipmentPara.OffSet = Convert.ToDouble(hyTbOffSet.Text.Trim());
            equipmentPara.Tag = cbTag.Checked;
        }

        #region 释放窗口资源
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(LayDuctEquipmentForms));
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
            this.hyTbOffSet.IsInt = WelviVio.Controls.NumberType.FractionNum;
            this.hyTbOffSet.IsNumber = WelviVio.Controls.InputSelection.Decimals;
            this.hyTbOffSet.IsPositive = WelviVio.Controls.SymbolSelect.Null;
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
            // LayDuctEquipmentForms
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
            this.Name = "LayDuctEquipmentForms";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "风机布置";
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picBoxpreview)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

      
    }
}
