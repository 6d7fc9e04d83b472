using System.Windows.Forms;

namespace WelviVio.Temp
{
    /// <summary>
    /// 参数设置: the pipe system's options in a property grid; changes apply to the option given.
    /// </summary>
    internal class OptionForm : Form
    {
        private readonly PropertyGrid m_grid = new PropertyGrid { Dock = DockStyle.Fill };

        public OptionForm()
        {
            Text = "参数设置";
            Icon = LIB.Resources.WelviVioIcon;
            ClientSize = new System.Drawing.Size(360, 420);
            StartPosition = FormStartPosition.CenterParent;
            Controls.Add(m_grid);
        }

        public void SetOption(HYPipeSystemOption option)
        {
            m_grid.SelectedObject = option;
        }
    }
}
