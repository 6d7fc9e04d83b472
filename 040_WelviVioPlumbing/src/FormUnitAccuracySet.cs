/*
 * Shows five unit types from the document's units in a list; selecting one shows its
 * ClassUnitTypeStruct row in the PropertyGrid for editing. The constructor builds the rows from
 * each type's FormatOptions in the same order as the list, so a list index is also a row index. OK
 * writes every row back as new FormatOptions and sets the units on the document. Any exception is
 * shown in a message box, and the dialog stays open.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Autodesk.Revit.DB;

namespace WelviVio.Plumbing
{
    /// <summary>
    /// 单位精度设置: one ClassUnitTypeStruct per unit type, read from the document's units and
    /// edited in the PropertyGrid; OK writes every row back to the document's units.
    /// </summary>
    public class FormUnitAccuracySet : Form
    {
        private static readonly UnitType[] unitTypes = { UnitType.UT_Length, UnitType.UT_Area, UnitType.UT_Volume, UnitType.UT_Piping_Flow, UnitType.UT_Piping_Pressure };

        private Document document;
        private List<ClassUnitTypeStruct> unitRows = new List<ClassUnitTypeStruct>();
        private ListBox listBoxUnitType;
        private PropertyGrid propertyGridUnit;
        private Button btnOk;
        private Button btnCancel;

        public FormUnitAccuracySet(Document document)
        {
            // The controls have to exist before the loop below adds items to listBoxUnitType.
            InitializeComponent();
            this.document = document;
            Units units = document.GetUnits();
            foreach (UnitType unitType in unitTypes)
            {
                FormatOptions options = units.GetFormatOptions(unitType);
                // Unit is just the display-unit name without its DUT_ prefix. Accuracy is kept as
                // invariant-culture text, so SetUnitAccuracy can parse it back with the same
                // culture.
                unitRows.Add(new ClassUnitTypeStruct
                {
                    UnitTypeName = unitType,
                    DisplayUnitTypeName = options.DisplayUnits,
                    UnitSymbolTypeName = options.UnitSymbol,
                    Unit = options.DisplayUnits.ToString().Replace("DUT_", ""),
                    Accuracy = options.Accuracy.ToString(CultureInfo.InvariantCulture)
                });
                listBoxUnitType.Items.Add(unitType);
            }
            // Moving the selection from -1 to 0 raises SelectedIndexChanged, so the grid opens on
            // the first row.
            listBoxUnitType.SelectedIndex = 0;
        }

        private void InitializeComponent()
        {
            this.listBoxUnitType = new ListBox { Location = new System.Drawing.Point(12, 12), Size = new System.Drawing.Size(150, 220) };
            this.listBoxUnitType.SelectedIndexChanged += new EventHandler(this.listBoxUnitType_SelectedIndexChanged);
            this.propertyGridUnit = new PropertyGrid { Name = "propertyGridUnit", Location = new System.Drawing.Point(170, 12), Size = new System.Drawing.Size(300, 220), ToolbarVisible = false };
            this.btnOk = new Button { Location = new System.Drawing.Point(314, 240), Size = new System.Drawing.Size(75, 23), Text = "确定" };
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            this.btnCancel = new Button { Location = new System.Drawing.Point(395, 240), Size = new System.Drawing.Size(75, 23), Text = "取消", DialogResult = DialogResult.Cancel };
            this.Controls.AddRange(new Control[] { this.listBoxUnitType, this.propertyGridUnit, this.btnOk, this.btnCancel });
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(482, 275);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "单位精度设置";
        }

        private void listBoxUnitType_SelectedIndexChanged(object sender, EventArgs e)
        {
            propertyGridUnit.SelectedObject = unitRows[listBoxUnitType.SelectedIndex];
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                SetUnitAccuracy();
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "示例软件提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>Writes every row to the document's units; the accuracy text is a number such as 0.01.</summary>
        public void SetUnitAccuracy()
        {
            Units units = document.GetUnits();
            foreach (ClassUnitTypeStruct row in unitRows)
            {
                // Each row replaces the whole FormatOptions of its type. Accuracy text that is not
                // a number makes double.Parse throw FormatException, which btnOk_Click shows in
                // its message box.
                units.SetFormatOptions(row.UnitTypeName, new FormatOptions(row.DisplayUnitTypeName, row.UnitSymbolTypeName, double.Parse(row.Accuracy, CultureInfo.InvariantCulture)));
            }
            // The rows change the units object first, which is then handed to the document once,
            // after all the rows.
            document.SetUnits(units);
        }
    }
}
