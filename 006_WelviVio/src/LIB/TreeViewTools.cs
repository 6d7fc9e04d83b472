using System.Collections.Generic;
using System.Windows.Forms;

namespace WelviVio.LIB
{
    /// <summary>
    /// 树形控件工具: finding nodes in the family trees of the layout windows.
    /// </summary>
    public class TreeViewTools
    {
        /// <summary>
        /// The first node, depth first and tn itself included, whose text is name; null when none.
        /// </summary>
        public static TreeNode GetSelectedNode(TreeNode tn, string name)
        {
            if (tn == null)
            {
                return null;
            }
            if (tn.Text == name)
            {
                return tn;
            }
            foreach (TreeNode child in tn.Nodes)
            {
                TreeNode found = GetSelectedNode(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// The first node of the tree, its roots in turn, whose text is name; null when none.
        /// </summary>
        public static TreeNode GetSelectedNode(TreeView tv, string name)
        {
            foreach (TreeNode root in tv.Nodes)
            {
                TreeNode found = GetSelectedNode(root, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Every node below tn, depth first, parents before their children.
        /// </summary>
        public static List<TreeNode> GetAllChildNode(TreeNode tn)
        {
            List<TreeNode> nodes = new List<TreeNode>();
            foreach (TreeNode child in tn.Nodes)
            {
                nodes.Add(child);
                nodes.AddRange(GetAllChildNode(child));
            }
            return nodes;
        }

        /// <summary>
        /// The first leaf reached by always going into the first child; a leaf is its own result.
        /// </summary>
        public static TreeNode GetFirstNode(TreeNode tn)
        {
            if (tn == null || tn.Nodes.Count == 0)
            {
                return tn;
            }
            return GetFirstNode(tn.Nodes[0]);
        }

        /// <summary>
        /// A node showing the text, with the key in its Tag.
        /// </summary>
        public static TreeNode CreatTreeViewNode(string text, string tag)
        {
            return new TreeNode(text) { Tag = tag };
        }
    }
}
