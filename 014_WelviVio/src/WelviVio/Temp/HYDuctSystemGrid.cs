/*
 * Lists duct straights in a grid and lets the user edit some cells through floating in-place
 * controls laid over the clicked cell. The constructor builds text columns from ColumnInfo, and
 * SetDropListData supplies the width, height and diameter choices to the three combo boxes. A cell
 * click picks a control from the column name and the straight's shape, moves it onto the cell and
 * keeps it in m_currentInplaceCtrl. Selection changes, scrolling, refreshing and clearing all hide
 * that control first. Cell value changes go to the row's OnCellValueChange, and row entry is
 * re-raised as GridRowIndexChange.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using WelviVio.Controls;

namespace WelviVio.Temp
{
    /// <summary>
    /// 管道系统显示列表
    /// </summary>
    partial class HYDuctSystemGrid : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// 表数值编辑回调
        /// </summary>
        public event DataGridViewCellEventHandler GridRowIndexChange;
        // 宽度
        private SortedSet<int> m_widths;
        // 直径
        private SortedSet<int> m_diameters;
        // 高度
        private SortedSet<int> m_heights;
        // 微调对象
        private IHYInplaceControl m_currentInplaceCtrl;

        public HYDuctSystemGrid()
        {
            InitializeComponent();
            // These run after InitializeComponent, so they replace the designer's header height of
            // 32 and row header width of 32.
            grid.ColumnHeadersHeight = 36;
            grid.RowHeadersVisible = true;
            grid.RowHeadersWidth = 24;
            grid.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(219, 229, 241);
            // One text column is added per ColumnInfo entry, in list order. In-place editing only
            // appears for columns whose Name is "Width", "Height" or "Cofficient".
            List<ColumnInfo> columns = ColumnInfo.GetColumnInfo();
            foreach (ColumnInfo item in columns)
            {
                DataGridViewColumn col = new DataGridViewTextBoxColumn();
                col.Name = item.Name;
                col.HeaderText = item.HeaderText;
                col.Width = item.Width;
                col.Visible = item.Visible;
                // Programmatic mode stops a header click from sorting the column on its own.
                col.SortMode = DataGridViewColumnSortMode.Programmatic;
                grid.Columns.Add(col);
            }
        }
        /// <summary>
        /// 直径、宽度、高度的可选值
        /// </summary>
        /// <param name="widths"></param>
        /// <param name="heights"></param>
        /// <param name="diameters"></param>
        public void SetDropListData(SortedSet<int> widths, SortedSet<int> heights, SortedSet<int> diameters)
        {
            // 宽度
            m_widths = widths;
            // 高度
            m_heights = heights;
            // 直径
            m_diameters = diameters;
            // The fields keep the caller's set objects, and each combo gets its matching set.
            inplaceComboWidth.SetDataSource(m_widths);
            inplaceComboHeight.SetDataSource(m_heights);
            inplaceComboDiameter.SetDataSource(m_diameters);
        }
        /// <summary>
        /// 阻力系数设定表单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void inplaceButton_Click(object sender, EventArgs e)
        {
            // 是否启用配件管件局部损失
            bool terminalLossEnable = true;
            // The view is looked for three parents up. If the control is not hosted under
            // HYDuctSystemView or has no document, terminal loss stays enabled.
            if (this.Parent != null && this.Parent.Parent.Parent is HYDuctSystemView)
            {
                WelviVio.Temp.HYDuctSystemDocument doc = (this.Parent.Parent.Parent as HYDuctSystemView).Document;
                if (doc != null)
                {
                    terminalLossEnable = doc.Option.TerminalLossEnable;
                }
            }
            // The row comes from the cell the button was moved onto in grid_CellClick.
            int row = (inplaceButton.ParentCell.RowIndex);
            HYDuctStraightRow item = grid.Rows[row] as HYDuctStraightRow;
            DuctAttachInfoForm inputForm = new DuctAttachInfoForm(item.MEPObject, terminalLossEnable);
            // The row display is refreshed only when the dialog returns OK. On cancel the row is
            // left as it was.
            if (DialogResult.OK == inputForm.ShowDialog())
            {
                // 更新行数据
                item.Refresh();
            }
        }

        /// <summary>
        /// 单元格选中改变事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grid_SelectionChanged(object sender, EventArgs e)
        {
            HideInpalceControl();
        }

        private void grid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Any control already shown is hidden before a new one is chosen. A click on a header,
            // where an index is -1, returns with nothing shown.
            HideInpalceControl();
            int rowIndex = e.RowIndex;
            int columnIndex = e.ColumnIndex;
            if (rowIndex < 0 || columnIndex < 0 )
                return;
            HYDuctStraightRow row = grid.Rows[rowIndex] as HYDuctStraightRow;
            DataGridViewCell cell= row.Cells[columnIndex];
            string columnName = grid.Columns[columnIndex].Name;
            if (null != m_currentInplaceCtrl && m_currentInplaceCtrl.ParentCell != cell)
            { 
                HideInpalceControl(); 
            }
            // With no straight behind the row, no editor is shown.
            HYDuctStraight hyCurve = row.MEPObject;
            if (null == hyCurve)
                return;
            // For the Width column a round straight gets the diameter combo and a rectangular one
            // gets the width combo. For example, clicking Width on a round duct moves
            // inplaceComboDiameter onto that cell.
            if (columnName == "Width")
            {
                switch (hyCurve.Shape)
                {
                    case HYShapeProfile.Round: m_currentInplaceCtrl = inplaceComboDiameter; break;
                    case HYShapeProfile.Rectangular: m_currentInplaceCtrl = inplaceComboWidth; break;
                }
                m_currentInplaceCtrl.MoveToCell(cell);
            }
            // Height is editable only for shapes other than round, since a round straight gets its
            // size from the diameter combo.
            if (hyCurve.Shape != HYShapeProfile.Round && columnName == "Height")
            {
                inplaceComboHeight.MoveToCell(cell);
                m_currentInplaceCtrl = inplaceComboHeight;
            }
            // This column gets the "..." button, which opens the coefficient dialog in
            // inplaceButton_Click.
            if ("Cofficient" == columnName)
            {
                inplaceButton.MoveToCell(cell);
                m_currentInplaceCtrl = inplaceButton;
            }
        }

        private void grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            int rowIndex = e.RowIndex;
            int columnIndex = e.ColumnIndex;
            if (rowIndex < 0 || columnIndex < 0)
                return;
            HYDuctStraightRow row = grid.Rows[rowIndex] as HYDuctStraightRow;
            DataGridViewCell cell = row.Cells[columnIndex];
            string columnName = grid.Columns[columnIndex].Name;
            // The row decides how to react to the edited column, using only the column name.
            row.OnCellValueChange(columnName);
        }
        /// <summary>
        /// 滚动条滚动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grid_Scroll(object sender, ScrollEventArgs e)
        {
            HideInpalceControl();
        }

        private void grid_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (GridRowIndexChange != null)
            {
                // The event is raised with the inner grid as sender, not this control.
                GridRowIndexChange(grid, e);
            }

        }

        #region 方法
        /// <summary>
        /// 隐藏面板
        /// </summary>
        public void HideInpalceControl()
        {
            if (m_currentInplaceCtrl != null)
            {
                m_currentInplaceCtrl.OnHide();
            }
            // The field is cleared so the next cell click starts with no control. Calling this
            // with nothing shown does nothing.
            m_currentInplaceCtrl = null;
        }

        /// <summary>
        /// 表刷新
        /// </summary>
        public override void Refresh()
        {
            // The overlay is hidden before redrawing so it does not remain over stale cells. Every
            // row must be an HYDuctStraightRow, because the cast result is used without a check.
            HideInpalceControl();
            base.Refresh();
            foreach (DataGridViewRow item in grid.Rows)
            {
                HYDuctStraightRow row = item as HYDuctStraightRow;
                row.Refresh();
            }
        }
        /// <summary>
        /// 获取选中的行
        /// </summary>
        /// <returns></returns>
        public List<HYDuctStraightRow> GetSelectRows()
        {
            List<HYDuctStraightRow> rows = new List<HYDuctStraightRow>();
            // The rows come in the grid's SelectedRows order. Because selection is full-row,
            // selecting any cell selects its row.
            foreach (DataGridViewRow item in grid.SelectedRows)
            {
                rows.Add(item as HYDuctStraightRow);
            }
            return rows;
        }
        /// <summary>
        /// 清空表
        /// </summary>
        public void DeleteAllRows()
        {
            HideInpalceControl();
            // The control is hidden first so it does not stay over rows that have been removed.
            grid.DeleteAllRows();
        }
        /// <summary>
        /// 添加行
        /// </summary>
        /// <param name="straight"></param>
        /// <returns></returns>
        public HYDuctStraightRow Add(HYDuctStraight straight)
        {
            // The row is given the grid and the straight, and the row itself fills its cells. The
            // new row is returned so callers can select or update it.
            HYDuctStraightRow row = new HYDuctStraightRow(grid, straight);
            grid.Rows.Add(row);
            return row;
        }
        /// <summary>
        /// 选中行
        /// </summary>
        /// <param name="row"></param>
        public void SelectRow(DataGridViewRow row)
        {
            grid.SelectRow(row);
        }
        /// <summary>
        /// 获取构件对应的行
        /// </summary>
        /// <param name="mepObject"></param>
        /// <returns></returns>
        public HYDuctStraightRow GetRow(HYMEPObject mepObject)
        {
            foreach (DataGridViewRow item in grid.Rows)
            {
                HYDuctStraightRow row = item as HYDuctStraightRow;
                // This is a linear search comparing each row's AttachId with the object's Id. It
                // returns the first match, or null when no row matches.
                if (row.AttachId == mepObject.Id)
                {
                    return row;
                }
            }
            return null;
        }
        /// <summary>
        /// 显示对应的构件
        /// </summary>
        /// <param name="mepObject"></param>
        public void ShowComponent(HYDuctStraight mepObject)
        {
            HYDuctStraightRow row = GetRow(mepObject);
            // If the object has no row, the selection is left unchanged.
            if (null != row)
            {
                grid.SelectRow(row);
            }
        }
        /// <summary>
        /// 左侧树选中了管段，将该管段下的所有构件显示到表内（管段需要计算之后才有管件构件）
        /// </summary>
        /// <param name="branch"></param>
        public void ShowBranch(HYBranch branch)
        {
            // Existing rows are cleared first. The branch is then treated as a list of HYPipeline,
            // and each item is added as an HYDuctStraight in list order.
            HideInpalceControl();
            DeleteAllRows();
            // 将管段下的构件输出到表中
            foreach (HYPipeline item in branch as List<HYPipeline>)
            {
                HYDuctStraight curve = item as HYDuctStraight;
                Add(curve);
            }
        }
        #endregion
    }
}
