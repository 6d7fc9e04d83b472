using System.Windows.Forms;

namespace CydaRio.Ramp
{
    /// <summary>
    /// 坡道展开图: the modeless window over the host's main window while the expanded view is placed:
    /// which dimensions to draw, whether the ramp runs reversed, and Finished when the user keeps the
    /// last drawing (完成) rather than cancelling.
    /// </summary>
    public class DrawExpandedViewForm : System.Windows.Forms.Form
    {
        public static HYTools.WindowHandle _hWndRevit = null;

        private CheckBox chkLeftDimension = new CheckBox { Text = "标注高度", Checked = true, AutoSize = true };
        private CheckBox chkTopDimension = new CheckBox { Text = "标注长度", Checked = true, AutoSize = true };
        private CheckBox chkReversed = new CheckBox { Text = "反向", Checked = false, AutoSize = true };
        private CheckBox chkFinished = new CheckBox { Text = "保留展开图", Checked = true, AutoSize = true };

        public DrawExpandedViewForm()
        {
            Text = "坡道展开图";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            FlowLayoutPanel panel = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, Dock = DockStyle.Fill, AutoSize = true };
            panel.Controls.AddRange(new Control[] { chkLeftDimension, chkTopDimension, chkReversed, chkFinished });
            Controls.Add(panel);
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }

        public bool DrawLeftDimension { get { return chkLeftDimension.Checked; } }
        public bool DrawTopDimension { get { return chkTopDimension.Checked; } }
        public bool Reversed { get { return chkReversed.Checked; } }
        public bool Finished { get { return chkFinished.Checked; } }
    }
}
