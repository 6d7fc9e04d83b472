/*
 * Lists the straight pipe segments of one branch in a grid, one HYPipeStraightRow per segment, and
 * edits two columns through overlay controls because the designer makes the grid read-only with
 * programmatic editing. A click on the DN or Cofficient column places the DN combo or the "..."
 * button over that cell; selection changes, scrolling, refreshes and row deletion hide it again.
 * DN edits from the combo or from a direct cell write both go through OnDNChange, which looks the
 * DN up in the specifications given to SetDropListData and reassigns the segment's section.
 * SetDropListData must run first: until then DN changes are ignored. Row-enter events are
 * forwarded to listeners through GridRowIndexChange.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using WelviVio.Controls;
using System.Drawing;

namespace WelviVio.Temp
{
    internal partial class HYPipeSystemGrid : UserControl
    {
        public HYPipeSystemGrid()
        {
            InitializeComponent();
            // These values replace the designer's 32-pixel header height and row-header width.
            grid.ColumnHeadersHeight = 36;
            grid.RowHeadersVisible = true;
            grid.RowHeadersWidth = 24;
            grid.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(219, 229, 241);

            // The image status column is added first, so it sits at index 0 and the ColumnInfo
            // columns follow in list order.
            ColumnStatus.HeaderText = "";
            ColumnStatus.Name = "Status";
            ColumnStatus.Width = 24;
            grid.Columns.Add(ColumnStatus);
            List<ColumnInfo> columns = ColumnInfo.GetColumnInfo();
            foreach (ColumnInfo column in columns)
            {
                DataGridViewColumn col = new DataGridViewTextBoxColumn();
                col.Name = column.Name;
                col.HeaderText = column.HeaderText;
                col.Width = column.Width;
                col.Visible = column.Visible;
                // Programmatic sort mode means a header click does not reorder rows on its own.
                col.SortMode = DataGridViewColumnSortMode.Programmatic;
                grid.Columns.Add(col);
            }
        }

        /// <summary>
        /// Raised from grid_RowEnter with the inner grid as sender, so handlers get grid-relative
        /// row and column indexes.
        /// </summary>
        public event DataGridViewCellEventHandler GridRowIndexChange;

        /// <summary>
        /// A field initializer runs before the constructor body, so this column already exists when
        /// the constructor configures it.
        /// </summary>
        DataGridViewImageColumn ColumnStatus = new DataGridViewImageColumn();

        private HYPipeSpecifications m_Specifications;

        public void SetDropListData(HYPipeSpecifications spec)
        {
            m_Specifications = spec;
            // 设置DN
            SortedSet<int> Dns = m_Specifications.GetDNs();
            inplaceComboDN.SetDataSource(Dns);
            inplaceComboDN.AllowEdit = false;
        }

        private void inplaceComboDN_textChanged(object sender, EventArgs e)
        {
            DataGridViewCell cell = inplaceComboDN.ParentCell;
            // ParentCell is set by MoveToCell in grid_CellClick; without it there is no row to
            // update.
            if (cell == null)
            {
                return;
            }

            string Text = inplaceComboDN.Text;
            int dn = 0;
            // Text that does not parse as an integer is ignored, so a partly typed value changes
            // nothing.
            if (int.TryParse(Text, out dn))
            {
                HYPipeStraightRow row = grid.Rows[cell.RowIndex] as HYPipeStraightRow;
                OnDNChange(row, dn, true);
            }
        }

        /// <summary>
        /// A DN of 0 counts as no DN. When GetSpecification returns null, the segment keeps its old
        /// section and only the cell value (if setDn) changes.
        /// </summary>
        private void OnDNChange(HYPipeStraightRow stRow, int dn, bool setDn = false)
        {
            if (m_Specifications == null || dn == 0)
            {
                return;
            }

            // Writing the cell raises grid_CellValueChanged, which calls back here with setDn
            // false; the row's refresh writes the same DN again, which .NET's grid takes as no
            // change, so the call does not loop (Mono's grid raises it again: see the README).
            if (setDn)
            {
                stRow.DNCell.Value = dn;
            }

            // For example, picking 50 in the combo writes 50 to the DN cell, then finds the
            // specification for 50, assigns it to the segment and redraws the row.
            HYPipeSpecification section = m_Specifications.GetSpecification(dn);
            if (section != null)
            {
                stRow.MEPObject.Section = section;
                stRow.Refresh();
            }
        }

        /// <summary>
        /// 设置局部阻力按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void inplaceButton_Click(object sender, EventArgs e)
        {
            // Defaults to true when the control is not nested three levels under a
            // HYPipeSystemView or that view has no document.
            bool isTerminalLoss = true;
            if (this.Parent != null && this.Parent.Parent.Parent is HYPipeSystemView)
            {
                HYPipeSystemDocument doc = (this.Parent.Parent.Parent as HYPipeSystemView).Document;
                if (doc != null)
                {
                    isTerminalLoss = doc.Option.TerminalLossEnable;
                }
            }
            // The button's ParentCell comes from grid_CellClick, which places the button only over
            // a Cofficient cell.
            int rowIndex = inplaceButton.ParentCell.RowIndex;
            HYPipeStraightRow row = grid.Rows[rowIndex] as HYPipeStraightRow;
            PipeAttachInfoForm MEPAttachForm = new PipeAttachInfoForm(row.MEPObject, isTerminalLoss);
            // The row is redrawn only when the dialog returns OK.
            if (DialogResult.OK == MEPAttachForm.ShowDialog())
            {
                row.Refresh();
            }
        }

        private void grid_SelectionChanged(object sender, EventArgs e)
        {
            HideInpalceControl();
        }

        /// <summary>
        /// 单击修改值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            HideInpalceControl();
            int row = e.RowIndex;
            int col = e.ColumnIndex;
            // A header click gives index -1 and opens no overlay.
            if (row < 0 || col < 0)
            {
                return;
            }

            HYPipeStraightRow stRow = grid.Rows[row] as HYPipeStraightRow;
            DataGridViewCell cell = stRow.Cells[col];
            string columnName = grid.Columns[col].Name;

            // 上一编辑移除
            if (m_currentInplaceCtrl != null
                && m_currentInplaceCtrl.ParentCell != cell)
            {
                HideInpalceControl();
            }

            HYPipeStraight mepObject = stRow.MEPObject;
            if (mepObject == null)
            {
                return;
            }
            // Only the DN and Cofficient columns get an overlay; a click on any other cell leaves
            // none open, because the grid itself is read-only.
            if (columnName == "DN")
            {
                m_currentInplaceCtrl = inplaceComboDN;
                m_currentInplaceCtrl.MoveToCell(cell);

            }
            if ("Cofficient" == columnName)
            {
                inplaceButton.MoveToCell(cell);
                m_currentInplaceCtrl = inplaceButton;
            }

        }

        /// <summary>
        /// 改变值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grid_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Without specifications a DN cannot be mapped to a section, so cell writes are
            // ignored.
            if (m_Specifications == null)
            {
                return;
            }
            int row = e.RowIndex;
            int col = e.ColumnIndex;
            if (row < 0 || col < 0)
            {
                return;
            }

            HYPipeStraightRow stRow = grid.Rows[row] as HYPipeStraightRow;
            DataGridViewCell cell = stRow.Cells[col];
            string columnName = grid.Columns[col].Name;

            // This path also catches DN values written by code, not only by the combo.
            if (columnName == "DN")
            {
                // 根据规格设置DN
                int dn = stRow.GetDN();
                OnDNChange(stRow, dn, false);
            }
        }

        /// <summary>
        /// 滚动条事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grid_Scroll(object sender, ScrollEventArgs e)
        {
            HideInpalceControl();
        }

        /// <summary>
        /// 切换高亮行事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grid_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (GridRowIndexChange != null)
            {
                this.GridRowIndexChange(grid, e);
            }
        }

        #region 隐藏控件

        /// <summary>
        /// Holds the single overlay currently shown, or null; each path that opens a new overlay or
        /// changes rows clears it first.
        /// </summary>
        private IHYInplaceControl m_currentInplaceCtrl;

        public void HideInpalceControl()
        {
            if (m_currentInplaceCtrl != null)
            {
                m_currentInplaceCtrl.OnHide();
            }
            m_currentInplaceCtrl = null;
        }
        #endregion

        /// <summary>
        /// The overlay is hidden first because redrawing rows can move or change the cell it
        /// covers.
        /// </summary>
        public override void Refresh()
        {
            HideInpalceControl();
            base.Refresh();

            // Each row rereads its cells from its segment object.
            foreach (DataGridViewRow row in grid.Rows)
            {
                HYPipeStraightRow stRow = row as HYPipeStraightRow;
                stRow.Refresh();
            }
        }

        /// <summary>
        /// Returns rows in the grid's SelectedRows order; with full-row selection this is every
        /// highlighted row.
        /// </summary>
        public List<HYPipeStraightRow> GetSelectRows()
        {
            List<HYPipeStraightRow> rows = new List<HYPipeStraightRow>();
            foreach (DataGridViewRow row in grid.SelectedRows)
            {
                rows.Add(row as HYPipeStraightRow);
            }
            return rows;
        }

        public void DeleteAllRows()
        {
            HideInpalceControl();
            grid.DeleteAllRows();
        }

        public HYPipeStraightRow Add(HYPipeStraight straight)
        {
            HYPipeStraightRow row = new HYPipeStraightRow(grid, straight);
            grid.Rows.Add(row);
            return row;
        }

        public void SelectRow(DataGridViewRow row)
        {
            grid.SelectRow(row);
        }

        /// <summary>
        /// Linear search matching AttachId against the object's Id; returns the first match or
        /// null.
        /// </summary>
        public HYPipeStraightRow GetRow(HYMEPObject mepObject)
        {
            HYPipeStraightRow row;
            foreach (DataGridViewRow rowItem in grid.Rows)
            {
                row = rowItem as HYPipeStraightRow;
                if (row.AttachId == mepObject.Id)
                {
                    return row;
                }
            }
            return null;
        }

        /// <summary>
        /// Objects with no row in the grid leave the selection unchanged.
        /// </summary>
        public void ShowComponent(HYPipeStraight mepObject)
        {
            HYPipeStraightRow row = GetRow(mepObject);
            if (row != null)
            {
                grid.SelectRow(row);
            }
        }

        /// <summary>
        /// Rebuilds the grid from scratch, adding one row per pipeline in the branch's enumeration
        /// order.
        /// </summary>
        public void ShowBranch(HYBranch branch)
        {
            HideInpalceControl();
            DeleteAllRows();

            HYPipeStraight mepObject;
            foreach (HYPipeline pipeline in branch)
            {
                mepObject = pipeline as HYPipeStraight;
                Add(mepObject);
            }
        }
    }
}
