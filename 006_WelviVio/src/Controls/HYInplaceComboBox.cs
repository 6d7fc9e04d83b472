using System.Windows.Forms;

namespace WelviVio.Controls
{
    /// <summary>
    /// 表格内组合框: over a cell it shows the cell's value; what is picked is written back to
    /// the cell.
    /// </summary>
    public class HYInplaceComboBox : HYComboBox, IHYInplaceControl
    {
        public HYInplaceComboBox()
        {
            textChanged += (sender, e) =>
            {
                if (ParentCell != null && AllowEdit == false && m_Combo.SelectedIndex >= 0)
                {
                    ParentCell.Value = m_Combo.Text;
                }
            };
        }

        public DataGridViewCell ParentCell { get; private set; }

        public void MoveToCell(DataGridViewCell cell)
        {
            ParentCell = null;
            m_Combo.SelectedIndex = m_Combo.FindStringExact(System.Convert.ToString(cell.Value));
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
