/*
 * Extension method that clears an in-place combo box and refills it with the set's integers as
 * strings, in ascending order.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using WelviVio.LIB;
using WelviVio.Controls;

namespace WelviVio.Temp
{
	static class HYInplaceComboBoxExternsion
	{
		public static void SetDataSource(this HYInplaceComboBox hyInplacecombobox, SortedSet<int> datas)
		{
			hyInplacecombobox.Clear();
			foreach (var item in datas)
			{
				hyInplacecombobox.AddItem(item.ToString());
			}
		}
	}
}
