/*
 * Dialog that works out, for the hydrants it was given, each one's outlet pressure and flow from
 * the chosen nozzle, hose and water column. The click handler runs Calculate and shows its table
 * in the grid, and any parse or lookup failure inside it appears as a message box. Calculate finds
 * the outlet pressure of the highest hydrant first, then gives each hydrant that pressure plus its
 * height below the highest and the flow that pressure yields. The constructor builds the controls
 * before storing the hydrant list that Calculate reads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace WelviVio.Revit.Plumbing
{
    /// <summary>
    /// 消火栓计算: the outlet pressure and flow of each picked fire hydrant. The highest hydrant is
    /// the least favourable one: its nozzle gives the water column asked for, so its outlet needs
    /// Hxh = Hq + hd + Hk; every lower hydrant has the height difference more, and gives the flow
    /// that its pressure drives through hose and nozzle. Pressures are in metres of water, flows in
    /// litres per second.
    /// </summary>
    public class FrmCalFireHydant : Form
    {
        /// <summary>栓口局部水头损失 (m).</summary>
        private const double Hk = 2.0;

        private IList<Element> hydrants;
        private Document doc;
        private ComboBox comboBoxGunDiameter;
        private ComboBox comboBoxFireDiameter;
        private ComboBox comboBoxFireMatireals;
        private ComboBox comboBoxFireLength;
        private TextBox textBoxWaterLevels;
        private DataGridView dataGridViewResult;
        private Button btnCalculate;
        private Button btnClose;

        public FrmCalFireHydant(IList<Element> hydrants, Document doc)
        {
            InitializeComponent();
            this.hydrants = hydrants;
            this.doc = doc;
        }

        private void InitializeComponent()
        {
            this.comboBoxGunDiameter = NewComboBox(0, "水枪喷嘴(mm)", new object[] { "13", "16", "19" }, "19");
            this.comboBoxFireDiameter = NewComboBox(1, "水带直径(mm)", new object[] { "50", "65" }, "65");
            this.comboBoxFireMatireals = NewComboBox(2, "水带材料", new object[] { "衬胶", "麻质" }, "衬胶");
            this.comboBoxFireLength = NewComboBox(3, "水带长度(m)", new object[] { "20", "25" }, "25");
            this.textBoxWaterLevels = new TextBox();
            this.textBoxWaterLevels.Location = new System.Drawing.Point(110, 132);
            this.textBoxWaterLevels.Size = new System.Drawing.Size(100, 21);
            this.textBoxWaterLevels.Text = "10";
            this.Controls.Add(new Label { Location = new System.Drawing.Point(12, 135), Size = new System.Drawing.Size(95, 20), Text = "充实水柱(m)" });
            this.Controls.Add(this.textBoxWaterLevels);
            this.dataGridViewResult = new DataGridView();
            this.dataGridViewResult.Location = new System.Drawing.Point(230, 12);
            this.dataGridViewResult.Size = new System.Drawing.Size(420, 180);
            this.dataGridViewResult.ReadOnly = true;
            this.dataGridViewResult.AllowUserToAddRows = false;
            this.btnCalculate = new Button { Location = new System.Drawing.Point(494, 200), Size = new System.Drawing.Size(75, 23), Text = "计算" };
            this.btnCalculate.Click += new EventHandler(this.btnCalculate_Click);
            this.btnClose = new Button { Location = new System.Drawing.Point(575, 200), Size = new System.Drawing.Size(75, 23), Text = "关闭", DialogResult = DialogResult.OK };
            this.Controls.AddRange(new Control[] { this.dataGridViewResult, this.btnCalculate, this.btnClose });
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(662, 235);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "消火栓计算";
        }

        private ComboBox NewComboBox(int row, string label, object[] items, string text)
        {
            // Rows are 30 px apart (row 0 at y 12, row 3 at y 102), and the water column box at y
            // 132 follows as a fifth row; DropDownList keeps SelectedItem one of the listed
            // strings, so the given text must match an item to preselect it.
            ComboBox comboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(110, 12 + row * 30), Size = new System.Drawing.Size(100, 21) };
            comboBox.Items.AddRange(items);
            comboBox.SelectedItem = text;
            this.Controls.Add(new Label { Location = new System.Drawing.Point(12, 15 + row * 30), Size = new System.Drawing.Size(95, 20), Text = label });
            this.Controls.Add(comboBox);
            return comboBox;
        }

        private void btnCalculate_Click(object sender, EventArgs e)
        {
            try
            {
                dataGridViewResult.DataSource = Calculate();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "星河提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>One row per hydrant: its id, elevation (m), flow (L/s) and outlet pressure (m).</summary>
        public DataTable Calculate()
        {
            // The parses rely on each combo box holding a listed item; the water column text is
            // parsed with the current culture, and anything not a number throws here and is
            // reported by the click handler.
            int gunDiameter = int.Parse((string)comboBoxGunDiameter.SelectedItem);
            int hoseDiameter = int.Parse((string)comboBoxFireDiameter.SelectedItem);
            bool lined = (string)comboBoxFireMatireals.SelectedItem == "衬胶";
            double hoseLength = double.Parse((string)comboBoxFireLength.SelectedItem);
            double waterColumn = double.Parse(textBoxWaterLevels.Text);

            // 水枪喷嘴: 阻力系数 φ and 水流特性系数 B, by nozzle diameter.
            double phi = gunDiameter == 13 ? 0.0165 : gunDiameter == 16 ? 0.0124 : 0.0097;
            // Any nozzle that is neither 13 nor 16 takes the 19 mm values, as the hose lookup
            // below does for any diameter other than 50.
            double b = gunDiameter == 13 ? 0.346 : gunDiameter == 16 ? 0.793 : 1.577;
            // 水带比阻 Az, by hose diameter and material.
            double az = hoseDiameter == 50 ? (lined ? 0.00677 : 0.01501) : (lined ? 0.00172 : 0.00430);

            // Worked case, 10 m column and 19 mm nozzle: α = 1.19 + 80·0.1⁴ = 1.198, and Hq =
            // 11.98 / (1 − 0.0097·11.98) ≈ 13.555 m; the denominator falls to zero or below once
            // φ·α·Hm reaches 1.
            double alpha = 1.19 + 80 * Math.Pow(0.01 * waterColumn, 4);
            double hq = alpha * waterColumn / (1 - phi * alpha * waterColumn);
            // Continuing with a lined 65 mm hose 25 m long: hd = 0.00172·25·1.577·13.555 ≈ 0.92 m,
            // so Hxh ≈ 13.555 + 0.92 + 2 ≈ 16.47 m.
            double hd = az * hoseLength * b * hq;
            double hxh = hq + hd + Hk;

            DataTable table = new DataTable();
            table.Columns.Add("编号", typeof(int));
            table.Columns.Add("标高(m)", typeof(double));
            table.Columns.Add("流量(L/s)", typeof(double));
            table.Columns.Add("栓口压力(m)", typeof(double));
            // An empty hydrant list makes Max throw, which the click handler shows; since top is
            // the highest elevation, top − z is never negative and h is never below Hxh.
            double top = hydrants.Max(h => Elevation(h));
            foreach (Element hydrant in hydrants)
            {
                double z = Elevation(hydrant);
                double h = hxh + (top - z);
                // At the highest hydrant h − Hk = Hq + hd = Hq·(1 + B·Az·L), so q reduces to
                // √(B·Hq) ≈ √(1.577·13.555) ≈ 4.62 L/s; a hydrant 3 m lower has h ≈ 19.47 and q ≈
                // √(1.577·17.47 / 1.068) ≈ 5.08 L/s.
                double q = Math.Sqrt(b * (h - Hk) / (1 + b * az * hoseLength));
                table.Rows.Add(hydrant.Id.IntegerValue, Math.Round(z, 3), Math.Round(q, 2), Math.Round(h, 2));
            }
            return table;
        }

        private static double Elevation(Element hydrant)
        {
            // Feet to metres; the cast throws for a hydrant whose location is not a point.
            return ((LocationPoint)hydrant.Location).Point.Z * 0.3048;
        }
    }
}
