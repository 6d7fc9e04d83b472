/*
 * Presents a pipe system document as a tree of pipe straights beside a grid of their rows, and
 * keeps the two in step with outside listeners through two highlight events. Init or Attach must
 * set the document before the Show methods run, and Attach also fills the grid's drop lists and
 * the tree. Selecting a tree node raises HighLightElement and selects or rebuilds the matching
 * grid rows. A change of grid row raises HighLightElement as well. The Show methods clear the
 * grid, select a branch's last component in the tree and build a status message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace WelviVio.Temp
{
    internal class HYPipeSystemView : UserControl
    {
        /// <summary>
        /// Backing delegate for HighLightElement; it is null while nobody subscribes, and both
        /// raisers check for that before calling it.
        /// </summary>
        private HighLightElementHandler HighLightElementEvent;
        private HighLightBranchHandler HighLightBranchEvent;
        /// <summary>
        /// Null until Init or Attach; the Show methods dereference it without a check, so one of
        /// those must run first.
        /// </summary>
        private HYPipeSystemDocument m_Document;
        /// <summary>
        /// Disposes the designer container only on an explicit dispose, not from a finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private IContainer components;
        private SplitContainer splitContainer1;
        private HYPipeSystemTree tree;
        private HYPipeSystemGrid grid;
        /// <summary>
        /// Builds the split layout with the tree on the left and the grid on the right.
        /// Panel1MinSize and SplitterDistance are both 150, so the tree starts at its minimum
        /// width. HideSelection is false so the tree selection stays visible while the grid has
        /// focus.
        /// </summary>
        private void InitializeComponent()
        {
            splitContainer1 = new SplitContainer();
            tree = new HYPipeSystemTree();
            grid = new HYPipeSystemGrid();
            ((System.ComponentModel.ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            SuspendLayout();
            // 
            // splitContainer1
            // 
            splitContainer1.BorderStyle = BorderStyle.FixedSingle;
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.Location = new Point(0, 0);
            splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            splitContainer1.Panel1.Controls.Add(tree);
            splitContainer1.Panel1MinSize = 150;
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.Controls.Add(grid);
            splitContainer1.Panel2MinSize = 300;
            splitContainer1.Size = new Size(536, 371);
            splitContainer1.SplitterDistance = 150;
            splitContainer1.TabIndex = 0;
            // 
            // tree
            // 
            tree.Dock = DockStyle.Fill;
            tree.FullRowSelect = true;
            tree.HideSelection = false;
            tree.Location = new Point(0, 0);
            tree.Name = "tree";
            tree.Size = new Size(148, 369);
            tree.TabIndex = 0;
            tree.AfterSelect += tree_AfterSelect;
            // 
            // grid
            // 
            grid.Dock = DockStyle.Fill;
            grid.Location = new Point(0, 0);
            grid.Name = "grid";
            grid.Size = new Size(380, 369);
            grid.TabIndex = 0;
            // 
            // HVACSystemView
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(splitContainer1);
            Name = "HVACSystemView";
            Size = new Size(536, 371);
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            ResumeLayout(false);
        }
        public HYPipeSystemView()
        {
            InitializeComponent();
            // Subscribed after InitializeComponent, because grid is only created there.
            grid.GridRowIndexChange += OnGridRowIndexChange;
        }
        public event HighLightElementHandler HighLightElement
        {
            add
            {
                HighLightElementHandler obj, obj2;
                // Lock-free add: it combines the handler into a snapshot and retries if another
                // thread replaced the field before the swap.
                do
                {
                    obj = HighLightElementEvent;
                    obj2 = (HighLightElementHandler)Delegate.Combine(obj, value);
                }
                while ((object)System.Threading.Interlocked.CompareExchange<HighLightElementHandler>(ref HighLightElementEvent, obj2, obj) != obj);
            }
            remove
            {
                HighLightElementHandler obj, obj2;
                // Same retry loop as add, removing the handler from the snapshot instead.
                do
                {
                    obj = HighLightElementEvent;
                    obj2 = (HighLightElementHandler)Delegate.Remove(obj, value);
                }
                while ((object)System.Threading.Interlocked.CompareExchange<HighLightElementHandler>(ref HighLightElementEvent, obj2, obj) != obj);
            }
        }
        public event HighLightBranchHandler HighLightBranch
        {
            add
            {
                HighLightBranchHandler obj, obj2;
                do
                {
                    obj = HighLightBranchEvent;
                    obj2 = (HighLightBranchHandler)Delegate.Combine(obj, value);
                }
                while ((object)System.Threading.Interlocked.CompareExchange<HighLightBranchHandler>(ref HighLightBranchEvent, obj2, obj) != obj);
            }
            remove
            {
                HighLightBranchHandler obj, obj2;
                do
                {
                    obj = HighLightBranchEvent;
                    obj2 = (HighLightBranchHandler)Delegate.Remove(obj, value);
                }
                while ((object)System.Threading.Interlocked.CompareExchange<HighLightBranchHandler>(ref HighLightBranchEvent, obj2, obj) != obj);
            }
        }
        public HYPipeSystemDocument Document => m_Document;
        public void Init(HYPipeSystemDocument document)
        {
            m_Document = document;
        }
        #region 【数据加载】
        public void InitSpecificationData()
        {
            if (m_Document != null)
                grid.SetDropListData(m_Document.Specifications);
        }
        public void UpdateData(bool SaveFromUI = false)
        {
            // With SaveFromUI true it calls HideInpalceControl instead of redrawing the grid.
            if (SaveFromUI)
                grid.HideInpalceControl();
            else
                grid.Refresh();
        }
        /// <summary>
        /// Refreshes the grid before the control itself.
        /// </summary>
        public override void Refresh()
        {
            grid.Refresh();
            base.Refresh();
        }
        /// <summary>
        /// Order matters: the document is stored, then drop list data is loaded, then the tree is
        /// bound. The grid is filled only when the tree accepts the pipe system, and the return
        /// value reports that.
        /// </summary>
        public bool Attach(HYPipeSystemDocument doc)
        {

            m_Document = doc;
            InitSpecificationData();
            if (tree.Attach(m_Document.PipeSystem))
            {
                ShowAllStraight();
                return true;
            }
            return false;
        }
        #endregion

        #region 【高亮设置】
        protected void HighLight(HYBranch branch)
        {
        }
        protected void HighLight(HYPipeStraight comp)
        {
        }
        #endregion

        #region 【显示数据】
        /// <summary>
        /// On failure, message holds an error text and the grid and tree are left unchanged. The
        /// length is formatted to 3 decimals.
        /// </summary>
        public bool ShowLongetBranch(out string message)
        {
            if (m_Document.PipeSystem == null)
            {
                message = "请首先图面提取风管系统！";
                return false;
            }
            var path = m_Document.PipeSystem.GetLongestBranch();
            if (path == null)
            {
                message = "获取最长路径失败！请先点击设计计算或者校核计算。";
                return false;
            }
            grid.DeleteAllRows();
            tree.SelectComponent(path.Last());
            message = "最长分支为 【" + path.GetShowPathString() + "】 分支长度为： " + WelviVio.LIB.StringTools.DoubleToString(path.Length, 3) + " m";
            HighLight(path);
            return true;
        }
        public bool ShowMaxResistanceBranch(out string message)
        {
            if (m_Document.PipeSystem == null)
            {
                message = "请首先图面提取风管系统！";
                return false;
            }
            var path = m_Document.PipeSystem.GetMaxResistanceBranch();
            if (path == null)
            {
                message = "获取最不利路径失败！请先点击设计计算或者校核计算。";
                return false;
            }
            grid.DeleteAllRows();
            tree.SelectComponent(path.Last());
            message = "最不利分支为 【" + path.GetShowPathString() + "】分支阻力为： " + WelviVio.LIB.StringTools.DoubleToString(path.Resistance, 3) + " Pa";
            HighLight(path);
            return true;
        }
        /// <summary>
        /// Unlike the other two Show methods, the grid is cleared before the lookup, so a failed
        /// lookup still leaves it empty. The rate is multiplied by 100, so 0.125 is shown as 12.5%.
        /// </summary>
        public bool ShowMostUnbalanceBranch(out string message)
        {
            if (m_Document.PipeSystem == null)
            {
                message = "请首先图面提取风管系统！";
                return false;
            }
            grid.DeleteAllRows();
            var path = m_Document.PipeSystem.GetMostUnbalancedBranch();
            if (path == null)
            {
                message = "获取最不平衡路径失败！请先点击设计计算或者校核计算。";
                return false;
            }
            tree.SelectComponent(path.Last());
            message = "最不平衡分支为 【" + path.GetShowPathString() + "】 不平衡率为： " + WelviVio.LIB.StringTools.DoubleToString(path.UnbalanceRate * 100, 3) + "%";
            HighLight(path);
            return true;
        }

        public List<HYPipeStraightRow> GetSelectRows() => grid.GetSelectRows();
        /// <summary>
        /// Reports failure through the document's ErrorString instead of an out parameter, and
        /// resets it to empty on success.
        /// </summary>
        public bool ShowAllStraight()
        {
            if (m_Document.PipeSystem == null)
            {
                m_Document.ErrorString = "请首先图面提取风管系统！";
                return false;
            }
            tree.ExpandAll();
            grid.DeleteAllRows();
            foreach (HYPipeStraight comp in m_Document.PipeSystem.Pipelines)
            {
                grid.Add(comp);
            }
            m_Document.ErrorString = "";
            return true;
        }
        /// <summary>
        /// Any exception, such as a row index of -1 or a row that is not a HYPipeStraightRow, is
        /// swallowed, and no event is raised.
        /// </summary>
        public void OnGridRowIndexChange(object sender, DataGridViewCellEventArgs e)
        {
            if (HighLightElementEvent is null)
                return;
            try
            {
                var grid = sender as DataGridView;
                var row = grid.Rows[e.RowIndex] as HYPipeStraightRow;
                HighLightElementEvent(this, new ElementEventArgs(row.AttachId));
            }
            catch
            {

            }
        }

        /// <summary>
        /// Nodes that map to no component are ignored. The element is highlighted before the grid
        /// is touched.
        /// </summary>
        private void tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            var node = e.Node;
            if (node is null)
                return;
            var straight = tree.GetComponent(node);
            if (straight is null)
                return;
            if (HighLightElementEvent != null)
                HighLightElementEvent(this, new ElementEventArgs(straight.Id));
            var row = grid.GetRow(straight);
            if (row != null)
            {
                grid.SelectRow(row);
            }
            else
            {
                grid.DeleteAllRows();
                LinkedList<HYPipeStraight> straights = new LinkedList<HYPipeStraight>();
                // AddFirst while walking up puts the root first. For root A, then B, then selected
                // C, whose first child D has first child F, the list becomes A, B, C, D, F.
                for (var parent = node.Parent; parent != null; parent = parent.Parent)
                {
                    straights.AddFirst(tree.GetComponent(parent));
                }
                straights.AddLast(straight);
                // Only the first child is followed at each level, so sibling branches below the
                // selection are left out.
                for (var child = node.FirstNode; child != null; child = child.FirstNode)
                {
                    straights.AddLast(tree.GetComponent(child));
                }
                foreach (HYPipeStraight c in straights)
                {
                    // The row added for the selected straight is kept so that it can be selected
                    // once every row exists.
                    var r = grid.Add(c);
                    if (straight == c)
                        row = r;
                }
                grid.SelectRow(row);
            }

        }
        #endregion

    }
}
