/*
 * Button cell with an extra Enabled flag, true by default. Clone copies the flag onto the cell
 * made by base.Clone so that copied cells keep it.
 */
using System.Windows.Forms;

namespace TableTools.Forms
{
    /// <summary>
    /// 可禁用的按钮单元格：Enabled 为 false 时按钮不可用（克隆时保留）
    /// </summary>
    public class DataGridViewDisableButtonCell : DataGridViewButtonCell
    {
        private bool m_Enabled = true;

        public bool Enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public override object Clone()
        {
            DataGridViewDisableButtonCell cell = (DataGridViewDisableButtonCell)base.Clone();
            cell.Enabled = this.m_Enabled;
            return cell;
        }
    }
}
