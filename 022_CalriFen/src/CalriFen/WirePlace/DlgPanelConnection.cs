/*
 * A fixed-size dialog asking for a width and a height in millimetres and a level, defaulting to
 * 200, 100 and 3000. OK and Cancel close it with their DialogResult, and the caller reads the
 * public text boxes afterwards.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CalriFen.WirePlace
{
    /// <summary>
    /// 箱柜接槽: asks the joining cable trays' width and height in millimetres and their level; OK leaves them in the text boxes.
    /// </summary>
    public partial class DlgPanelConnection : Form
    {
        public TextBox txtWidth = new TextBox();
        public TextBox txtHeight = new TextBox();
        public TextBox txtLevel = new TextBox();

        public DlgPanelConnection()
        {
            InitializeComponent();
            this.Icon = WelviVio.LIB.Resources.WelviVioIcon;
        }

        private void InitializeComponent()
        {
            this.Text = "箱柜接槽";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ClientSize = new Size(200, 122);
            this.Controls.Add(new Label { Text = "宽度(mm)", Location = new Point(8, 11), Size = new Size(80, 16) });
            this.txtWidth.Text = "200";
            this.txtWidth.Location = new Point(90, 8);
            this.txtWidth.Size = new Size(100, 20);
            this.Controls.Add(this.txtWidth);
            this.Controls.Add(new Label { Text = "高度(mm)", Location = new Point(8, 39), Size = new Size(80, 16) });
            this.txtHeight.Text = "100";
            this.txtHeight.Location = new Point(90, 36);
            this.txtHeight.Size = new Size(100, 20);
            this.Controls.Add(this.txtHeight);
            this.Controls.Add(new Label { Text = "标高(mm)", Location = new Point(8, 67), Size = new Size(80, 16) });
            this.txtLevel.Text = "3000";
            this.txtLevel.Location = new Point(90, 64);
            this.txtLevel.Size = new Size(100, 20);
            this.Controls.Add(this.txtLevel);
            Button btnOK = new Button { Text = "确定", Location = new Point(30, 92), Size = new Size(70, 23), DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Text = "取消", Location = new Point(110, 92), Size = new Size(70, 23), DialogResult = DialogResult.Cancel };
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
        }
    }
}
