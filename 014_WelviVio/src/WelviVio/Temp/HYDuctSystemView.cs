/*
 * Shows a duct system as a tree on the left and a grid of duct segments on the right, both bound
 * to one HYDuctSystemDocument. Attach stores the document, fills the grid's size drop lists, binds
 * the tree to the document's DuctSystem and then lists every segment. Choosing a tree node or a
 * grid row raises HighLightElement with the element's id, and choosing a tree node also syncs the
 * grid. The ShowLongetBranch, ShowMaxResistanceBranch and ShowMostUnbalanceBranch methods pick one
 * branch from the system, select its last pipeline in the tree and return a message for the caller
 * to display.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


using WelviVio.LIB;

namespace WelviVio.Temp
{
    /// <summary>
    /// This view show the tree of mep system.
    /// </summary>
    internal class HYDuctSystemView : UserControl
    {
        /// <summary>
        /// Raised with an element id when a grid row becomes current or a tree node with a
        /// component is selected; with no subscriber both handlers skip the lookup.
        /// </summary>
        public event HighLightElementHandler HighLightElement;
        public event HighLightBranchHandler HighLightBranch;
        public HYDuctSystemView()
        {
            InitializeComponent();
            this.grid.GridRowIndexChange += OnGridRowIndexChange;
        }
        private HYDuctSystemDocument m_Document;
        public HYDuctSystemDocument Document
        {
            get
            {
                return m_Document;
            }
        }

        /// <summary>
        /// Only stores the document; unlike Attach it neither fills the drop lists nor rebuilds the
        /// tree or grid.
        /// </summary>
        public void Init(HYDuctSystemDocument document)
        {
            m_Document = document;
        }

        /// <summary>
        /// Collects the widths and heights used by rectangular ducts and the widths used by round
        /// ducts as sorted, duplicate-free sets and hands them to the grid as edit choices; without
        /// a document it does nothing.
        /// </summary>
        public void InitSpecificationData()
        {
            if(m_Document == null)
            {
                return;
            }
            SortedSet<int> dataWidth;
            m_Document.Rects.GetAllWidth(out dataWidth);

            SortedSet<int> dataHeight;
            m_Document.Rects.GetAllHeight(out dataHeight);


            SortedSet<int> dataRound;
            m_Document.Rounds.GetAllWidth(out dataRound);
            grid.SetDropListData(dataWidth, dataHeight, dataRound);
        }

        /// <summary>
        /// With SaveFromUI true the grid's in-place editor is closed and the method returns without
        /// refreshing; otherwise the grid is redrawn from the current data.
        /// </summary>
        public void UpdateData(bool SaveFromUI = false)
        {
            if(SaveFromUI)
            {
                //返回保存的值。
                grid.HideInpalceControl();
                return;
            }

            grid.Refresh();//显示最新的值。
        }

        public override void Refresh()
        {
            grid.Refresh();
            base.Refresh();
        }

        /// <summary>
        /// 附着管道文档。
        /// </summary>
        /// <param name="doc"></param>
        public bool Attach(HYDuctSystemDocument doc )
        {
            // Order matters: the drop lists and the tree binding both read the new document, and
            // the grid is filled only if the tree accepted the duct system.
            m_Document = doc;
            this.InitSpecificationData();
            if(!this.tree.Attach(m_Document.DuctSystem))
            {
                return false;
            }
            ShowAllStraight();
            return true;
        }

        /// <summary>
        /// 显示分支在三维界面上的视图？
        /// </summary>
        /// <param name="branch"></param>
        protected void HighLight(HYBranch branch)
        {
        }

        /// <summary>
        /// 显示设备在视图中的位置。
        /// </summary>
        /// <param name="comp"></param>
        protected void HighLight(HYDuctStraight comp)
        {
        }

        public bool ShowLongetBranch(out string message)
        {
            if(m_Document.DuctSystem==null)
            {
                message = "请首先图面提取风管系统！";
                return false;
            }
            HYBranch branch = m_Document.DuctSystem.GetLongestBranch();
            if(branch==null)
            {
                message = "获取最长路径失败！请先点击设计计算或者校核计算。";
                return false;
            }
            // The grid is emptied before the tree selection, so if that selection reaches
            // tree_AfterSelect no existing row matches and the grid is rebuilt as the path to the
            // branch's last pipeline.
            this.grid.DeleteAllRows();
            this.tree.SelectComponent(branch.Last<HYPipeline>());

            message = "最长分支为 【" + branch.GetShowPathString() + "】 分支长度为： "
                    + StringTools.DoubleToString(branch.Length, 3) + " m";
            HighLight(branch);
            return true;
        }

        public bool ShowMaxResistanceBranch(out string message)
        {
            if (m_Document.DuctSystem == null)
            {
                message = "请首先图面提取风管系统！";
                return false;
            }
            HYBranch branch = m_Document.DuctSystem.GetMaxResistanceBranch();
            if (branch == null)
            {
                message = "获取最不利路径失败！请先点击设计计算或者校核计算。";
                return false;
            }
            this.grid.DeleteAllRows();
            this.tree.SelectComponent(branch.Last<HYPipeline>());

            message = "最不利分支为 【" + branch.GetShowPathString() + "】分支阻力为： "
                    + StringTools.DoubleToString(branch.Resistance, 3) + " Pa";
            HighLight(branch);
            return true;
        }

        public bool ShowMostUnbalanceBranch(out string message)
        {
            if (m_Document.DuctSystem == null)
            {
                message = "请首先图面提取风管系统！";
                return false;
            }
            // Here the grid is cleared before the null check, so a failed lookup still leaves the
            // grid empty.
            this.grid.DeleteAllRows();
            HYBranch branch = m_Document.DuctSystem.GetMostUnbalancedBranch();
            if (branch == null)
            {
                message = "获取最不平衡路径失败！请先点击设计计算或者校核计算。";
                return false;
            }
            this.tree.SelectComponent(branch.Last<HYPipeline>());
            // UnbalanceRate is a fraction scaled to percent, e.g. 0.125 becomes 12.5 before
            // formatting to three decimals.
            message = "最不平衡分支为 【" + branch.GetShowPathString() + "】 不平衡率为： "
                    + StringTools.DoubleToString(branch.UnbalanceRate * 100, 3) + "%";
            HighLight(branch);
            return true;
        }

        /// <summary>
        /// 获取当前选择的所有行？
        /// </summary>
        /// <returns></returns>
        public List<HYDuctStraightRow> GetSelectRows()
        {
            return this.grid.GetSelectRows();
        }

        /// <summary>
        /// 显示所有的管道设备。
        /// </summary>
        public bool ShowAllStraight()
        {
            // Reports failure through the document's ErrorString rather than an out message, and
            // resets it to empty on success.
            if (m_Document.DuctSystem == null)
            {
                m_Document.ErrorString = "请首先图面提取风管系统！";
                return false;
            }
            tree.ExpandAll();
            grid.DeleteAllRows();
            foreach(HYDuctStraight line in m_Document.DuctSystem.Pipelines)
            {
                this.grid.Add(line);
            }
            m_Document.ErrorString = "";
            return true;
        }
        /// <summary>
        /// Any failure while resolving the row, such as a row that is not an HYDuctStraightRow, is
        /// swallowed, so no highlight is raised for it.
        /// </summary>
        public void OnGridRowIndexChange(object sender, DataGridViewCellEventArgs e)
        {
            if(this.HighLightElement == null)
            {
                return;
            }
            try
            {
                DataGridView grid = sender as DataGridView;
                HYDuctStraightRow row = grid.Rows[e.RowIndex] as HYDuctStraightRow;
                this.HighLightElement.Invoke(this,new ElementEventArgs(row.AttachId));
            }
            catch
            {
                ;
            }

        }

        /// <summary>
        /// 选择树的中的当前项目。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            TreeNode node = e.Node;
            if(node==null)
            {
                return;
            }
            HYDuctStraight comp = this.tree.GetComponent(node);
            if (comp == null)
            {
                return;
            }
            if (this.HighLightElement != null)
            {
                this.HighLightElement.Invoke(this, new ElementEventArgs(comp.Id));
            }
            // If the component already has a grid row, it is just selected and the grid is left as
            // it is.
            HYDuctStraightRow row = this.grid.GetRow(comp);
            if (row != null)
            {
                this.grid.SelectRow(row);
                return;
            }

            // Otherwise the grid is rebuilt as one path: ancestors are prepended while walking up,
            // so the root comes first, then the selected component, then the chain of first
            // children below it. For root A, child B, selected C with first child D whose first
            // child is E, the rows are A, B, C, D, E and C is selected.
            this.grid.DeleteAllRows();
            LinkedList<HYDuctStraight> list = new LinkedList<HYDuctStraight>();
            for (TreeNode ancestor = node.Parent; ancestor != null; ancestor = ancestor.Parent)
            {
                list.AddFirst(this.tree.GetComponent(ancestor));
            }
            list.AddLast(comp);
            for (TreeNode descendant = node.FirstNode; descendant != null; descendant = descendant.FirstNode)
            {
                list.AddLast(this.tree.GetComponent(descendant));
            }
            HYDuctStraightRow itemRow;
            foreach(HYDuctStraight line in list)
            {
                itemRow = this.grid.Add(line);
                if(comp==line)
                {
                    row = itemRow;
                }
            }
            this.grid.SelectRow(row);
        }

        /// <summary>
        /// Designer container; Dispose releases it only when it was created.
        /// </summary>
        private IContainer components = null;
        private SplitContainer splitContainer1;
        private HYDuctSystemTree tree;
        private HYDuctSystemGrid grid;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Tree and grid each fill one panel of the splitter; the panels keep at least 150 and 300
        /// pixels, and the tree's AfterSelect is wired here, while the grid's row event is wired in
        /// the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new SplitContainer();
            this.tree = new HYDuctSystemTree();
            this.grid = new HYDuctSystemGrid();
            ((ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = BorderStyle.FixedSingle;
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.tree);
            this.splitContainer1.Panel1MinSize = 150;
            this.splitContainer1.Panel2.Controls.Add(this.grid);
            this.splitContainer1.Panel2MinSize = 300;
            this.splitContainer1.Size = new Size(536, 371);
            this.splitContainer1.SplitterDistance = 150;
            this.splitContainer1.TabIndex = 0;
            // 
            // tree
            // 
            this.tree.Dock = DockStyle.Fill;
            this.tree.FullRowSelect = true;
            this.tree.HideSelection = false;
            this.tree.Location = new Point(0, 0);
            this.tree.Name = "tree";
            this.tree.Size = new Size(148, 369);
            this.tree.TabIndex = 0;
            this.tree.AfterSelect += new TreeViewEventHandler(this.tree_AfterSelect);
            // 
            // grid
            // 
            this.grid.Dock = DockStyle.Fill;
            this.grid.Location = new Point(0, 0);
            this.grid.Name = "grid";
            this.grid.Size = new Size(380, 369);
            this.grid.TabIndex = 0;
            // 
            // HYDuctSystemView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "HVACSystemView";
            this.Size = new Size(536, 371);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
