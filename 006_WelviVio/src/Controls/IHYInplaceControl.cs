using System.Windows.Forms;

namespace WelviVio.Controls
{
    /// <summary>
    /// 表格内编辑控件: a control laid over one cell of a grid while that cell is edited.
    /// </summary>
    public interface IHYInplaceControl
    {
        DataGridViewCell ParentCell { get; }

        /// <summary>Shows the control over the cell, sized to it.</summary>
        void MoveToCell(DataGridViewCell cell);

        /// <summary>Hides the control and lets go of its cell.</summary>
        void OnHide();
    }

    internal static class HYInplace
    {
        /// <summary>Lays the control over the cell, in the coordinates of the control's parent.</summary>
        public static void Place(Control control, DataGridViewCell cell)
        {
            DataGridView grid = cell.DataGridView;
            System.Drawing.Rectangle bounds = grid.GetCellDisplayRectangle(cell.ColumnIndex, cell.RowIndex, false);
            System.Drawing.Point location = grid.PointToScreen(bounds.Location);
            control.Bounds = new System.Drawing.Rectangle(control.Parent == null ? bounds.Location : control.Parent.PointToClient(location), bounds.Size);
            control.Visible = true;
            control.BringToFront();
        }
    }
}
