/*
 * Keeps the cell it covers in ParentCell while shown and clears it on hide, so a null ParentCell
 * means the button is not in use.
 */
using System.Windows.Forms;

namespace WelviVio.Controls
{
    /// <summary>表格内按钮: a "..." button over a cell.</summary>
    public class HYInplaceButton : Button, IHYInplaceControl
    {
        public DataGridViewCell ParentCell { get; private set; }

        public void MoveToCell(DataGridViewCell cell)
        {
            ParentCell = cell;
            HYInplace.Place(this, cell);
        }

        public void OnHide()
        {
            Visible = false;
            ParentCell = null;
        }
    }
}
