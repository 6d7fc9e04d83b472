/*
 * Shows a pipe network as a tree in which only straight pipe segments become nodes, found by
 * walking the network from its root. Attach clears the tree and the object-to-node map and
 * rebuilds both through the recursive AddObject, with Binding recording each node; FindTreeNode
 * and SelectComponent then look nodes up through that map. Attach must run before any lookup,
 * since the map is created there.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using WelviVio.LIB;

namespace WelviVio.Temp
{
    class HYPipeSystemTree : System.Windows.Forms.TreeView
    {
        private Dictionary<HYMEPObject, TreeNode> m_dicObjToNode;
        private HYPipeSystem m_HYPipeSystem;
        public HYPipeSystem HYPipeSystem
        {
            get { return m_HYPipeSystem; }
        }

        public TreeNode FindTreeNode(HYMEPObject comp)
        {
            TreeNode tn = null;
            // Yields null when comp has no node, which is the case for every object that is not a
            // straight.
            this.m_dicObjToNode.TryGetValue(comp, out tn);
            return tn;
        }

        public HYPipeStraight GetComponent(TreeNode tn)
        {

            if (tn.Tag == null)
            {
                return null;
            }
            return tn.Tag as HYPipeStraight;
        }
        public bool SelectComponent(HYMEPObject comp)
        {
            this.CollapseAll();
            var node = FindTreeNode(comp);
            // Expects comp to be a straight already in the tree; for any other object node is null
            // here.
            node.Expand();
            this.SelectedNode = node;
            return true;
        }

        public bool Attach(HYPipeSystem system)
        {
            this.Nodes.Clear();
            if (system == null)
                return false;
            m_HYPipeSystem = system;
            if (m_dicObjToNode != null)
            {
                m_dicObjToNode.Clear();
            }
            else
            {
                m_dicObjToNode = new Dictionary<HYMEPObject, TreeNode>();
            }
            AddObject(null, m_HYPipeSystem.Root);
            // A root from which no straight can be reached leaves the tree empty and Attach
            // returns false.
            if (this.Nodes.Count == 0)
                return false;
            this.ExpandAll();
            this.Update();
            return true;
        }

        /// <summary>
        /// A straight becomes a child of ndParent, and the walk continues below it. A tee adds its
        /// main run and its side branches under the same parent, so they end up as siblings:
        /// straight A, then a tee with main straight B and side straight C, gives B and C as
        /// children of A. A cross adds its second side the same way. Terminals end the walk, and
        /// any other object is passed over to its Next.
        /// </summary>
        private void AddObject(TreeNode ndParent, HYMEPObject mepObj)
        {
            if (mepObj == null)
                return;
            TreeNode tNew = ndParent;
            if (mepObj is HYPipeStraight)
            {
                HYPipeStraight mepPipe = mepObj as HYPipeStraight;
                tNew = new TreeNode();
                Binding(tNew, mepPipe);
                if (ndParent == null)
                {
                    this.Nodes.Add(tNew);
                }
                else
                {
                    ndParent.Nodes.Add(tNew);
                }
                AddObject(tNew, mepObj.Next);
            }
            else if (mepObj is HYPipeTee)
            {
                AddObject(tNew, mepObj.Next);
                HYPipeTee tee = mepObj as HYPipeTee;
                AddObject(ndParent, tee.Side);
                if (mepObj is HYPipeCross)
                {
                    HYPipeCross ct = mepObj as HYPipeCross;
                    AddObject(ndParent, ct.Side2);
                }
            }
            else if (mepObj is HYPipeTerminal)
            {

            }
            else
            {
                AddObject(ndParent, mepObj.Next);
            }
        }
        private void Binding(TreeNode nd, HYPipeStraight mepObject)
        {
            nd.Text = mepObject.ShowString;
            nd.Tag = mepObject;
            // Dictionary.Add throws on a duplicate key, so each straight must be reached by only
            // one path through the network.
            m_dicObjToNode.Add(mepObject, nd);
        }
    }
}
