/*
 * Dialog for building a custom header as a tree. The right list shows the dictionary's column
 * names; << adds the selected name under the selected node and >> removes the selected node.
 * Picking a combo box entry rebuilds the tree from that header file. OK copies the tree into the
 * grid's HeadSource and sets its column depth, while Cancel leaves the grid untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using WelviVio.Controls.HeaderGridView;

namespace TableTools.Forms
{
    /// <summary>
    /// 自定义表头：以树编辑表头（节点文字为列名，Tag 为取值的参数），可从表头文件载入；
    /// 确定时树写入表格控件的表头（HeadSource）
    /// </summary>
    public class DlgHeaderTree : Form
    {
        public System.Windows.Forms.ComboBox cbxDefault = new System.Windows.Forms.ComboBox();
        private TreeView tvHead = new TreeView();
        private ListBox lbColumns = new ListBox();
        private Button btnAdd = new Button();
        private Button btnRemove = new Button();
        private Button btnOK = new Button();
        private Button btnCancel = new Button();

        /// <summary>
        /// Maps each column name shown in the list to the parameter key stored in the node's Tag.
        /// </summary>
        private Dictionary<string, string> m_Dict;
        private DataGridViewEx m_GridView;

        public DlgHeaderTree(Dictionary<string, string> dict, DataGridViewEx gridView, string headFile)
        {
            m_Dict = dict;
            m_GridView = gridView;

            this.Text = "自定义表头";
            cbxDefault.DropDownStyle = ComboBoxStyle.DropDownList;
            cbxDefault.SetBounds(12, 12, 360, 21);
            tvHead.SetBounds(12, 40, 200, 240);
            tvHead.HideSelection = false;
            lbColumns.SetBounds(272, 40, 100, 240);
            btnAdd.SetBounds(218, 100, 48, 23);
            btnAdd.Text = "<<";
            btnRemove.SetBounds(218, 130, 48, 23);
            btnRemove.Text = ">>";
            btnOK.SetBounds(216, 288, 75, 23);
            btnOK.Text = "确定";
            btnCancel.SetBounds(297, 288, 75, 23);
            btnCancel.Text = "取消";
            btnCancel.DialogResult = DialogResult.Cancel;
            this.Controls.AddRange(new Control[] { cbxDefault, tvHead, lbColumns, btnAdd, btnRemove, btnOK, btnCancel });
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 323);

            lbColumns.Items.AddRange(dict.Keys.ToArray());
            // Combo box items must be HeaderFile objects, because the handler casts SelectedItem
            // to read the file path.
            cbxDefault.SelectedIndexChanged += (sender, e) => LoadHead(((HeaderFile)cbxDefault.SelectedItem).File.FullName);
            btnAdd.Click += (sender, e) => AddColumn(lbColumns.SelectedItem as string);
            btnRemove.Click += (sender, e) => { if (tvHead.SelectedNode != null) tvHead.SelectedNode.Remove(); };
            btnOK.Click += (sender, e) => { ApplyHead(); this.DialogResult = DialogResult.OK; };
        }

        /// <summary>
        /// 列加在选中的节点下（无选中时为最上一层）
        /// </summary>
        public void AddColumn(string columnName)
        {
            if (columnName == null)
            {
                return;
            }
            // The name comes from the list, which is built from the dictionary keys, so the lookup
            // finds it.
            TreeNode node = new TreeNode(columnName) { Tag = m_Dict[columnName] };
            if (tvHead.SelectedNode != null)
            {
                tvHead.SelectedNode.Nodes.Add(node);
            }
            else
            {
                tvHead.Nodes.Add(node);
            }
        }

        /// <summary>
        /// 由表头文件的单元格建树：单元格在其上一行中覆盖它各列的单元格之下
        /// </summary>
        public void LoadHead(string headFile)
        {
            tvHead.Nodes.Clear();
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver set, external resources referenced by the header file are not
            // fetched.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(headFile);
            List<Tuple<TreeNode, List<int>, List<int>>> cells = new List<Tuple<TreeNode, List<int>, List<int>>>();
            foreach (XmlElement cell in xmlDoc.DocumentElement.ChildNodes.OfType<XmlElement>())
            {
                // Each child element of the root is one cell. Mapping/Value gives the node text,
                // Mapping/Key/Name the Tag, and the children of RowNumRang and ColumnNumRang give
                // its indices; each range needs at least one number.
                TreeNode node = new TreeNode(cell.SelectSingleNode("Mapping/Value").InnerText) { Tag = cell.SelectSingleNode("Mapping/Key/Name").InnerText };
                List<int> rows = cell.SelectNodes("RowNumRang/*").OfType<XmlElement>().Select(e => Convert.ToInt32(e.InnerText)).ToList();
                List<int> cols = cell.SelectNodes("ColumnNumRang/*").OfType<XmlElement>().Select(e => Convert.ToInt32(e.InnerText)).ToList();
                cells.Add(Tuple.Create(node, rows, cols));
            }
            foreach (var cell in cells.OrderBy(c => c.Item2.Min()).ThenBy(c => c.Item3.Min()))
            {
                // The parent is a cell whose last row lies directly above this cell's first row
                // and whose columns include all of this cell's columns. Example: A on row 0 over
                // columns 0–1 parents B (row 1, column 0) and C (row 1, column 1). Sorting by top
                // row, then left column, orders siblings left to right. Cells without a parent go
                // to the top level.
                var parent = cells.FirstOrDefault(p => p.Item2.Max() + 1 == cell.Item2.Min() && cell.Item3.All(c => p.Item3.Contains(c)));
                (parent == null ? tvHead.Nodes : parent.Item1.Nodes).Add(cell.Item1);
            }
        }

        /// <summary>
        /// 树写入表格控件的表头，表头层数为树的深度
        /// </summary>
        public void ApplyHead()
        {
            m_GridView.HeadSource.Clear();
            foreach (TreeNode node in tvHead.Nodes)
            {
                // Clones are added because a TreeNode can belong to only one collection, and the
                // dialog's tree keeps its own nodes.
                m_GridView.HeadSource.Add((TreeNode)node.Clone());
            }
            m_GridView.ColumnDeep = Depth(tvHead.Nodes);
        }

        private static int Depth(TreeNodeCollection nodes)
        {
            int depth = 0;
            foreach (TreeNode node in nodes)
            {
                // Example: one root with one child gives 2, and an empty collection gives 0.
                depth = Math.Max(depth, 1 + Depth(node.Nodes));
            }
            return depth;
        }
    }
}
