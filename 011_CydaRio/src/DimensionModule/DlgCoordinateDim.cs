/*
 * Collects coordinate dimension settings from a small form into public fields that calling code
 * reads. Each control's change handler copies its new value into the matching field. The Load
 * handler fills the lists, picks defaults and seeds the fields from the controls. The mouse-leave
 * handler re-copies the list and text values and either sends focus to the window held by
 * CmdCoordinateDim or keeps it on the form.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System;
using System.Runtime.InteropServices;

namespace CydaRio.DimensionModule
{
    /// <summary>
    /// 该窗体类负责处理与坐标标注相关的用户交互，并在用户操作控件或鼠标离开窗体时更新相应的字段值
    /// 窗体中包含了坐标类型选择、标注精度选择、箭头和文字格式选择、北向角度设置等控件。
    /// 提供了与这些控件相关的事件处理方法，当用户进行选择或输入时会改变对应字段的值。
    /// </summary>
    public partial class DlgCoordinateDim : System.Windows.Forms.Form
    {
        /// <summary>
        /// Win32 SendMessage import, used only by the mouse-leave handler to send a focus message
        /// to another window's handle.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern int SendMessage(System.IntPtr hwnd, int wMsg, System.IntPtr wParam, System.IntPtr lParam);

        /// <summary>
        /// 判断是否选择了“测量坐标 (X/Y)”，以此确定坐标类型是测量坐标还是施工坐标
        /// </summary>
        public bool ischeckrdo = true;

        /// <summary>
        /// 获取或设置箭头类型
        /// </summary>
        public string ArrowType;

        /// <summary>
        /// 获取或设置文字字体类型
        /// </summary>
        public string FontType;

        /// <summary>
        /// 获取或设置坐标标注的精度
        /// </summary>
        public string TagPrecision;

        /// <summary>
        /// 获取或设置“固定角度”复选框是否被勾选
        /// </summary>
        public bool isFixangle;

        /// <summary>
        /// 获取或设置固定角度值
        /// </summary>
        public string Fixangle;

        /// <summary>
        /// 获取或设置文本框中设置的北向角度值
        /// </summary>
        public string TXTFixAngle;
        public DlgCoordinateDim()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 在鼠标离开此窗体时被触发
        /// </summary>
        private void CoordinateForm_MouseLeave(object sender, System.EventArgs e)
        {
            // MouseLeave also fires when the pointer moves from the form onto one of its child
            // controls, so the cursor is tested against the client area to tell a real exit from a
            // move inside the form.
            if (!ClientRectangle.Contains(PointToClient(Cursor.Position)))
            {
                const int wMsg = 7;//WM_SETFOCUS
                SendMessage(CmdCoordinateDim._hWndRevit.Handle, wMsg, IntPtr.Zero, IntPtr.Zero);//向Revit发送消息,将焦点传递给Revit
            }
            else
            {
                this.Focus();//窗体继续获取焦点
            }

            // These copies run on both branches; Fixangle, isFixangle and ischeckrdo are not
            // refreshed here.
            this.ArrowType = this.cboArrowType.SelectedItem.ToString();
            this.FontType = this.cboFontType.SelectedItem.ToString();
            this.TagPrecision = this.cboTagPrecision.SelectedItem.ToString();
            this.TXTFixAngle = this.txtFixAngle.Text;
        }

        /// <summary>
        /// 在当前所选项更改时被触发
        /// </summary>
        private void cboArrowType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.ArrowType = this.cboArrowType.SelectedItem.ToString();
        }

        /// <summary>
        /// 在当前所选项更改时被触发
        /// </summary>
        private void cboFontType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.FontType = this.cboFontType.SelectedItem.ToString();
        }

        /// <summary>
        /// 在当前所选项更改时被触发
        /// </summary>
        private void cboTagPrecision_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.TagPrecision = this.cboTagPrecision.SelectedItem.ToString();
        }

        /// <summary>
        /// 根据“测量坐标 (X/Y)”单选按钮的选中状态来判断坐标类型以及对应的 ischeckrdo 的值
        /// </summary>
        private void rdobtnMeasurePoint_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.rdobtnMeasurePoint.Checked)
            {
                // Only the button that becomes checked acts, and the other button's uncheck event
                // changes nothing, so ischeckrdo follows whichever button is checked.
                ischeckrdo = true;
            }
        }

        /// <summary>
        /// 根据“施工坐标 (A/B)”单选按钮的选中状态来判断坐标类型以及对应的 ischeckrdo 的值
        /// </summary>
        private void rdobtnConstruct_CheckedChanged(object sender, System.EventArgs e)
        {
            if (this.rdobtnConstruct.Checked)
            {
                ischeckrdo = false;
            }
        }

        /// <summary>
        /// 在“固定角度”复选框状态改变时被触发
        /// </summary>
        private void ckbFixAngle_CheckedChanged(object sender, System.EventArgs e)
        {
            // isFixangle only mirrors Checked; this handler does not enable or disable the angle
            // inputs.
            if (ckbFixAngle.Checked == true)
            {
                isFixangle = true;
            }
            else
            {
                this.isFixangle = false;
            }
        }

        /// <summary>
        /// 在当前所选项更改时被触发
        /// </summary>
        private void cboFixAngle_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Fixangle is also written by the TextChanged handler, so choosing "30" from the list
            // or typing "30" yields the same value.
            this.Fixangle = this.cboFixAngle.SelectedItem.ToString();
        }

        /// <summary>
        /// 对须输入数字的组合框限制用户输入
        /// </summary>
        private void cboFixAngle_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // The combobox and the textbox use different Helper filters (TxtSetNum here, TxtSet
            // for the textbox), so their allowed input can differ.
            Helper.TxtSetNum(sender, e);
        }

        /// <summary>
        /// 在文本框设置的角度值发生变化时被触发
        /// </summary>
        private void txtFixAngle_TextChanged(object sender, System.EventArgs e)
        {
            this.TXTFixAngle = this.txtFixAngle.Text;
            // Only this handler maps empty text to "0"; for example, deleting the default "0"
            // leaves TXTFixAngle at "0", while the mouse-leave handler copies the raw text.
            if (this.txtFixAngle.Text == "")
            {
                this.TXTFixAngle = "0";
            }
        }

        /// <summary>
        /// 在窗体加载时对组合框等控件进行赋值操作
        /// </summary>
        private void DlgCoordinateDim_Load(object sender, System.EventArgs e)
        {
            //组合框连接
            Helper.AddCombItems(DimDate.FontFamily, cboFontType);
            // SelectedItem of the font and arrow lists is read below without a null check, so
            // AddCombItems must leave an item selected in each.
            Helper.AddCombItems(DimDate.ArrowType, cboArrowType);
            if (cboTagPrecision.Items.Count > 0)
            {
                // Setting SelectedIndex raises SelectedIndexChanged, so TagPrecision becomes
                // "0.0000" here before the explicit copy below.
                this.cboTagPrecision.SelectedIndex = 0;
            }
            if (cboFixAngle.Items.Count > 0)
            {
                // Through its SelectedIndexChanged and TextChanged handlers this sets Fixangle to
                // "45", the first list item; Load never assigns Fixangle directly.
                this.cboFixAngle.SelectedIndex = 0;
            }

            //对类的公共字段赋值
            this.ArrowType = this.cboArrowType.SelectedItem.ToString();
            this.FontType = this.cboFontType.SelectedItem.ToString();
            this.TagPrecision = this.cboTagPrecision.SelectedItem.ToString();
            // Setting Checked raises rdobtnMeasurePoint_CheckedChanged, which sets ischeckrdo to
            // true, matching its initializer.
            this.rdobtnMeasurePoint.Checked = true;
            // Matches the checkbox, which the designer leaves unchecked.
            this.isFixangle = false;
            // Takes the textbox's designer default, "0".
            this.TXTFixAngle = this.txtFixAngle.Text;
        }

        /// <summary>
        /// 对须输入数字的文本框限制用户输入
        /// </summary>
        private void txtFixAngle_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            Helper.TxtSet(sender, e);
        }

        /// <summary>
        /// 在组合框的文本改变时被触发，当文本发生变化时，Fixangle 的值更新为最新的文本内容
        /// </summary>
        private void cboFixAngle_TextChanged(object sender, System.EventArgs e)
        {
            this.Fixangle = this.cboFixAngle.Text;
        }
    }
}
