/*
 * Edits, for one danger level at a time, a table of rows that pair a pipe diameter with a
 * sprinkler count, and hands a maximum pipe diameter back to the caller. The data comes from
 * SprinklerCalOperate, and changes go back to it as SQL text. On load and on every level change,
 * the rows are reloaded, sorted by diameter, and the largest diameter is put in the max-diameter
 * box. The add button appends a blank row and sets editInfo to "添加". Clicking any other row sets
 * editInfo to "修改" and records that row's values. The OK button switches on editInfo to insert or
 * update, then reloads. Hovering over Delete or Cancel sets beCheck, which turns off cell
 * validation so those buttons still respond while a cell holds invalid text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using WelviVio.BIM;
using WelviVio.DataModel;
using WelviVio.Controls;
using System.Text.RegularExpressions;

namespace WelviVio.HVAC
{
    public partial class FrmDefinePipes : Form
    {
        /// <summary>
        /// Id (the combo's SelectedValue) of the current danger level, used to filter every
        /// GetListFirePtDn call; being static, it carries over to the next form opened in the same
        /// process.
        /// </summary>
        static int dangerId;
        /// <summary>
        /// Mode marker that btnEnsure_Click switches on: "添加" after btnAdd, "修改" after a click on a
        /// row other than the new one, and empty after a successful save.
        /// </summary>
        string editInfo = "";
        /// <summary>
        /// Set only by btnModify_Click, just before the form returns DialogResult.Yes.
        /// </summary>
        public int maxDiameter;
        /// <summary>
        /// Rows last read from storage; replaced by RefreshFirePtDnInfo (sorted) and by
        /// JudgeDiamAndSprinkNum (unsorted).
        /// </summary>
        public List<Fire_PtDn> listPtNum = new List<Fire_PtDn>();
        private string sqlStr = "";
        /// <summary>
        /// Index of the blank row appended by btnAdd, or -1 when there is none; CellClick skips
        /// that row so editing it keeps add mode.
        /// </summary>
        private int rowIndex = -1;
        /// <summary>
        /// True while the mouse is over Delete or Cancel; CellValidating then accepts any value.
        /// </summary>
        private bool beCheck = false;
        /// <summary>
        /// diameter and ptNum hold the selected row's values at click time, so ModifyInfo can tell
        /// whether anything changed.
        /// </summary>
        private int diameter;
        private int ptNum;

        private SprinklerCalOperate ptCalOperate ;

        public FrmDefinePipes()
        {
            InitializeComponent();
            this.ImeMode = ImeMode.Disable;
            ptCalOperate = new SprinklerCalOperate();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }        
        
        //确定，保存
        private void btnEnsure_Click(object sender, EventArgs e)
        {
            // The default branch (no pending add or modify) just reloads the rows and reselects
            // the same index; it assumes a row is selected.
            switch (editInfo)
            {
                case "添加":
                    AddDangerInfo();
                    break;
                case "修改":
                    ModifyInfo();
                    break;
                default:
                    List<Fire_PtDn> listLi = ptCalOperate.GetListFirePtDn(dangerId);
                    //定位当前行
                    int curIndex = dgvFirePtNumInfo.SelectedRows[0].Index;
                    BindDGVInfo(listLi,false);
                    dgvFirePtNumInfo.Rows[curIndex].Selected = true;
                    break;
            }
            //刷新表中数据
            RefreshFirePtDnInfo();

            //定位到当前行
            int newRowIndex = dgvFirePtNumInfo.Rows.Count;
            // After the sorted reload, the last row has the largest diameter; with diameters 25,
            // 32, 40 the 40 row is selected. This assumes the table is not empty.
            dgvFirePtNumInfo.Rows[newRowIndex-1].Selected = true;
        }
        
        /// <summary>
        /// Reads the selected row and compares it with the click-time snapshot. If it changed,
        /// checks for conflicts with other rows, updates by Id, then reloads and reselects the same
        /// index.
        /// </summary>
        private void ModifyInfo()
        {
            #region 单行管径和喷头个数修改
            int curIndex = dgvFirePtNumInfo.SelectedRows[0].Index; 
            Fire_PtDn firePtNum = new Fire_PtDn();
                firePtNum.Id = Convert.ToInt32(dgvFirePtNumInfo.SelectedRows[0].Cells["colId"].Value);
                firePtNum.Diameter = Convert.ToInt32(dgvFirePtNumInfo.SelectedRows[0].Cells["colDiameter"].Value);
                firePtNum.SprinklerNum = Convert.ToInt32(dgvFirePtNumInfo.SelectedRows[0].Cells["colPtnum"].Value);
            //如果府否相等，直接返回
            if (diameter == firePtNum.Diameter && ptNum == firePtNum.SprinklerNum)
            {
                // Nothing changed, so the snapshot is written back into the cells and no update
                // runs; editInfo stays "修改".
                dgvFirePtNumInfo.SelectedRows[0].Cells["colPtnum"].Value = ptNum;
                dgvFirePtNumInfo.SelectedRows[0].Cells["colDiameter"].Value =diameter;

                return;
            }
            // Own row is excluded from the check. With rows (id 1: 25 mm, 3) and (id 2: 32 mm, 6),
            // changing id 1 to 32 mm is refused, while changing it to 25 mm, 4 is accepted.
            if (ModifyDiamAndSprinkNum(firePtNum.Diameter,firePtNum.SprinklerNum,firePtNum.Id))
            { 
                  sqlStr = string.Format("update  [Fire_PtDN] set " +
                        "DN={0}," +
                        "ptnum={1} where id={2}",
                             firePtNum.Diameter,
                             firePtNum.SprinklerNum,
                             firePtNum.Id);
            }
            else
            {
                HYMessageBox.Show("修改的管径或喷头数\n不能与表中其他数据相同！", MessageBoxButtons.OK);
                return;
            }

            // editInfo is cleared only on success, so after a failed update the next OK retries
            // it.
            if (ptCalOperate.ExecuteCmdPT(sqlStr))
            {
                HYMessageBox.Show("修改成功！", MessageBoxButtons.OK);
                editInfo = "";
            }
            else
            {
                HYMessageBox.Show("修改失败！", MessageBoxButtons.OK);
            }

            // Reloaded unsorted here; btnEnsure_Click then reloads sorted, so the index selected
            // here is replaced.
            List<Fire_PtDn> listinfoAfterModified = ptCalOperate.GetListFirePtDn(dangerId);
            BindDGVInfo(listinfoAfterModified,false);
            dgvFirePtNumInfo.Rows[curIndex].Selected = true;

            #endregion
        }

        /// <summary>
        /// 修改时判断是否与表中数据冲突
        /// </summary>
        /// <param name="diameter"></param>
        /// <param name="ptNum"></param>
        /// <returns></returns>
        private bool ModifyDiamAndSprinkNum(int diameter, int ptNum,int id)
        {
            // Fresh rows for the current level are read from storage, not taken from the grid.
            List<Fire_PtDn> list = ptCalOperate.GetListFirePtDn(dangerId);
            foreach (Fire_PtDn item in list)
            {
                if (id != item.Id)
                {
                    if (diameter == item.Diameter || ptNum == item.SprinklerNum)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 批量添加数据
        /// </summary>
        private void AddDangerInfo()
        {
            // Validates only the selected row; the message is null when both of its values are
            // valid, and it is computed again for display.
            if (JudgeValueIsNum() != null)
            {
                HYMessageBox.Show(JudgeValueIsNum(), MessageBoxButtons.OK);
                return;
            }
            List<Fire_PtDn> listInInfo = new List<Fire_PtDn>();
            // Collects only rows whose addInfo cell is NO, which is how btnAdd marks the blank row
            // it appends.
            foreach (DataGridViewRow item in dgvFirePtNumInfo.Rows)
            { 
                AddSprinklerDiameter addInfo = (AddSprinklerDiameter)item.Cells["colAddInfo"].Value;
                if (addInfo == AddSprinklerDiameter.NO)
                {
                    Fire_PtDn firePtNum = new Fire_PtDn();
                    firePtNum.Id = Convert.ToInt32(item.Cells["colId"].Value);
                    firePtNum.SprinklerNum = Convert.ToInt32(item.Cells["colPtnum"].Value);
                    firePtNum.Diameter = Convert.ToInt32(item.Cells["colDiameter"].Value);
                    firePtNum.DangerId = Convert.ToInt32(item.Cells["colDanId"].Value);
                    firePtNum.AddInfo = AddSprinklerDiameter.YES;
                    listInInfo.Add(firePtNum);
                }
            }

            int addrows = 0;
            string bat1; ;
            foreach (var item in listInInfo)
            {
                bat1 = "";
                // Storage is re-read for each row, so a row inserted earlier in this loop also
                // counts. If two new rows both use 50 mm, the first is inserted and the second is
                // refused; earlier inserts stay.
                if (JudgeDiamAndSprinkNum(item.Diameter, item.SprinklerNum))
                {
                    bat1 = string.Format("insert into  [Fire_PtDN] "
                        + "(dangerid,DN,ptnum) values ({0},{1},{2})",
                           item.DangerId, item.Diameter, item.SprinklerNum);
                }
                else
                {
                    HYMessageBox.Show("管径或喷头数\n不能与表中数据相同！", MessageBoxButtons.OK);
                    return;
                }

                if (ptCalOperate.ExecuteCmdPT(bat1))
                {
                    addrows++;
                }
                else
                {
                    HYMessageBox.Show("添加失败！", MessageBoxButtons.OK);
                    return;
                }
            }

            // Add mode is left only when at least one row was inserted.
            if (addrows > 0)
            {
                HYMessageBox.Show("添加成功" + addrows + "数据！", MessageBoxButtons.OK);
                editInfo = "";
                rowIndex = -1;
            }
            List<Fire_PtDn> listinfo = ptCalOperate.GetListFirePtDn(dangerId);
            BindDGVInfo(listinfo,false);
        }

        //加载窗体
        private void FrmDefinePipes_Load(object sender, EventArgs e)
        {
            try
            {
                
                // GetDangerId's result is used as a combo index, not as a level Id. The combo
                // needs its data source first. RefreshFirePtDnInfo is called explicitly because
                // setting SelectedIndex to its current value raises no change event.
                int ws_dangerLeveId = ptCalOperate.GetDangerId();
                BindWxdjInfo();
                cboWxdj.SelectedIndex = ws_dangerLeveId;
                RefreshFirePtDnInfo();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// ValueMember and DisplayMember are set before DataSource. Selecting by the static
        /// dangerId restores the level used earlier in this process. Reading the value back keeps
        /// dangerId equal to whatever entry the combo actually shows.
        /// </summary>
        private void BindWxdjInfo()
        {
            cboWxdj.ValueMember = "Id";
            cboWxdj.DisplayMember = "DangerLevel";
            cboWxdj.DataSource = ptCalOperate.GetListFireDanger();
            cboWxdj.SelectedValue = dangerId;
            dangerId = Convert.ToInt32(cboWxdj.SelectedValue);
        }

        /// <summary>
        /// 危险等级发生变化，表级联变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cboWxdj_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // dangerId takes the level Id, but the value saved below is the combo index,
                // matching how the load handler restores it.
                dangerId = Convert.ToInt32(cboWxdj.SelectedValue);
                RefreshFirePtDnInfo();
                //保存近一次选择的危险等级高
                int ws_dangerLeveId = Convert.ToInt32(cboWxdj.SelectedIndex);
                ptCalOperate.SaveDangerId(ws_dangerLeveId.ToString());
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sorts ascending by diameter and puts the last row's diameter in txtMaxDia: diameters 40,
        /// 25, 32 become 25, 32, 40 and the text "40". Last() throws on an empty list, so at least
        /// one row is needed.
        /// </summary>
        private void RefreshFirePtDnInfo()
        {
            listPtNum = ptCalOperate.GetListFirePtDn(dangerId);
            //对表中数取的先后顺序进行排序
            listPtNum.Sort(delegate(Fire_PtDn x, Fire_PtDn y)
            {
                return x.Diameter.CompareTo(y.Diameter);
            });

            //绑定DataGridView数据源
            BindDGVInfo(listPtNum,false);
            txtMaxDia.Text = Convert.ToString(listPtNum.Last().Diameter);
        }

        /// <summary>
        /// 绑定DataGridView数据
        /// </summary>
        /// <param name="listInfo"></param>
        private void BindDGVInfo(List<Fire_PtDn> listInfo,bool readInfo)
        {
            // Every call shown passes false, so the grid stays editable.
            dgvFirePtNumInfo.DataSource = listInfo;
            dgvFirePtNumInfo.AllowUserToAddRows = false;
            dgvFirePtNumInfo.ReadOnly = readInfo;
        }

        /// <summary>
        /// 添加数据按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // When the selected row still has diameter "0" (the unsaved blank row), its diameter
            // cell is focused for editing instead of adding another row.
            if (dgvFirePtNumInfo.SelectedRows[0].Cells["colDiameter"].Value.ToString() == "0")
            {
                dgvFirePtNumInfo.EndEdit();
                dgvFirePtNumInfo.EditMode = DataGridViewEditMode.EditOnEnter;
                dgvFirePtNumInfo.CurrentCell = dgvFirePtNumInfo.SelectedRows[0].Cells["colDiameter"];
                dgvFirePtNumInfo.BeginEdit(true);
            }
            else
            {
                // The list is rebuilt from the grid, so unsaved edits in other rows survive the
                // rebind.
                List<Fire_PtDn> listInInfo = new List<Fire_PtDn>();
                //重新获取表数据
                foreach (DataGridViewRow item in dgvFirePtNumInfo.Rows)
                {
                    Fire_PtDn firePtNum = new Fire_PtDn();
                    firePtNum.Id = Convert.ToInt32(item.Cells["colId"].Value);
                    firePtNum.SprinklerNum = Convert.ToInt32(item.Cells["colPtnum"].Value);
                    firePtNum.Diameter = Convert.ToInt32(item.Cells["colDiameter"].Value);
                    firePtNum.DangerId = Convert.ToInt32(item.Cells["colDanId"].Value);
                    firePtNum.AddInfo = (AddSprinklerDiameter)item.Cells["colAddInfo"].Value;
                    listInInfo.Add(firePtNum);
                }

                Fire_PtDn infoAdd =new Fire_PtDn();
                infoAdd.Id = 0;
                infoAdd.DangerId = dangerId;
                infoAdd.SprinklerNum = 0;
                infoAdd.Diameter = 0;
                infoAdd.AddInfo = AddSprinklerDiameter.NO;
                listInInfo.Add(infoAdd);

                BindDGVInfo(listInInfo,false);

                dgvFirePtNumInfo.ClearSelection();
                //新添加项实现可见
                int rowIndexId = 0;
                // The blank row is found by its count text "0"; if several rows match, the last
                // one wins, and its index is also stored in rowIndex.
                foreach (DataGridViewRow item in dgvFirePtNumInfo.Rows)
                {
                    if (Convert.ToString(item.Cells["colPtnum"].Value) == Convert.ToString(0))
                    {
                        rowIndexId = item.Index;
                        rowIndex = item.Index;
                    }
                }
                dgvFirePtNumInfo.Rows[rowIndexId].Selected = true;
                dgvFirePtNumInfo.Rows[rowIndexId].Visible = true;
                dgvFirePtNumInfo.FirstDisplayedScrollingRowIndex = rowIndexId;
                dgvFirePtNumInfo.CurrentCell = dgvFirePtNumInfo.Rows[rowIndexId].Cells["colPtnum"];
                dgvFirePtNumInfo.BeginEdit(true);
                editInfo = "添加";
            }
        }

        /// <summary>
        /// 判断数据是否为数据
        /// </summary>
        /// <returns></returns>
        public string JudgeValueIsNum()
        {
            // The pattern accepts positive integers without leading zeros: "25" passes, while "0"
            // and "025" fail. If only the count fails, the result starts with "\n", because null
            // joined to a string gives that string.
            string result=null;
            string sprinklerDia = dgvFirePtNumInfo.SelectedRows[0].Cells["colDiameter"].Value.ToString().Trim();
            string sprinklerNum=dgvFirePtNumInfo.SelectedRows[0].Cells["colPtnum"].Value.ToString().Trim();
            if (!Regex.IsMatch(sprinklerDia, "^[1-9]+\\d*$"))
            {
                result = "直径必须为正整数！";
            }

            if (!Regex.IsMatch(sprinklerNum, "^[1-9]+\\d*$"))
            {
                result += "\n喷头数必须是正整数！";
            }
            return result;
        }

        /// <summary>
        /// 添加数据时判断是否与表中数据冲突
        /// </summary>
        /// <param name="diameter"></param>
        /// <param name="sprinklerNum"></param>
        /// <returns></returns>
        private bool JudgeDiamAndSprinkNum(int diameter,int sprinklerNum)
        {
            // A new row conflicts if its diameter or its count equals that of any stored row of
            // the current level.
            listPtNum = ptCalOperate.GetListFirePtDn(dangerId);
            foreach (Fire_PtDn item in listPtNum)
            {
                if (diameter == item.Diameter || sprinklerNum == item.SprinklerNum)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// 提示要删除的内容，并删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                //判断行数是否为一行，至少保留一行
                if (dgvFirePtNumInfo.Rows.Count > 1)
                {
                    int delPtNumId = Convert.ToInt32(dgvFirePtNumInfo.SelectedRows[0].Cells["colId"].Value);
                    int ptNum=Convert.ToInt32(dgvFirePtNumInfo.SelectedRows[0].Cells["colPtnum"].Value);
                    double sprinklerDiameter = Convert.ToInt32(dgvFirePtNumInfo.SelectedRows[0].Cells["colDiameter"].Value);
                    DialogResult result = DialogResult.None;

                    // Id 0 marks the unsaved row from btnAdd; removing it needs no SQL, since
                    // reloading from storage drops it.
                    if (delPtNumId != 0)
                    {
                        result = HYMessageBox.Show("确认要删除吗", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (result == DialogResult.Yes)
                        {
                            string strSql = string.Format(
                                "delete from [Fire_PtDN] where id ={0}", delPtNumId);//删除对应行

                            if (ptCalOperate.ExecuteCmdPT(strSql))
                            {
                                HYMessageBox.Show("删除成功！", MessageBoxButtons.OK);  

                                RefreshFirePtDnInfo();
                                
                            }
                            else
                            {
                                HYMessageBox.Show("删除失败！", MessageBoxButtons.OK);
                            }                               
                        }
                    }
                    else//点击添加后，取消之前新加进去的行
                    {
                        RefreshFirePtDnInfo();
                    }                
                }
                else
                {
                    HYMessageBox.Show("请至少保留一条数据！");
                }
           }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 获取管网最大管径
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnModify_Click(object sender, EventArgs e)
        {
            int maxDia;
            // Only text that fails integer parsing is refused; the box holds the largest table
            // diameter unless the user typed something else.
            if (!int.TryParse(this.txtMaxDia.Text, out maxDia))
            {
                HYMessageBox.Show("管径尺寸为正整数！");
                return;
            }
            // Yes closes the modal form and lets the caller read maxDiameter.
            this.DialogResult = DialogResult.Yes;
            maxDiameter = maxDia;
        }

        /// <summary>
        /// 将点击时的值保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvFirePtNumInfo_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // With full-row selection the clicked row is the selected row. Clicks on the blank
            // added row are skipped so it stays in add mode; when rowIndex is -1, every click
            // switches to modify mode.
            if (rowIndex == -1 || e.RowIndex!=rowIndex)
            {
                editInfo = "修改";
                diameter =Convert.ToInt32(dgvFirePtNumInfo.SelectedRows[0].Cells["colDiameter"].Value);
                ptNum = Convert.ToInt32(dgvFirePtNumInfo.SelectedRows[0].Cells["colPtnum"].Value);
            }
            
        }

        private void dgvFirePtNumInfo_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Skipping validation lets focus leave an invalid cell when the user goes for Delete
            // or Cancel; setting e.Cancel would otherwise keep the focus in the cell.
            if (beCheck)
            {
                e.Cancel = false;
                return;
            }
            if (dgvFirePtNumInfo.Columns[e.ColumnIndex].Name == "colPtnum" && e.RowIndex >= 0)
            {
                if (e.FormattedValue == null)
                {
                    HYMessageBox.Show("喷头数不能为空！");
                    e.Cancel = true;
                }
                // This pattern allows leading zeros ("007" passes), and a plain "0" is refused
                // separately. The checks do not return early, so one entry can raise several
                // messages.
                if (!Regex.IsMatch(e.FormattedValue.ToString(), "^[0-9]\\d*$") || e.FormattedValue.ToString() == "0")
                {
                    dgvFirePtNumInfo.Rows[e.RowIndex].ErrorText = "喷头数为正整数！";
                    HYMessageBox.Show("喷头数为正整数！");
                    e.Cancel = true;
                }
                //表头数不能重复
                foreach (DataGridViewRow item in this.dgvFirePtNumInfo.Rows)
                {
                    // Compares the typed text with the stored text of every other row; typing "6"
                    // while another row holds 6 cancels the edit.
                    if (item.Index != e.RowIndex && e.FormattedValue.ToString() == item.Cells["colPtnum"].Value.ToString())
                    {
                        HYMessageBox.Show("喷头数不能重复！");
                        e.Cancel = true;
                    }                
                }
            }

            if (dgvFirePtNumInfo.Columns[e.ColumnIndex].Name == "colDiameter" && e.RowIndex>=0)
            {
                // Same rules as the count column: digits only, not "0", and no value repeated in
                // another row.
                if (!Regex.IsMatch(e.FormattedValue.ToString(), "^[0-9]\\d*$") || e.FormattedValue.ToString()=="0")
                {
                    dgvFirePtNumInfo.Rows[e.RowIndex].ErrorText = "管径为正整数！";
                    HYMessageBox.Show("管径尺寸为正整数！");
                    e.Cancel = true;
                }
                //直径不能重复
                foreach (DataGridViewRow item in this.dgvFirePtNumInfo.Rows)
                {
                    if (item.Index != e.RowIndex  && e.FormattedValue.ToString() == item.Cells["colDiameter"].Value.ToString())
                    {
                        HYMessageBox.Show("管径尺寸不能重复！");
                        e.Cancel = true;
                    }
                }
            }
        }

        /// <summary>
        /// Shared by the Delete and Cancel buttons.
        /// </summary>
        private void btnDelete_MouseEnter(object sender, EventArgs e)
        {
                beCheck = true;
        }

        private void btnDelete_MouseLeave(object sender, EventArgs e)
        {
            beCheck = false;
        }
    }
}
