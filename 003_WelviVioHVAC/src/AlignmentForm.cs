/*
 * Dialog for choosing how ducts are aligned. It shows five radio buttons and leaves the chosen key
 * in alignmentType for the caller to read after OK.
 */
using System.Drawing;
using System.Windows.Forms;

namespace HYDuctAlignmentClass
{
    /// <summary>
    /// 风管对齐方式窗体：确定后 alignmentType 为 Middle、Edge、Top、Bottom 或 Reference
    /// </summary>
    public class AlignmentForm : Form
    {
        public string alignmentType = "Middle";

        public AlignmentForm()
        {
            Text = "风管对齐";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(220, 210);
            // Each row pairs the key written to alignmentType with the label shown.
            string[,] types = { { "Middle", "中线对齐" }, { "Edge", "边线对齐" }, { "Top", "顶部对齐" }, { "Bottom", "底部对齐" }, { "Reference", "参照对齐" } };
            for (int i = 0; i < types.GetLength(0); i++)
            {
                // Buttons stack 28 apart from y = 12, so the fifth sits at 124, clear of OK and
                // Cancel at 170. Only the first starts checked, matching the default "Middle".
                RadioButton radio = new RadioButton { Text = types[i, 1], Tag = types[i, 0], Location = new Point(20, 12 + i * 28), Checked = i == 0 };
                // CheckedChanged also fires on the button being unchecked, so only the newly
                // checked one writes its key.
                radio.CheckedChanged += (sender, e) => { if (((RadioButton)sender).Checked) alignmentType = (string)((RadioButton)sender).Tag; };
                Controls.Add(radio);
            }
            // Setting DialogResult makes a click close the form with that result; AcceptButton and
            // CancelButton map Enter and Esc to the same buttons.
            Button ok = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(20, 170) };
            Button cancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(115, 170) };
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
        }
    }
}
