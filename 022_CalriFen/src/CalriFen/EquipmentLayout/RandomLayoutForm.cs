using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalriFen.EquipmentLayout
{
    /// <summary>
    /// Free placement settings for ground-mounted pumps, shown modeless while the user places:
    /// rotation angle in degrees and installation height in millimetres.
    /// </summary>
    public partial class RandomLayoutForm : Form
    {
        public ComboBox cmbAngle = new ComboBox();
        public TextBox txtLevel = new TextBox();

        public RandomLayoutForm()
        {
            InitializeComponent();
            this.Icon = WelviVio.LIB.Resources.WelviVioIcon;
        }

        /// <summary>
        /// The angle of cmbAngle in radians; 0 while the text is not a number.
        /// </summary>
        public double AngleForm
        {
            get
            {
                double angle;
                return double.TryParse(cmbAngle.Text.Trim(), out angle) ? Assist.AssistFunc.AngleToRadian(angle) : 0;
            }
        }

        /// <summary>
        /// The installation height of txtLevel in millimetres; 0 while the text is not a number.
        /// </summary>
        public double TbLevelText
        {
            get
            {
                double level;
                return double.TryParse(txtLevel.Text.Trim(), out level) ? level : 0;
            }
        }

        private void InitializeComponent()
        {
            this.Text = "自由布置";
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ClientSize = new Size(190, 64);
            this.cmbAngle.Items.AddRange(new object[] { "0", "90", "180", "270" });
            this.cmbAngle.Text = "0";
            this.txtLevel.Text = "0";
            this.Controls.Add(new Label { Text = "旋转角度", Location = new Point(8, 11), Size = new Size(70, 16) });
            this.cmbAngle.Location = new Point(80, 8);
            this.cmbAngle.Size = new Size(100, 20);
            this.Controls.Add(this.cmbAngle);
            this.Controls.Add(new Label { Text = "安装高度", Location = new Point(8, 37), Size = new Size(70, 16) });
            this.txtLevel.Location = new Point(80, 34);
            this.txtLevel.Size = new Size(100, 20);
            this.Controls.Add(this.txtLevel);
        }
    }
}
