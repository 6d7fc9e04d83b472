using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ComboBox = System.Windows.Forms.ComboBox;
using Assist;
using SolneRio.DataManager;

namespace CalriFen.Calculate
{
    /// <summary>
    /// 照度计算主对话框：one row per space. Its pick buttons close it with OK and set m_nDlgRstType
    /// (0 单个选取, 2 批量选取, 3 选取全部) for the command to pick and add rows; its own buttons set
    /// the lamp, calculate the rows and write the Word report.
    /// </summary>
    public class DlgIllCalMain : Form
    {
        public int m_nDlgRstType;
        public IllCalData m_illCalData;

        private UIApplication m_uiApp;
        private SqliteElectricDatabase m_db;
        private DataGridView dgvRooms;
        private ComboBox cmbLamp;

        public DlgIllCalMain(UIApplication uiApp)
        {
            m_uiApp = uiApp;
            m_illCalData = new IllCalData();
            m_db = new SqliteElectricDatabase(AssistFunc.GetAppRootPath() + "\\Data\\IlluminanceCal.db3");
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            Text = "照度计算";
            Width = 900;
            Height = 500;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            AddButton(buttons, "单个选取", delegate { CloseForPick(0); });
            AddButton(buttons, "批量选取", delegate { CloseForPick(2); });
            AddButton(buttons, "选取全部", delegate { CloseForPick(3); });
            cmbLamp = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 160 };
            DataTable lamps = m_db.ExecQuery("select [LampStyle] from [Lamp]");
            if (lamps != null)
            {
                foreach (DataRow lamp in lamps.Rows)
                {
                    cmbLamp.Items.Add(lamp[0].ToString());
                }
            }
            buttons.Controls.Add(cmbLamp);
            AddButton(buttons, "设置灯具", delegate { SetLampOfSelectedRows(); });
            AddButton(buttons, "利用系数表", delegate { ShowUseFactorTable(); });
            AddButton(buttons, "批量修改", delegate { ModifySelectedRows(); });
            AddButton(buttons, "计算", delegate { CalculateAll(); RefreshGrid(); });
            AddButton(buttons, "Word计算书", delegate { WriteReport(); });
            AddButton(buttons, "退出", delegate { DialogResult = DialogResult.Cancel; });
            dgvRooms = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
            foreach (string column in new[] { "编号", "名称", "面积(m²)", "高度(m)", "照度要求(lx)", "灯具型号", "利用系数", "灯具数", "计算照度(lx)", "功率密度(W/m²)" })
            {
                dgvRooms.Columns.Add(column, column);
            }
            Controls.Add(dgvRooms);
            Controls.Add(buttons);
            Load += delegate { SaveActiveRow(); RefreshGrid(); };
        }

        private static void AddButton(Control parent, string text, EventHandler click)
        {
            Button button = new Button { Text = text, AutoSize = true };
            button.Click += click;
            parent.Controls.Add(button);
        }

        private void CloseForPick(int type)
        {
            m_nDlgRstType = type;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 插入新行：the active row goes back into its place in the list, a new row is added and
        /// becomes the active one.
        /// </summary>
        public void InsertNewRow()
        {
            SaveActiveRow();
            DGVRowData row = new DGVRowData();
            row.nIndex = m_illCalData.arDGVData.Count;
            m_illCalData.arDGVData.Add(row);
            m_illCalData.activeDGVRowData = new DGVRowData();
            m_illCalData.activeDGVRowData.nIndex = row.nIndex;
        }

        private void SaveActiveRow()
        {
            DGVRowData active = m_illCalData.activeDGVRowData;
            if (active.nIndex < m_illCalData.arDGVData.Count)
            {
                m_illCalData.arDGVData[active.nIndex].Set(active);
            }
        }

        /// <summary>
        /// The grid shows the list; the active row is read back from it, since 设置灯具 and 批量修改
        /// set the list's rows.
        /// </summary>
        private void RefreshGrid()
        {
            DGVRowData active = m_illCalData.activeDGVRowData;
            if (active.nIndex < m_illCalData.arDGVData.Count)
            {
                active.Set(m_illCalData.arDGVData[active.nIndex]);
            }
            dgvRooms.Rows.Clear();
            foreach (DGVRowData row in m_illCalData.arDGVData)
            {
                dgvRooms.Rows.Add(row.nFJBH, row.sFJMC, row.dFJMJ.ToString("0.00"), row.dFJGD.ToString("0.00"), row.dPJZD.ToString("0"), row.djcsData.sDJXH,
                    row.djcsData.dLYXS.ToString("0.00"), row.layoutData.nDJNum, row.calResultData.dZDZ.ToString("0.00"), row.calResultData.dGLMD.ToString("0.00"));
            }
        }

        private IEnumerable<DGVRowData> SelectedRows()
        {
            SaveActiveRow();
            return dgvRooms.SelectedRows.Cast<DataGridViewRow>().Select(r => m_illCalData.arDGVData[r.Index]).ToList();
        }

        private void SetLampOfSelectedRows()
        {
            foreach (DGVRowData row in SelectedRows())
            {
                SetLamp(row, (string)cmbLamp.SelectedItem);
            }
            RefreshGrid();
        }

        /// <summary>
        /// 利用系数表：the chosen lamp's table, to see and edit.
        /// </summary>
        private void ShowUseFactorTable()
        {
            int lampId = GetLampId((string)cmbLamp.SelectedItem);
            if (lampId >= 0)
            {
                using (DlgLYXS dlg = new DlgLYXS(m_db, lampId))
                {
                    dlg.ShowDialog();
                }
            }
        }

        /// <summary>
        /// The lamp's number in the lamp table, -1 when there is none.
        /// </summary>
        public int GetLampId(string lampStyle)
        {
            if (lampStyle == null)
            {
                return -1;
            }
            DataTable table = m_db.ExecQuery("select [ID] from [Lamp] where [LampStyle] = @p0", lampStyle);
            return (table == null || table.Rows.Count == 0) ? -1 : Convert.ToInt32(table.Rows[0][0]);
        }

        private void ModifySelectedRows()
        {
            using (DlgColumnModify dlg = new DlgColumnModify(m_db))
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    foreach (DGVRowData row in SelectedRows())
                    {
                        ApplyModify(dlg.m_MultiData, row);
                    }
                    RefreshGrid();
                }
            }
        }

        /// <summary>
        /// 批量修改：the heights, reflectances and requirements of the modify dialog's result go
        /// into the row; the space, its size and the lamp stay.
        /// </summary>
        public static void ApplyModify(DGVRowData data, DGVRowData row)
        {
            row.dFJGD = data.dFJGD;
            row.dGZMGD = data.dGZMGD;
            row.dAZGD = data.dAZGD;
            row.dDPFSXS.Set(data.dDPFSXS);
            row.dSBFSXS.Set(data.dSBFSXS);
            row.dXBFSXS.Set(data.dXBFSXS);
            row.dDMFSXS.Set(data.dDMFSXS);
            row.dCFSXS = data.dCFSXS;
            row.dPJZD = data.dPJZD;
            row.dYQGLMD = data.dYQGLMD;
            row.sJZWLX = data.sJZWLX;
            row.sCSLX = data.sCSLX;
        }

        /// <summary>
        /// 设置灯具：the lamp and its light source from the lamp table, by lamp model; false when
        /// the table has no such lamp.
        /// </summary>
        public bool SetLamp(DGVRowData row, string lampStyle)
        {
            DataTable table = m_db.ExecQuery("select [LampName], [LampType], [MaintenanceFactor], [Efficiency], [AA], [BB], [BallastNum], [BallastPower], " +
                "[Manufacturer], [SourceType], [SourceModel], [SourceName], [SourceNum], [SourcePower], [SourceFlux] from [Lamp] where [LampStyle] = @p0", lampStyle);
            if (table == null || table.Rows.Count == 0)
            {
                return false;
            }
            DataRow lamp = table.Rows[0];
            row.djcsData.sDJXH = lampStyle;
            row.djcsData.sDJMC = lamp[0].ToString();
            row.djcsData.sDJLX = lamp[1].ToString();
            row.djcsData.dDJWHXS = Convert.ToDouble(lamp[2]);
            row.djcsData.dDJXL = Convert.ToDouble(lamp[3]);
            row.djcsData.dAA = Convert.ToDouble(lamp[4]);
            row.djcsData.dBB = Convert.ToDouble(lamp[5]);
            row.djcsData.nZLQNum = Convert.ToInt32(lamp[6]);
            row.djcsData.dZLQGL = Convert.ToDouble(lamp[7]);
            row.gycsData.sSCCJ = lamp[8].ToString();
            row.gycsData.sGYLX = lamp[9].ToString();
            row.gycsData.sGYXH = lamp[10].ToString();
            row.gycsData.sGYMC = lamp[11].ToString();
            row.gycsData.nGYSL = Convert.ToInt32(lamp[12]);
            row.gycsData.dGL = Convert.ToDouble(lamp[13]);
            row.gycsData.dTGL = Convert.ToDouble(lamp[14]);
            return true;
        }

        /// <summary>
        /// 计算每个房间
        /// </summary>
        public void CalculateAll()
        {
            SaveActiveRow();
            foreach (DGVRowData row in m_illCalData.arDGVData)
            {
                m_illCalData.activeDGVRowData = new DGVRowData();
                m_illCalData.activeDGVRowData.nIndex = row.nIndex;
                m_illCalData.activeDGVRowData.Set(row);
                Calculate();
                SaveActiveRow();
            }
        }

        /// <summary>
        /// 利用系数法计算活动行：U from the lamp's table, N = (Eav×A) / (φ×U×K) rounded up, the
        /// rows and columns of the layout, then the actual E = (N×φ×U×K) / A, the power density
        /// W = N×(ballasts×ballast power + lamp power) / A and W converted to the required
        /// illuminance. False when the lamp, its light or the room gives nothing to divide by.
        /// </summary>
        public bool Calculate()
        {
            DGVRowData row = m_illCalData.activeDGVRowData;
            row.djcsData.dLYXS = new FindUseFactor(row).GetUseFactor();
            double flux = row.gycsData.dTGL * row.gycsData.nGYSL;
            double factor = flux * row.djcsData.dLYXS * row.djcsData.dDJWHXS;
            if (factor <= 0 || row.dFJMJ <= 0)
            {
                return false;
            }
            row.layoutData.nDJNum = (int)Math.Ceiling(row.dPJZD * row.dFJMJ / factor);
            if (row.room != null)
            {
                List<XYZ> corners = new List<XYZ>();
                foreach (XYZ point in CalUtility.GetRoomKeyPoint(m_uiApp, row.room, row.sFJLX))
                {
                    if (!corners.Any(corner => corner.IsAlmostEqualTo(point)))
                    {
                        corners.Add(point);
                    }
                }
                row.arPtRoom = corners;
            }
            new CalUtility(m_uiApp).CalRoomLayRowAndCol(m_illCalData);
            row.calResultData.dZDZ = row.layoutData.nDJNum * factor / row.dFJMJ;
            row.calResultData.dGLMD = row.layoutData.nDJNum * (row.djcsData.nZLQNum * row.djcsData.dZLQGL + row.gycsData.dGL) / row.dFJMJ;
            row.calResultData.dHSGLMD = row.calResultData.dGLMD * row.dPJZD / row.calResultData.dZDZ;
            return true;
        }

        private void WriteReport()
        {
            SaveActiveRow();
            WriteWord writeWord = new WriteWord();
            writeWord.m_illCalData = m_illCalData;
            writeWord.Write();
        }
    }
}
