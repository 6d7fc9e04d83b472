/*
 * A batch-edit dialog: each checkbox marks one field to change, and on OK the ticked values are
 * validated and written into m_MultiData for the caller to read once DialogResult is OK. The
 * database-backed constructor fills the four reflectance combo boxes from two tables and wires
 * every checkbox so that unticking it disables its input controls. Illuminance and power density
 * can be typed or picked through DlgSelIllAndPower, which also stores two descriptive strings. Key
 * filtering and height cross-checks run while typing and on leaving a box, and btnOk_Click repeats
 * the emptiness and number checks before closing.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SolneRio.DataManager;
using SolneRio;

namespace CalriFen.Calculate
{
    public partial class DlgColumnModify : Form
    {
        /// <summary>
        /// Result holder read by the caller. btnOk_Click overwrites only the fields whose boxes are
        /// ticked, so unticked fields keep earlier values: the first combo entries set at
        /// construction, or values copied by the selection dialog even if that box was later
        /// unticked.
        /// </summary>
        public DGVRowData m_MultiData;
        /// <summary>
        /// Source of the reflectance lists, and passed on to DlgSelIllAndPower.
        /// </summary>
        private SqliteElectricDatabase dbIllAndPower;

        /// <summary>
        /// Builds only the controls: m_MultiData stays null, the combo boxes stay empty and no
        /// database is set.
        /// </summary>
        public DlgColumnModify() 
        {
            InitializeComponent();
        }
        /// <summary>
        /// Order matters: the database is stored before the combo loaders query it, and m_MultiData
        /// is created before them because they write default reflectances into it. The designer
        /// starts every checkbox ticked, so every input begins enabled and the handlers only react
        /// to later changes.
        /// </summary>
        public DlgColumnModify(SqliteElectricDatabase db) 
        {
            dbIllAndPower = db;
            InitializeComponent();
            m_MultiData = new DGVRowData();
            InitCmbQFSXS();
            InitCmbDMFSXS();
            BindEvent();//绑定checkbox
        }
        /// <summary>
        /// Every checkbox shares a single handler, which tells them apart by control name.
        /// </summary>
        private void BindEvent() 
        {
            this.chkKJGD.CheckedChanged += new EventHandler(checkbox_CheckedChanged);
            this.chkGZMGD.CheckedChanged += new EventHandler(checkbox_CheckedChanged);
            this.chkAZGD.CheckedChanged += new EventHandler(checkbox_CheckedChanged);
            this.chkDPFSXS.CheckedChanged += new EventHandler(checkbox_CheckedChanged);
            this.chkSBFSXS.CheckedChanged += new EventHandler(checkbox_CheckedChanged);
            this.chkXBFSXS.CheckedChanged += new EventHandler(checkbox_CheckedChanged);
            this.chkDMFSXS.CheckedChanged += new EventHandler(checkbox_CheckedChanged);
            this.chkCFSXS.CheckedChanged += new EventHandler(checkbox_CheckedChanged);
            this.chkPJZD.CheckedChanged += new EventHandler(checkbox_CheckedChanged);
            this.chkYQGLMD.CheckedChanged += new EventHandler(checkbox_CheckedChanged);
        }
        private void checkbox_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chk = sender as CheckBox;
            // The match is on the Name string, so renaming a checkbox in the designer without
            // updating these cases silently stops its toggle.
            switch (chk.Name)
            {
                case "chkKJGD":
                    BindEvent(chk, this.tbKJGD);
                    break;
                case "chkGZMGD":
                    BindEvent(chk, this.tbGZMGD);
                    break;
                case "chkAZGD":
                    BindEvent(chk, this.tbAZGD);
                    break;
                case "chkDPFSXS":
                    BindEvent(chk, this.cmbDPFSXS);
                    break;
                case "chkSBFSXS":
                    BindEvent(chk, this.cmbSBFSXS);
                    break;
                case "chkXBFSXS":
                    BindEvent(chk, this.cmbXBFSXS);
                    break;
                case "chkDMFSXS":
                    BindEvent(chk, this.cmbDMFSXS);
                    break;
                case "chkCFSXS":
                    BindEvent(chk, this.tbCFSXS);
                    break;
                // Both the illuminance box and the power density box toggle their text box
                // together with its "..." selection button.
                case "chkPJZD":
                    BindEvent(chk, this.btnYQZD);
                    BindEvent(chk, this.tbPJZD);
                    break;
                case "chkYQGLMD":
                    BindEvent(chk, this.btnYQGLMD);
                    BindEvent(chk, this.tbYQGLMD);
                    break;
            }
        }
        /// <summary>
        /// Enabled simply mirrors Checked; a disabled control keeps its text, but btnOk_Click
        /// ignores it because the same checkbox gates reading it.
        /// </summary>
        private void BindEvent(CheckBox chk, Control ctl) 
        {
            if (chk.Checked)
                ctl.Enabled = true;
            else
                ctl.Enabled = false;
        }
        private void DlgColumnModify_Load(object sender, EventArgs e)
        {
            this.Icon = WelviVio.LIB.Resources.WelviVioIcon;
        }
        private void btnYQZD_Click(object sender, EventArgs e)
        {
            // Opens the standards picker modally; on OK it fills both the illuminance and power
            // density boxes and fields, plus the two string fields that btnOk_Click never sets. If
            // those boxes are ticked, btnOk_Click parses the text again and overwrites the two
            // numbers with the same values.
            using (DlgSelIllAndPower dlg = new DlgSelIllAndPower(dbIllAndPower))
            {
                DialogResult dlgResult = dlg.ShowDialog();
                if (dlgResult == DialogResult.OK)
                {
                    this.tbPJZD.Text = dlg.m_IllAndPowerData.dZDBZ.ToString();
                    this.tbYQGLMD.Text = dlg.m_IllAndPowerData.dXXZ.ToString();
                    m_MultiData.dPJZD = dlg.m_IllAndPowerData.dZDBZ;
                    m_MultiData.dYQGLMD = dlg.m_IllAndPowerData.dXXZ;
                    m_MultiData.sJZWLX = dlg.m_IllAndPowerData.sJZWLX;
                    m_MultiData.sCSLX = dlg.m_IllAndPowerData.sCSLX;
                }
            }
        }
        private void btnYQGLMD_Click(object sender, EventArgs e)
        {
            // Same body as btnYQZD_Click, so either button fills both values; changes to one
            // should be copied to the other.
            using (DlgSelIllAndPower dlg = new DlgSelIllAndPower(dbIllAndPower))
            {
                DialogResult dlgResult = dlg.ShowDialog();
                if (dlgResult == DialogResult.OK)
                {
                    this.tbPJZD.Text = dlg.m_IllAndPowerData.dZDBZ.ToString();
                    this.tbYQGLMD.Text = dlg.m_IllAndPowerData.dXXZ.ToString();
                    m_MultiData.dPJZD = dlg.m_IllAndPowerData.dZDBZ;
                    m_MultiData.dYQGLMD = dlg.m_IllAndPowerData.dXXZ;
                    m_MultiData.sJZWLX = dlg.m_IllAndPowerData.sJZWLX;
                    m_MultiData.sCSLX = dlg.m_IllAndPowerData.sCSLX;
                }
            }
        }
        private void InitCmbQFSXS()
        {
            this.cmbDPFSXS.Items.Clear();
            this.cmbXBFSXS.Items.Clear();
            this.cmbSBFSXS.Items.Clear();
            DataTable dt = dbIllAndPower.ExecQuery("select [RefFactor], [Describe] from [CeilingRef]");
            if (dt != null)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    FSXSData aData = new FSXSData();
                    aData.sDescribe = dt.Rows[i][1].ToString() + " :" + dt.Rows[i][0].ToString();
                    aData.dValue = Convert.ToDouble(dt.Rows[i][0].ToString());
                    this.cmbDPFSXS.Items.Add(aData);
                    this.cmbXBFSXS.Items.Add(aData);
                    this.cmbSBFSXS.Items.Add(aData);
                }
            }
            // Selecting the first entry also stores it in m_MultiData, so each reflectance has a
            // value even if the user never opens the list. With a null or empty table the combo
            // stays empty and the field is left untouched.
            if (this.cmbDPFSXS.Items.Count > 0)
            {
                cmbDPFSXS.SelectedIndex = 0;
                m_MultiData.dDPFSXS = (FSXSData)cmbDPFSXS.SelectedItem;
            }
            if (this.cmbXBFSXS.Items.Count > 0)
            {
                cmbXBFSXS.SelectedIndex = 0;
                m_MultiData.dXBFSXS = (FSXSData)cmbXBFSXS.SelectedItem;
            }
            if (this.cmbSBFSXS.Items.Count > 0)
            {
                cmbSBFSXS.SelectedIndex = 0;
                m_MultiData.dSBFSXS = (FSXSData)cmbSBFSXS.SelectedItem;
            }
        }
        /// <summary>
        /// Same scheme as InitCmbQFSXS, but for the floor list from GroundRef.
        /// </summary>
        private void InitCmbDMFSXS()
        {
            this.cmbDMFSXS.Items.Clear();
            DataTable dt = dbIllAndPower.ExecQuery("select [RefFactor], [Describe] from [GroundRef]");
            if (dt != null)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    FSXSData aData = new FSXSData();
                    aData.sDescribe = dt.Rows[i][1].ToString() + " :" + dt.Rows[i][0].ToString();
                    aData.dValue = Convert.ToDouble(dt.Rows[i][0].ToString());
                    this.cmbDMFSXS.Items.Add(aData);
                }
            }
            if (this.cmbDMFSXS.Items.Count > 0)
            {
                cmbDMFSXS.SelectedIndex = 0;
                m_MultiData.dDMFSXS = (FSXSData)cmbDMFSXS.SelectedItem;
            }
        }
        /// <summary>
        /// Checks the ticked fields in a fixed order: space height, mounting height, window
        /// reflectance, work-plane height, the four combos, illuminance, power density. The first
        /// empty or unparseable entry shows a message, focuses its box and returns, leaving the
        /// dialog open; fields already assigned earlier in the same click remain changed in
        /// m_MultiData.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            double dValue = 0;
            if (this.chkKJGD.Checked)
            {
                if (string.IsNullOrEmpty(tbKJGD.Text))
                {
                    MessageBox.Show(chkKJGD.Text + "不能为空！", "星河提示");
                    tbKJGD.Focus();
                    return;
                }
                else if (!double.TryParse(tbKJGD.Text, out dValue))
                {
                    MessageBox.Show(chkKJGD.Text + "输入不合法，请重新输入！", "星河提示");
                    tbKJGD.Focus();
                    return;
                }
                else
                {
                    // The space height goes into dFJGD. The second parse gives the same number as
                    // dValue because both use the current culture.
                    m_MultiData.dFJGD = Convert.ToDouble(tbKJGD.Text);
                }
            }
            if (this.chkAZGD.Checked)
            {
                if (string.IsNullOrEmpty(tbAZGD.Text))
                {
                    MessageBox.Show(chkAZGD.Text + "不能为空！", "星河提示");
                    tbAZGD.Focus();
                    return;
                }
                else if (!double.TryParse(tbAZGD.Text, out dValue))
                {
                    MessageBox.Show(chkAZGD.Text + "输入不合法，请重新输入！", "星河提示");
                    tbAZGD.Focus();
                    return;
                }
                else
                {
                    m_MultiData.dAZGD = Convert.ToDouble(tbAZGD.Text);
                }
            }
            if (this.chkCFSXS.Checked)
            {
                if (string.IsNullOrEmpty(tbCFSXS.Text))
                {
                    MessageBox.Show(chkCFSXS.Text + "不能为空！", "星河提示");
                    tbCFSXS.Focus();
                    return;
                }
                else if (!double.TryParse(tbCFSXS.Text, out dValue))
                {
                    MessageBox.Show(chkCFSXS.Text + "输入不合法，请重新输入！", "星河提示");
                    tbCFSXS.Focus();
                    return;
                }
                else
                {
                    m_MultiData.dCFSXS = Convert.ToDouble(tbCFSXS.Text);
                }
            }
            if (this.chkGZMGD.Checked)
            {
                if (string.IsNullOrEmpty(tbGZMGD.Text))
                {
                    MessageBox.Show(chkGZMGD.Text + "不能为空！", "星河提示");
                    tbGZMGD.Focus();
                    return;
                }
                else if (!double.TryParse(tbGZMGD.Text, out dValue))
                {
                    MessageBox.Show(chkGZMGD.Text + "输入不合法，请重新输入！", "星河提示");
                    tbGZMGD.Focus();
                    return;
                }
                else
                {
                    m_MultiData.dGZMGD = Convert.ToDouble(tbGZMGD.Text);
                }
            }
            // A combo is read only when ticked and something is selected; because InitCmbQFSXS and
            // InitCmbDMFSXS preselect index 0, nothing is selected only when the table returned no
            // rows.
            if (cmbDPFSXS.SelectedIndex >= 0 && this.chkDPFSXS.Checked)
            {
                m_MultiData.dDPFSXS = (FSXSData)cmbDPFSXS.SelectedItem;
            }
            if (cmbSBFSXS.SelectedIndex >= 0 && this.chkSBFSXS.Checked)
            {
                m_MultiData.dSBFSXS = (FSXSData)cmbSBFSXS.SelectedItem;
            }
            if (cmbXBFSXS.SelectedIndex >= 0 && this.chkXBFSXS.Checked)
            {
                m_MultiData.dXBFSXS = (FSXSData)cmbXBFSXS.SelectedItem;
            }
            if (cmbDMFSXS.SelectedIndex >= 0 && this.chkDMFSXS.Checked)
            {
                m_MultiData.dDMFSXS = (FSXSData)cmbDMFSXS.SelectedItem;
            }
            if (this.chkPJZD.Checked)
            {
                if (string.IsNullOrEmpty(tbPJZD.Text))
                {
                    MessageBox.Show(chkPJZD.Text + "不能为空！", "星河提示");
                    tbPJZD.Focus();
                    return;
                }
                else if (!double.TryParse(tbPJZD.Text, out dValue))
                {
                    MessageBox.Show(chkPJZD.Text + "输入不合法，请重新输入！", "星河提示");
                    tbPJZD.Focus();
                    return;
                }
                else
                {
                    m_MultiData.dPJZD = Convert.ToDouble(tbPJZD.Text.Trim());
                }
            }
            if (this.chkYQGLMD.Checked)
            {
                if (string.IsNullOrEmpty(tbYQGLMD.Text))
                {
                    MessageBox.Show(chkYQGLMD.Text + "不能为空！", "星河提示");
                    tbYQGLMD.Focus();
                    return;
                }
                else if (!double.TryParse(tbYQGLMD.Text, out dValue))
                {
                    MessageBox.Show(chkYQGLMD.Text + "输入不合法，请重新输入！", "星河提示");
                    tbYQGLMD.Focus();
                    return;
                }
                else
                {
                    m_MultiData.dYQGLMD = Convert.ToDouble(tbYQGLMD.Text.Trim());
                }
            }
            // btnOk has no DialogResult of its own, so the dialog closes only here, after every
            // ticked field has passed.
            this.DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// Runs when focus leaves the mounting-height box, warning if it now exceeds the space
        /// height.
        /// </summary>
        private void tbAZGD_Leave(object sender, EventArgs e)
        {
            TextBox tb = sender as TextBox;
            string sMsg = "安装高度必须小于或等于空间高度，请重新修改！";
            ValidGZGD(tb,sMsg);
        }
        private void ValidGZGD(TextBox txt, string msg) 
        {
            double dAZGD, dKJGD;
            // The comparison runs only when both boxes parse; otherwise nothing is reported here
            // and btnOk_Click catches the bad text. Equal heights pass: space 3.0 and mounting 3
            // is fine, mounting 3.5 warns. The warning only refocuses the box and does not stop
            // OK.
            if (double.TryParse(tbAZGD.Text.Trim(), out dAZGD) && double.TryParse(tbKJGD.Text.Trim(), out dKJGD) && dAZGD > dKJGD)
            {
                MessageBox.Show(msg, "星河提示");
                txt.Focus();
            }
        }
        /// <summary>
        /// Mirror of tbAZGD_Leave from the space-height side, so editing either box triggers the
        /// same check.
        /// </summary>
        private void tbKJGD_Leave(object sender, EventArgs e)
        {
            TextBox tb = sender as TextBox;
            string sMsg = "空间高度必须大于或等于安装高度，请重新修改！";
            ValidGZGD(tb,sMsg);
        }
        /// <summary>
        /// 数据验证 大于0
        /// </summary>
        /// <param name="txt">验证的文本</param>
        /// <param name="e">键盘事件</param>
        private void Validata(string txt, KeyPressEventArgs e)
        {
            // Spaces are swallowed outright, because the parse below allows surrounding whitespace
            // and would let them through.
            if (e.KeyChar == ' ')
            {
                e.Handled = true;
                return;
            }
            //判断输入的字符是不是退格。  
            if (e.KeyChar == (char)8)
            {
                return;
            }
            double dValue;
            // Tests the current text with the key appended at the end, whatever the caret
            // position. The key is accepted only if that, alone or with a trailing digit, parses
            // to a number above zero.
            if (double.TryParse(txt + e.KeyChar.ToString() + "1", out dValue) || double.TryParse(txt + e.KeyChar.ToString(), out dValue))
            {
                // Traced examples: key "-" on empty text tests "-1", which parses to -1 and is
                // rejected; key "." after "0" tests "0.1" and is accepted; key "e" after "3" tests
                // "3e1" = 30 and is accepted, since exponents are allowed; a second "." after
                // "3.0" fails both parses and is rejected.
                if (dValue > 0)
                    e.Handled = false;
                else
                    e.Handled = true;
            }
            else
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Shared KeyPress handler for all six numeric text boxes; the trimmed text goes to
        /// Validata as the prefix for the typed key.
        /// </summary>
        private void tbKJGD_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextBox tb = sender as TextBox;
            Validata(tb.Text.Trim(), e);
        }
    }
}
