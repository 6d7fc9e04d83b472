/*
 * Shows two text boxes preset to 800 and 600. The caller reads their raw text after OK; this form
 * does not parse or check the numbers.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CalriFen.WirePlace
{
    /// <summary>
    /// 电缆沟: asks the channel's depth and width in millimetres; OK leaves them in the text boxes.
    /// </summary>
    public partial class DlgCableChannel : Form
    {
        public TextBox txtChannelDeep = new TextBox();
        public TextBox txtChannelWidth = new TextBox();

        public DlgCableChannel()
        {
            InitializeComponent();
            this.Icon = WelviVio.LIB.Resources.WelviVioIcon;
        }

        private void InitializeComponent()
        {
            this.Text = "电缆沟";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ClientSize = new Size(200, 94);
            this.Controls.Add(new Label { Text = "沟深(mm)", Location = new Point(8, 11), Size = new Size(80, 16) });
            this.txtChannelDeep.Text = "800";
            this.txtChannelDeep.Location = new Point(90, 8);
            this.txtChannelDeep.Size = new Size(100, 20);
            this.Controls.Add(this.txtChannelDeep);
            this.Controls.Add(new Label { Text = "沟宽(mm)", Location = new Point(8, 39), Size = new Size(80, 16) });
            this.txtChannelWidth.Text = "600";
            this.txtChannelWidth.Location = new Point(90, 36);
            this.txtChannelWidth.Size = new Size(100, 20);
            this.Controls.Add(this.txtChannelWidth);
            Button btnOK = new Button { Text = "确定", Location = new Point(30, 64), Size = new Size(70, 23), DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Text = "取消", Location = new Point(110, 64), Size = new Size(70, 23), DialogResult = DialogResult.Cancel };
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
        }
    }
}
