using System;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using CydaRio.LeadToLeader;

namespace CydaRioKernel
{
    /// <summary>
    /// 阳台: the modeless window of CreateBalcony. Its public fields hold what the pick loop reads on
    /// every pass (lengths in feet): the balcony type, the rail wall's type, height and level offset,
    /// how far the balcony stands out, and the floor type.
    /// </summary>
    public class CreateBalconyForm : System.Windows.Forms.Form
    {
        public string BalconyType = "凸阳台";
        public string wallTypestr;
        public string floorType;
        public double wallHeight = global::Assist.AssistFunc.mmToFeet(1100);
        public double outDistince = global::Assist.AssistFunc.mmToFeet(1500);
        public double levelElevation = 0;

        private Document m_Doc;
        private ComboBox cmbBalconyType = new ComboBox();
        private ComboBox cmbWallType = new ComboBox();
        private ComboBox cmbFloorType = new ComboBox();
        private TextBox txtWallHeight = new TextBox();
        private TextBox txtOutDistince = new TextBox();
        private TextBox txtLevelElevation = new TextBox();

        public CreateBalconyForm(Document doc)
        {
            m_Doc = doc;
            Text = "阳台";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ShowInTaskbar = false;
            TableLayoutPanel table = new TableLayoutPanel { ColumnCount = 2, Dock = DockStyle.Fill, AutoSize = true };
            AddRow(table, "阳台类型", cmbBalconyType);
            AddRow(table, "栏板类型", cmbWallType);
            AddRow(table, "楼板类型", cmbFloorType);
            AddRow(table, "栏板高度(mm)", txtWallHeight);
            AddRow(table, "伸出距离(mm)", txtOutDistince);
            AddRow(table, "栏板底标高(mm)", txtLevelElevation);
            Controls.Add(table);
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            cmbBalconyType.Items.AddRange(new object[] { "凸阳台", "凹阳台" });
            cmbBalconyType.SelectedIndex = 0;
            Helper.AddCombItems(IListDate.WallTypeList, cmbWallType);
            Helper.AddCombItems(IListDate.FloorTypeList, cmbFloorType);
            txtWallHeight.Text = "1100";
            txtOutDistince.Text = "1500";
            txtLevelElevation.Text = "0";
            ReadControls();
            foreach (ComboBox combo in new[] { cmbBalconyType, cmbWallType, cmbFloorType })
            {
                combo.DropDownStyle = ComboBoxStyle.DropDownList;
                combo.SelectedIndexChanged += delegate { ReadControls(); };
            }
            foreach (TextBox box in new[] { txtWallHeight, txtOutDistince, txtLevelElevation })
            {
                box.TextChanged += delegate { ReadControls(); };
            }
        }

        private static void AddRow(TableLayoutPanel table, string label, Control control)
        {
            table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left });
            table.Controls.Add(control);
        }

        /// <summary>Takes the controls' values into the public fields; a length that is not a number keeps its last value.</summary>
        private void ReadControls()
        {
            BalconyType = cmbBalconyType.SelectedItem == null ? BalconyType : cmbBalconyType.SelectedItem.ToString();
            wallTypestr = cmbWallType.SelectedItem == null ? wallTypestr : cmbWallType.SelectedItem.ToString();
            floorType = cmbFloorType.SelectedItem == null ? floorType : cmbFloorType.SelectedItem.ToString();
            double value;
            if (double.TryParse(txtWallHeight.Text, out value)) wallHeight = global::Assist.AssistFunc.mmToFeet(value);
            if (double.TryParse(txtOutDistince.Text, out value)) outDistince = global::Assist.AssistFunc.mmToFeet(value);
            if (double.TryParse(txtLevelElevation.Text, out value)) levelElevation = global::Assist.AssistFunc.mmToFeet(value);
        }
    }
}
