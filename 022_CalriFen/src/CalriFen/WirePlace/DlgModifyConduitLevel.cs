/*
 * Prefills one text box with the height passed by the caller and returns the edited text unparsed.
 * OK and Cancel only set the dialog result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalriFen.WirePlace
{
    /// <summary>
    /// 修改线管标高: asks the conduits' new offset in millimetres, proposing the highest of the
    /// chosen ones; OK leaves it in txtHeight.
    /// </summary>
    public partial class DlgModifyConduitLevel : Form
    {
        public TextBox txtHeight = new TextBox();

        public DlgModifyConduitLevel(double height)
        {
            InitializeComponent();
            this.Icon = WelviVio.LIB.Resources.WelviVioIcon;
            // ToString uses the current culture, so under a comma-decimal locale 2700.5 shows as
            // "2700,5".
            this.txtHeight.Text = height.ToString();
        }

        private void InitializeComponent()
        {
            this.Text = "修改线管标高";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ClientSize = new Size(200, 66);
            this.Controls.Add(new Label { Text = "偏移量(mm)", Location = new Point(8, 11), Size = new Size(80, 16) });
            this.txtHeight.Location = new Point(90, 8);
            this.txtHeight.Size = new Size(100, 20);
            this.Controls.Add(this.txtHeight);
            Button btnOK = new Button { Text = "确定", Location = new Point(30, 36), Size = new Size(70, 23), DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Text = "取消", Location = new Point(110, 36), Size = new Size(70, 23), DialogResult = DialogResult.Cancel };
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
        }
    }
}
