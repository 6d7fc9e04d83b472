/*
 * Builds every control in code, stacking label-and-control rows downward with a running y offset.
 * The constructor then sets the starting state: the elevation row is hidden for a nonzero
 * selectType, the first radio of each group is checked, and 倒角 is selected. Toggling 不连线 enables
 * or disables the wire type. Callers read the public controls directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalriFen.EquipmentLayout
{
    /// <summary>
    /// Rectangle layout settings, shown modeless while RectLayout picks the corners: rows, columns,
    /// margin ratio, grid and equipment angles, stagger and wiring modes, wire type and elevation.
    /// A nonzero selectType hides the elevation row, as in ArcLayoutForm.
    /// </summary>
    public partial class DlgRectLayoutForm : Form
    {
        /// <summary>
        /// Elevation in millimetres for the next grid, set by RectLayout from tbLevelOffet.
        /// </summary>
        public static double elevations;

        public NumericUpDown nudRowNum = new NumericUpDown();
        public NumericUpDown nudColNum = new NumericUpDown();
        public NumericUpDown nudMarginRate = new NumericUpDown();
        public NumericUpDown nudDrawAngle = new NumericUpDown();
        public NumericUpDown nudEquipAngle = new NumericUpDown();
        public RadioButton rbNoMiss = new RadioButton();
        public RadioButton rbRowMiss = new RadioButton();
        public RadioButton rbColMiss = new RadioButton();
        public RadioButton rbNoLine = new RadioButton();
        public RadioButton rbRowLine = new RadioButton();
        public RadioButton rbColLine1 = new RadioButton();
        public ComboBox cmbWireType = new ComboBox();
        public TextBox tbLevelOffet = new TextBox();
        /// <summary>
        /// InitializeComponent replaces this label with the one AddRow puts on the form, so the
        /// visibility set in the constructor acts on the label that is actually shown.
        /// </summary>
        private Label lbLevelOffet = new Label();

        public DlgRectLayoutForm(Autodesk.Revit.UI.ExternalCommandData cmdData, int selectType)
        {
            InitializeComponent();
            this.Icon = WelviVio.LIB.Resources.WelviVioIcon;
            // This must run after InitializeComponent, because only then does lbLevelOffet refer
            // to the displayed label.
            this.lbLevelOffet.Visible = selectType == 0;
            this.tbLevelOffet.Visible = selectType == 0;
            this.rbNoMiss.Checked = true;
            // The handler is already attached, and radio buttons start unchecked, so this raises
            // CheckedChanged and the wire type starts disabled.
            this.rbNoLine.Checked = true;
            // The items are added in InitializeComponent, so this has to follow it; index 0 is 倒角.
            this.cmbWireType.SelectedIndex = 0;
        }

        /// <summary>
        /// With no wiring, the wire type does not apply.
        /// </summary>
        private void rbLine_CheckedChanged(object sender, EventArgs e)
        {
            this.cmbWireType.Enabled = !this.rbNoLine.Checked;
        }

        private void InitializeComponent()
        {
            this.Text = "矩形布置";
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ClientSize = new Size(190, 330);
            int y = 8;
            AddNumeric("行数", nudRowNum, 1, 100, 0, 2, ref y);
            AddNumeric("列数", nudColNum, 1, 100, 0, 2, ref y);
            AddNumeric("边距比", nudMarginRate, 0, 1, 1, 0.5m, ref y);
            AddNumeric("布置角度", nudDrawAngle, -360, 360, 0, 0, ref y);
            AddNumeric("设备角度", nudEquipAngle, -360, 360, 0, 0, ref y);
            AddRadios(new[] { rbNoMiss, rbRowMiss, rbColMiss }, new[] { "不错位", "行错位", "列错位" }, ref y);
            AddRadios(new[] { rbNoLine, rbRowLine, rbColLine1 }, new[] { "不连线", "行连线", "列连线" }, ref y);
            this.rbNoLine.CheckedChanged += new EventHandler(this.rbLine_CheckedChanged);
            this.cmbWireType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbWireType.Items.AddRange(new object[] { "倒角", "弧" });
            AddRow("导线", this.cmbWireType, ref y);
            this.tbLevelOffet.Text = "3000";
            this.lbLevelOffet = AddRow("安装高度", this.tbLevelOffet, ref y);
        }

        private void AddNumeric(string text, NumericUpDown nud, decimal minimum, decimal maximum, int decimalPlaces, decimal value, ref int y)
        {
            // Minimum and Maximum are set before Value because NumericUpDown throws when Value
            // falls outside its range; for example, the angle fields only accept 0 and negatives
            // once Minimum is -360.
            nud.Minimum = minimum;
            nud.Maximum = maximum;
            nud.DecimalPlaces = decimalPlaces;
            // For example, 边距比 with one decimal place steps 0, 0.1, …, 1.
            nud.Increment = decimalPlaces == 0 ? 1 : 0.1m;
            nud.Value = value;
            AddRow(text, nud, ref y);
        }

        private Label AddRow(string text, Control control, ref int y)
        {
            Label label = new Label { Text = text, Location = new Point(8, y + 3), Size = new Size(70, 16) };
            control.Location = new Point(80, y);
            control.Size = new Size(100, 20);
            this.Controls.Add(label);
            this.Controls.Add(control);
            // Rows are 26 px apart: 行数 sits at y=8, 列数 at 34, and the five numeric rows end at
            // y=138, where the first radio panel begins.
            y += 26;
            return label;
        }

        private void AddRadios(RadioButton[] buttons, string[] texts, ref int y)
        {
            // Each group sits in its own panel, so 错位 and 连线 are exclusive only within their
            // group; without the panels all six buttons would form one group.
            Panel panel = new Panel { Location = new Point(8, y), Size = new Size(180, 24) };
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Text = texts[i];
                // Three 60 px buttons fill the 180 px panel.
                buttons[i].Location = new Point(i * 60, 2);
                buttons[i].Size = new Size(60, 20);
                panel.Controls.Add(buttons[i]);
            }
            this.Controls.Add(panel);
            y += 28;
        }
    }
}
