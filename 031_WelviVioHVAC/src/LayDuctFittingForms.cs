/*
 * Shows a dialog for picking a duct fitting: the caller supplies a family tree, the user picks a
 * family node and one of its types, and the chosen type is created in the Revit document and
 * exposed through fs. The constructor adds the tree and an extra connect button, then restores the
 * last choice saved for this fitting kind. Clicking a node or restoring the saved choice goes
 * through DisPlayImgAndParameter, which shows the preview, refills the type list and moves the
 * highlight tracked in treeSelectedNode. The OK and connect buttons both save the choice and load
 * the symbol, and differ only in the DialogResult they set, which lets the caller tell them apart.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using Color = System.Drawing.Color;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using WelviVio.Controls;
using WelviVio.DataModel;
using WelviVio.LIB;
using SolneRio;
using DataManager = SolneRio.DataManager;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 风管管件对话框
    /// </summary>
    public partial class LayDuctFittingForms : Form
    {
        #region 界面变量
        private TreeView treeView = new TreeView();
        protected Button btnConnect = new Button();
        #endregion

        /// <summary>
        /// Set by FamilyLoad to the symbol created in the document; it stays null unless the form
        /// closes with OK or Retry.
        /// </summary>
        public FamilySymbol fs;
        private Document doc;
        private UserSetting userSetting = new UserSetting();
        /// <summary>
        /// Fitting kind shown in the title; ChangeTypeName turns it into the settings key.
        /// </summary>
        public string fittingType = "风管弯头";
        /// <summary>
        /// Node currently highlighted by DisPlayImgAndParameter; its previous colours are reset
        /// when another node is chosen.
        /// </summary>
        private TreeNode treeSelectedNode;

        #region 数据接口
        private HVACDataReader hvacDR;
        /// <summary>
        /// Filled by GetFamilyTypeParameter and passed to the parameter display form.
        /// </summary>
        HYPropertys hyPropertys;
        /// <summary>
        /// Saved choice split into family node text and type name.
        /// </summary>
        string[] name;
        #endregion

        public LayDuctFittingForms()
        {
            InitializeComponent();
        }

        public LayDuctFittingForms(TreeView tv,Document doc,string fittingName)
        {
            InitializeComponent();

            #region 接口初始化
            // The reader is built from the doc argument before the field is assigned, so it never
            // depends on this.doc.
            hvacDR = new HVACDataReader(doc);
            #endregion

            this.treeView = tv;
            this.Controls.Add(treeView);
            initTreeView();

            this.Controls.Add(btnConnect);
            this.btnConnect.Location = new System.Drawing.Point(69, 289);
            this.btnConnect.Size = new System.Drawing.Size(75, 23);
            this.btnConnect.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            this.btnConnect.Click += new EventHandler(btnConnect_Click);
            this.btnConnect.Text = "连接";
            this.btnConnect.TabIndex = 2;
            // Replaces the designer's OK button as the accept button, so pressing Enter runs
            // btnConnect_Click.
            this.AcceptButton = this.btnConnect;
            this.CancelButton = this.btnCancel;

            this.doc = doc;
            // fittingType must be set before initFamilyTypeCB, which builds the settings key from
            // it.
            this.fittingType = fittingName;
            initFamilyTypeCB();

            this.Text += " - " + fittingType;
        }

        void initTreeView()
        {
            treeView.Location = new System.Drawing.Point(14, 12);
            treeView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            treeView.Width = 180;
            treeView.Height = 262;
            treeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(treeView_NodeMouseClick);
        }

        private void initFamilyTypeCB()
        {
            // The stored value has the form "node text|type name", as written by UserSettingWrite.
            // Split on a non-null string always returns at least one element, so the first branch
            // runs whenever a value is read.
            name = userSetting.GetValue("ductfitting", ChangeTypeName(fittingType)).Split(new char[] { '|' });
            if (name.Count()>0)
            {
                // If no node matches the saved text, the first node found under the first root is
                // selected instead.
                TreeNode treeNode = GetUserFamilyNode(name[0]);
                if (treeNode!=null)
                {
                    treeView.SelectedNode = treeNode;
                }
                else
                {
                    if (treeView.Nodes!=null && treeView.Nodes.Count>0)
                    {
                        TreeNode t = treeView.Nodes[0];
                        treeNode = TreeViewTools.GetFirstNode(t);
                        treeView.SelectedNode = treeNode;
                    }
                }
                this.DisPlayImgAndParameter(treeNode);
            }
            if (name.Count()>1)
            {
                // Tries to select the saved type name; DisPlayImgAndParameter has already selected
                // the first item in the list as a default.
                lsbFamilyType.SelectedItem = name[1];
            }
        }

        private TreeNode GetUserFamilyNode(string name)
        {
            TreeNode selectedNode = null;
            // Searches one root at a time and stops at the first match, so a match under an
            // earlier root wins.
            foreach (TreeNode n in treeView.Nodes)
            {
                selectedNode = TreeViewTools.GetSelectedNode(n, name);

                if (selectedNode != null)
                {
                    break;
                }
            }

            return selectedNode;
        }

        protected void treeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            this.DisPlayImgAndParameter(e.Node);
        }

        protected void DisPlayImgAndParameter(TreeNode treeNode)
        {
            try
            {
                // Only nodes tagged with a DbFamily react. Other nodes, such as grouping nodes,
                // leave the preview and the list unchanged.
                if (treeNode != null && treeNode.Tag is DataManager.DbFamily)
                {
                    Image showImage = (treeNode.Tag as DataManager.DbFamily).Image;
                    this.picBoxpreview.Image = showImage;
                    DisPlayFamilyType(treeNode);

                    // The tree's own selection is not relied on: the highlight is drawn by
                    // changing node colours, and the previous node is set back to black on
                    // transparent.
                    if (this.treeSelectedNode != null)
                    {
                        this.treeSelectedNode.BackColor = Color.Transparent;
                        this.treeSelectedNode.ForeColor = Color.Black;
                    }
                    this.treeSelectedNode = treeNode;
                    treeNode.BackColor = Color.DodgerBlue;
                    treeNode.ForeColor = Color.White;

                    // DisPlayFamilyType has just cleared the list, so this selects the first type
                    // of the new family.
                    if (lsbFamilyType.SelectedItem == null && this.lsbFamilyType.Items.Count > 0)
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
            if (treeNode != null && treeNode.Tag is DataManager.DbFamily)
            {
                this.lsbFamilyType.Items.Clear();

                List<String> items = (treeNode.Tag as DataManager.DbFamily).Symbols;
                IComparer<String> icompare = new ListSortByNumber();
                // Types are ordered with ListSortByNumber before they are listed.
                items.Sort(icompare);

                foreach (var v in items)
                {
                    this.lsbFamilyType.Items.Add(v);
                }
            }
        }
        void GetFamilyTypeParameter()
        {
            // treeSelectedNode is assumed non-null here. If no type is selected, hyPropertys keeps
            // its earlier value.
            DataManager.DbFamily fam = this.treeSelectedNode.Tag as DataManager.DbFamily;
            string strTypeName = "";
            if (this.lsbFamilyType.SelectedItem != null)
            {
                strTypeName = lsbFamilyType.SelectedItem.ToString();
                List<DataManager.DbParameter> parameters = new List<DataManager.DbParameter>();
                parameters = hvacDR.GetSymbolParameter(fam, strTypeName);

                hyPropertys = new HYPropertys();
                int n = parameters.Count;
                HYProperty[] hyp = new HYProperty[n];
                int k = 0;
                foreach (DataManager.DbParameter parm in parameters)
                {
                    hyp[k] = new HYProperty();
                    // Entries without a definition or value are skipped, and k only advances for
                    // added ones, so later slots of hyp may stay unused.
                    if (parm != null && parm.ParamDefinition != null && parm.Value != null)
                    {
                        hyp[k].Name = parm.ParamDefinition.Name;
                        hyp[k].Description = parm.ParamDefinition.Name;
                        // Value and unit are joined with a space, for example value 250 and unit
                        // "mm" give "250 mm".
                        hyp[k].Value = "" + parm.Value + " " + parm.ParamDefinition.Unit;
                        hyp[k].Category = "参数";
                        hyPropertys.Add(hyp[k]);
                        k++;
                    }
                }
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The choice is saved before validation; UserSettingWrite does its own checks and
            // writes nothing when the selection is incomplete.
            UserSettingWrite();
            try
            {
                if (lsbFamilyType.SelectedItem != null && treeSelectedNode != null && "" != lsbFamilyType.SelectedItem.ToString())
                {
                    FamilyLoad();
                    // Setting DialogResult closes the modal form. It is reached only if FamilyLoad
                    // does not throw.
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    MessageBox.Show("请选择族类型", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        private void FamilyLoad()
        {
            // Creates the selected type in the document. Throws with a message when the library
            // lookup or the creation fails, and the calling button shows that message.
            DataManager.DbFamily fam = this.treeSelectedNode.Tag as DataManager.DbFamily;
            string strSymbolName = this.lsbFamilyType.SelectedItem.ToString();
            DataManager.DbFamilySymbol symbol = hvacDR.GetFamilySymbol(fam, strSymbolName);
            if (symbol != null)
            {
                fs = symbol.Create(this.doc);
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

        private void UserSettingWrite()
        {
            try
            {
                string valueText = "";
                if (treeSelectedNode != null && lsbFamilyType.SelectedItem != null && lsbFamilyType.SelectedItem.ToString() != "")
                {
                    // Written in the same "node|type" form that initFamilyTypeCB splits apart on
                    // '|'.
                    valueText = treeSelectedNode.Text + "|" + lsbFamilyType.SelectedItem.ToString();
                    userSetting.WriteValue("ductfitting", ChangeTypeName(fittingType), valueText);
                }
            }
            catch (Exception)
            {

            }
        }

        private void btnMoreParameter_Click(object sender, EventArgs e)
        {
            if (lsbFamilyType.SelectedItem != null && "" != lsbFamilyType.SelectedItem.ToString())
            {
                // Parameters are read again on every click, so they always match the type selected
                // at that moment.
                GetFamilyTypeParameter();
                ParameterDisplayForm pddispf = new ParameterDisplayForm(hyPropertys);
                pddispf.ShowDialog();
            }
            else
            {
                MessageBox.Show("请选择族类型", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        }
        /// <summary>
        /// Only checks the selection and warns; it sets no DialogResult.
        /// </summary>
        private void btnLayArea_Click(object sender, EventArgs e)
        {
            if (lsbFamilyType.SelectedItem == null || treeSelectedNode == null || "" == lsbFamilyType.SelectedItem.ToString())
            {
                MessageBox.Show("请选择族类型", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        protected void btnConnect_Click(object sender, EventArgs e)
        {
            UserSettingWrite();
            try
            {
                if (lsbFamilyType.SelectedItem != null && treeSelectedNode != null && "" != lsbFamilyType.SelectedItem.ToString())
                {
                    FamilyLoad();
                    // Retry instead of OK tells the caller that the connect button was used. The
                    // steps are otherwise the same as in btnOk_Click.
                    this.DialogResult = DialogResult.Retry;
                }
                else
                {
                    MessageBox.Show("请选择族类型", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }

        /// <summary>
        /// Maps the fitting name to a settings key. Names not listed fall back to "elbow", so they
        /// share the elbow setting.
        /// </summary>
        private string ChangeTypeName(string name)
        {
            string res = "elbow";
            switch (name)
            {
                case "风管弯头":
                    res = "elbow";
                    break;
                case "风管三通":
                    res = "tee";
                    break;
                case "风管四通":
                    res = "cross";
                    break;
                case "风管天圆地方":
                    res = "tydf";
                    break;
                case "风管变径":
                    res = "transition";
                    break;
                case "风管接头":
                    res = "takeoff";
                    break;
                default:
                    res = "elbow";
                    break;
            }
            return res;
        }
    }
}
