/*
 * Gathers the options for creating a power distribution system in public text boxes and radio
 * buttons, which the caller reads after the dialog closes. Each pair of radio buttons sits in its
 * own Panel, so the pairs do not exclude one another. Two handlers grey out the inputs that the
 * current choices make irrelevant.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalriFen.PowerSystem
{
    /// <summary>
    /// 创建配电系统：配电箱编号（统一编号或按楼层编号，楼层号在前缀前或后，重新编号或保留已有名称）与回路前缀（配电箱名称或电源前缀）
    /// </summary>
    public class DlgPowerSys : Form
    {
        public TextBox txtNumberPrefix;
        public TextBox txtDelimiter;
        public TextBox txtPowerPrefix;
        public RadioButton rdoWithPanel;
        public RadioButton rdoWithPower;
        public RadioButton rdoUniformNumber;
        public RadioButton rdoFloorNumber;
        public RadioButton rdoNumberAgo;
        public RadioButton rdoNumberAfter;
        public RadioButton rdoRenumbered;
        public RadioButton rdoKeepName;
        private Button btnOK;
        private Button btnCancel;

        public DlgPowerSys()
        {
            InitializeComponent();
        }

        private void rdoWithPanel_CheckedChanged(object sender, EventArgs e)
        {
            // The power prefix can be edited only when circuits take the power prefix instead of
            // the panel name. Disabling it at start matches the default panel-name choice.
            txtPowerPrefix.Enabled = !rdoWithPanel.Checked;
        }

        private void rdoUniformNumber_CheckedChanged(object sender, EventArgs e)
        {
            // Where the floor number goes matters only for per-floor numbering, so both options
            // stay disabled while uniform numbering is checked.
            rdoNumberAgo.Enabled = rdoNumberAfter.Enabled = !rdoUniformNumber.Checked;
        }

        private RadioButton Radio(Panel group, string text, int x, int y, bool isChecked)
        {
            RadioButton radio = new RadioButton { Text = text, Location = new Point(x, y), AutoSize = true, Checked = isChecked };
            group.Controls.Add(radio);
            return radio;
        }

        private TextBox TextBoxAt(string label, string text, int y)
        {
            Controls.Add(new Label { Text = label, Location = new Point(12, y + 3), AutoSize = true });
            TextBox box = new TextBox { Text = text, Location = new Point(110, y), Width = 120 };
            Controls.Add(box);
            return box;
        }

        private Panel Group(int y)
        {
            // Each pair of radio buttons gets its own 230×26 panel; the callers place them 28
            // pixels apart.
            Panel group = new Panel { Location = new Point(12, y), Size = new Size(230, 26) };
            Controls.Add(group);
            return group;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.txtNumberPrefix = TextBoxAt("配电箱编号前缀", "AL", 12);
            this.txtDelimiter = TextBoxAt("回路分隔符", "-", 40);
            Panel numbering = Group(68);
            this.rdoUniformNumber = Radio(numbering, "统一编号", 0, 3, true);
            this.rdoFloorNumber = Radio(numbering, "按楼层编号", 110, 3, false);
            Panel floorPlace = Group(96);
            this.rdoNumberAgo = Radio(floorPlace, "楼层号在前", 0, 3, true);
            this.rdoNumberAfter = Radio(floorPlace, "楼层号在后", 110, 3, false);
            Panel naming = Group(124);
            this.rdoRenumbered = Radio(naming, "重新编号", 0, 3, true);
            this.rdoKeepName = Radio(naming, "保留已有名称", 110, 3, false);
            Panel circuitPrefix = Group(152);
            this.rdoWithPanel = Radio(circuitPrefix, "配电箱名称", 0, 3, true);
            this.rdoWithPower = Radio(circuitPrefix, "电源前缀", 110, 3, false);
            this.txtPowerPrefix = TextBoxAt("电源前缀", "WL", 180);
            this.txtPowerPrefix.Enabled = false;
            this.rdoNumberAgo.Enabled = this.rdoNumberAfter.Enabled = false;
            this.rdoWithPanel.CheckedChanged += new EventHandler(this.rdoWithPanel_CheckedChanged);
            this.rdoUniformNumber.CheckedChanged += new EventHandler(this.rdoUniformNumber_CheckedChanged);
            this.btnOK = new Button { Text = "确定", DialogResult = DialogResult.OK, Location = new Point(80, 214) };
            this.btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(165, 214) };
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(254, 250);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "创建配电系统";
            this.ResumeLayout(false);
        }
    }
}
