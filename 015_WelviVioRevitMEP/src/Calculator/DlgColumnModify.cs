/*
 * Presents a batch-edit dialog for room lighting parameters and returns the chosen values through
 * DicRoomData. The constructor fills the four reflection-factor combo boxes from database queries
 * and attaches one shared CheckedChanged handler, so that each checkbox enables or disables its
 * own input. On Load, the previous session's values are restored from a file in the temp folder;
 * on close, they are written back. Clicking OK validates only the checked fields, including the
 * rule that room height ≥ install height ≥ work height. It then fills the dictionary and sets
 * DialogResult to OK.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Data;

namespace WelviVio.Revit.MEP.Calculator
{
    public partial class DlgColumnModify : Form
    {
        /// <summary>
        /// Result of the dialog, rebuilt on every OK click; holds one entry per checked field that
        /// passed validation, keyed RoomHeight, WorkHeight, InstallHeight, WindowFactor,
        /// CeilingFactor, WallUpFactor, WallDownFactor, FloorFactor, Lux or Lpd; values are the raw
        /// text-box text or the selected factor's Value as a string, so callers must parse them.
        /// </summary>
        public Dictionary<string,string> DicRoomData;

        /// <summary>
        /// 构造函数
        /// </summary>
        public DlgColumnModify()
        {
            // Must run first: every later step touches the designer-created controls.
            InitializeComponent();
            DicRoomData = new Dictionary<string, string>();
            // Combos are filled here rather than in Load because LoadDlgData, called from Load,
            // restores SelectedIndex values and needs the items already present.
            InitCmbWallReflectionFactor();
            InitCmbGroundReflectionFactor();
            // Handlers are attached after InitializeComponent, where every checkbox starts checked
            // and every input enabled; a restored unchecked state then raises CheckedChanged and
            // disables the matching input.
            BindEvent();
        } 

        /// <summary>
        /// 初始化对话框加载数据
        /// </summary>
        private void DlgColumnModify_Load(object sender, EventArgs e)
        {
            // Restores the last session before the window is shown; if no saved file exists the
            // designer defaults stay.
            LoadDlgData();
            Icon = WelviVio.LIB.Resources.WelviVioIcon;
            // Connection string points at a database file under the application root's Data
            // folder.
            string dbConnStr = "Data Source=" + Assist.AssistFunc.GetAppRootPath() + "\\Data\\IlluminanceCal.db3;Initial Catalog=sqlite;Integrated Security=True;Max Pool Size=10";
            HYElectricCommon.SqLiteHelper.SqlLiteDatabase(dbConnStr);
        }

        /// <summary>
        /// 给控件绑定事件
        /// </summary>
        private void BindEvent()
        {
            // All ten checkboxes share one handler, which picks the controlled input by the
            // checkbox's Name.
            chkRoomHeight.CheckedChanged += new EventHandler(checkbox_CheckedChanged);
            chkWorkHeight.CheckedChanged += new EventHandler(checkbox_CheckedChanged);
            chkInstallHeight.CheckedChanged += new EventHandler(checkbox_CheckedChanged);
            chkCeilingFactor.CheckedChanged += new EventHandler(checkbox_CheckedChanged);
            chkWallUpFactor.CheckedChanged += new EventHandler(checkbox_CheckedChanged);
            chkWallDownFactor.CheckedChanged += new EventHandler(checkbox_CheckedChanged);
            chkFloorFactor.CheckedChanged += new EventHandler(checkbox_CheckedChanged);
            chkWindowFactor.CheckedChanged += new EventHandler(checkbox_CheckedChanged);
            chkLux.CheckedChanged += new EventHandler(checkbox_CheckedChanged);
            chkLpd.CheckedChanged += new EventHandler(checkbox_CheckedChanged);            
        }

        /// <summary>
        /// 控件的check事件
        /// </summary>
        private void checkbox_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox chk = sender as CheckBox;
            // The cases match the designer's Name strings; a checkbox whose name matches no case
            // falls to default and never changes its input's Enabled state.
            switch (chk.Name)
            {
                case "chkRoomHeight":
                    BindEvent(chk, tbRoomHeight);
                    break;
                case "chkWorkHeight":
                    BindEvent(chk, tbWorkHeight);
                    break;
                case "chkInstallHeight":
                    BindEvent(chk, tbInstallHeight);
                    break;
                case "chkCeilingFactor":
                    BindEvent(chk, cmbCeilingFactor);
                    break;
                case "chkWallUpFactor":
                    BindEvent(chk, cmbWallUpFactor);
                    break;
                case "chkWallDownFactor":
                    BindEvent(chk, cmbWallDownFactor);
                    break;
                case "chkFloorFactor":
                    BindEvent(chk, cmbFloorFactor);
                    break;
                case "chkWindowFactor":
                    BindEvent(chk, tbWindowFactor);
                    break;
                // Lux and Lpd each control two inputs, the text box and its picker button, so both
                // are toggled together.
                case "chkLux":
                    BindEvent(chk, btnLux);
                    BindEvent(chk, tbLux);
                    break;
                case "chkLpd":
                    BindEvent(chk, btnLpd);
                    BindEvent(chk, tbLpd);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 根据复选框状态设置控件是否可用
        /// </summary>
        private void BindEvent(CheckBox chk , Control ctl )
        {
            // Enabled simply mirrors Checked. A disabled input keeps its text, which btnOk_Click
            // then ignores but SaveDlgData still writes out.
            if(chk.Checked)
            {
                ctl.Enabled = true;
            }
            else
            {
                ctl.Enabled = false;
            }
        }

        /// <summary>
        /// 取标准照度和标准功率
        /// </summary>
        private void GetLuxAndLpdValues()
        {
            // Shared by both picker buttons, so either button fills tbLux and tbLpd together from
            // one selection. Cancelling the sub dialog leaves both boxes unchanged, and the using
            // block disposes the sub dialog either way.
            using (DlgSelIllAndPower dlg = new DlgSelIllAndPower())
            {
                DialogResult result = dlg.ShowDialog();
                if (result == DialogResult.OK)
                {
                    // Any exception while reading the selection is swallowed, leaving the text
                    // boxes as they were at that point.
                    try
                    {
                        tbLux.Text = dlg.m_IllAndPowerData.IlluminateStandard.ToString();
                        tbLpd.Text = dlg.m_IllAndPowerData.PowerDensityNowV.ToString();
                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }

        /// <summary>
        /// 初始化墙反射系数
        /// </summary>
        private void InitCmbWallReflectionFactor()
        {
            // Cleared first so that a second call would not append duplicate entries.
            cmbCeilingFactor.Items.Clear();
            cmbWallDownFactor.Items.Clear();
            cmbWallUpFactor.Items.Clear();
            // Rows from CeilingRef feed all three of the ceiling, upper-wall and lower-wall
            // combos; column 0 is RefFactor and column 1 is Describe, as ordered in the select
            // list.
            DataTable dt = HYElectricCommon.Database.ExecQuery("select [RefFactor], [Describe] from [CeilingRef]");
            if(dt != null)
            {
                for(int i = 0;i<dt.Rows.Count; i++)
                {
                    ReflectionFactorData data = new ReflectionFactorData();
                    // Display text is the description, a space and colon, then the factor; for
                    // example, Describe "Light" with RefFactor 0.7 gives "Light :0.7".
                    data.Describe = dt.Rows[i][1].ToString()+" :"+dt.Rows[i][0].ToString();
                    data.Value = Convert.ToDouble(dt.Rows[i][0].ToString());
                    // The same ReflectionFactorData instance is added to all three combos.
                    cmbCeilingFactor.Items.Add(data);
                    cmbWallDownFactor.Items.Add(data);
                    cmbWallUpFactor.Items.Add(data);
                }
            }
            // Preselects the first entry when rows exist; with a null result or no rows,
            // SelectedIndex stays -1 and btnOk_Click omits that factor even if its checkbox is
            // checked.
            if(cmbCeilingFactor.Items.Count>0)
            {
                cmbCeilingFactor.SelectedIndex = 0;
            }
            if(cmbWallDownFactor.Items.Count>0)
            {
                cmbWallDownFactor.SelectedIndex = 0;
            }
            if(cmbWallUpFactor.Items.Count >0)
            {
                cmbWallUpFactor.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// 初始化地面反射系数
        /// </summary>
        private void InitCmbGroundReflectionFactor()
        {
            cmbFloorFactor.Items.Clear();
            // The floor combo has its own table, GroundRef, read the same way as CeilingRef above.
            DataTable dt = HYElectricCommon.Database.ExecQuery("select [RefFactor], [Describe] from [GroundRef]");
            if (dt != null)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    ReflectionFactorData data = new ReflectionFactorData();
                    data.Describe = dt.Rows[i][1].ToString() + " :" + dt.Rows[i][0].ToString();
                    data.Value = Convert.ToDouble(dt.Rows[i][0].ToString());
                    cmbFloorFactor.Items.Add(data);
                }
            }
            if (cmbFloorFactor.Items.Count > 0)
            {
                cmbFloorFactor.SelectedIndex = 0;
            }
        }
               
        /// <summary>
        /// 点击确定按钮
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            // Cleared each time so that entries left by an earlier click that failed validation
            // partway do not make Dictionary.Add throw on a duplicate key.
            DicRoomData.Clear();
            // Shared message for all three height-order failures: room height > install height >
            // work height.
            string sInfo = "房间高度、安装高度和工作面高度的参数值应为：\"房间高度 > 安装高度 > 工作面高度\",请修改！";
            // Each text field follows the same steps: an empty value shows a message and returns,
            // a non-numeric value does the same, heights then get the ordering check, and finally
            // the raw text is stored, so "3.0" is kept as "3.0".
            if (chkRoomHeight.Checked)//房间高度
            {                
                if (string.IsNullOrEmpty(tbRoomHeight.Text))
                {
                    MessageBox.Show(chkRoomHeight.Text + "不能为空！", "鸿业提示");
                    chkRoomHeight.Focus();
                    return ;
                }
                else
                {
                    double d = 0;
                    // The parsed value is discarded; TryParse serves only as a check that the text
                    // is a number.
                    if (!double.TryParse(tbRoomHeight.Text, out d))
                    {
                        MessageBox.Show(chkRoomHeight.Text + "输入不合法，请重新输入！", "鸿业提示");
                        chkRoomHeight.Focus();
                        return ;
                    }
                    // Compares the room height against whichever of the install and work heights
                    // are also checked.
                    if(!ValidRoomHeight(tbRoomHeight))
                    {
                        MessageBox.Show(sInfo, "鸿业提示");
                        tbRoomHeight.Focus();
                        return;
                    }
                    // Stored only after every check for this field has passed; a later failure
                    // returns without setting DialogResult, so the dialog stays open.
                    DicRoomData.Add("RoomHeight", tbRoomHeight.Text);
                }
            }
            if (chkWorkHeight.Checked)//工作面高度
            {
                if (string.IsNullOrEmpty(tbWorkHeight.Text))
                {
                    MessageBox.Show(chkWorkHeight.Text + "不能为空！", "鸿业提示");
                    tbWorkHeight.Focus();
                    return ;
                }
                else
                {
                    double d = 0;
                    if (!double.TryParse(tbWorkHeight.Text, out d))
                    {
                        MessageBox.Show(chkWorkHeight.Text + "输入不合法，请重新输入！", "鸿业提示");
                        tbWorkHeight.Focus();
                        return ;
                    }
                    // Compares the work height against the room and install heights when those are
                    // checked.
                    if (!ValidWorkHeight(tbWorkHeight))
                    {
                        MessageBox.Show(sInfo, "鸿业提示");
                        tbWorkHeight.Focus();
                        return;
                    }
                    DicRoomData.Add("WorkHeight", tbWorkHeight.Text);
                }
            }
            if (chkInstallHeight.Checked)//安装高度
            {
                if (string.IsNullOrEmpty(tbInstallHeight.Text))
                {
                    MessageBox.Show(chkInstallHeight.Text + "不能为空！", "鸿业提示");
                    tbInstallHeight.Focus();
                    return ;
                }
                else
                {
                    double d = 0;
                    if (!double.TryParse(tbInstallHeight.Text, out d))
                    {
                        MessageBox.Show(chkInstallHeight.Text + "输入不合法，请重新输入！", "鸿业提示");
                        tbInstallHeight.Focus();
                        return ;
                    }
                    // Install height must lie between the work height and the room height, when
                    // each of those is checked.
                    if (!ValidInstallHeight(tbInstallHeight))
                    {
                        MessageBox.Show(sInfo, "鸿业提示");
                        tbInstallHeight.Focus();
                        return;
                    }
                    DicRoomData.Add("InstallHeight", tbInstallHeight.Text);
                }
            }
            if (chkWindowFactor.Checked)//窗反射系数
            {
                if (string.IsNullOrEmpty(tbWindowFactor.Text))
                {
                    MessageBox.Show(chkWindowFactor.Text + "不能为空！", "鸿业提示");
                    tbWindowFactor.Focus();
                    return ;
                }
                else
                {
                    double d = 0;
                    if (!double.TryParse(tbWindowFactor.Text, out d))
                    {
                        MessageBox.Show(chkWindowFactor.Text + "输入不合法，请重新输入！", "鸿业提示");
                        tbWindowFactor.Focus();
                        return ;
                    }
                    // Window factor is only required to be numeric; the KeyPress filter already
                    // keeps it non-negative.
                    DicRoomData.Add("WindowFactor", tbWindowFactor.Text);
                }
            }
            // Combo fields need no text checks; SelectedIndex ≥ 0 guards against an empty list
            // before the cast of SelectedItem.
            if (cmbCeilingFactor.SelectedIndex >= 0 && chkCeilingFactor.Checked)//顶棚反射系数
            {
                // The double Value is converted with ToString, so 0.7 is stored as "0.7", not the
                // display text.
                DicRoomData.Add("CeilingFactor", ((ReflectionFactorData)cmbCeilingFactor.SelectedItem).Value.ToString());
            }
            if (cmbWallUpFactor.SelectedIndex >= 0 && chkWallUpFactor.Checked)//墙上部反射系数
            {
                DicRoomData.Add("WallUpFactor", ((ReflectionFactorData)cmbWallUpFactor.SelectedItem).Value.ToString());
            }
            if (cmbWallDownFactor.SelectedIndex >= 0 && chkWallDownFactor.Checked)//墙下部反射系数
            {
                DicRoomData.Add("WallDownFactor", ((ReflectionFactorData)cmbWallDownFactor.SelectedItem).Value.ToString());
            }
            if (cmbFloorFactor.SelectedIndex >= 0 && chkFloorFactor.Checked)//地面反射系数
            {
                DicRoomData.Add("FloorFactor", ((ReflectionFactorData)cmbFloorFactor.SelectedItem).Value.ToString());
            }
            // Lux and Lpd get the same empty and numeric checks as the other text fields, with no
            // range or ordering rule.
            if (chkLux.Checked)//标准照度
            {
                if (string.IsNullOrEmpty(tbLux.Text))
                {
                    MessageBox.Show(chkLux.Text + "不能为空！", "鸿业提示");
                    tbLux.Focus();
                    return ;
                }
                else
                {
                    double d = 0;
                    if (!double.TryParse(tbLux.Text, out d))
                    {
                        MessageBox.Show(chkLux.Text + "输入不合法，请重新输入！", "鸿业提示");
                        tbLux.Focus();
                        return ;
                    }
                    DicRoomData.Add("Lux", tbLux.Text);
                }
            }
            if (chkLpd.Checked)//标准功率密度
            {
                if (string.IsNullOrEmpty(tbLpd.Text))
                {
                    MessageBox.Show(chkLpd.Text + "不能为空！", "鸿业提示");
                    tbLpd.Focus();
                    return ;
                }
                else
                {
                    double d = 0;
                    if (!double.TryParse(tbLpd.Text, out d))
                    {
                        MessageBox.Show(chkLpd.Text + "输入不合法，请重新输入！", "鸿业提示");
                        tbLpd.Focus();
                        return ;
                    }
                    DicRoomData.Add("Lpd", tbLpd.Text);
                }
            }
            // Only this assignment closes the dialog with OK, because btnOk has no DialogResult in
            // the designer; every early return above leaves the form open.
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Returns false only when the room height is strictly lower than a checked install or work
        /// height, so equal heights pass; for example, room 3.0 and install 3 passes, but room 3.0
        /// and install 3.5 fails. Unchecked heights and empty texts are skipped, and the parameter
        /// is not read; the text boxes are used directly.
        /// </summary>
        private bool ValidRoomHeight(TextBox txt)
        {
            // With neither other height checked there is nothing to compare against.
            if(!chkInstallHeight.Checked && !chkWorkHeight.Checked)
            {
                return true;
            }
            if(chkInstallHeight.Checked && !chkWorkHeight.Checked)
            {              
                string roomHeight = tbRoomHeight.Text.Trim();
                string installHeight = tbInstallHeight.Text.Trim();
                if(!string.IsNullOrEmpty(roomHeight) && !string.IsNullOrEmpty(installHeight))
                {
                    if(Convert.ToDouble(roomHeight) < Convert.ToDouble(installHeight))
                    {
                        return false;
                    }
                }
            }
            else if(!chkInstallHeight.Checked && chkWorkHeight.Checked)
            {
                string roomHeight = tbRoomHeight.Text.Trim();
                string worktHeight = tbWorkHeight.Text.Trim();
                if (!string.IsNullOrEmpty(roomHeight) && !string.IsNullOrEmpty(worktHeight))
                {
                    double work;
                    // An unparseable work-height text makes TryParse fail, so that comparison is
                    // skipped rather than rejected.
                    if (double.TryParse(worktHeight, out work) && Convert.ToDouble(roomHeight) < work)
                    {
                        return false;
                    }
                }
            }
            else
            {
                // Both install and work heights are checked, so the room height must be at least
                // each of them.
                string roomHeight = tbRoomHeight.Text.Trim();
                string worktHeight = tbWorkHeight.Text.Trim();
                string installHeight = tbInstallHeight.Text.Trim();
                if (!string.IsNullOrEmpty(roomHeight) && !string.IsNullOrEmpty(installHeight))
                {
                    if (Convert.ToDouble(roomHeight) < Convert.ToDouble(installHeight))
                    {
                        return false;
                    }
                }
                if (!string.IsNullOrEmpty(roomHeight) && !string.IsNullOrEmpty(worktHeight))
                {
                    double work;
                    if (double.TryParse(worktHeight, out work) && Convert.ToDouble(roomHeight) < work)
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Mirrors ValidRoomHeight from the install height's side: it fails when the install height
        /// is above a checked room height or below a checked work height. For example, work 2.0,
        /// install 1.5 and room 3.0 fails on the second test.
        /// </summary>
        private bool ValidInstallHeight(TextBox txt)
        {
            if (!chkRoomHeight.Checked && !chkWorkHeight.Checked)
            {
                return true;
            }
            if (chkRoomHeight.Checked && !chkWorkHeight.Checked)
            {
                string installHeight = tbInstallHeight.Text.Trim();
                string roomHeight = tbRoomHeight.Text.Trim();
                if (!string.IsNullOrEmpty(installHeight) && !string.IsNullOrEmpty(roomHeight))
                {
                    if (Convert.ToDouble(installHeight) > Convert.ToDouble(roomHeight))
                    {
                        return false;
                    }
                }
            }
            else if (!chkRoomHeight.Checked && chkWorkHeight.Checked)
            {
                string installHeight = tbInstallHeight.Text.Trim();
                string workHeight = tbWorkHeight.Text.Trim();
                if (!string.IsNullOrEmpty(installHeight) && !string.IsNullOrEmpty(workHeight))
                {
                    if (Convert.ToDouble(installHeight) < Convert.ToDouble(workHeight))
                    {
                        return false;
                    }
                }
            }
            else
            {
                // All three heights are checked, so the install height is bounded on both sides.
                string roomHeight = tbRoomHeight.Text.Trim();
                string workHeight = tbWorkHeight.Text.Trim();
                string installHeight = tbInstallHeight.Text.Trim();
                if (!string.IsNullOrEmpty(installHeight) && !string.IsNullOrEmpty(roomHeight))
                {
                    if (Convert.ToDouble(installHeight) > Convert.ToDouble(roomHeight))
                    {
                        return false;
                    }
                }
                if (!string.IsNullOrEmpty(installHeight) && !string.IsNullOrEmpty(workHeight))
                {
                    if (Convert.ToDouble(installHeight) < Convert.ToDouble(workHeight))
                    {
                        return false;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Fails when the work height exceeds a checked room height or a checked install height;
        /// for example, work 2.0, install 3 and room 3.0 passes, while work 3.2 with room 3.0
        /// fails.
        /// </summary>
        private bool ValidWorkHeight(TextBox txt)
        {
            if (!chkRoomHeight.Checked && !chkInstallHeight.Checked)
            {
                return true;
            }
            if (chkRoomHeight.Checked && !chkInstallHeight.Checked)
            {
                string workHeight = tbWorkHeight.Text.Trim();
                string roomHeight = tbRoomHeight.Text.Trim();
                if (!string.IsNullOrEmpty(workHeight) && !string.IsNullOrEmpty(roomHeight))
                {
                    if (Convert.ToDouble(workHeight) > Convert.ToDouble(roomHeight))
                    {
                        return false;
                    }
                }
            }
            else if (!chkRoomHeight.Checked && chkInstallHeight.Checked)
            {
                string installHeight = tbInstallHeight.Text.Trim();
                string workHeight = tbWorkHeight.Text.Trim();
                if (!string.IsNullOrEmpty(workHeight) && !string.IsNullOrEmpty(installHeight))
                {
                    if (Convert.ToDouble(workHeight) > Convert.ToDouble(installHeight))
                    {
                        return false;
                    }
                }
            }
            else
            {
                // All three heights are checked; the work height must not exceed either of the
                // other two.
                string roomHeight = tbRoomHeight.Text.Trim();
                string workHeight = tbWorkHeight.Text.Trim();
                string installHeight = tbInstallHeight.Text.Trim();
                if (!string.IsNullOrEmpty(workHeight) && !string.IsNullOrEmpty(roomHeight))
                {
                    if (Convert.ToDouble(workHeight) > Convert.ToDouble(roomHeight))
                    {
                        return false;
                    }
                }
                if (!string.IsNullOrEmpty(workHeight) && !string.IsNullOrEmpty(installHeight))
                {
                    if (Convert.ToDouble(workHeight) > Convert.ToDouble(installHeight))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 验证输入框只能输入非负数
        /// </summary>
        /// <param name="sender">需要控制的TextBox</param>
        /// <param name="e">KeyPress事件参数</param>
        private void tbRoomHeight_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Attached to all six text boxes in the designer, not just the room height box; each
            // passes its own current text.
            TextBox txt = sender as TextBox;
            // Passes the trimmed current text; Validata treats the typed character as if appended
            // at the end, whatever the caret position.
            Validata(txt.Text.Trim(), e);
        }

        private void Validata(string txt, KeyPressEventArgs e)
        {
            // Spaces are always rejected by marking the key handled.
            if (e.KeyChar == (char)(Keys.Space))
            {
                e.Handled = true;
                return;
            }
            // Backspace returns with Handled left false, so deleting is always allowed.
            if( e.KeyChar == (char)(Keys.Back))
            {
                return;
            }
            double d = 0;
            //验证input是否为正数
            if (double.TryParse(txt + e.KeyChar.ToString(), out d))
            {
                // Zero is accepted; only parsed values below zero are blocked.
                if (d >= 0.0)
                {
                    e.Handled = false; 
                }
                else
                {
                    e.Handled = true;                    
                }
            }
            else
            {
                // Any candidate that does not parse, including letters and other control
                // characters, is swallowed.
                e.Handled = true;                
            }
        }

        /// <summary>
        /// Both picker buttons open the same selection dialog and update both fields.
        /// </summary>
        private void btnLux_Click(object sender, EventArgs e)
        {
            GetLuxAndLpdValues();
        }

        private void btnLpd_Click(object sender, EventArgs e)
        {
            GetLuxAndLpdValues();
        }

        #region 保存参数和读取参数

        /// <summary>
        /// 保存对话框数据到文件，以便界面再次显示时使用上次的数据
        /// </summary>
        private void SaveDlgData()
        {
            // The file is named ColumnModify.dat in the user's temp folder. It is plain text with
            // twenty lines: for each of the ten fields, in a fixed order, the checkbox state
            // ("True" or "False") and then the text or combo index. LoadDlgData reads the same
            // order, so both methods must change together.
            string tempPath = Path.GetTempPath();
            string fileName = tempPath + "ColumnModify.dat";
            // FileMode.Create overwrites any earlier file from a previous session.
            FileStream file = new FileStream(fileName, FileMode.Create);
            StreamWriter streamWriter = new StreamWriter(file);
            string line = "";
            line = chkRoomHeight.Checked.ToString();
            streamWriter.WriteLine(line);
            line = tbRoomHeight.Text;
            streamWriter.WriteLine(line);

            line = chkWorkHeight.Checked.ToString();
            streamWriter.WriteLine(line);
            line = tbWorkHeight.Text;
            streamWriter.WriteLine(line);

            line = chkInstallHeight.Checked.ToString();
            streamWriter.WriteLine(line);
            line = tbInstallHeight.Text;
            streamWriter.WriteLine(line);

            line = chkCeilingFactor.Checked.ToString();
            streamWriter.WriteLine(line);
            // Combos store SelectedIndex, a row position in the query result, not the factor
            // value; -1 is written when nothing is selected.
            line = cmbCeilingFactor.SelectedIndex.ToString();
            streamWriter.WriteLine(line);

            line = chkWallUpFactor.Checked.ToString();
            streamWriter.WriteLine(line);
            line = cmbWallUpFactor.SelectedIndex.ToString();
            streamWriter.WriteLine(line);

            line = chkWallDownFactor.Checked.ToString();
            streamWriter.WriteLine(line);
            line = cmbWallDownFactor.SelectedIndex.ToString();
            streamWriter.WriteLine(line);

            line = chkFloorFactor.Checked.ToString();
            streamWriter.WriteLine(line);
            line = cmbFloorFactor.SelectedIndex.ToString();
            streamWriter.WriteLine(line);

            line = chkWindowFactor.Checked.ToString();
            streamWriter.WriteLine(line);
            line = tbWindowFactor.Text;
            streamWriter.WriteLine(line);

            line = chkLux.Checked.ToString();
            streamWriter.WriteLine(line);
            line = tbLux.Text;
            streamWriter.WriteLine(line);

            line = chkLpd.Checked.ToString();
            streamWriter.WriteLine(line);
            line = tbLpd.Text;
            streamWriter.WriteLine(line);

            // Flushes buffered lines before closing both writer and stream.
            streamWriter.Flush();
            streamWriter.Close();
            file.Close();
        }

        /// <summary>
        /// 读取文件里的对话框数据，并显示到界面
        /// </summary>
        private void LoadDlgData()
        {
            string tempPath = Path.GetTempPath();
            string fileName = tempPath + "ColumnModify.dat";
            // A missing file leaves the designer defaults and the combo preselections untouched.
            if (!File.Exists(fileName))
            {
                return;
            }
            FileStream file = new FileStream(fileName, FileMode.Open);
            StreamReader streamReader = new StreamReader(file);
            streamReader.BaseStream.Seek(0, SeekOrigin.Begin);
            string stringLine = streamReader.ReadLine();
            // Setting Checked raises checkbox_CheckedChanged, attached in the constructor,
            // whenever the value changes, so the inputs' Enabled states follow the restored
            // values.
            chkRoomHeight.Checked = Convert.ToBoolean(stringLine);
            stringLine = streamReader.ReadLine();
            tbRoomHeight.Text = stringLine;

            stringLine = streamReader.ReadLine();
            chkWorkHeight.Checked = Convert.ToBoolean(stringLine);
            stringLine = streamReader.ReadLine();
            tbWorkHeight.Text = stringLine;

            stringLine = streamReader.ReadLine();
            chkInstallHeight.Checked = Convert.ToBoolean(stringLine);
            stringLine = streamReader.ReadLine();
            tbInstallHeight.Text = stringLine;

            stringLine = streamReader.ReadLine();
            chkCeilingFactor.Checked = Convert.ToBoolean(stringLine);
            stringLine = streamReader.ReadLine();
            // Relies on the combo items being loaded in the constructor; the restored index is
            // applied as saved, including -1 for no selection.
            cmbCeilingFactor.SelectedIndex = Convert.ToInt32(stringLine);

            stringLine = streamReader.ReadLine();
            chkWallUpFactor.Checked = Convert.ToBoolean(stringLine);
            stringLine = streamReader.ReadLine();
            cmbWallUpFactor.SelectedIndex = Convert.ToInt32(stringLine);

            stringLine = streamReader.ReadLine();
            chkWallDownFactor.Checked = Convert.ToBoolean(stringLine);
            stringLine = streamReader.ReadLine();
            cmbWallDownFactor.SelectedIndex = Convert.ToInt32(stringLine);

            stringLine = streamReader.ReadLine();
            chkFloorFactor.Checked = Convert.ToBoolean(stringLine);
            stringLine = streamReader.ReadLine();
            cmbFloorFactor.SelectedIndex = Convert.ToInt32(stringLine);

            stringLine = streamReader.ReadLine();
            chkWindowFactor.Checked = Convert.ToBoolean(stringLine);
            stringLine = streamReader.ReadLine();
            tbWindowFactor.Text = stringLine;

            stringLine = streamReader.ReadLine();
            chkLux.Checked = Convert.ToBoolean(stringLine);
            stringLine = streamReader.ReadLine();
            tbLux.Text = stringLine;

            stringLine = streamReader.ReadLine();
            chkLpd.Checked = Convert.ToBoolean(stringLine);
            stringLine = streamReader.ReadLine();
            tbLpd.Text = stringLine;

            // Reader and stream are closed so the file is free for SaveDlgData when the form
            // closes.
            streamReader.Close();
            file.Close();
        }

        private void DlgColumnModify_FormClosed( object sender, FormClosedEventArgs e )
        {
            // Runs on every close, Cancel included, so the next opening shows whatever was last on
            // screen, validated or not.
            SaveDlgData();
        }
        #endregion

    }
}
