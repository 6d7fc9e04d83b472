using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalriFen.EquipmentLayout
{
    /// <summary>
    /// Free placement settings for wall and floor equipment, switches, sockets and switch boxes,
    /// shown modeless while the user places: the installation height in millimetres, starting from
    /// the usual height of the equipment type.
    /// </summary>
    public partial class RandomLOLForm : Form
    {
        public TextBox txtLevel = new TextBox();

        public RandomLOLForm(EquipmentType equipType, Subject subType)
        {
            InitializeComponent();
            this.Icon = WelviVio.LIB.Resources.WelviVioIcon;
            if (equipType == EquipmentType.Switch)
            {
                this.txtLevel.Text = "1300";
            }
            else if (equipType == EquipmentType.Socket)
            {
                this.txtLevel.Text = "300";
            }
            else if (equipType == EquipmentType.SwitchBox)
            {
                this.txtLevel.Text = "1500";
            }
            else
            {
                this.txtLevel.Text = "0";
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
            this.ClientSize = new Size(190, 38);
            this.Controls.Add(new Label { Text = "安装高度", Location = new Point(8, 11), Size = new Size(70, 16) });
            this.txtLevel.Location = new Point(80, 8);
            this.txtLevel.Size = new Size(100, 20);
            this.Controls.Add(this.txtLevel);
        }
    }
}
