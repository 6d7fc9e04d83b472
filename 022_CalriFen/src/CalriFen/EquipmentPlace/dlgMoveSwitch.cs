/*
 * A modal dialog that reads one distance from a numeric box. Only the OK handler copies the value
 * into m_dDist and closes the dialog; Cancel leaves m_dDist at its previous value, which starts at
 * 200.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalriFen.EquipmentPlace
{
    /// <summary>
    /// Asks the distance in millimetres that the chosen switches keep from the nearest door edge
    /// or wall end; OK keeps it in m_dDist.
    /// </summary>
    public partial class dlgMoveSwitch : Form
    {
        public double m_dDist = 200;
        private NumericUpDown nudDist = new NumericUpDown();

        public dlgMoveSwitch()
        {
            InitializeComponent();
            this.Icon = WelviVio.LIB.Resources.WelviVioIcon;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            m_dDist = Convert.ToDouble(nudDist.Value);
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.Text = "开关调整";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ClientSize = new Size(200, 66);
            this.Controls.Add(new Label { Text = "距门边距离", Location = new Point(8, 11), Size = new Size(80, 16) });
            this.nudDist.Maximum = 10000;
            this.nudDist.Value = 200;
            this.nudDist.Location = new Point(90, 8);
            this.nudDist.Size = new Size(100, 20);
            this.Controls.Add(this.nudDist);
            Button btnOK = new Button { Text = "确定", Location = new Point(30, 36), Size = new Size(70, 23) };
            btnOK.Click += new EventHandler(this.btnOK_Click);
            Button btnCancel = new Button { Text = "取消", Location = new Point(110, 36), Size = new Size(70, 23), DialogResult = DialogResult.Cancel };
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
        }
    }
}
