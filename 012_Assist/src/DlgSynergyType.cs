using System;
using System.IO;
using System.Windows.Forms;
using WelviVio.LIB;

namespace Assist
{
    /// <summary>
    /// 协同方式: asks whether a job works alone, on a local XML data file (非协同), or with the
    /// others through the database server (协同). The last choice of each job is kept under the
    /// job's name in Data\DlgData.ini.
    /// </summary>
    public class DlgSynergyType : Form
    {
        public enum EnumSynergyType
        {
            eNoSynergy = 0,
            eSynergy = 1
        }

        private readonly RadioButton rbNoSynergy = new RadioButton { Text = "非协同(本地数据文件)", Left = 12, Top = 12, Width = 260 };
        private readonly RadioButton rbSynergy = new RadioButton { Text = "协同(数据库服务器)", Left = 12, Top = 40, Width = 260 };
        private readonly TextBox tbFileName = new TextBox { Left = 12, Top = 70, Width = 220 };
        private readonly Button btnBrowse = new Button { Text = "...", Left = 238, Top = 68, Width = 34 };

        /// <summary>
        /// The default way is 非协同.
        /// </summary>
        public DlgSynergyType() : this((int)EnumSynergyType.eNoSynergy)
        {
        }

        public DlgSynergyType(int synergyType)
        {
            Text = "协同方式";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new System.Drawing.Size(284, 136);
            Button btnOK = new Button { Text = "确定", Left = 116, Top = 102, DialogResult = DialogResult.OK };
            Button btnCancel = new Button { Text = "取消", Left = 197, Top = 102, DialogResult = DialogResult.Cancel };
            btnBrowse.Click += delegate
            {
                // OverwritePrompt is off, so an existing data file can be picked without a
                // warning, as well as a new one.
                SaveFileDialog dlg = new SaveFileDialog { Filter = "XML|*.xml", OverwritePrompt = false, FileName = FileName };
                if (dlg.ShowDialog(this) == DialogResult.OK) FileName = dlg.FileName;
            };
            // The file box and browse button are enabled only while 非协同 is checked.
            rbNoSynergy.CheckedChanged += delegate { tbFileName.Enabled = btnBrowse.Enabled = rbNoSynergy.Checked; };
            Controls.AddRange(new Control[] { rbNoSynergy, rbSynergy, tbFileName, btnBrowse, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            SynergyType = synergyType;
        }

        /// <summary>0: 非协同, 1: 协同.</summary>
        public int SynergyType
        {
            get { return rbSynergy.Checked ? (int)EnumSynergyType.eSynergy : (int)EnumSynergyType.eNoSynergy; }
            // Any value but 1 means 非协同.
            set { rbSynergy.Checked = value == (int)EnumSynergyType.eSynergy; rbNoSynergy.Checked = !rbSynergy.Checked; }
        }

        /// <summary>The local data file of the 非协同 way.</summary>
        public string FileName
        {
            get { return tbFileName.Text; }
            set { tbFileName.Text = value; }
        }

        private static string DataFile
        {
            get { return Path.Combine(Product.DataLocation, "DlgData.ini"); }
        }

        public void ReadDlgData(string name)
        {
            // The job name is the ini section; missing keys keep the current values.
            SynergyType = IniHelper.GetIntSetting(name, "SynergyType", DataFile, SynergyType);
            FileName = IniHelper.GetSetting(name, "FileName", DataFile, FileName);
        }

        public void SaveDlgData(string name)
        {
            // Writes both keys under the job's section for the next ReadDlgData.
            IniHelper.WriteSetting(name, "SynergyType", SynergyType, DataFile);
            IniHelper.WriteSetting(name, "FileName", FileName, DataFile);
        }
    }
}
