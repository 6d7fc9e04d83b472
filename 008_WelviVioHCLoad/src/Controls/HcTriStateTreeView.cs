using System.Windows.Forms;

namespace WelviVio.HCLoad.Controls
{
    /// <summary>
    /// Check box tree whose parents follow their children: checking a node checks or clears all
    /// its children, and a parent is checked only while all its children are (its state image is
    /// 0 none, 1 all, 2 some).
    /// </summary>
    public class HcTriStateTreeView : TreeView
    {
        private bool m_bUpdating;

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            if (m_bUpdating)
            {
                return;
            }

            m_bUpdating = true;
            foreach (TreeNode child in e.Node.Nodes)
            {
                child.Checked = e.Node.Checked;
            }

            TreeNode parent = e.Node.Parent;
            if (parent != null)
            {
                int nChecked = 0;
                foreach (TreeNode sibling in parent.Nodes)
                {
                    if (sibling.Checked) nChecked++;
                }
                parent.Checked = nChecked == parent.Nodes.Count;
                parent.StateImageIndex = nChecked == 0 ? 0 : (nChecked == parent.Nodes.Count ? 1 : 2);
            }
            m_bUpdating = false;
        }
    }
}
