/*
 * Manages the light-source library stored in a SQLite database. On load it connects, fills the
 * type and factory filter lists, and shows the matching Illuminant rows joined with their LampType
 * name. The radio buttons choose which filter combo is enabled. Each filter change runs a query
 * and replaces the grid's DataSource with a new DataTable. Save walks that DataTable, updating
 * rows that have an ID and inserting rows that don't, then reloads the current filter. Delete
 * removes rows from the database immediately. Every text value placed into SQL goes through
 * EscapeSqlValue first.
 */
using System;
using System.Windows.Forms;

namespace WelviVio.Revit.MEP.Calculator
{
    public partial class DlgLightSourceLibrary : Form
    {
        public DlgLightSourceLibrary()
        {
            InitializeComponent();
        } 

        /// <summary>
        /// 窗体载入时读取数据库光源库数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DlgLightSourceLibrary_Load(object sender, EventArgs e)
        {
            this.Icon = WelviVio.LIB.Resources.WelviVioIcon;
            // The database file sits in the Data folder under the application root, and the
            // connection string is handed to SqLiteHelper before FillSelection issues any query.
            string dbPath = Assist.AssistFunc.GetAppRootPath()+"\\Data\\IlluminanceCal.db3";
            string connString = "Data Source=" + dbPath + ";Initial Catalog=sqlite;Integrated Security=True;Max Pool Size=10";
            HYElectricCommon.SqLiteHelper.SqlLiteDatabase(connString);
            FillSelection();
        }

        /// <summary>
        /// 将字段值填充入下拉选择框中
        /// </summary>
        private void FillSelection()
        {
            // Each type name goes both to the filter combo and to the grid's LampType combobox
            // column, because a bound cell whose value is not in the column's Items raises
            // DataError.
            System.Data.DataTable lampTypeTable = HYElectricCommon.Database.ExecQuery(string.Format("select * from [LampType]"));
            for (int i = 0; i < lampTypeTable.Rows.Count; i++)
            {
                cbxSelectByType.Items.Add(lampTypeTable.Rows[i]["LampType"]);
                LampType.Items.Add(lampTypeTable.Rows[i]["LampType"]);
            }
            // Factory names come from the distinct LampFactory values already in Illuminant, and
            // this list is filled only on load, so a factory typed on a new row appears here only
            // after the dialog is reopened.
            System.Data.DataTable lampIdTable = HYElectricCommon.Database.ExecQuery(string.Format("select DISTINCT LampFactory from [Illuminant]"));
            for (int i = 0; i < lampIdTable.Rows.Count; i++)
            {
                cbxSelectByFactory.Items.Add(lampIdTable.Rows[i]["LampFactory"]);
            }
            // Setting SelectedIndex raises SelectedIndexChanged, which loads the grid. The factory
            // list is set first and the type list last, so with rdbType checked at start the grid
            // ends on the first type's rows. If both tables are empty, no query runs and the grid
            // stays empty.
            if (cbxSelectByFactory.Items.Count > 0)
            {
                cbxSelectByFactory.SelectedIndex = 0;
            }
            if (cbxSelectByType.Items.Count > 0)
            {
                cbxSelectByType.SelectedIndex = 0;
            }
        }     

        /// <summary>
        /// 按类型显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdbType_CheckedChanged(object sender, EventArgs e)
        {
            // This runs both when rdbType becomes checked and when it becomes unchecked. In either
            // case it enables the combo that matches each radio button and reloads the type query.
            cbxSelectByType.Enabled = rdbType.Checked;
            cbxSelectByFactory.Enabled = rdbFactory.Checked;

            if (cbxSelectByType.SelectedItem != null)
            {
                // The inner join drops Illuminant rows whose LampTypeID has no match in LampType,
                // so such rows are never shown or saved through this dialog.
                dgvLightSourceLibrary.DataSource = HYElectricCommon.Database.ExecQuery(string.Format("select b.[ID],a.[LampType], b.[LampStyle] ,b.[LuminousFlux] ,b.[LampPower] ,b.[LampFactory] ,b.[LampName]  from [Illuminant] as b inner join [LampType] as a on a.[ID]=b.[LampTypeID] where a.[LampType]='{0}'", EscapeSqlValue(cbxSelectByType.SelectedItem.ToString())));
            }
        }

        /// <summary>
        /// 按厂商显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdbFactory_CheckedChanged(object sender, EventArgs e)
        {
            cbxSelectByType.Enabled = rdbType.Checked;
            cbxSelectByFactory.Enabled = rdbFactory.Checked;

            // This follows the same pattern as rdbType_CheckedChanged, but filters on
            // b.LampFactory, which is the value listed in cbxSelectByFactory.
            if (cbxSelectByFactory.SelectedItem != null)
            {
                dgvLightSourceLibrary.DataSource = HYElectricCommon.Database.ExecQuery(string.Format("select b.[ID],a.[LampType] , b.[LampStyle] ,b.[LuminousFlux] ,b.[LampPower] ,b.[LampFactory] ,b.[LampName]  from [Illuminant] as b inner join [LampType] as a on a.[ID]=b.[LampTypeID] where b.[LampFactory]='{0}'", EscapeSqlValue(cbxSelectByFactory.SelectedItem.ToString())));//判断Illuminant表中LampTypeID是否存在于LampType的ID中
            }
        }

        /// <summary>
        /// 选中光照单元类型名称后在datagridview表格中显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbxSelectByType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbxSelectByType.SelectedItem != null)
            {
                dgvLightSourceLibrary.DataSource = HYElectricCommon.Database.ExecQuery(string.Format("select b.[ID],a.[LampType], b.[LampStyle] ,b.[LuminousFlux] ,b.[LampPower] ,b.[LampFactory] ,b.[LampName]  from [Illuminant] as b inner join [LampType] as a on a.[ID]=b.[LampTypeID] where a.[LampType]='{0}'", EscapeSqlValue(cbxSelectByType.SelectedItem.ToString())));
            }
        }

        /// <summary>
        /// 选中光照单元生产厂名称后在datagridview中显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbxSelectByFactory_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbxSelectByFactory.SelectedItem != null)
            {
                dgvLightSourceLibrary.DataSource = HYElectricCommon.Database.ExecQuery(string.Format("select b.[ID],a.[LampType] , b.[LampStyle] ,b.[LuminousFlux] ,b.[LampPower] ,b.[LampFactory] ,b.[LampName]  from [Illuminant] as b inner join [LampType] as a on a.[ID]=b.[LampTypeID] where b.[LampFactory]='{0}'", EscapeSqlValue(cbxSelectByFactory.SelectedItem.ToString())));
            }
        }

        /// <summary>
        /// 将dgvLightSourceLibrary表格中的光源库信息保存在数据字Illuminant表中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // The DataSource is the DataTable from the last filter query. If no filter has
                // loaded yet it is null, and the resulting exception ends in the message in the
                // catch block.
                System.Data.DataTable dt = (System.Data.DataTable)dgvLightSourceLibrary.DataSource;
                for(int i=0;i<dt.Rows.Count;i++)
                {
                    // Rows removed in btnDel_Click stay in the table with a Deleted state, and
                    // reading their fields would throw, so they are skipped.
                    if (dt.Rows[i].RowState == System.Data.DataRowState.Deleted) continue;
                    //在LampType表中根据LampType查找LampTypeID
                    int lampTypeId = getLampTypeId(dt.Rows[i]["LampType"].ToString());
                    // Every remaining row is written, whether changed or not. A new grid row has
                    // DBNull for ID, whose ToString is empty, so it is inserted. An existing row
                    // with ID 5 becomes an update with where [ID]='5'.
                    if (dt.Rows[i]["ID"].ToString() != "") //ID不为NULL，执行修改操作
                    {
                        HYElectricCommon.Database.ExecQuery(string.Format("update [Illuminant] set [LampTypeID]='{0}',[LampStyle]='{1}',[LuminousFlux]='{2}',[LampPower]='{3}',[LampFactory]='{4}',[LampName]='{5}' where [ID]='{6}'", lampTypeId, EscapeSqlValue(dt.Rows[i]["LampStyle"].ToString()), EscapeSqlValue(dt.Rows[i]["LuminousFlux"].ToString()), EscapeSqlValue(dt.Rows[i]["LampPower"].ToString()), EscapeSqlValue(dt.Rows[i]["LampFactory"].ToString()), EscapeSqlValue(dt.Rows[i]["LampName"].ToString()), EscapeSqlValue(dt.Rows[i]["ID"].ToString())));
                    }
                    else
                    {
                        HYElectricCommon.Database.ExecQuery(string.Format("insert into [Illuminant] ([LampTypeID],[LampStyle],[LuminousFlux],[LampPower],[LampFactory],[LampName]) values('{0}','{1}','{2}','{3}','{4}','{5}')", lampTypeId, EscapeSqlValue(dt.Rows[i]["LampStyle"].ToString()), EscapeSqlValue(dt.Rows[i]["LuminousFlux"].ToString()), EscapeSqlValue(dt.Rows[i]["LampPower"].ToString()), EscapeSqlValue(dt.Rows[i]["LampFactory"].ToString()), EscapeSqlValue(dt.Rows[i]["LampName"].ToString())));
                    }
                }
                // Re-querying replaces the table so that inserted rows pick up their database IDs.
                // Without it, a second save would insert those rows again.
                if (rdbType.Checked) cbxSelectByType_SelectedIndexChanged(sender, e); else cbxSelectByFactory_SelectedIndexChanged(sender, e);
                MessageBox.Show("保存成功！", "系统提示");
            }
           catch(Exception)
            {
                // Any exception in the loop lands here, including an unknown type name in
                // getLampTypeId.
                MessageBox.Show("提交发生异常！请检查录入的数据是否有重复。", "系统提示");
            }
         }

        /// <summary>
        /// 根据光照单元类型名称查找类型ID
        /// </summary>
        /// <param name="typeName"></param>
        /// <returns></returns>
        private int getLampTypeId(string typeName)
        {
            //从数据库获取LampTypeId
            int id = Convert.ToInt32(HYElectricCommon.Database.ExecQuery(string.Format("select [ID] from [LampType] where [LampType]='{0}'", EscapeSqlValue(typeName))).Rows[0][0]);
            // The id is the first column of the first matching LampType row. With no match,
            // Rows[0] throws, and btnSave_Click catches it.
            return id;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSqlValue(string value)
        {
            // Each single quote is doubled, so a'b is written as 'a''b' inside the quoted literal.
            // Null passes through as null, and string.Format then inserts an empty string.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 删除光源
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDel_Click(object sender, EventArgs e)
        {
            //当用户删除单元记录时弹出对话框提出确认
            if (dgvLightSourceLibrary.SelectedRows[0].Index != dgvLightSourceLibrary.Rows.Count - 1)
            {
                // The guard above skips the prompt when the first selected row is the grid's
                // trailing new-row placeholder, since users may add rows.
                if (DialogResult.Yes == MessageBox.Show("是否要将选中项删除？", "系统提示", MessageBoxButtons.YesNo))
                {
                    foreach (DataGridViewRow dataRow in dgvLightSourceLibrary.SelectedRows)
                    {
                        // The placeholder row cannot be removed, so it is skipped when it is part
                        // of a multi-row selection.
                        if (dataRow.IsNewRow) continue;
                        // Rows with an ID are deleted from Illuminant right away, not at Save.
                        // Rows without an ID were never inserted and only leave the grid. Removing
                        // a bound row marks its DataRow Deleted, and btnSave_Click then skips it.
                        if (dataRow.Cells["ID"].Value != null && dataRow.Cells["ID"].Value.ToString() != "")
                        {
                            HYElectricCommon.Database.ExecQuery(string.Format("delete from [Illuminant] where [ID]='{0}'", EscapeSqlValue(dataRow.Cells["ID"].Value.ToString())));
                            dgvLightSourceLibrary.Rows.Remove(dataRow);
                        }
                        else
                        {
                            dgvLightSourceLibrary.Rows.Remove(dataRow);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 限制记录的数据类型
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvLightSourceLibrary_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Handling DataError replaces the grid's default error dialog when a typed value
            // cannot be converted to the bound column's type, or when a LampType value is not
            // among the column's items.
            MessageBox.Show("输入的数据格式不正确！","系统提示"); 
        }
    }
}
