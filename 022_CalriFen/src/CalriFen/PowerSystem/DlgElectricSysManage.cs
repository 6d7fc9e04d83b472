/*
 * Builds one grid row per electrical equipment panel, each followed by indented rows for the
 * circuits that panel feeds, and keeps a CSystemDataBlock behind each row through its Tag.
 * ReadSystemData runs in the constructor, and any exception it throws sets Result to Failed
 * instead of propagating. On OK each row's cells are parsed back into its block. Circuits first
 * pass through ElectricSystemCommand.AddShardParameters. WriteBlock then sets whichever of the
 * eight DataParameters the element has.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;

namespace CalriFen.PowerSystem
{
    /// <summary>
    /// 系统数据管理：the panels and their circuits as system data rows (CSystemDataBlock), with the
    /// electrical data that system creation gives them as shared parameters (wire, laying, conduit,
    /// switch); OK writes the edited rows back to their elements.
    /// </summary>
    public class DlgElectricSysManage : System.Windows.Forms.Form
    {
        /// <summary>
        /// The data columns: the shared parameter each one shows.
        /// </summary>
        private static readonly string[] DataParameters = { "导线类别", "导线截面", "敷设方式", "穿管类型", "穿管管径", "开关名称", "开关型号", "开关规格" };

        private UIDocument m_uiDoc;
        private List<CSystemDataBlock> m_dataBlocks = new List<CSystemDataBlock>();
        public DataGridView dgvSystemData;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// Failed when the system data cannot be read.
        /// </summary>
        public Autodesk.Revit.UI.Result Result { get; private set; }

        public List<CSystemDataBlock> DataBlocks { get { return m_dataBlocks; } }

        public DlgElectricSysManage(UIDocument uiDoc, ExternalCommandData cmdData)
        {
            m_uiDoc = uiDoc;
            InitializeComponent();
            // Succeeded is set before reading, so only an exception thrown while reading turns it
            // to Failed.
            Result = Autodesk.Revit.UI.Result.Succeeded;
            try
            {
                ReadSystemData();
            }
            catch (Exception)
            {
                // Rows added before the exception stay in the grid and in m_dataBlocks.
                Result = Autodesk.Revit.UI.Result.Failed;
            }
        }

        private void ReadSystemData()
        {
            Document doc = m_uiDoc.Document;
            // All circuits are gathered once and then filtered per panel below, rather than
            // querying the document again for each panel.
            List<ElectricalSystem> circuits = new FilteredElementCollector(doc).OfClass(typeof(ElectricalSystem)).Cast<ElectricalSystem>().ToList();
            foreach (Element panel in new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_ElectricalEquipment))
            {
                Parameter panelName = panel.get_Parameter(BuiltInParameter.RBS_ELEC_PANEL_NAME);
                // A panel without the panel-name parameter falls back to its element name. Panels
                // have no parent, so their parent GUID is empty.
                AddBlock(panel, CSystemDataBlock.DataType.eDataElecPanel, panelName == null ? panel.Name : panelName.AsString(), "");
                // A circuit is listed only under the panel whose id matches its BaseEquipment. A
                // circuit with no base equipment gets no row.
                foreach (ElectricalSystem circuit in circuits.Where(c => c.BaseEquipment != null && c.BaseEquipment.Id == panel.Id))
                {
                    // The circuit's parent GUID is the panel's UniqueId, which is also the panel
                    // block's StrGUID; this links each child row to its panel.
                    AddBlock(circuit, CSystemDataBlock.DataType.eDataSystemLoop, circuit.Name, panel.UniqueId);
                }
            }
        }

        private void AddBlock(Element element, CSystemDataBlock.DataType type, string number, string parentGuid)
        {
            CSystemDataBlock block = new CSystemDataBlock();
            block.M_object = element;
            block.NDataType = (int)type;
            block.StrGUID = element.UniqueId;
            block.StrNum = number;
            block.StrParentGUID = parentGuid;
            block.StrWireType = TextOf(element, "导线类别");
            // The cross-section is stored as text; a blank or non-numeric value becomes 0.
            block.DWireS = Number(TextOf(element, "导线截面"));
            block.StrLaying = TextOf(element, "敷设方式");
            block.StrPipeType = TextOf(element, "穿管类型");
            Parameter pipeDia = element.get_Parameter("穿管管径");
            // The diameter parameter holds a length and is read with AsDouble. feetToMM converts
            // it to the millimetres shown in the column header. A missing parameter gives 0.
            block.DPipeDia = pipeDia == null ? 0 : Assist.AssistFunc.feetToMM(pipeDia.AsDouble());
            block.StrSwitchName = TextOf(element, "开关名称");
            block.StrSwitchType = TextOf(element, "开关型号");
            block.StrSwitchSpec = TextOf(element, "开关规格");
            m_dataBlocks.Add(block);
            // Circuit numbers are indented by four spaces so they show under their panel. The cell
            // order matches the columns built in InitializeComponent: the number first, then the
            // eight DataParameters in order.
            int row = dgvSystemData.Rows.Add(type == CSystemDataBlock.DataType.eDataElecPanel ? number : "    " + number, block.StrWireType, block.DWireS, block.StrLaying,
                block.StrPipeType, block.DPipeDia, block.StrSwitchName, block.StrSwitchType, block.StrSwitchSpec);
            // The Tag links the row back to its block for btnOK_Click, which skips any row without
            // a block.
            dgvSystemData.Rows[row].Tag = block;
        }

        private static string TextOf(Element element, string name)
        {
            Parameter parameter = element.get_Parameter(name);
            // A missing parameter, or one with no string value, reads as empty, so no cell is
            // filled with null from here.
            return parameter == null || parameter.AsString() == null ? "" : parameter.AsString();
        }

        private static double Number(string text)
        {
            double value;
            // Parsing uses the current culture and never throws: "2.5" gives 2.5, and "abc" or ""
            // gives 0.
            return double.TryParse(text, out value) ? value : 0;
        }

        /// <summary>
        /// 确定：each row's data into its block, then into its element's shared parameters.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            Document doc = m_uiDoc.Document;
            foreach (DataGridViewRow row in dgvSystemData.Rows)
            {
                CSystemDataBlock block = row.Tag as CSystemDataBlock;
                if (block == null)
                {
                    continue;
                }
                block.StrWireType = Cell(row, 1);
                // Each column index is one more than its DataParameters index, because column 0
                // holds the read-only number.
                block.DWireS = Number(Cell(row, 2));
                block.StrLaying = Cell(row, 3);
                block.StrPipeType = Cell(row, 4);
                // The edited diameter is taken as millimetres, the unit shown in the column
                // header.
                block.DPipeDia = Number(Cell(row, 5));
                block.StrSwitchName = Cell(row, 6);
                block.StrSwitchType = Cell(row, 7);
                block.StrSwitchSpec = Cell(row, 8);
                // Only circuit rows hold an ElectricalSystem. Panel rows skip this step and go
                // straight to WriteBlock.
                ElectricalSystem circuit = block.M_object as ElectricalSystem;
                if (circuit != null)
                {
                    ElectricSystemCommand.AddShardParameters(doc, circuit.BaseEquipment, circuit);
                }
                WriteBlock(block);
            }
            DialogResult = DialogResult.OK;
        }

        private static string Cell(DataGridViewRow row, int column)
        {
            object value = row.Cells[column].Value;
            // Cells are trimmed, and an empty cell becomes "", which Number turns into 0.
            return value == null ? "" : value.ToString().Trim();
        }

        private static void WriteBlock(CSystemDataBlock block)
        {
            Element element = block.M_object;
            // The values line up with DataParameters by index. The diameter slot is null so that
            // the loop writes it as a length, not as text.
            string[] values = { block.StrWireType, block.DWireS.ToString(), block.StrLaying, block.StrPipeType, null, block.StrSwitchName, block.StrSwitchType, block.StrSwitchSpec };
            for (int i = 0; i < DataParameters.Length; i++)
            {
                Parameter parameter = element.get_Parameter(DataParameters[i]);
                if (parameter == null)
                {
                    // An element lacking a parameter is left unchanged for that column.
                    continue;
                }
                if (values[i] == null)
                {
                    // Converts the millimetres back to the internal length unit, the reverse of
                    // the read in AddBlock.
                    parameter.Set(Assist.AssistFunc.mmToFeet(block.DPipeDia));
                }
                else
                {
                    // Every other parameter is set as text; the cross-section is written with
                    // double.ToString.
                    parameter.Set(values[i]);
                }
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.dgvSystemData = new DataGridView { Location = new Point(12, 12), Size = new Size(760, 380), AllowUserToAddRows = false, AllowUserToDeleteRows = false };
            this.dgvSystemData.Columns.Add("colNum", "编号");
            for (int i = 0; i < DataParameters.Length; i++)
            {
                this.dgvSystemData.Columns.Add("col" + i, DataParameters[i] + (i == 4 ? "(mm)" : i == 1 ? "(mm²)" : ""));
            }
            this.dgvSystemData.Columns[0].ReadOnly = true;
            this.btnOK = new Button { Text = "确定", Location = new Point(610, 402) };
            this.btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel, Location = new Point(695, 402) };
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.Controls.Add(this.dgvSystemData);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(784, 437);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "系统数据管理";
            this.ResumeLayout(false);
        }
    }
}
