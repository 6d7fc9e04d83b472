/*
 * Modal WinForms dialog that lets the user choose a side takeoff or a tee for joining air
 * terminals. The caller reads the choice from the public connectionType field after ShowDialog
 * returns OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 风口连接方式窗体：确定后 connectionType 为 0（侧连接）或 1（三通）
    /// </summary>
    public class ConnectionTypeForm : Form
    {
        public int connectionType = 0;

        public ConnectionTypeForm()
        {
            Text = "连接方式";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(220, 110);
            RadioButton takeOff = new RadioButton { Text = "侧连接", Location = new Point(20, 12), Checked = true };
            RadioButton tee = new RadioButton { Text = "三通连接", Location = new Point(20, 40) };
            // Only the tee radio's event writes the field. The two radios share one container, so
            // checking either one changes tee.Checked, which keeps the field at 0 or 1 in step
            // with the selection.
            tee.CheckedChanged += (sender, e) => connectionType = tee.Checked ? 1 : 0;
            Button ok = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(20, 75) };
            Button cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(115, 75) };
            Controls.AddRange(new Control[] { takeOff, tee, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
