using System;
using System.Windows.Forms;
using WelviVio.LIB;
using System.Drawing;
using WelviVio.Temp.Properties;

namespace WelviVio.Temp
{
	/// <summary>
	/// 窗口功能辅助
	/// </summary>
	sealed class FormUtils
	{
		/// <summary>
		/// 数点符
		/// </summary>
		private static char DECIMAL_POINT = '.';

		/// <summary>
		/// 小数点后尾零
		/// </summary>
		private static char[] trimEnd = new char[] { '0' };

		/// <summary>
		/// 选择表格行
		/// </summary>
		/// <param name="grid"></param>
		/// <param name="rowToSelect"></param>
		/// <returns></returns>
		public static bool SelectDataGridRow(DataGridView grid, DataGridViewRow rowToSelect)
		{
			// 选择后滚动到该行
			foreach (DataGridViewRow item in grid.SelectedRows)
			{
				// Clearing the selection first leaves only the target row selected, even when
				// several rows were selected before.
				item.Selected = false;
			}
			rowToSelect.Selected = true;
			// Scrolls so that the selected row becomes the first row displayed.
			grid.FirstDisplayedScrollingRowIndex = rowToSelect.Index;

			return true;
		}

		/// <summary>
		/// 删除所有行
		/// </summary>
		/// <param name="grid"></param>
		public static void DeleteAllRows(DataGridView grid)
		{
			int rowsCount = grid.Rows.Count;
			// Rows are removed from the end so the indices of the rows still to be removed do not
			// shift.
			for (int i = rowsCount - 1; i > -1; i--)
			{
				if (!grid.Rows[i].IsNewRow)
				{
					grid.Rows.RemoveAt(i);
				}
			}
			grid.Rows.Clear();
		}

		/// <summary>
		/// 得到单元格内容
		/// </summary>
		/// <param name="grid">表格</param>
		/// <param name="col">列</param>
		/// <param name="row">行</param>
		/// <returns></returns>
		public static string GetCellText(DataGridView grid, int col, int row)
		{
			var value = grid.Rows[row].Cells[col].Value;
			// A null cell value gives an empty string.
			return value == null ? "" : value.ToString();
		}

		/// <summary>
		/// 得到单元格内容
		/// </summary>
		/// <param name="cell">单元格</param>
		/// <returns></returns>
		public static string GetCellText(DataGridViewCell cell)
		{
			var value = cell.Value;
			return value == null ? "" : value.ToString();
		}

		/// <summary>
		/// 设置单元格内容
		/// </summary>
		/// <param name="cell"></param>
		/// <param name="newValue"></param>
		public static void SetCellText(DataGridViewCell cell, object newValue)
		{
			if (cell == null)
			{
				// A null cell is ignored, but newValue must not be null because ToString is called
				// on it.
				return;
			}
			// 这里的小数点默认是本地的小数点
			string cellString = newValue.ToString();

			// 小数点后尾0取消
			if (newValue is double)
			{
				// Trailing zeros are trimmed only when "G0" yields a '.'; otherwise the G0 text is
				// kept. So 2.5 becomes "2.500" and then "2.5", 1.23456 becomes "1.235", and 100
				// stays "100" instead of losing its zeros. Because '.' is fixed while ToString
				// follows the current culture, a comma culture keeps the G0 text.
				cellString = ((double)newValue).ToString("G0");
				int iDecimailPos = cellString.IndexOf(DECIMAL_POINT);
				if (iDecimailPos > 0)
				{
                    cellString = ((double)newValue).ToString("f3");
                    cellString = cellString.TrimEnd(trimEnd);
                    cellString = cellString.TrimEnd(new char[] { DECIMAL_POINT });
				}
			}
			cell.Value = cellString;
		}

		/// <summary>
		/// 移动控件到单元格
		/// </summary>
		/// <param name="ctrl">控件</param>
		/// <param name="grid">表格</param>
		/// <param name="col">列</param>
		/// <param name="row">行</param>
		public static void MoveControlToCell(Control ctrl, DataGridView grid, int col, int row)
		{
			// Passing false gives the cell's full displayed rectangle, so the control covers the
			// whole cell.
			Rectangle rect = grid.GetCellDisplayRectangle(col, row, false);
			MoveWindow(ctrl, rect);
		}

		/// <summary>
		/// 移动窗口
		/// </summary>
		/// <param name="ctrl"></param>
		/// <param name="rect"></param>
		public static void MoveWindow(Control ctrl, Rectangle rect)
		{
			// 移动
			ctrl.Location = rect.Location;
			ctrl.Width = rect.Width;
			ctrl.Height = rect.Height;
		}

		/// <summary>
		/// 得到单元格矩形
		/// </summary>
		/// <param name="cell"></param>
		/// <returns></returns>
		public static Rectangle GetCellDisplayRectangular(DataGridViewCell cell)
		{
			if (cell.DataGridView == null)
			{
				// A cell not attached to a grid gives an empty rectangle.
				return Rectangle.Empty;
			}
			return cell.DataGridView.GetCellDisplayRectangle(cell.ColumnIndex, cell.RowIndex, false);
		}

		/// <summary>
		/// 状态图
		/// </summary>
		/// <param name="st"></param>
		/// <returns></returns>
		public static Bitmap GetStatusImage(PipeSizeStatus st)
		{
			switch (st)
			{
				case PipeSizeStatus.Suitable:
					return WelviVio.LIB.Resources.successface16;

				case PipeSizeStatus.Unsuitable:
					return WelviVio.LIB.Resources.failedface16;

				// Unknown and any other status fall back to the waiting image.
				default:
					return WelviVio.LIB.Resources.waitingface16;
			}
		}

		/// <summary>
		/// 得到状态文字
		/// </summary>
		/// <param name="st"></param>
		/// <returns></returns>
		public static string GetStatusText(PipeSizeStatus st)
		{
			switch (st)
			{
				case PipeSizeStatus.Suitable:
					return WelviVio.Temp.Properties.Resources.Status_Succeed;
				case PipeSizeStatus.Unsuitable:
					return WelviVio.Temp.Properties.Resources.Status_Warning;
				default:
					return WelviVio.Temp.Properties.Resources.Status_Waiting;
			}
		}

		/// <summary>
		/// 图标序号
		/// </summary>
		/// <param name="comp"></param>
		/// <returns></returns>
		public static int GetImageIndex(Object comp)
		{
			// Any other type returns -1.
			if (comp is HYPipeSystem)
			{
				return 0;
			}
			else if (comp is HYBranch)
			{
				return 1;
			}
			else if (comp is HYPipeStraight)
			{
				return 2;
			}
			else
			{
				// 其他组件还没有
				return -1;
			}
		}
	}
}
