/*
 * The dialog loads the illuminance and power-density standards table into a read-only,
 * single-row-selection grid. Once shown, it preselects the row whose ID matches the part of
 * `current` after its last '-'. On OK, the selected row's ID goes to
 * BuidingTypeClass.GetDataToCreateRoom, and the dialog closes with OK only when that call returns
 * true.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace WelviVio.Revit.MEP.Calculator
{
    /// <summary>
    /// 房间类型管理：照度计算库的照度及功率密度标准（一行一个建筑类型的场所），选中一行确定后，
    /// BuidingTypeClass 持有它（建筑类型与标准值）。参数为当前的“类型-ID”。
    /// </summary>
    public class CaculatRoomTypeManage : System.Windows.Forms.Form
    {
        private readonly DataGridView dgvRoomType = new DataGridView();

        public CaculatRoomTypeManage(string current)
        {
            Text = "房间类型";
            SetBounds(0, 0, 700, 480);
            dgvRoomType.SetBounds(8, 8, 670, 390);
            dgvRoomType.ReadOnly = true;
            dgvRoomType.AllowUserToAddRows = false;
            dgvRoomType.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgvRoomType.MultiSelect = false;
            Button btnOK = new Button { Text = "确定" };
            btnOK.SetBounds(500, 408, 80, 25);
            btnOK.Click += btnOK_Click;
            Button btnCancel = new Button { Text = "取消", DialogResult = DialogResult.Cancel };
            btnCancel.SetBounds(590, 408, 80, 25);
            Controls.AddRange(new Control[] { dgvRoomType, btnOK, btnCancel });
            // Points the shared SQLite helper at the illuminance database under the application
            // root before querying it.
            HYElectricCommon.SqLiteHelper.SqlLiteDatabase("Data Source=" + Assist.AssistFunc.GetAppRootPath() + "\\Data\\IlluminanceCal.db3");
            DataTable table = HYElectricCommon.Database.ExecQuery("select [ID], [BuildingType], [Place], [IlluminanceStandard], [PowerDensityNowV] from [IllAndPower]");
            dgvRoomType.DataSource = table;
            // For "办公-12" this gives "12". A string without '-' makes LastIndexOf return -1, so
            // the whole string is used.
            string id = current.Substring(current.LastIndexOf('-') + 1);
            // The preselection runs once the form is shown, when the grid holds the bound rows.
            Shown += (sender, e) =>
            {
                foreach (DataGridViewRow row in dgvRoomType.Rows)
                {
                    // Cells[0] is the ID column, by the column order of the query.
                    row.Selected = row.Cells[0].Value.ToString() == id;
                }
            };
        }

        /// <summary>
        /// 确定：取选中的标准行
        /// </summary>
        public bool SelectType(string id)
        {
            return BuidingTypeClass.GetDataToCreateRoom(id);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Needs exactly one selected row and a successful lookup; otherwise the click does
            // nothing and the dialog stays open.
            if (dgvRoomType.SelectedRows.Count == 1 && SelectType(dgvRoomType.SelectedRows[0].Cells[0].Value.ToString()))
            {
                DialogResult = DialogResult.OK;
            }
        }
    }
}
