/*
 * Dialog for a drawing-title annotation: title text, traditional or national style, whether and at
 * which scale the scale is shown, and fonts for title and scale. Change handlers copy each edit
 * into the public fields, and the mouse-leave handler copies them again, so the fields track the
 * controls while the form is open. Settings carry over between openings through a file in the
 * user's temp folder: Load reads it after setting defaults, and FormClosing writes it. When the
 * pointer leaves the form, focus is sent to the Revit window whose handle CmdMapNameDim holds.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit;
using Autodesk.Revit.Creation;


namespace CydaRio.DimensionModule
{
    public partial class DlgMapNameDim : Form
    {
        // 是否显示标准图名
        public bool traditionOrNational = true;
        // 是否显示比例
        public bool isChecked = true;
        public string FontType;
        public string MapNameStr;
        /// <summary>
        /// Scale text such as "1:100", trimmed.
        /// </summary>
        public string proportionSelect;
        /// <summary>
        /// Only the scale-font change handler sets this, so it stays null until that event fires.
        /// </summary>
        public string proportionFontType;

        #region 图层操作
        /// <summary>
        /// Injects key events into the system input queue, which go to whatever window has keyboard
        /// focus.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "keybd_event")]
        public static extern void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);

        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// Title supplied by the caller; Load applies it after the saved title, so it takes
        /// precedence.
        /// </summary>
        private string defaultName;
        
        #endregion

        public DlgMapNameDim()
        {
            InitializeComponent();
        }
 
        public DlgMapNameDim(string mapName)
        {
            InitializeComponent();
            this.defaultName = mapName;
        }

        private void DlgMapNameDim_Load(object sender, EventArgs e)
        {
            //填充文字类型
            Helper.AddCombItems(DimDate.FontFamily, this.cboMapNameFontType);
            // Both font lists are filled before SelectedItem is read below.
            Helper.AddCombItems(DimDate.FontFamily, this.cboFontType);
            //初始化
            rdbTradition.Checked = true;
            cboProportion.SelectedIndex = 0;
            this.FontType = this.cboMapNameFontType.SelectedItem.ToString();
            this.proportionSelect = this.cboProportion.SelectedItem.ToString().Trim();
            this.MapNameStr = "";
            ckbDisplayProportion.Checked = true;
            ckbDisplayProportion.Checked = true;
            //读取临时文件
            ReadDlgData();
            // With the parameterless constructor this is null, which a TextBox shows as empty,
            // clearing the title restored from the file.
            txtMapNameStr.Text = this.defaultName;
        }

        private void DlgMapNameDim_FormClosing(object sender, FormClosingEventArgs e)
        {
            SaveDlgData();
            
            //模拟按下并释放Esc键
            byte VK_ESCAPE = 0x1B;
            int KEYEVENTF_KEYDOWN = 0x0;
            int KEYEVENTF_KEYUP = 0x2;
            // A key-down followed by a key-up makes one complete Esc press.
            keybd_event(VK_ESCAPE, 0, KEYEVENTF_KEYDOWN, 0);
            keybd_event(VK_ESCAPE, 0, KEYEVENTF_KEYUP, 0);
        }

        #region 私有函数
        private void SaveDlgData()
        {
            string path = System.IO.Path.GetTempPath();
            // The file name is fixed, so every instance of the dialog for this user shares one
            // saved state.
            string fileName = path + "dmnd.dat";
            // FileMode.Create truncates an existing file, so it ends up holding exactly six lines.
            FileStream fileStream = new FileStream(fileName, FileMode.Create);
            StreamWriter sw = new StreamWriter(fileStream);
            // The first line holds 0 for traditional and 1 for national; the second is inverted
            // from the check state, so 0 means the scale is shown.
            string str = rdbTradition.Checked ? "0" : "1";
            sw.WriteLine(str);
            str = ckbDisplayProportion.Checked ? "0" : "1";
            sw.WriteLine(str);
            //图名
            sw.WriteLine(txtMapNameStr.Text);
            // 比例
            sw.WriteLine(cboProportion.SelectedIndex.ToString());
            //图名字体
            sw.WriteLine(cboMapNameFontType.SelectedIndex.ToString());
            //比例字体
            sw.WriteLine(cboFontType.SelectedIndex.ToString());
            sw.Flush();
            sw.Close();
            fileStream.Close();

        }

        /// <summary>
        /// Reads the lines in the same order SaveDlgData writes them and returns false only when
        /// the file is absent.
        /// </summary>
        private bool ReadDlgData()
        {
            string path = System.IO.Path.GetTempPath();
            string fileName = path + "dmnd.dat";
            if (!File.Exists(fileName))
            {
                return false;
            }
            FileStream fileStream = new FileStream(fileName, FileMode.Open);
            StreamReader sr = new StreamReader(fileStream);
            sr.BaseStream.Seek(0, SeekOrigin.Begin);
            string str;
            int index;
            //是否按规范显示
            str = sr.ReadLine();
            // Convert.ToInt32 returns 0 for a null line from a short file, and it throws on
            // non-numeric text.
            index = Convert.ToInt32(str);
            if (index == 0)
            {
                rdbTradition.Checked = true;
            }
            else
            {
                rdbNational.Checked = true;
            }
            //是否显示比例
            str = sr.ReadLine();
            index = Convert.ToInt32(str);
            if (index == 0)    // 显示比例
            {
                ckbDisplayProportion.Checked = true;
                // Enabling is set here as well, because assigning Checked raises CheckedChanged
                // only when the value actually changes.
                cboProportion.Enabled = true;
                cboFontType.Enabled = true;
            }
            else
            {
                ckbDisplayProportion.Checked = false;
                cboProportion.Enabled = false;
                cboFontType.Enabled = false;
            }
            //图名文字
            txtMapNameStr.Text = sr.ReadLine();
            //比例
            str = sr.ReadLine();
            index = Convert.ToInt32(str);
            // An index beyond the current list is ignored and the default kept; -1 passes this
            // test and clears the selection.
            if (this.cboProportion.Items.Count > index)
            {
                cboProportion.SelectedIndex = index;
            }
            //图名字体
            str = sr.ReadLine();
            index = Convert.ToInt32(str);
            if (this.cboMapNameFontType.Items.Count > index)
            {
                cboMapNameFontType.SelectedIndex = index;
            }
            //比例字体
            str = sr.ReadLine();
            index = Convert.ToInt32(str);
            if (this.cboFontType.Items.Count > index)
            {
                cboFontType.SelectedIndex = index;
            }
            sr.Close();
            fileStream.Close();
            return true;
        }

        private void DlgMapNameDim_MouseLeave(object sender, EventArgs e)
        {
            // MouseLeave also fires when the pointer moves onto a child control, so this
            // client-area test separates a real exit from a move inside the form.
            if (!this.ClientRectangle.Contains(PointToClient(Cursor.Position)))
            {
                int WM_SETFOCUS = 0x0007;
                SendMessage(CmdMapNameDim._hWndRevit.Handle, WM_SETFOCUS, IntPtr.Zero, IntPtr.Zero);
            }
            else
            {
                this.Focus();
            }
            // The public fields are refreshed each time the pointer leaves, matching the controls
            // at that moment.
            this.FontType = this.cboMapNameFontType.SelectedItem.ToString();
            this.proportionSelect = this.cboProportion.SelectedItem.ToString().Trim();
            this.MapNameStr = this.txtMapNameStr.Text;
        }

        /// <summary>
        /// Switching styles fires both radio handlers, one for the unchecked button and one for the
        /// checked one, and both store the same value.
        /// </summary>
        private void rdbTradition_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbTradition.Checked)
            {
                this.traditionOrNational = true;
            }
            else
            {
                this.traditionOrNational = false;
            }
        }

        private void rdbNational_CheckedChanged(object sender, EventArgs e)
        {
            if (rdbNational.Checked)
            {
                this.traditionOrNational = false;
            }
            else
            {
                this.traditionOrNational = true;
            }
        }

        /// <summary>
        /// The scale and scale-font lists can be used only while the scale is shown.
        /// </summary>
        private void ckbDisplayProportion_CheckedChanged(object sender, EventArgs e)
        {
            if (ckbDisplayProportion.Checked)
            {
                this.isChecked = true;
                cboFontType.Enabled = true;
                cboProportion.Enabled = true;
            }
            else
            {
                this.isChecked = false;
                cboFontType.Enabled = false;
                cboProportion.Enabled = false;
            }
        }

        private void cboMapNameFontType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.FontType = this.cboMapNameFontType.SelectedItem.ToString().Trim();
        }

        private void cboFontType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.proportionFontType = this.cboFontType.SelectedItem.ToString();
        }

        private void txtMapNameStr_TextChanged(object sender, EventArgs e)
        {
            this.MapNameStr = txtMapNameStr.Text;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Text is appended at the end rather than at the caret, and TextChanged then updates
            // MapNameStr.
            this.txtMapNameStr.Text = this.txtMapNameStr.Text + "°";
        }

        private void button2_Click(object sender, EventArgs e)
        {
            this.txtMapNameStr.Text = this.txtMapNameStr.Text + "±";
        }

        private void button3_Click(object sender, EventArgs e)
        {
            this.txtMapNameStr.Text = this.txtMapNameStr.Text + "φ";
        }

        private void button4_Click(object sender, EventArgs e)
        {
            this.txtMapNameStr.Text = this.txtMapNameStr.Text + "%";
        }
        #endregion
    }
}
