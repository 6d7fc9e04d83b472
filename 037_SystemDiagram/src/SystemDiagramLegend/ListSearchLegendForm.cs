/*
 * Lists the text of each found tree node and returns the chosen node. OK and a double-click both
 * close the dialog, but only when an entry is selected.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SystemDiagram.SystemDiagramLegend
{
    /// <summary>
    /// 查找到多个图例节点时列出它们（节点文字），选中一个确定。
    /// </summary>
    public class ListSearchLegendForm : Form
    {
        private List<TreeNode> m_Nodes;
        private ListBox lbNodes = new ListBox();
        private Button btnOk = new Button();

        public ListSearchLegendForm(List<TreeNode> nodes)
        {
            m_Nodes = nodes;
            Text = "查找结果";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new System.Drawing.Size(200, 230);
            lbNodes.SetBounds(10, 10, 180, 180);
            foreach (TreeNode node in nodes)
            {
                // Items are added in the order of nodes and the list is not sorted, so a list
                // index is also an index into m_Nodes.
                lbNodes.Items.Add(node.Text);
            }
            lbNodes.DoubleClick += new EventHandler(btnOk_Click);
            btnOk.SetBounds(115, 198, 75, 23);
            btnOk.Text = "确定";
            btnOk.Click += new EventHandler(btnOk_Click);
            Controls.AddRange(new Control[] { lbNodes, btnOk });
            AcceptButton = btnOk;
        }

        public TreeNode SelectNode
        {
            // Null when nothing is selected. The window's close box ends the dialog with Cancel
            // and no check, so test DialogResult before using this.
            get { return lbNodes.SelectedIndex == -1 ? null : m_Nodes[lbNodes.SelectedIndex]; }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (lbNodes.SelectedIndex == -1)
            {
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
