/*
 * Wraps one ComboBox that fills the control and passes its list, selection and text properties
 * straight through. It re-raises the inner TextChanged as textChanged with this control as the
 * sender, so handlers see the wrapper, not the inner box. AllowEdit maps onto the inner
 * DropDownStyle, and items come either from DataSource or from AddItem after Clear.
 */
using System;
using System.Windows.Forms;

namespace WelviVio.Controls
{
    /// <summary>文本改变事件</summary>
    public delegate void SelectedIndexChanged(object sender, EventArgs e);

    /// <summary>
    /// 组合框: a drop-down list in a bordered box; with AllowEdit false the text can only be one of
    /// the items. textChanged is raised whenever the text changes, by typing or by picking.
    /// </summary>
    public class HYComboBox : UserControl
    {
        /// <summary>
        /// Protected so that derived in-cell editors can read the inner selection and search its
        /// items directly.
        /// </summary>
        protected readonly ComboBox m_Combo = new ComboBox();

        public HYComboBox()
        {
            m_Combo.Dock = DockStyle.Fill;
            m_Combo.TextChanged += (sender, e) => textChanged?.Invoke(this, e);
            Controls.Add(m_Combo);
            // Set after the inner box is added, so a new control starts in the editable DropDown
            // style.
            AllowEdit = true;
        }

        public event SelectedIndexChanged textChanged;

        public bool AllowEdit
        {
            // False only for DropDownList, the style in which the text can only be one of the
            // items.
            get { return m_Combo.DropDownStyle != ComboBoxStyle.DropDownList; }
            set { m_Combo.DropDownStyle = value ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList; }
        }

        public object DataSource
        {
            get { return m_Combo.DataSource; }
            set { m_Combo.DataSource = value; }
        }

        public string DisplayMember
        {
            get { return m_Combo.DisplayMember; }
            set { m_Combo.DisplayMember = value; }
        }

        public int DropDownWidth
        {
            get { return m_Combo.DropDownWidth; }
            set { m_Combo.DropDownWidth = value; }
        }

        public int SelectedIndex
        {
            get { return m_Combo.SelectedIndex; }
            set { m_Combo.SelectedIndex = value; }
        }

        public object SelectedItem
        {
            get { return m_Combo.SelectedItem; }
            set { m_Combo.SelectedItem = value; }
        }

        public NumberType IsInt { get; set; }
        public InputSelection IsNumber { get; set; }
        public SymbolSelect IsPositive { get; set; }

        public void Clear()
        {
            m_Combo.Items.Clear();
        }

        public void AddItem(string item)
        {
            m_Combo.Items.Add(item);
        }

        public override string Text
        {
            get { return m_Combo.Text; }
            set { m_Combo.Text = value; }
        }
    }
}
