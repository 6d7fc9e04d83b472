using System.Windows.Forms;

namespace WelviVio.Controls
{
    /// <summary>表格: a data grid that can empty itself and bring one row into view selected.</summary>
    public class HYGridView : DataGridView
    {
        public void DeleteAllRows()
        {
            Rows.Clear();
        }

        public void SelectRow(DataGridViewRow row)
        {
            ClearSelection();
            row.Selected = true;
            if (row.Index >= 0 && row.Visible)
            {
                FirstDisplayedScrollingRowIndex = row.Index;
            }
        }
    }
}
