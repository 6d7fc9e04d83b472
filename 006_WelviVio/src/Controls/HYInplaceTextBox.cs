/*
 * Loads the cell's value as text when placed over a cell, and writes the text back to that cell
 * when hidden.
 */
using System.Windows.Forms;

namespace WelviVio.Controls
{
    /// <summary>表格内数字输入框: over a cell it edits the cell's value.</summary>
    public class HYInplaceTextBox : HYTextBox, IHYInplaceControl
    {
        public bool IsInteger { get; set; }

        public DataGridViewCell ParentCell { get; private set; }

        public void MoveToCell(DataGridViewCell cell)
        {
            ParentCell = cell;
            Text = System.Convert.ToString(cell.Value);
            HYInplace.Place(this, cell);
        }

        public void OnHide()
        {
            // Writes back only while shown over a cell, so a second OnHide, or one before any
            // MoveToCell, changes nothing.
            if (ParentCell != null && Visible)
            {
                ParentCell.Value = Text;
            }
            Visible = false;
            ParentCell = null;
        }
    }
}
