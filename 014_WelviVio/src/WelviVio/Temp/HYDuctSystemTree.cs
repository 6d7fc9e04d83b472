using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
namespace WelviVio.Temp
{
    /// <summary>
    /// Shows a duct system as a WinForms tree in which only straight duct segments become nodes.
    /// Attach clears the tree, resets the object-to-node map and walks the system from its root.
    /// Fittings, tees, crosses and tapers create no node, and whatever lies downstream of them
    /// attaches under the nearest enclosing straight node. The map lets FindTreeNode and
    /// SelectComponent go from a model object back to its node, so Attach must run before either is
    /// used.
    /// </summary>
    class HYDuctSystemTree:TreeView
    {
        /// <summary>
        /// Maps each bound straight segment to its node. It is created on the first Attach and
        /// cleared on later ones; Binding uses Add, so reaching the same straight twice in one walk
        /// throws.
        /// </summary>
        Dictionary<HYMEPObject, TreeNode> m_dicObjToNode;
        public HYDuctSystem HYDuctSystem
        {
            get { return m_HYDuctSystem; }
        }
        public TreeNode FindTreeNode(HYMEPObject comp)
        {
            TreeNode outNode = null;
            // Returns null for an object without a node, which includes every non-straight object.
            m_dicObjToNode.TryGetValue(comp, out outNode);
            return outNode;
        }
        public HYDuctStraight GetComponent(TreeNode tn)
        {
            if (tn.Tag == null)
            {
                return null;
            }
            // Yields null for an untagged node or for a tag of another type.
            return tn.Tag as HYDuctStraight;
        }


        HYDuctSystem m_HYDuctSystem;
        public bool SelectComponent(HYMEPObject comp)
        {
            // Collapses the whole tree first, so only the found node is expanded when it is
            // selected.
            CollapseAll();
            TreeNode nd = FindTreeNode(comp);
            nd.Expand();
            this.SelectedNode = nd;
            return true;
        }

        #region Attach(绑定风管系统)

        /// <summary>
        /// 绑定风管系统
        /// </summary>
        public bool Attach(HYDuctSystem system)
        {
            // Clearing happens before the null check, so passing null empties the tree and returns
            // false but keeps the previous system reference.
            Nodes.Clear();
            if (system == null)
                return false;
            m_HYDuctSystem = system;
            if (m_dicObjToNode != null)
            {
                m_dicObjToNode.Clear();
            }
            else
            {
                m_dicObjToNode = new Dictionary<HYMEPObject, TreeNode>();
            }
            // A null parent makes the first straights reached into root nodes.
            AddObject(null, m_HYDuctSystem.Root);

            // An empty tree means the walk found no straight segment.
            if (this.Nodes.Count == 0)
                return false;
            this.ExpandAll();
            Update();
            return true;
        }

        /// <summary>
        /// Walks the chain recursively through Next. Only straights create nodes; every other
        /// object passes its parent node on unchanged, and a terminal ends the branch.
        /// </summary>
        private void AddObject(TreeNode ndParent, HYMEPObject mepObj)
        {


            if (mepObj == null)
                return;

            TreeNode nd = ndParent;
            if(mepObj is HYDuctStraight)
            {
                HYDuctStraight straight = mepObj as HYDuctStraight;
                nd = new TreeNode();
                Binding(nd, straight);
                if (ndParent == null)
                {
                    Nodes.Add(nd);
                }
                else
                {
                    ndParent.Nodes.Add(nd);
                }
                // The straight's downstream chain nests under its own node, e.g. straight A →
                // elbow → straight B places B as A's child.
                AddObject(nd, mepObj.Next);
                if (straight.HasTaper)
                {
                    foreach (HYDuctTaper tp in straight.Tapers)
                    {
                        // Tapers go under the straight's parent, beside the straight rather than
                        // beneath it.
                        AddObject(ndParent, tp);
                    }
                }
            }
            else if (mepObj is HYDuctTee)
            {
                // nd still equals ndParent here, so the main run and each side branch become
                // siblings under the same node.
                AddObject(nd, mepObj.Next);
                HYDuctTee tee = mepObj as HYDuctTee;
                AddObject(ndParent, tee.Side);
                if (mepObj is HYDuctCross)
                {
                    HYDuctCross cross = mepObj as HYDuctCross;
                    AddObject(ndParent, cross.Side2);
                }
            }
            else if (mepObj is HYDuctTerminal)
            {
                return;
            }
            else
            {
                AddObject(ndParent, mepObj.Next);
            }
        }

        void Binding(TreeNode nd, HYDuctStraight mepObject)
        {

            nd.Text = mepObject.ShowString;
            nd.Tag = mepObject;
            m_dicObjToNode.Add(mepObject, nd);
        }
        #endregion
    }//class
}//namespace
