using System.ComponentModel;
using System.Windows.Forms;

namespace WelviVio.Controls.HeaderGridView
{
    /// <summary>
    /// 多层表头的表格控件：表头各层由树节点给出（HeadSource），ColumnDeep 为表头层数
    /// </summary>
    public class DataGridViewEx : DataGridView
    {
        private TreeView m_HeadTree = new TreeView();

        public DataGridViewEx(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>
        /// 表头树：每个根节点为一列（或一组列），子节点为其下一层
        /// </summary>
        public TreeNodeCollection HeadSource
        {
            get { return m_HeadTree.Nodes; }
        }

        /// <summary>
        /// 表头层数
        /// </summary>
        public int ColumnDeep { get; set; }

        /// <summary>
        /// 列宽随表格自动适应
        /// </summary>
        public bool AutoFit { get; set; }

        /// <summary>
        /// 行头显示行号
        /// </summary>
        public bool ShowRowNumber { get; set; }

        /// <summary>
        /// 表格标题
        /// </summary>
        public string Title { get; set; }
    }
}
