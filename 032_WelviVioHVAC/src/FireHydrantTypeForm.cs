/*
 * Asks how a fire hydrant is piped: through a riser that then turns horizontally, or straight into
 * the pipe. fireHydrantType starts at "1", and the direct radio's CheckedChanged keeps it in step
 * with the choice. The two buttons close the dialog through their DialogResult values.
 */
using System.Drawing;
using System.Windows.Forms;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 消火栓接管方式窗体：确定后 fireHdType 为 "1"（立管再水平转向水管）或 "0"（立管直接接水管）
    /// </summary>
    public class FireHydrantTypeForm : Form
    {
        /// <summary>
        /// "1" stays unless direct gets checked; Cancel does not reset it, so callers should check
        /// the dialog result.
        /// </summary>
        public string fireHdType = "1";

        public FireHydrantTypeForm()
        {
            Text = "消火栓接管方式";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(220, 110);
            RadioButton turn = new RadioButton { Text = "水平转向接管", Location = new Point(20, 12), Checked = true, AutoSize = true };
            RadioButton direct = new RadioButton { Text = "直接接管", Location = new Point(20, 40), AutoSize = true };
            // Only direct is watched; since the two radios share the form, checking turn unchecks
            // direct, which fires this handler and sets "1" again.
            direct.CheckedChanged += (sender, e) => fireHdType = direct.Checked ? "0" : "1";
            Button ok = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(20, 75) };
            Button cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(115, 75) };
            Controls.AddRange(new Control[] { turn, direct, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
