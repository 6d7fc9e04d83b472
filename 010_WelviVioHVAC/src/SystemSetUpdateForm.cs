using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 新建系统类型。Adds a row for the new type to the management grid and its entry to
    /// SystemTypeManageForm.structList; the type itself is created in the document when the management
    /// dialog's OK runs. The classification is kept under its enum name, as for the existing types.
    /// </summary>
    public class SystemSetUpdateForm : Form
    {
        private DataGridView dataGridView;
        private ListBox listBoxSystemManage;
        private TextBox textBoxName;
        private TextBox textBoxAbb;
        private ComboBox comboBoxClassification;
        private ComboBox comboBoxSystemClass;
        private Button buttonColor;
        private ComboBox comboBoxLinePattern;
        private ComboBox comboBoxLineWeight;
        private Button buttonOK;
        private Button buttonCancel;

        public SystemSetUpdateForm(Document doc, List<LinePatternElement> linePatterns, DataGridView dataGridView, List<PipingSystemType> listPipingSystemType, List<MechanicalSystemType> listMechanicalSystemType, ListBox listBoxSystemManage, string systemClass)
        {
            InitializeComponent();
            this.dataGridView = dataGridView;
            this.listBoxSystemManage = listBoxSystemManage;
            // Three duct classifications come first, then eleven pipe ones, shown by their Chinese
            // names. At OK, IsDuctOrPipeSystem decides which mapping turns the name back into the
            // enum name.
            foreach (string classification in new string[] { "SupplyAir", "ReturnAir", "ExhaustAir" })
            {
                comboBoxClassification.Items.Add(AssistSystemType.GetDuctSystemTypeCH(classification));
            }
            foreach (string classification in new string[] { "SupplyHydronic", "ReturnHydronic", "DomesticColdWater", "DomesticHotWater", "Sanitary", "Vent", "OtherPipe", "FireProtectWet", "FireProtectDry", "FireProtectPreaction", "FireProtectOther" })
            {
                comboBoxClassification.Items.Add(AssistSystemType.GetPipeSystemTypeCH(classification));
            }
            comboBoxClassification.SelectedIndex = 0;
            comboBoxSystemClass.Items.AddRange(new object[] { "空调风系统", "空调水系统", "采暖系统", "消防系统", "给排水系统" });
            comboBoxSystemClass.SelectedItem = systemClass;
            // A systemClass that is not among the five leaves nothing selected, so the first one,
            // "空调风系统", is taken.
            if (comboBoxSystemClass.SelectedIndex < 0)
            {
                comboBoxSystemClass.SelectedIndex = 0;
            }
            foreach (LinePatternElement li in linePatterns)
            {
                comboBoxLinePattern.Items.Add(li.Name);
            }
            // "无" is added after the document's patterns and is the default.
            comboBoxLinePattern.Items.Add("无");
            comboBoxLinePattern.SelectedItem = "无";
            // Weights 1 to 16 are listed, then "无" as the default.
            for (int i = 1; i < 17; i++)
            {
                comboBoxLineWeight.Items.Add(i.ToString());
            }
            comboBoxLineWeight.Items.Add("无");
            comboBoxLineWeight.SelectedItem = "无";
        }

        private void InitializeComponent()
        {
            textBoxName = new TextBox();
            textBoxAbb = new TextBox();
            comboBoxClassification = new ComboBox();
            comboBoxSystemClass = new ComboBox();
            buttonColor = new Button();
            comboBoxLinePattern = new ComboBox();
            comboBoxLineWeight = new ComboBox();
            buttonOK = new Button();
            buttonCancel = new Button();
            textBoxName.Name = "textBoxName";
            textBoxAbb.Name = "textBoxAbb";
            comboBoxClassification.Name = "comboBoxClassification";
            comboBoxSystemClass.Name = "comboBoxSystemClass";
            buttonColor.Name = "buttonColor";
            comboBoxLinePattern.Name = "comboBoxLinePattern";
            comboBoxLineWeight.Name = "comboBoxLineWeight";
            comboBoxClassification.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxSystemClass.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxLinePattern.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxLineWeight.DropDownStyle = ComboBoxStyle.DropDownList;
            buttonColor.BackColor = System.Drawing.Color.Black;
            buttonColor.Click += new EventHandler(buttonColor_Click);
            string[] labels = new string[] { "系统名称", "缩写", "系统分类", "专业分类", "颜色", "线型", "线宽" };
            Control[] inputs = new Control[] { textBoxName, textBoxAbb, comboBoxClassification, comboBoxSystemClass, buttonColor, comboBoxLinePattern, comboBoxLineWeight };
            for (int i = 0; i < labels.Length; i++)
            {
                Label label = new Label();
                label.Text = labels[i];
                label.Location = new Point(12, 15 + i * 28);
                label.Size = new Size(60, 20);
                inputs[i].Location = new Point(78, 12 + i * 28);
                inputs[i].Size = new Size(150, 21);
                this.Controls.Add(label);
                this.Controls.Add(inputs[i]);
            }
            buttonOK.Name = "buttonOK";
            buttonOK.Text = "确定";
            buttonOK.Location = new Point(72, 12 + labels.Length * 28);
            buttonOK.Click += new EventHandler(buttonOK_Click);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Text = "取消";
            buttonCancel.Location = new Point(153, 12 + labels.Length * 28);
            buttonCancel.DialogResult = DialogResult.Cancel;
            this.Controls.Add(buttonOK);
            this.Controls.Add(buttonCancel);
            this.ClientSize = new Size(240, 50 + labels.Length * 28);
            this.Text = "新建系统类型";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.AcceptButton = buttonOK;
            this.CancelButton = buttonCancel;
        }

        private void buttonColor_Click(object sender, EventArgs e)
        {
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.Color = buttonColor.BackColor;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    buttonColor.BackColor = dialog.Color;
                }
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The same rule as the grid's name column, and a name may stand in the grid once.
            Regex reg = new Regex(@"^[\u4e00-\u9fa5_a-zA-Z0-9]+$");
            if (!reg.IsMatch(textBoxName.Text) || !reg.IsMatch(textBoxAbb.Text))
            {
                WelviVio.Controls.HYMessageBox.Show("系统名称和缩写只能输入汉字字母数字以及下划线！");
                return;
            }
            for (int i = 0; i < dataGridView.Rows.Count; i++)
            {
                // An exact, case-sensitive comparison with column 0, over all rows in the grid.
                if (dataGridView.Rows[i].Cells[0].Value.ToString() == textBoxName.Text)
                {
                    WelviVio.Controls.HYMessageBox.Show("该系统类型名字在系统中已存在，请更换一个名字！");
                    return;
                }
            }
            string chinese = comboBoxClassification.SelectedItem.ToString();
            systemTypeStruct st = new systemTypeStruct();
            st.PipingSystemType = textBoxName.Text;
            st.PipingSystemTypeAbb = textBoxAbb.Text;
            // PipeSystemType holds the duct classification too. A duct name is turned back by the
            // duct mapping.
            st.PipeSystemType = AssistSystemType.IsDuctOrPipeSystem(chinese) ? AssistSystemType.GetDuctSystemTypeUS(chinese) : AssistSystemType.GetPipeSystemTypeUS(chinese);
            // The entry keeps the colour as the RGB string from getColorRGBString, while the grid
            // cell below takes the Color itself.
            st.Color = SystemManageHelper.getColorRGBString(buttonColor.BackColor);
            st.LinePattern = comboBoxLinePattern.SelectedItem.ToString();
            st.LineWeight = comboBoxLineWeight.SelectedItem.ToString();
            // The Chinese discipline name. Selecting it in the list box below relies on it
            // matching an item there.
            st.SystemClass = comboBoxSystemClass.SelectedItem.ToString();
            // The row is filled before it joins the grid, so the grid's value-changed handler is not
            // raised for it; its index is its entry's index in structList.
            DataGridViewRow row = new DataGridViewRow();
            // The cell order (name, abbreviation, colour, line pattern, line weight) must follow
            // the grid's columns. Classification and discipline live only in the structList entry.
            row.CreateCells(dataGridView, new object[] { st.PipingSystemType, st.PipingSystemTypeAbb, buttonColor.BackColor, st.LinePattern, st.LineWeight });
            SystemTypeManageForm.structList.Add(st);
            dataGridView.Rows.Add(row);
            // Showing the new type's discipline filters the grid again, with the new row in it.
            listBoxSystemManage.SelectedItem = st.SystemClass;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
