/*
 * Builds a WinForms dialog that shows the IllAndPower table of the SQLite file
 * Data\IlluminanceCal.db3 as a three-level tree of trade, building type and place, and shows the
 * lighting values of a clicked place. Both constructors set up the database connection, create the
 * controls and fill the tree; the second also preselects a node by its text. Clicking a node looks
 * up its row in GetSelNodeData, and ShowSelectNode copies that row into m_IllAndPowerData and the
 * result labels. The OK and Cancel buttons only set DialogResult.
 */
using WelviVio.LIB;
using HYElectricCommon;
using Assist;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace WelviVio.Revit.MEP.Calculator
{
    public class DlgSelIllAndPower : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private TreeView tvDatabase;
        private GroupBox groupBox1;
        private Label label1;
        private Label label6;
        private Label lblGLXX;
        private Label lblPowerDensityObjV;
        private Label l;
        private Label lblReferencePalace;
        private Label lbl1;
        private Label label7;
        private Button btnOK;
        private Button btnCancel;
        private Label lblIlluminateStandard;
        private Label lblRa;
        private Label lblGlareValue;
        private Label lblPowerDensityNowV;
        /// <summary>
        /// Holds the data last shown by ShowSelectNode, and stays null until then; a click on a
        /// trade or building-type node replaces it with a default-constructed SelIllAndPowerData.
        /// </summary>
        public SelIllAndPowerData m_IllAndPowerData;

        public DlgSelIllAndPower()
        {
            // InitializeComponent has to run before InitTreeControl, because tvDatabase is only
            // created inside it.
            string connStr = "Data Source=" + AssistFunc.GetAppRootPath() + "\\Data\\IlluminanceCal.db3;Initial Catalog=sqlite;Integrated Security=True;Max Pool Size=10";
            SqLiteHelper.SqlLiteDatabase(connStr);
            InitializeComponent();
            InitTreeControl();
        }

        /// <summary>
        /// Preselects the first node, searched root by root in tree order, whose text equals
        /// strPlace at any level; if nothing matches, no node is selected and the labels keep their
        /// designer text "0.0".
        /// </summary>
        public DlgSelIllAndPower(string strPlace)
        {
            string connStr = "Data Source=" + AssistFunc.GetAppRootPath() + "\\Data\\IlluminanceCal.db3;Initial Catalog=sqlite;Integrated Security=True;Max Pool Size=10";
            SqLiteHelper.SqlLiteDatabase(connStr);
            InitializeComponent();
            InitTreeControl();

            foreach (TreeNode subNode in tvDatabase.Nodes)
            {
                TreeNode selNode = FindNode(subNode, strPlace);
                if (selNode != null)
                {
                    selNode.Expand();
                    tvDatabase.SelectedNode = selNode;
                    this.ShowSelectNode(selNode);
                    break;
                }
            }
        }

        private void tvDatabase_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            TreeNode node = tvDatabase.SelectedNode;
        }

        /// <summary>
        /// Uses the node under the pointer rather than SelectedNode; a click on empty tree space
        /// finds no node and leaves the shown values unchanged.
        /// </summary>
        private void tvDatabase_MouseClick(object sender, MouseEventArgs e)
        {
            TreeView tv = sender as TreeView;
            TreeNode node = tv.GetNodeAt(e.X, e.Y);
            if (node == null)
                return;
            this.ShowSelectNode(node);
        }

        /// <summary>
        /// Fills the tree in three passes: distinct trades as roots, then the building types of
        /// each trade, then the places of each building type. Siblings appear in the order of their
        /// first row in the query results.
        /// </summary>
        private void InitTreeControl()
        {
            DataTable result = Database.ExecQuery("select [Trade] from [IllAndPower]");

            if (result != null)
            {
                for (int i = 0; i < result.Rows.Count; i++)
                {
                    bool isExist = false;
                    // Scans the existing roots for the same text, so repeated rows add nothing;
                    // for example rows A, B, A give the roots A and B.
                    for (int j = 0; j < this.tvDatabase.Nodes.Count; j++)
                    {
                        if (tvDatabase.Nodes[j].Text == result.Rows[i][0].ToString())
                        {
                            isExist = true;
                        }
                    }

                    if (!isExist)
                    {
                        tvDatabase.Nodes.Add(result.Rows[i][0].ToString());
                    }
                }
            }

            foreach (TreeNode tvRoot in tvDatabase.Nodes)
            {
                string roomTrade = tvRoot.Text;
                // Doubling single quotes keeps the text inside the SQL string literal; for example
                // a'b becomes 'a''b'.
                result = Database.ExecQuery("select [BuildingType] from [IllAndPower] where [Trade] ='" + roomTrade.Replace("'", "''") + "'");

                if (result != null)
                {
                    foreach (DataRow row in result.Rows)
                    {
                        bool isExist = false;
                        foreach (TreeNode item in tvRoot.Nodes)
                        {
                            if (item.Text == row[0].ToString())
                            {
                                isExist = true;
                            }
                        }

                        if (!isExist)
                        {
                            tvRoot.Nodes.Add(row[0].ToString());
                        }
                    }
                }
            }

            //根据规则库数据 初始化查询结点
            foreach (TreeNode tvRoot in tvDatabase.Nodes)
            {
                foreach (TreeNode tvType in tvRoot.Nodes)
                {
                    string space = tvType.Text;
                    // Places are filtered by building type alone, so a building type listed under
                    // two trades gets the same place list under both.
                    result = Database.ExecQuery("select [Place] from [IllAndPower] where [BuildingType] ='" + space.Replace("'", "''") + "'");

                    if (result != null)
                    {
                        foreach (DataRow row in result.Rows)
                        {
                            bool isExist = false;

                            foreach (var item in tvType.Nodes)
                            {
                                TreeNode tv = item as TreeNode;
                                if (tv.Text == row[0].ToString())
                                {
                                    isExist = true;
                                }
                            }

                            if (!isExist)
                            {
                                tvType.Nodes.Add(row[0].ToString());
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 获取选择节点的相关信息
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private SelIllAndPowerData GetSelNodeData(TreeNode node)
        {
            SelIllAndPowerData selIllAndPower = new SelIllAndPowerData();

            TreeNode pTn = node.Parent;
            if (pTn != null)
            {
                TreeNode ppTn = pTn.Parent;
                if (ppTn != null)
                {
                    string strTrade = ppTn.Text;
                    string strBuildingType = pTn.Text;
                    string strPlace = node.Text;

                    // Values come from the first row whose building type and place match; trade and
                    // building type are taken from the tree, not from this row.
                    DataTable result = Database.ExecQuery("select [ReferencePlane], [PowerDensityNowV], " +
                        "[PowerDensityObjV], [IlluminanceStandard], [GlareValue], [Ra] from [IllAndPower] " +
                        "where [BuildingType] ='" + strBuildingType.Replace("'", "''") + "' and [Place] ='" + strPlace.Replace("'", "''") + "'");

                    if (result != null)
                    {
                        selIllAndPower.Trade = strTrade;
                        selIllAndPower.BuildingType = strBuildingType;
                        selIllAndPower.Place = strPlace;
                        selIllAndPower.ReferencePalace = result.Rows[0][0].ToString();
                        selIllAndPower.PowerDensityNowV = Convert.ToDouble(result.Rows[0][1].ToString());
                        selIllAndPower.PowerDensityObjV = Convert.ToDouble(result.Rows[0][2].ToString());
                        selIllAndPower.IlluminateStandard = Convert.ToDouble(result.Rows[0][3].ToString());
                        selIllAndPower.GlareValue = Convert.ToDouble(result.Rows[0][4].ToString());
                        selIllAndPower.Ra = Convert.ToDouble(result.Rows[0][5].ToString());
                    }
                }
            }

            return selIllAndPower;
        }

        /// <summary>
        /// 显示选择的节点
        /// </summary>
        /// <param name="node"></param>
        private void ShowSelectNode(TreeNode node)
        {
            // The labels are filled from the stored field, so after a non-place click they show
            // the defaults of an empty SelIllAndPowerData.
            m_IllAndPowerData = GetSelNodeData(node);

            this.lblReferencePalace.Text = this.m_IllAndPowerData.ReferencePalace;
            this.lblPowerDensityObjV.Text = this.m_IllAndPowerData.PowerDensityObjV.ToString();
            this.lblPowerDensityNowV.Text = this.m_IllAndPowerData.PowerDensityNowV.ToString();

            this.lblGlareValue.Text = this.m_IllAndPowerData.GlareValue.ToString();
            this.lblRa.Text = this.m_IllAndPowerData.Ra.ToString();
            this.lblIlluminateStandard.Text = this.m_IllAndPowerData.IlluminateStandard.ToString();

            // The current power density and the illuminance standard are recoloured on every call,
            // including the first one.
            this.lblPowerDensityNowV.ForeColor = Color.Magenta;
            this.lblIlluminateStandard.ForeColor = Color.Magenta;
        }

        /// <summary>
        /// 递归查找节点
        /// </summary>
        /// <param name="tnParent">当前查找的节点</param>
        /// <param name="strValue">要查找的值</param>
        /// <returns></returns>
        private TreeNode FindNode(TreeNode tnParent, string strValue)
        {
            // Walks the subtree of tnParent depth-first in pre-order, without recursion, and
            // returns the first node whose text matches. tnRoot tracks the parent of tnCur.
            if (tnParent == null) return null;
            if (tnParent.Text == strValue) return tnParent;
            if (tnParent.Nodes.Count == 0)
                return null;
            TreeNode tnRoot = tnParent;
            TreeNode tnCur = tnRoot.FirstNode;
            while (tnCur != null && tnCur != tnParent)
            {
                if (tnCur.Text == strValue)
                    return tnCur;
                // Descends into the children before visiting the siblings.
                if (tnCur.Nodes.Count > 0)
                {
                    tnRoot = tnCur;
                    tnCur = tnCur.FirstNode;
                    continue;
                }
                if (tnCur != tnRoot.LastNode)
                    tnCur = tnCur.NextNode;
                else
                {
                    // When tnCur is the last child, climbs toward tnParent until a level still has
                    // a next sibling. For P with children A (child A1) and B, leaving A1 climbs to
                    // A, then moves on to B; leaving B climbs back to P and ends the search.
                    while (tnCur != tnParent && tnCur == tnRoot.LastNode)
                    {
                        tnCur = tnRoot;
                        tnRoot = tnRoot.Parent;
                    }
                    // Reaching tnParent again means the whole subtree has been visited, and the
                    // outer loop ends with null.
                    if (tnCur != tnParent)
                        tnCur = tnCur.NextNode;
                }
            }
            return null;
        }

        private void DlgSelIllAndPower_Load(object sender, EventArgs e)
        {
            // The icon is set when the form loads, not in the designer code.
            this.Icon = Resources.WelviVioIcon;
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components container, which holds nothing here since all
            // controls are added to Controls.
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
            this.tvDatabase = new System.Windows.Forms.TreeView();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lbl1 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblGLXX = new System.Windows.Forms.Label();
            this.lblIlluminateStandard = new System.Windows.Forms.Label();
            this.lblRa = new System.Windows.Forms.Label();
            this.lblGlareValue = new System.Windows.Forms.Label();
            this.lblPowerDensityNowV = new System.Windows.Forms.Label();
            this.lblPowerDensityObjV = new System.Windows.Forms.Label();
            this.l = new System.Windows.Forms.Label();
            this.lblReferencePalace = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvDatabase
            // 
            this.tvDatabase.Location = new System.Drawing.Point(11, 11);
            this.tvDatabase.Name = "tvDatabase";
            this.tvDatabase.Size = new System.Drawing.Size(384, 222);
            this.tvDatabase.TabIndex = 0;
            this.tvDatabase.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvDatabase_NodeMouseClick);
            this.tvDatabase.MouseClick += new System.Windows.Forms.MouseEventHandler(this.tvDatabase_MouseClick);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.lbl1);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.lblGLXX);
            this.groupBox1.Controls.Add(this.lblIlluminateStandard);
            this.groupBox1.Controls.Add(this.lblRa);
            this.groupBox1.Controls.Add(this.lblGlareValue);
            this.groupBox1.Controls.Add(this.lblPowerDensityNowV);
            this.groupBox1.Controls.Add(this.lblPowerDensityObjV);
            this.groupBox1.Controls.Add(this.l);
            this.groupBox1.Controls.Add(this.lblReferencePalace);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(11, 242);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(384, 108);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "选择结果";
            // 
            // lbl1
            // 
            this.lbl1.AutoSize = true;
            this.lbl1.Location = new System.Drawing.Point(258, 87);
            this.lbl1.Name = "lbl1";
            this.lbl1.Size = new System.Drawing.Size(89, 12);
            this.lbl1.TabIndex = 0;
            this.lbl1.Text = "一般显色指数：";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(258, 65);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(77, 12);
            this.label7.TabIndex = 0;
            this.label7.Text = "照度标准值：";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(9, 87);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(77, 12);
            this.label6.TabIndex = 0;
            this.label6.Text = "统一眩光值：";
            // 
            // lblGLXX
            // 
            this.lblGLXX.AutoSize = true;
            this.lblGLXX.Location = new System.Drawing.Point(9, 65);
            this.lblGLXX.Name = "lblGLXX";
            this.lblGLXX.Size = new System.Drawing.Size(125, 12);
            this.lblGLXX.TabIndex = 0;
            this.lblGLXX.Text = "照明功率密度现行值：";
            // 
            // lblIlluminateStandard
            // 
            this.lblIlluminateStandard.AutoSize = true;
            this.lblIlluminateStandard.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            this.lblIlluminateStandard.Location = new System.Drawing.Point(350, 65);
            this.lblIlluminateStandard.Name = "lblIlluminateStandard";
            this.lblIlluminateStandard.Size = new System.Drawing.Size(26, 12);
            this.lblIlluminateStandard.TabIndex = 0;
            this.lblIlluminateStandard.Text = "0.0";
            // 
            // lblRa
            // 
            this.lblRa.AutoSize = true;
            this.lblRa.Location = new System.Drawing.Point(350, 87);
            this.lblRa.Name = "lblRa";
            this.lblRa.Size = new System.Drawing.Size(23, 12);
            this.lblRa.TabIndex = 0;
            this.lblRa.Text = "0.0";
            // 
            // lblGlareValue
            // 
            this.lblGlareValue.AutoSize = true;
            this.lblGlareValue.Location = new System.Drawing.Point(139, 87);
            this.lblGlareValue.Name = "lblGlareValue";
            this.lblGlareValue.Size = new System.Drawing.Size(23, 12);
            this.lblGlareValue.TabIndex = 0;
            this.lblGlareValue.Text = "0.0";
            // 
            // lblPowerDensityNowV
            // 
            this.lblPowerDensityNowV.AutoSize = true;
            this.lblPowerDensityNowV.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 134);
            this.lblPowerDensityNowV.Location = new System.Drawing.Point(139, 65);
            this.lblPowerDensityNowV.Name = "lblPowerDensityNowV";
            this.lblPowerDensityNowV.Size = new System.Drawing.Size(26, 12);
            this.lblPowerDensityNowV.TabIndex = 0;
            this.lblPowerDensityNowV.Text = "0.0";
            // 
            // lblPowerDensityObjV
            // 
            this.lblPowerDensityObjV.AutoSize = true;
            this.lblPowerDensityObjV.Location = new System.Drawing.Point(139, 43);
            this.lblPowerDensityObjV.Name = "lblPowerDensityObjV";
            this.lblPowerDensityObjV.Size = new System.Drawing.Size(23, 12);
            this.lblPowerDensityObjV.TabIndex = 0;
            this.lblPowerDensityObjV.Text = "0.0";
            // 
            // l
            // 
            this.l.AutoSize = true;
            this.l.Location = new System.Drawing.Point(9, 43);
            this.l.Name = "l";
            this.l.Size = new System.Drawing.Size(125, 12);
            this.l.TabIndex = 0;
            this.l.Text = "照明功率密度目标值：";
            // 
            // lblReferencePalace
            // 
            this.lblReferencePalace.AutoSize = true;
            this.lblReferencePalace.Location = new System.Drawing.Point(139, 21);
            this.lblReferencePalace.Name = "lblReferencePalace";
            this.lblReferencePalace.Size = new System.Drawing.Size(23, 12);
            this.lblReferencePalace.TabIndex = 0;
            this.lblReferencePalace.Text = "0.0";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(113, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "参考平面及其高度：";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(243, 357);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(321, 357);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // DlgSelIllAndPower
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(406, 389);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.tvDatabase);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DlgSelIllAndPower";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "照度要求及功率密度选择";
            this.Load += new System.EventHandler(this.DlgSelIllAndPower_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
