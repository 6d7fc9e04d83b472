/*
 * Shows a floor's rooms as a grid and calculates the current room's illuminance. The owner fills
 * illCalDataSet and loads the lamp, light-source and maintenance-factor lists before the panels
 * can show anything. CurrentData ties the grid's current row to illCalDataSet.activeIllCalData,
 * and RefreshDataGridView uses that same entry to restore the current row after a rebuild.
 * Clicking a reflectance or standard cell places an overlay editor on it, and commits write into
 * the current room. The calculate button copies the chosen lamp family, light source and
 * maintenance factor into the current room, computes, and refreshes the grid and result text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using ComboBox = System.Windows.Forms.ComboBox;
using SolneRio.DataManager;
using WelviVio.Revit.MEP.Electric.Calculator;

namespace WelviVio.Revit.MEP.Calculator
{
    /// <summary>
    /// 一个楼层的照度计算页：房间表（一行一个房间照明标记）、当前房间的灯具、光源和维护系数，
    /// 计算（利用系数查表、灯具套数、照度、功率密度及校核）和结果。DlgIllCalMain 把它放在楼层的
    /// Tab 页里（TopLevel = false）。
    /// </summary>
    public class DlgIllCalData : System.Windows.Forms.Form
    {
        /// <summary>
        /// Holds one IllCalData per grid row, in row order, and the active entry being edited.
        /// </summary>
        public IllCalDataSet illCalDataSet = new IllCalDataSet();
        public DataGridView dgvRoomData = new DataGridView();
        /// <summary>
        /// The four reflectance editors stay hidden until a matching cell is clicked and are placed
        /// over that cell.
        /// </summary>
        public ComboBox cmbCeilingFactor = new ComboBox();
        public ComboBox cmbWallUpFactor = new ComboBox();
        public ComboBox cmbWallDownFactor = new ComboBox();
        public ComboBox cmbGroundFactor = new ComboBox();
        /// <summary>
        /// Shown over a standard illuminance or power-density cell to open the standards dialog.
        /// </summary>
        public Button btnIllAndPower = new Button();
        /// <summary>
        /// Its Tag holds the DbFamily list whose order matches Items, so a selected index finds its
        /// family.
        /// </summary>
        private readonly ComboBox cmbLampType = new ComboBox();
        /// <summary>
        /// Its items are built in step with lightSources, so an index selects the same light source
        /// in both.
        /// </summary>
        private readonly ComboBox cmbLightSource = new ComboBox();
        private readonly ComboBox cmbMaintenanceFactor = new ComboBox();
        private readonly Button btnCalculate = new Button();
        private readonly Label lblResult = new Label();
        private readonly UIApplication uiApp;

        /// <summary>
        /// 光源库的光源（光源类型、型号、功率、光通量），InitLampType 读入
        /// </summary>
        private readonly List<LightSourceData> lightSources = new List<LightSourceData>();

        public DlgIllCalData(UIApplication uiapplication)
        {
            uiApp = uiapplication;
            FormBorderStyle = FormBorderStyle.None;
            Dock = DockStyle.Fill;
            dgvRoomData.SetBounds(0, 0, 860, 300);
            dgvRoomData.AllowUserToAddRows = false;
            dgvRoomData.ReadOnly = true;
            dgvRoomData.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvRoomData.Columns.Add("RoomIndex", "序号");
            dgvRoomData.Columns.Add("RoomNumber", "房间编号");
            dgvRoomData.Columns.Add("RoomName", "房间名称");
            dgvRoomData.Columns.Add("RoomArea", "面积(m²)");
            dgvRoomData.Columns.Add("RoomHeight", "房间高度(m)");
            dgvRoomData.Columns.Add("WorkHeight", "工作面高度(m)");
            dgvRoomData.Columns.Add("InstallHeight", "安装高度(m)");
            dgvRoomData.Columns.Add("CeilingFactor", "顶棚反射比(%)");
            dgvRoomData.Columns.Add("WallUpFactor", "墙上部反射比(%)");
            dgvRoomData.Columns.Add("WallDownFactor", "墙下部反射比(%)");
            dgvRoomData.Columns.Add("FloorFactor", "地面反射比(%)");
            dgvRoomData.Columns.Add("StandardLux", "标准照度(lx)");
            dgvRoomData.Columns.Add("StandardLpd", "标准功率密度(W/m²)");
            dgvRoomData.Columns.Add("LampNumber", "灯具套数");
            dgvRoomData.Columns.Add("Lux", "照度(lx)");
            dgvRoomData.Columns.Add("Lpd", "功率密度(W/m²)");
            dgvRoomData.SelectionChanged += dgvRoomData_SelectionChanged;
            dgvRoomData.CellClick += dgvRoomData_CellClick;
            foreach (ComboBox cmb in new[] { cmbCeilingFactor, cmbWallUpFactor, cmbWallDownFactor, cmbGroundFactor })
            {
                cmb.Visible = false;
                cmb.DropDownStyle = ComboBoxStyle.DropDownList;
                cmb.SelectionChangeCommitted += cmbFactor_SelectionChangeCommitted;
            }
            btnIllAndPower.Visible = false;
            btnIllAndPower.Text = "...";
            btnIllAndPower.Click += btnIllAndPower_Click;
            cmbLampType.SetBounds(0, 310, 200, 21);
            cmbLampType.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbLightSource.SetBounds(210, 310, 200, 21);
            cmbLightSource.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbMaintenanceFactor.SetBounds(420, 310, 80, 21);
            cmbMaintenanceFactor.DropDownStyle = ComboBoxStyle.DropDownList;
            btnCalculate.SetBounds(510, 309, 75, 23);
            btnCalculate.Text = "计算";
            btnCalculate.Click += btnCalculate_Click;
            lblResult.SetBounds(0, 340, 860, 120);
            Controls.AddRange(new Control[] { dgvRoomData, cmbCeilingFactor, cmbWallUpFactor, cmbWallDownFactor, cmbGroundFactor, btnIllAndPower, cmbLampType, cmbLightSource, cmbMaintenanceFactor, btnCalculate, lblResult });
        }

        /// <summary>
        /// 房间表按 listIllCalData 重建，行序即列表序
        /// </summary>
        public void RefreshDataGridView()
        {
            dgvRoomData.Rows.Clear();
            foreach (IllCalData data in illCalDataSet.listIllCalData)
            {
                RoomData room = data.roomData;
                CalResultData result = data.calResultData;
                // The values must follow the order of the columns added in the constructor.
                dgvRoomData.Rows.Add(room.RoomIndex, room.RoomNumber, room.RoomName, room.RoomArea.ToString("0.00"), room.RoomHeight.ToString("0.00"),
                    room.WorkHeight.ToString("0.00"), room.InstallHeight.ToString("0.00"), room.CeilingFactor, room.WallUpFactor, room.WallDownFactor, room.FloorFactor,
                    room.Lux.ToString("0"), room.Lpd.ToString("0.0"), result.LampNumber, result.Lux.ToString("0.00"), result.Lpd.ToString("0.00"));
            }
            // The room being worked on stays the current row.
            int index = illCalDataSet.listIllCalData.IndexOf(illCalDataSet.activeIllCalData);
            if (index >= 0)
            {
                dgvRoomData.CurrentCell = dgvRoomData.Rows[index].Cells[0];
            }
        }

        /// <summary>
        /// 当前行的灯具和维护系数显示到界面
        /// </summary>
        public void RefreshCurrentLampParam()
        {
            LampData lamp = CurrentData().lampData;
            // A lamp name not in the list gives -1, which leaves nothing selected. The factor is
            // formatted like the list entries, so 0.7 finds "0.70".
            cmbLampType.SelectedIndex = cmbLampType.Items.IndexOf(lamp.Name);
            cmbMaintenanceFactor.SelectedIndex = cmbMaintenanceFactor.Items.IndexOf(lamp.MaintenanceFactor.ToString("0.00"));
        }

        public void RefreshCurrentLightSourceParam()
        {
            LightSourceData source = CurrentData().lightSourceData;
            // Matches on both type and model; no match clears the selection.
            cmbLightSource.SelectedIndex = lightSources.FindIndex(s => s.Type == source.Type && s.Model == source.Model);
        }

        public void RefreshCurrentCalData()
        {
            IllCalData data = CurrentData();
            CalResultData result = data.calResultData;
            // Stored error text, when there is any, replaces the result line.
            lblResult.Text = data.CalculateErrorInformation != null && data.CalculateErrorInformation.Count > 0
                ? string.Join("\n", data.CalculateErrorInformation)
                : "利用系数:" + data.lampData.UseFactor.ToString("0.00") + "  灯具套数:" + result.LampNumber + "  照度:" + result.Lux.ToString("0.00")
                  + "(lx)  照度校核:" + CheckedText(result.LuxChecked) + "\n功率密度:" + result.Lpd.ToString("0.00") + "  换算功率密度:" + result.LpdEx.ToString("0.00")
                  + "  功率密度校核:" + CheckedText(result.LpdChecked);
        }

        /// <summary>
        /// 灯具：电气族库“灯具”类别的族；光源：照度计算库的光源
        /// </summary>
        public void InitLampType()
        {
            cmbLampType.Items.Clear();
            // With no database or no lamp category, the list is empty, and selection refreshes
            // stay off (see dgvRoomData_SelectionChanged).
            FamilyLibDatabase db = FamilyLibDatabase.GetSqliteDB(SubjectType.Electric, uiApp.Application.VersionNumber);
            DbCategory category = db == null ? null : db.CategoryTable["灯具"];
            List<DbFamily> families = category == null ? new List<DbFamily>() : category.GetAllFamilies(false);
            cmbLampType.Tag = families;
            foreach (DbFamily family in families)
            {
                cmbLampType.Items.Add(family.Name);
            }
            lightSources.Clear();
            cmbLightSource.Items.Clear();
            HYElectricCommon.SqLiteHelper.SqlLiteDatabase("Data Source=" + Assist.AssistFunc.GetAppRootPath() + "\\Data\\IlluminanceCal.db3");
            // Each light source joined with its lamp-type name becomes one entry, in query order,
            // in both lightSources and the combo box.
            DataTable table = HYElectricCommon.Database.ExecQuery("select a.[LampType], b.[LampStyle], b.[LampPower], b.[LuminousFlux] from [Illuminant] as b inner join [LampType] as a on a.[ID]=b.[LampTypeID]");
            foreach (DataRow row in table.Rows)
            {
                LightSourceData source = new LightSourceData { Type = row[0].ToString(), Model = row[1].ToString(), Power = Convert.ToDouble(row[2]), LuminousFlux = Convert.ToDouble(row[3]) };
                lightSources.Add(source);
                cmbLightSource.Items.Add(source.Type + " " + source.Model);
            }
        }

        /// <summary>
        /// 维护系数：环境清洁 0.80，一般 0.70，污染严重 0.60
        /// </summary>
        public void InitMaintenanceFactor()
        {
            cmbMaintenanceFactor.Items.Clear();
            cmbMaintenanceFactor.Items.AddRange(new object[] { "0.80", "0.70", "0.60" });
        }

        /// <summary>
        /// 计算一个房间：利用系数按灯具的利用系数表查得，再算灯具套数、照度、功率密度和校核；
        /// 查不到利用系数时记下原因，房间不算已计算。
        /// </summary>
        public bool Calculate(IllCalData data)
        {
            FindUseFactor findUseFactor = new FindUseFactor(data.lampData, data.roomData, uiApp.Application.VersionNumber);
            double useFactor = 0.0;
            // When no use factor is found, the lookup's error becomes the room's only error, and
            // the previous results and calculation state are kept.
            if (!findUseFactor.GetUseFactor(ref useFactor))
            {
                data.CalculateErrorInformation = new List<string> { findUseFactor.ErrorDescription };
                return false;
            }
            // Clearing the errors lets RefreshCurrentCalData show the new results.
            data.CalculateErrorInformation = null;
            data.lampData.UseFactor = useFactor;
            IllCalculate illCalculate = new IllCalculate(data.roomData, data.lampData, data.lightSourceData, IllCalType.eIllCal);
            illCalculate.Cal();
            data.calResultData = illCalculate.ResultData;
            data.roomData.CalState = RoomCalState.eCaled;
            return true;
        }

        /// <summary>
        /// Makes the grid's current row the active entry when its index is valid; otherwise returns
        /// the previous active entry, which may be null.
        /// </summary>
        private IllCalData CurrentData()
        {
            int index = dgvRoomData.CurrentRow == null ? -1 : dgvRoomData.CurrentRow.Index;
            if (index >= 0 && index < illCalDataSet.listIllCalData.Count)
            {
                illCalDataSet.activeIllCalData = illCalDataSet.listIllCalData[index];
            }
            return illCalDataSet.activeIllCalData;
        }

        private static string CheckedText(CheckedState state)
        {
            return state == CheckedState.eMeet ? "满足" : state == CheckedState.eNoMeet ? "不满足" : "";
        }

        private void dgvRoomData_SelectionChanged(object sender, EventArgs e)
        {
            // Nothing is refreshed before lamp types are loaded or while there is no current row.
            if (dgvRoomData.CurrentRow == null || cmbLampType.Items.Count == 0)
            {
                return;
            }
            RefreshCurrentLampParam();
            RefreshCurrentLightSourceParam();
            RefreshCurrentCalData();
        }

        /// <summary>
        /// 表内编辑：反射比列弹出反射比下拉框（顶棚、墙面取顶棚反射比表，地面取地面反射比表），
        /// 标准照度、功率密度列弹出选标准按钮
        /// </summary>
        private void dgvRoomData_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Every overlay is hidden first, so at most one editor shows for the latest click.
            foreach (ComboBox cmb in new[] { cmbCeilingFactor, cmbWallUpFactor, cmbWallDownFactor, cmbGroundFactor })
            {
                cmb.Visible = false;
            }
            btnIllAndPower.Visible = false;
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            string column = dgvRoomData.Columns[e.ColumnIndex].Name;
            System.Drawing.Rectangle cell = dgvRoomData.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
            // The button sits at the right 20 pixels of the clicked cell.
            if (column == "StandardLux" || column == "StandardLpd")
            {
                btnIllAndPower.SetBounds(cell.Right - 20, cell.Top, 20, cell.Height);
                btnIllAndPower.Visible = true;
                btnIllAndPower.BringToFront();
                return;
            }
            ComboBox editor = column == "CeilingFactor" ? cmbCeilingFactor : column == "WallUpFactor" ? cmbWallUpFactor
                : column == "WallDownFactor" ? cmbWallDownFactor : column == "FloorFactor" ? cmbGroundFactor : null;
            if (editor == null)
            {
                return;
            }
            HYElectricCommon.SqLiteHelper.SqlLiteDatabase("Data Source=" + Assist.AssistFunc.GetAppRootPath() + "\\Data\\IlluminanceCal.db3");
            // The floor column reads the ground reflectance table; ceiling and both wall columns
            // read the ceiling table.
            DataTable table = HYElectricCommon.Database.ExecQuery("select [RefFactor], [Describe] from [" + (editor == cmbGroundFactor ? "GroundRef" : "CeilingRef") + "]");
            editor.Items.Clear();
            foreach (DataRow row in table.Rows)
            {
                // Each item shows as "description :value" and keeps the numeric value used on
                // commit.
                editor.Items.Add(new ReflectionFactorData { Describe = row[1] + " :" + row[0], Value = Convert.ToDouble(row[0]) });
            }
            // The grid sits at the form's origin, so the cell rectangle in grid coordinates also
            // fits the form.
            editor.Bounds = cell;
            editor.Visible = true;
            editor.BringToFront();
        }

        private void cmbFactor_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ComboBox editor = (ComboBox)sender;
            RoomData room = CurrentData().roomData;
            double value = ((ReflectionFactorData)editor.SelectedItem).Value;
            if (editor == cmbCeilingFactor)
            {
                room.CeilingFactor = value;
            }
            else if (editor == cmbWallUpFactor)
            {
                room.WallUpFactor = value;
            }
            else if (editor == cmbWallDownFactor)
            {
                room.WallDownFactor = value;
            }
            else
            {
                room.FloorFactor = value;
            }
            editor.Visible = false;
            // The grid is rebuilt to show the new value; results are not recalculated until
            // Calculate is pressed.
            RefreshDataGridView();
        }

        private void btnCalculate_Click(object sender, EventArgs e)
        {
            IllCalData data = CurrentData();
            List<DbFamily> families = cmbLampType.Tag as List<DbFamily>;
            if (cmbLampType.SelectedIndex < 0 || cmbLightSource.SelectedIndex < 0 || cmbMaintenanceFactor.SelectedIndex < 0)
            {
                MessageBox.Show("请选择灯具、光源和维护系数！", "鸿业提示");
                return;
            }
            // The combo box index picks the family from the list stored in Tag.
            DbFamily family = families[cmbLampType.SelectedIndex];
            data.lampData.GUID = family.Guid;
            data.lampData.Name = family.Name;
            data.lampData.Type = family.Name;
            // The selected text such as "0.80" becomes 0.8.
            data.lampData.MaintenanceFactor = Convert.ToDouble(cmbMaintenanceFactor.SelectedItem);
            LightSourceData source = lightSources[cmbLightSource.SelectedIndex];
            data.lightSourceData.Type = source.Type;
            data.lightSourceData.Model = source.Model;
            data.lightSourceData.Power = source.Power;
            data.lightSourceData.LuminousFlux = source.LuminousFlux;
            // The return value is not checked; a failure shows as error text through
            // RefreshCurrentCalData.
            Calculate(data);
            RefreshDataGridView();
            RefreshCurrentCalData();
        }

        /// <summary>
        /// 选照度及功率密度标准：当前房间的标准照度和功率密度取所选场所的值
        /// </summary>
        private void btnIllAndPower_Click(object sender, EventArgs e)
        {
            using (DlgSelIllAndPower dlg = new DlgSelIllAndPower())
            {
                // The standards change only when the dialog closes with OK and returns data.
                if (dlg.ShowDialog() == DialogResult.OK && dlg.m_IllAndPowerData != null)
                {
                    RoomData room = CurrentData().roomData;
                    room.Lux = dlg.m_IllAndPowerData.IlluminateStandard;
                    room.Lpd = dlg.m_IllAndPowerData.PowerDensityNowV;
                    RefreshDataGridView();
                }
            }
        }
    }
}
