using System.Windows.Forms;

namespace CydaRio.Ramp
{
    /// <summary>
    /// The ramp window's segment table: a grid in which Enter ends the edit and moves to the next
    /// cell, as Tab does, instead of going down a row.
    /// </summary>
    public class MyDataGridView : DataGridView
    {
        protected override bool ProcessDialogKey(Keys keyData)
        {
            if ((keyData & Keys.KeyCode) == Keys.Enter)
            {
                return base.ProcessDialogKey(Keys.Tab);
            }
            return base.ProcessDialogKey(keyData);
        }
    }
}
