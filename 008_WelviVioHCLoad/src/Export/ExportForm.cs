/*
 * Collects export settings, stores them in the registry through HcRegistry, then builds an
 * HcSpaceDataFilter, hands it to the HcDataManager and runs the export. OnLoad reads each setting
 * from the registry, with a default for each, and then fills the controls. button_Exoport_Click
 * writes the settings back and builds the filter from the controls. Each filter checkbox maps to
 * one bit of m_nFilterSettings, at the bit position given by its EnumFilterChecker value. OnLoad
 * reads m_dataManager.Document, so the form needs the constructor that takes a data manager.
 */
using System;
using System.Windows.Forms;
using System.IO;

using WelviVio.HCLoad.Utils;
using WelviVio.HCLoad.Controls;
using WelviVio.HCLoad.Properties;

namespace WelviVio.HCLoad.Export
{
    public partial class ExportForm : Form
    {
        private const string sFileExternsion = "hcXml";
        private static readonly int nFilterCount = Convert.ToInt32(EnumFilterChecker.eFilterCount);
        private string m_sTargetFileName;
        private HcDataManager m_dataManager;
        /// <summary>
        /// For n filters, (1 &lt;&lt; n) - 1 sets bits 0 through n-1. For example, n = 3 gives 7
        /// (binary 111), so every filter starts enabled until the registry value replaces it.
        /// </summary>
        private int m_nFilterSettings = (1 << nFilterCount) - 1;

        public ExportForm()
        {
            InitializeComponent();
        }
        public ExportForm(HcDataManager dataManager)
        {
            m_dataManager = dataManager;
            InitializeComponent();
        }

        void OnLoad(object sender, EventArgs e)
        {
            // The ref argument carries the default in, and whatever GetRegValue leaves in it is
            // used.
            HcRegistry.GetRegValue("FilterSettings", ref m_nFilterSettings);
            // The default target is the document path with its extension swapped, e.g.
            // "C:\p\model.x" becomes "C:\p\model.hcXml". A stored "ExportFileName" then takes
            // precedence over it.
            m_sTargetFileName = Path.ChangeExtension(m_dataManager.Document.PathName, sFileExternsion);
            HcRegistry.GetRegValue("ExportFileName", ref m_sTargetFileName);
            textBox_TargetFileName.Text = m_sTargetFileName;
            // The checkboxes are set before the combos and text boxes are filled. Setting
            // comboBox_Area.SelectedIndex later raises its SelectedIndexChanged handler, which
            // enables or disables the area boxes from the checkbox state already in place.
            InitCheckboxs();
            InitCombobox();
            InitTextBox();
        }

        private void InitCheckboxs()
        {
            SetCheckBoxChecked(checkBox_Name, Convert.ToInt32(EnumFilterChecker.eName));
            // The handler is called directly because CheckedChanged is raised only when Checked
            // actually changes. A box that stays at its designer default would otherwise leave the
            // related controls out of step.
            checkBox_Name_CheckedChanged(null, null);
            SetCheckBoxChecked(checkBox_Area, Convert.ToInt32(EnumFilterChecker.eArea));
            checkBox_Area_CheckedChanged(null, null);
            SetCheckBoxChecked(checkBox_LoadItem_ExteriorWall, Convert.ToInt32(EnumFilterChecker.eExteriorWall));
            SetCheckBoxChecked(checkBox_LoadItem_InteriorWall, Convert.ToInt32(EnumFilterChecker.eInteriorWall));
            SetCheckBoxChecked(checkBox_LoadItem_Opening, Convert.ToInt32(EnumFilterChecker.eOpening));
            SetCheckBoxChecked(checkBox_LoadItem_Roof, Convert.ToInt32(EnumFilterChecker.eRoof));
            SetCheckBoxChecked(checkBox_LoadItem_Ceiling, Convert.ToInt32(EnumFilterChecker.eCeiling));
            SetCheckBoxChecked(checkBox_LoadItem_Floor, Convert.ToInt32(EnumFilterChecker.eFloor));
            SetCheckBoxChecked(checkBox_LoadItem_InteriorFloor, Convert.ToInt32(EnumFilterChecker.eInteriorFloor));
        }

        private void SaveFilterInfo()
        {
            // The bits are rebuilt from zero, so any bit without a checkbox in this list, such as
            // the eNumber bit, is stored as 0.
            m_nFilterSettings = 0;
            SaveCheckBoxChecked(checkBox_Name, Convert.ToInt32(EnumFilterChecker.eName));
            SaveCheckBoxChecked(checkBox_Area, Convert.ToInt32(EnumFilterChecker.eArea));
            SaveCheckBoxChecked(checkBox_LoadItem_ExteriorWall, Convert.ToInt32(EnumFilterChecker.eExteriorWall));
            SaveCheckBoxChecked(checkBox_LoadItem_InteriorWall, Convert.ToInt32(EnumFilterChecker.eInteriorWall));
            SaveCheckBoxChecked(checkBox_LoadItem_Opening, Convert.ToInt32(EnumFilterChecker.eOpening));
            SaveCheckBoxChecked(checkBox_LoadItem_Roof, Convert.ToInt32(EnumFilterChecker.eRoof));
            SaveCheckBoxChecked(checkBox_LoadItem_Ceiling, Convert.ToInt32(EnumFilterChecker.eCeiling));
            SaveCheckBoxChecked(checkBox_LoadItem_Floor, Convert.ToInt32(EnumFilterChecker.eFloor));
            SaveCheckBoxChecked(checkBox_LoadItem_InteriorFloor, Convert.ToInt32(EnumFilterChecker.eInteriorFloor));

            HcRegistry.SetRegValue("FilterSettings", m_nFilterSettings);
            HcRegistry.SetRegValue("NameFilterType", comboBox_Name.SelectedIndex);
            HcRegistry.SetRegValue("AreaRangeFilterType", comboBox_Area.SelectedIndex);
            HcRegistry.SetRegValue("NameFilterStr", textBox_Name.Text);
            HcRegistry.SetRegValue("MinSpaceArea", textBox_Area_min.Value);
            HcRegistry.SetRegValue("MaxSpaceArea", textBox_Area_max.Value);
        }

        private void SetCheckBoxChecked(CheckBox checkBox, int nBit)
        {
            // Example: with nBit = 2, nCheck is 4. Settings of 5 (101) give 5 & 4 = 4, so the box
            // is checked; settings of 3 (011) give 0, so it is unchecked.
            int nCheck = 1 << nBit;
            checkBox.Checked = (nCheck == (m_nFilterSettings & nCheck));
        }

        private void SaveCheckBoxChecked(CheckBox checkBox, int nBit)
        {
            if (checkBox.Checked)
            {
                // This only sets bits; unchecked boxes stay 0 because SaveFilterInfo zeroes the
                // mask first.
                int nCheck = 1 << nBit;
                m_nFilterSettings |= nCheck;
            }
        }

        private void InitCombobox()
        {
            // The enum's integer value is used directly as the item index, so the enum order must
            // match the order of the three resource items in each combo.
            int nSelectedIndex = Convert.ToInt32(StringFilterType.eInclude);
            HcRegistry.GetRegValue("NameFilterType", ref nSelectedIndex);
            comboBox_Name.SelectedIndex = nSelectedIndex;
            nSelectedIndex = Convert.ToInt32(RangeFilterType.eGreaterThan);
            HcRegistry.GetRegValue("AreaRangeFilterType", ref nSelectedIndex);
            comboBox_Area.SelectedIndex = nSelectedIndex;
        }

        private void InitTextBox()
        {
            // These defaults apply when the registry has no value. The areas are in the units
            // shown in the text boxes and are converted for the API only at export.
            string sName = "Space";
            HcRegistry.GetRegValue("NameFilterStr", ref sName);
            textBox_Name.Text = sName;
            double dAreaMin = 3.0;
            double dAreaMax = 300.0;
            HcRegistry.GetRegValue("MinSpaceArea", ref dAreaMin);
            HcRegistry.GetRegValue("MaxSpaceArea", ref dAreaMax);
            textBox_Area_min.Value = dAreaMin;
            textBox_Area_max.Value = dAreaMax;
        }

        private void button_TargetFile_Click(object sender, EventArgs e)
        {
            string sFileName = textBox_TargetFileName.Text;

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            // InitialDirectory is set only when a path is present. Path.GetDirectoryName would not
            // give a usable folder from empty text.
            if (!string.IsNullOrWhiteSpace(sFileName))
            {
                saveFileDialog.InitialDirectory = Path.GetDirectoryName(sFileName);
            }
            saveFileDialog.Filter = "hcXml files (*.hcXml)|*.hcXml|All files (*.*)|*.*";
            // FilterIndex is 1-based, so this preselects the hcXml entry.
            saveFileDialog.FilterIndex = 1;
            saveFileDialog.FileName = Path.GetFileNameWithoutExtension(sFileName);
            saveFileDialog.RestoreDirectory = true;

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                m_sTargetFileName = saveFileDialog.FileName;
                // Clear followed by Paste replaces the whole text with the chosen path.
                textBox_TargetFileName.Clear();
                textBox_TargetFileName.Paste(m_sTargetFileName);
            }
        }

        private void button_cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void ExportForm_Resize(object sender, EventArgs e)
        {
            // A minimized form is hidden; ExportForm_KeyPress makes it visible again.
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.Visible = false;
            }
        }

        private void ExportForm_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (false == this.Visible)
            {
                this.Visible = true;
            }
        }

        private void button_LevelInfo_Click(object sender, EventArgs e)
        {
            // The level dialog is modal and shares the same data manager.
            LevelInfoForm levelInfoForm = new LevelInfoForm(m_dataManager);
            levelInfoForm.ShowDialog();
        }

        private void checkBox_Name_CheckedChanged(object sender, EventArgs e)
        {
            bool bChecked = checkBox_Name.Checked;
            comboBox_Name.Enabled = bChecked;
            textBox_Name.Enabled = bChecked;
        }

        private void checkBox_Area_CheckedChanged(object sender, EventArgs e)
        {
            bool bChecked = checkBox_Area.Checked;
            comboBox_Area.Enabled = bChecked;
            // The call passes the area checkbox state on to the min and max boxes through the
            // combo handler.
            comboBox_Area_SelectedIndexChanged(sender, e);
        }

        private void checkBox_Number_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void comboBox_Area_SelectedIndexChanged(object sender, EventArgs e)
        {
            // When the combo is disabled, both area boxes are disabled whatever range type is
            // selected.
            if (false == comboBox_Area.Enabled)
            {
                textBox_Area_min.Enabled = false;
                textBox_Area_max.Enabled = false;
            }
            else
            {
                int nSelectedIndex = comboBox_Area.SelectedIndex;
                RangeFilterType rangeType = HcConvert.ToRangeFilterType(nSelectedIndex);
                // eGreaterThan uses only the minimum, eLessThan only the maximum, and eInRange
                // both. Any other value leaves the boxes as they were.
                switch (rangeType)
                {
                    case RangeFilterType.eGreaterThan:
                        textBox_Area_min.Enabled = true;
                        textBox_Area_max.Enabled = false;
                        break;
                    case RangeFilterType.eLessThan:
                        textBox_Area_min.Enabled = false;
                        textBox_Area_max.Enabled = true;
                        break;
                    case RangeFilterType.eInRange:
                        textBox_Area_min.Enabled = true;
                        textBox_Area_max.Enabled = true;
                        break;
                    default:
                        break;
                }
            }
        }

        private void textBox_Area_TextChanged(object sender, EventArgs e)
        {
        }

        private void button_Exoport_Click(object sender, EventArgs e)
        {
            // Settings are saved before validation, so the filter choices persist even when the
            // file name check fails.
            SaveFilterInfo();
            
            m_sTargetFileName = textBox_TargetFileName.Text;
            // Only an empty name is rejected; a name of whitespace passes this check.
            if (m_sTargetFileName.Length == 0)
            {
                string sMsg = Resources.Error_TargetFileName_Null;
                MessageBox.Show(sMsg);
                textBox_TargetFileName.Focus();

                return;
            }

            // 设置过滤器
            HcSpaceDataFilter spaceFilter = new HcSpaceDataFilter();
            // This local count shadows the static field. If eNumber is k, the mask keeps bits 0
            // through k; for example, k = 2 gives (1 << 3) - 1 = 7. Higher bits, such as the load
            // item bits, are dropped from FilterOptions.
            int nFilterCount = 1 + Convert.ToInt32(EnumFilterChecker.eNumber);
            int nOption = (1 << nFilterCount) - 1;

            spaceFilter.FilterOptions = m_nFilterSettings & nOption; 

            spaceFilter.NameFilterType = HcConvert.ToStringFilterType(comboBox_Name.SelectedIndex);
            spaceFilter.Name = textBox_Name.Text;

            spaceFilter.AreaFilterType = HcConvert.ToRangeFilterType(comboBox_Area.SelectedIndex);
            // The values entered in display units are converted to the document's API units before
            // HcValueRange is built, which also takes the range type.
            double nAreaMin = HcUnit.AreaConverToAPI(m_dataManager.Document, textBox_Area_min.Value);
            double nAreaMax = HcUnit.AreaConverToAPI(m_dataManager.Document, textBox_Area_max.Value);
            spaceFilter.AreaRange = new HcValueRange(nAreaMin, nAreaMax, spaceFilter.AreaFilterType);

            m_dataManager.SetSpaceFilter(spaceFilter);

            // The file name is stored before the export runs, whether or not the export succeeds.
            HcRegistry.SetRegValue("ExportFileName", m_sTargetFileName);
            if (m_dataManager.Export(m_sTargetFileName))
            {
                MessageBox.Show(Resources.MSG_Export_Succeed, Resources.MSGBOX_TITLE);
            }
            // The space count is shown, and the dialog closes with OK, both when Export returns
            // true and when it returns false.
            MessageBox.Show(m_dataManager.HcSpaces.Count.ToString());
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
    }
}
