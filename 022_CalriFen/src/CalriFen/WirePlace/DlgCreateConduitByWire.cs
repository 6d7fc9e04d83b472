/*
 * Fills combo boxes with the document's conduit types and conduit fitting symbols, plus fixed
 * material and diameter lists, and leaves the caller to read the selections from the public
 * fields. The type and fitting items are the Element objects themselves, shown through
 * DisplayMember "Name". The constructor must run with a document, and it stops early when no
 * conduit type exists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;

namespace CalriFen.WirePlace
{
    /// <summary>
    /// 导线生成线管: the conduit type, its elbow, material, diameter (mm) and height above the level
    /// (mm). ResultDlg is Failed when the project holds no conduit type; DefaultValue lists the
    /// project's conduit elbows, and ClickEx is 1 once the user has chosen an elbow himself.
    /// </summary>
    public partial class DlgCreateConduitByWire : System.Windows.Forms.Form
    {
        public Result ResultDlg { get; set; }
        public int ClickEx = 0;
        public List<ElementId> DefaultValue = new List<ElementId>();
        public System.Windows.Forms.ComboBox cbxConduitType = new System.Windows.Forms.ComboBox();
        public System.Windows.Forms.ComboBox cbxElbowFittingType = new System.Windows.Forms.ComboBox();
        public System.Windows.Forms.ComboBox cbxConduitMaterial = new System.Windows.Forms.ComboBox();
        public System.Windows.Forms.ComboBox cbxConduitDiameter = new System.Windows.Forms.ComboBox();
        public System.Windows.Forms.TextBox txtHeight = new System.Windows.Forms.TextBox();

        public DlgCreateConduitByWire(Document doc)
        {
            InitializeComponent();
            this.Icon = WelviVio.LIB.Resources.WelviVioIcon;
            foreach (Element type in new FilteredElementCollector(doc).OfClass(typeof(ConduitType)).ToElements())
            {
                cbxConduitType.Items.Add(type);
            }
            // Without any conduit type the constructor returns here, leaving the other boxes empty
            // and ResultDlg set to Failed. Otherwise ResultDlg is never assigned and keeps its
            // default value.
            if (cbxConduitType.Items.Count == 0)
            {
                ResultDlg = Result.Failed;
                return;
            }
            cbxConduitType.SelectedIndex = 0;
            // Every conduit fitting symbol is listed, not only elbows. DefaultValue gets each id
            // in the same order as the combo items.
            foreach (Element symbol in new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).OfCategory(BuiltInCategory.OST_ConduitFitting).ToElements())
            {
                cbxElbowFittingType.Items.Add(symbol);
                DefaultValue.Add(symbol.Id);
            }
            // With no fitting symbols the elbow box stays empty and has no selection.
            if (cbxElbowFittingType.Items.Count > 0) cbxElbowFittingType.SelectedIndex = 0;
            cbxConduitMaterial.Items.AddRange(new object[] { "SC", "PC", "JDG", "KBG" });
            cbxConduitMaterial.SelectedIndex = 0;
            cbxConduitDiameter.Items.AddRange(new object[] { "15", "20", "25", "32", "40", "50" });
            // Index 1 makes 20 mm the default diameter.
            cbxConduitDiameter.SelectedIndex = 1;
            txtHeight.Text = "2700";
        }

        private void cbxElbowFittingType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // SelectionChangeCommitted fires only when the user makes a choice, not when the
            // constructor sets SelectedIndex, so ClickEx stays 0 unless the user picks an elbow.
            ClickEx = 1;
        }

        private void InitializeComponent()
        {
            this.Text = "导线生成线管";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.ClientSize = new Size(240, 180);
            string[] labels = { "线管类型", "弯头类型", "材质", "管径(mm)", "高度(mm)" };
            Control[] controls = { cbxConduitType, cbxElbowFittingType, cbxConduitMaterial, cbxConduitDiameter, txtHeight };
            for (int i = 0; i < labels.Length; i++)
            {
                this.Controls.Add(new Label { Text = labels[i], Location = new Point(8, 11 + 28 * i), Size = new Size(80, 16) });
                controls[i].Location = new Point(90, 8 + 28 * i);
                controls[i].Size = new Size(140, 20);
                System.Windows.Forms.ComboBox comboBox = controls[i] as System.Windows.Forms.ComboBox;
                if (comboBox != null)
                {
                    comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                    comboBox.DisplayMember = "Name";
                }
                this.Controls.Add(controls[i]);
            }
            this.cbxElbowFittingType.SelectionChangeCommitted += new EventHandler(this.cbxElbowFittingType_SelectionChangeCommitted);
            Button btnOK = new Button { Text = "确定", Location = new Point(50, 148), Size = new Size(70, 23), DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Text = "取消", Location = new Point(130, 148), Size = new Size(70, 23), DialogResult = DialogResult.Cancel };
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
        }
    }
}
