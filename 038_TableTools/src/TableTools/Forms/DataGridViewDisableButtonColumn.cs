/*
 * Button column whose cell template is DataGridViewDisableButtonCell, so every cell added uses
 * that cell type.
 */
using System.Windows.Forms;
using TableTools.Forms;

namespace TableTools.Forms
{
    public class DataGridViewDisableButtonColumn : DataGridViewButtonColumn
    {
        public DataGridViewDisableButtonColumn()
        {
            this.CellTemplate = new DataGridViewDisableButtonCell();
        }
    }
}
