/*
 * Builds a modeless settings window in code with one label-and-control row per setting, 26 px
 * apart, and a checkbox below them. Defaults are 4 cabinets, 水平, prefix AP, start number 1, 递增 and
 * tags on. The caller reads the public controls while placing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalriFen.EquipmentLayout
{
    /// <summary>
    /// Batch layout settings for distribution cabinets, shown modeless while CmdVolumeArrange picks:
    /// count, direction (水平 or 竖直), name prefix, start number, counting up or down, and whether
    /// each cabinet gets its name tag.
    /// </summary>
    public partial class DlgVolumeArrange : Form
    {
        /// <summary>
        /// txtNum keeps NumericUpDown's default maximum of 100 and has a minimum of 1, so the count
        /// stays between 1 and 100.
        /// </summary>
        public NumericUpDown txtNum = new NumericUpDown();
        public ComboBox cmbDirection = new ComboBox();
        public TextBox txtHeadNum = new TextBox();
        public NumericUpDown txtStartNum = new NumericUpDown();
        public ComboBox cmbArrangementStyle = new ComboBox();
        public CheckBox ckbDisplayNum = new CheckBox();

        public DlgVolumeArrange()
        {
            InitializeComponent();
            this.Icon = WelviVio.LIB.Resources.WelviVioIcon;
        }

        private void InitializeComponent()
        {
            this.Text = "批量布置";
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ClientSize = new Size(190, 166);
            this.txtNum.Minimum = 1;
            this.txtNum.Value = 4;
            this.cmbDirection.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbDirection.Items.AddRange(new object[] { "水平", "竖直" });
            this.cmbDirection.SelectedIndex = 0;
            this.txtHeadNum.Text = "AP";
            this.txtStartNum.Minimum = -1000;
            this.txtStartNum.Maximum = 1000;
            this.txtStartNum.Value = 1;
            this.cmbArrangementStyle.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbArrangementStyle.Items.AddRange(new object[] { "递增", "递减" });
            this.cmbArrangementStyle.SelectedIndex = 0;
            this.ckbDisplayNum.Text = "标注编号";
            this.ckbDisplayNum.Checked = true;
            int y = 8;
            foreach (Tuple<string, Control> row in new[] { Tuple.Create("数量", (Control)txtNum), Tuple.Create("方向", (Control)cmbDirection),
                Tuple.Create("编号前缀", (Control)txtHeadNum), Tuple.Create("起始编号", (Control)txtStartNum), Tuple.Create("编号顺序", (Control)cmbArrangementStyle) })
            {
                this.Controls.Add(new Label { Text = row.Item1, Location = new Point(8, y + 3), Size = new Size(70, 16) });
                row.Item2.Location = new Point(80, y);
                row.Item2.Size = new Size(100, 20);
                this.Controls.Add(row.Item2);
                y += 26;
            }
            this.ckbDisplayNum.Location = new Point(8, y);
            this.Controls.Add(this.ckbDisplayNum);
        }
    }
}
