/*
 * Collects the settings for laying sprinklers over an area, in one of two modes: fixed row and
 * column counts with an edge ratio, or spacing limits tied to a hazard level, and stores them in
 * layAreaParameter. The constructor fills the hazard list, whose selection pushes preset spacings
 * into the text boxes; Load then replaces layAreaParameter with the saved settings from
 * userSettingS, refills the boxes and picks the mode radio button, which enables one input group
 * and resizes the form. On OK the chosen mode's fields are parsed into layAreaParameter, saved
 * back, and DialogResult becomes OK so the caller can read the object.
 */
using System;
using System.Windows.Forms;
using WelviVio.LIB;
using WelviVio.DataModel;
using WelviVio.Controls;
namespace WelviVio.HVAC
{
    public partial class LaySprinklersAreaForm : Form
    {
        /// <summary>
        /// Settings store read once in LaySettingInit and written once per successful OK click.
        /// </summary>
        HVACUserSetting userSettingS = new HVACUserSetting();
        /// <summary>
        /// Replaced by the saved object on Load and then updated in place on OK; only the active
        /// mode's fields are overwritten, so the other mode's fields keep their loaded values.
        /// </summary>
        public LayAreaParameter layAreaParameter = new LayAreaParameter();
        /// <summary>
        /// InitCmbDanger must follow InitializeComponent, because selecting its first item writes
        /// into the spacing text boxes, which must already exist.
        /// </summary>
        public LaySprinklersAreaForm(UserSetting userSetting)
        {
            InitializeComponent();
            InitCmbDanger();
        }
        private void btnOk_Click(object sender, EventArgs e)
        {
            string limitStr = "1";
            // LimitFlag is set before validation, so a failed parse leaves it at 1 on the object;
            // returning without a DialogResult keeps the dialog open. Example: a row count of
            // "4.5" fails int.TryParse and shows the message.
            if (rdoLimitNumber.Checked == true)      //限定个数
            {
                layAreaParameter.LimitFlag = 1;
                int rowCount, colCount;
                double ratio;
                if (!int.TryParse(hytbRowCount.Text.Trim(), out rowCount)
                    || !int.TryParse(hytbColCount.Text.Trim(), out colCount)
                    || !double.TryParse(hytbRatio.Text.Trim(), out ratio))
                {
                    HYMessageBox.Information("所有参数均为数字");
                    return;
                }
                layAreaParameter.RowCount = rowCount;
                layAreaParameter.ColCount = colCount;
                layAreaParameter.Ratio = ratio;
                limitStr = "1";
            }
            else if (rdoLimitDistance.Checked)     //限定间距
            {
                // IsInputNorm has already shown a message and focused the offending box, so this
                // just returns and the dialog stays open.
                if (!IsInputNorm())
                {
                    return;
                }
                layAreaParameter.LimitFlag = 2;
                layAreaParameter.RowDistance = Convert.ToDouble(hytbRowDistance.Text.Trim());
                layAreaParameter.ColDistance = Convert.ToDouble(hytbColDistance.Text.Trim());
                layAreaParameter.RowDistanceSide = Convert.ToDouble(hytbRowDistanceSide.Text.Trim());
                layAreaParameter.ColDistanceSide = Convert.ToDouble(hytbColDistanceSide.Text.Trim());
                layAreaParameter.LessDistance = Double.Parse(hytbSmallDistance.Text.Trim());
                // The radius comes from the hidden hytbRadius, which only the hazard preset fills,
                // and IsInputNorm does not check it.
                layAreaParameter.Radius = double.Parse(hytbRadius.Text.Trim());
                layAreaParameter.Danger = cmbDanger.Text;
                limitStr = "2";
            }
            // The whole parameter object is saved, so values of the inactive mode are written back
            // as they were loaded.
            LaySettingWrite(limitStr);
            this.DialogResult = DialogResult.OK;
        }

        //判断输入是否正确
        private bool IsInputNorm()
        {
            // Checks stop at the first failure, all emptiness checks before any numeric check, so
            // each click shows at most one message. Example: an empty column box plus "abc" in the
            // row box reports only the empty column box.
            bool flag = true;
            if (IsTextBoxEmpty(hytbColDistance))
            {
                flag = false;
            }
            else if (IsTextBoxEmpty(hytbRowDistance))
            {
                flag = false;
            }
            else if (IsTextBoxEmpty(hytbRowDistanceSide))
            {
                flag = false;
            }
            else if (IsTextBoxEmpty(hytbColDistanceSide))
            {
                flag = false;
            }
            else if (IsTextBoxEmpty(hytbSmallDistance))
            {
                flag = false;
            }
            else if (!IsTextBoxNumber(hytbColDistance))
            {
                flag = false;
            }
            else if (!IsTextBoxNumber(hytbRowDistance))
            {
                flag = false;
            }
            else if (!IsTextBoxNumber(hytbRowDistanceSide))
            {
                flag = false;
            }
            else if (!IsTextBoxNumber(hytbColDistanceSide))
            {
                flag = false;
            }
            else if (!IsTextBoxNumber(hytbSmallDistance))
            {
                flag = false;
            }
            return flag;
        }

        //判断TextBox是否为空
        private bool IsTextBoxEmpty(TextBox tb)
        {
            // Trim makes a whitespace-only box count as empty; showing the message and moving
            // focus are side effects of this check.
            bool resualt = false;
            if (tb.Text.Trim() == "")
            {
                resualt = true;
                HYMessageBox.Information("所有参数均不能为空");
                tb.Focus();
            }
            return resualt;
        }

        //判断TextBox是不是输入数字且大于0
        private bool IsTextBoxNumber(TextBox tb)
        {
            bool resualt = true;
            try
            {
                double value = Convert.ToDouble(tb.Text.Trim());
                if (value <= 0)
                {
                    HYMessageBox.Information("所有参数均为正数");
                    resualt = false;
                }
            }
            catch (Exception)
            {
                HYMessageBox.Information("所有参数均为数字");
                resualt = false;
            }
            if (!resualt)
            {
                tb.Text = "";
                tb.Focus();
            }
            return resualt;
        }



        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Runs after the constructor has filled the hazard list, so selecting the saved hazard
        /// level inside LaySettingInit can find its item.
        /// </summary>
        private void LayAirTerminalAreaForm_Load(object sender, EventArgs e)
        {
            LaySettingInit();
        }

        private void LaySettingInit()
        {
            // Any edits made from here on apply to the loaded instance, not the one created with
            // the field.
            layAreaParameter = userSettingS.GetLaySprinklersArea();
            cmbDanger.Text = layAreaParameter.Danger;
            hytbRowCount.Text = layAreaParameter.RowCount.ToString();
            hytbColCount.Text = layAreaParameter.ColCount.ToString();
            hytbRatio.Text = layAreaParameter.Ratio.ToString();

            hytbRowDistance.Text = layAreaParameter.RowDistance.ToString();
            hytbColDistance.Text = layAreaParameter.ColDistance.ToString();
            hytbRowDistanceSide.Text = layAreaParameter.RowDistanceSide.ToString();
            hytbColDistanceSide.Text = layAreaParameter.ColDistanceSide.ToString();

            // Any flag other than 2 falls back to count mode. Setting Checked to a new value fires
            // the CheckedChanged handlers, which enable the matching group and set the width; when
            // count mode is already checked from the designer, nothing fires and the designer
            // layout stays.
            string limitStr = layAreaParameter.LimitFlag.ToString();
            if (limitStr == "2")
            {
                rdoLimitDistance.Checked = true;
                rdoLimitNumber.Checked = false;
            }
            else
            {
                rdoLimitNumber.Checked = true;
                rdoLimitDistance.Checked = false;
            }
        }

        private void LaySettingWrite(string limitStr)
        {
            userSettingS.WriteLaySprinklersArea(layAreaParameter);
        }

        /// <summary>
        /// The two radio buttons sit in different group boxes, so WinForms does not clear one when
        /// the other is checked; each handler clears the other, and that raises the other handler's
        /// else branch, which disables its group.
        /// </summary>
        private void rdoLimitNumber_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoLimitNumber.Checked)
            {
                rdoLimitDistance.Checked = false;
                RdoNumberGroup(true);
            }
            else
            {
                RdoNumberGroup(false);
            }
        }

        private void RdoNumberGroup(bool check)
        {
            hytbRowCount.Enabled = check;
            hytbColCount.Enabled = check;
            hytbRatio.Enabled = check;
        }

        /// <summary>
        /// Enables the spacing inputs and the hazard list together with the minimum spacing box.
        /// </summary>
        private void RdoDistanceGroup(bool check)
        {
            hytbRowDistance.Enabled = check;
            hytbColDistance.Enabled = check;
            hytbRowDistanceSide.Enabled = check;
            hytbColDistanceSide.Enabled = check;

            cmbDanger.Enabled = check;
            hytbSmallDistance.Enabled = check;
            // A width of 598 shows the spacing diagram placed at x = 407; 411 narrows the form so
            // the diagram falls outside the visible area.
            if (check)
            {
                this.Width = 598;
            }
            else
            {
                this.Width = 411;
            }
        }

        private void rdoLimitDistance_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoLimitDistance.Checked)
            {
                rdoLimitNumber.Checked = false;
                RdoDistanceGroup(true);
            }
            else
            {
                RdoDistanceGroup(false);
            }
        }

        /// <summary>
        /// DisplayMember makes the list show each DangerItem's Name.
        /// </summary>
        private void InitCmbDanger()
        {
            this.cmbDanger.DisplayMember = "Name";
            this.cmbDanger.ValueMember = "MoreDistanceRow";
            cmbDanger.Items.Add(new DangerItem("轻危险级", 4400, 4400, 2400, 2200, 2200,3100));
            cmbDanger.Items.Add(new DangerItem("中危险级I", 3600, 3600, 2400, 1800, 1800,2500));
            cmbDanger.Items.Add(new DangerItem("中危险级II", 3400, 3400, 2400, 1700, 1700,2400));
            cmbDanger.Items.Add(new DangerItem("严重危险级I", 3000, 3000, 2400, 1500, 1500,2100));
            // Setting the selection raises SelectedIndexChanged, which fills every spacing box and
            // the radius from the first preset. Load later selects the saved level the same way
            // and overwrites the row, column and side boxes with saved values, so only the minimum
            // spacing and radius keep the preset.
            this.cmbDanger.SelectedItem = this.cmbDanger.Items[0];
        }

        private void cmbDanger_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Copies the preset's six values into the boxes; each assignment raises that box's
            // TextChanged, which recolours it against its range.
            DangerItem dangerItem = cmbDanger.SelectedItem as DangerItem;
            hytbRowDistance.Text = dangerItem.MoreDistanceRow.ToString();
            hytbColDistance.Text = dangerItem.MoreDistanceCol.ToString();
            hytbSmallDistance.Text = dangerItem.LessDistance.ToString();
            hytbRowDistanceSide.Text = dangerItem.SideDistanceRow.ToString();
            hytbColDistanceSide.Text = dangerItem.SideDistanceCol.ToString();
            hytbRadius.Text = dangerItem.Radius.ToString();
        }

        private void hytbRowDistance_TextChanged(object sender, EventArgs e)
        {
            // Row and column spacing are checked against 10 to 10000; the side distances below use
            // 0 to 10000, so 0 stays black there but 5 turns red here.
            ChangeForeColor(hytbRowDistance, 10, 10000);
        }



        private void hytbColDistance_TextChanged(object sender, EventArgs e)
        {
            ChangeForeColor(hytbColDistance, 10, 10000);
        }

        private void hytbSmallDistance_TextChanged(object sender, EventArgs e)
        {
            ChangeForeColor(hytbSmallDistance, 10, 10000);
        }

        private void hytbRowDistanceSide_TextChanged(object sender, EventArgs e)
        {
            ChangeForeColor(hytbRowDistanceSide, 0, 10000);
        }

        private void hytbColDistanceSide_TextChanged(object sender, EventArgs e)
        {
            ChangeForeColor(hytbColDistanceSide, 0, 10000);
        }

        /// <summary>
        /// Only the colour changes, and OK is not blocked. Text that cannot be parsed, such as an
        /// empty box while typing, throws and leaves the previous colour. Example: 12000 is above
        /// max and turns red.
        /// </summary>
        private void ChangeForeColor(TextBox tb, double min, double max)
        {
            try
            {
                double value = Convert.ToDouble(tb.Text);
                if (value < min ||//值小于喷头间距最小值或者值大于喷头间距最大值，则显示红色
                    value > max)
                {
                    tb.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    tb.ForeColor = System.Drawing.Color.Black;
                }
            }
            catch (Exception)
            {

            }

        }

        //输入限制
        private void hytbRowDistance_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Both comparisons test the same character: a dot is dropped when the box already
            // contains one. This handler is shared by all five spacing boxes.
            if (e.KeyChar == '.' || e.KeyChar == '.')//不允许输入2个小数点
            {
                TextBox tb = (TextBox)sender;
                string s = tb.Text;
                for (int i = 0; i < s.Length; i++)
                {
                    if (s[i] == '.')
                    {
                        e.Handled = true;
                        return;
                    }
                }
            }
            // Every other keystroke, including a first dot, is kept or dropped by
            // StringTools.IsNumber; setting Handled to true drops the keystroke.
            if (!StringTools.IsNumber(e.KeyChar))
            {
                e.Handled = true;
            }
            else
            {
                e.Handled = false;
            }
        }
    }
}
