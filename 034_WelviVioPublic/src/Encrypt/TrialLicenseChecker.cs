/*
 * Decides whether the add-in may run under a trial license and keeps the result for later checks.
 * GetLicense first looks at two shortcuts that skip the trial license: a ContinueUse=Yes entry in
 * the product config file, and a date window for the architecture build. Otherwise it passes the
 * license code stored in a per-product .dat file to the TrialLicense. On failure it shows a dialog
 * that saves a new code and asks for a restart; on success it compares the clock with the last
 * known use, records the remaining runs and starts the base timer. CheckLicense relies on the
 * private-version flag that GetLicense sets, so GetLicense has to run first.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Forms;

using Welvivio.ProductLicense;
using WelviVio.LIB;
using WelviVio.Controls;

namespace WelviVio.Public.Encrypt
{
    class TrialLicenseChecker : LicenseChecker
    {
        /// <summary>
        /// Read from the license file in the constructor and replaced by GetLicenseCode when the
        /// user enters a new code; it is empty when no file exists.
        /// </summary>
        private string m_LicenseCode;

        /// <summary>
        /// Stays 0 until GetLicense reaches the run-count step with a valid license.
        /// </summary>
        private int m_ExecutionCounter;

        /// <summary>
        /// Becomes true only after a new code has been saved, and GetLicense clears it again at the
        /// start of the trial path.
        /// </summary>
        private bool m_NeedRestart; //是否需要重启软件以完成授权

        /// <summary>
        /// 用于续展试用会记录执行次数（计数器的值）。
        /// </summary>
        public int ExecutionCounter
        {
            get { return m_ExecutionCounter; }
        }

        public bool NeedRestart
        {
            get { return m_NeedRestart; }
        }

        /// <summary>
        /// Set by GetLicense from the config setting or the architecture date window; while it is
        /// true, CheckLicense reports valid without consulting the license.
        /// </summary>
        private bool m_IsPrivateVersion; //是私有版本吗

        /// <summary>
        /// Construct function 基类构造函数不能继承！
        /// </summary>
        public TrialLicenseChecker(int CheckSecond = 300, int maxError = 5)
            : base(CheckSecond, maxError)
        {
            // The base field holds this TrialLicense, and the other methods cast it back with as.
            m_License = new TrialLicense(Helper.ProductId);
            // The file is read once per instance; GetLicenseCode updates the field directly when a
            // new code is entered.
            m_LicenseCode = LoadLicenseCode();
            m_ExecutionCounter = 0;
            m_NeedRestart = false;
            m_IsPrivateVersion = false;
        }

        /// <summary>
        /// 获取授权码
        /// </summary>
        private void GetLicenseCode()
        {
            // Cleared first, so a cancelled dialog and a saved code both leave the license
            // invalid.
            m_LicenseValid = false;

            GetLicenseCodeForm licenseForm = new GetLicenseCodeForm(m_License as TrialLicense);
            DialogResult rslt = licenseForm.ShowDialog();
            // Any result other than OK, such as closing the dialog, reports an invalid code and
            // saves nothing.
            if (rslt != System.Windows.Forms.DialogResult.OK)
            {
                m_ErrorMessage = "授权码无效！";
                return;
            }

            m_LicenseCode = licenseForm.LicenseCode;
            // The code is written to the .dat file so LoadLicenseCode finds it next time.
            // m_LicenseValid stays false, so GetLicense returns false together with the restart
            // message.
            SaveLicenseCode(m_LicenseCode);

            m_ErrorMessage = "请重新启动软件以完成注册！";
            m_NeedRestart = true;
        }

        /// <summary>
        /// 获取软件的授权
        /// </summary>
        /// <returns>返回授权结果，成功为True，失败为False</returns>
        public override bool GetLicense()
        {
            //私有版直接返回-开始********************
            string continueUse = IniHelper.GetSetting("Product", "ContinueUse", Product.ConfigFileName, string.Empty);
            // Requires an exact, case-sensitive "Yes"; a missing key gives the empty default and
            // so counts as no.
            m_IsPrivateVersion = (continueUse == "Yes");

            // This path starts no timer and never touches the trial license.
            if (m_IsPrivateVersion)
            {
                m_LicenseValid = true;
                return m_LicenseValid;
            }
            //私有版直接返回-END********************
            if (Product.IsArchitecture())
            {
                // Before the limit the build is marked private, so CheckLicense also passes. After
                // the limit it fails with the expired message. Neither branch looks at the trial
                // license.
                if (System.DateTime.Now < Product.GetLimitTime())
                {
                    m_IsPrivateVersion = true;
                    m_LicenseValid = true;
                    return m_LicenseValid;
                }
                else
                {
                    m_ErrorMessage = "试用已过期!";
                    m_IsPrivateVersion = false;
                    m_LicenseValid = false;
                    return m_LicenseValid;
                }

            }

            m_NeedRestart = false;

            TrialLicense license = m_License as TrialLicense;

            // The stored code, which may be empty, must be set and UpdateLicense called before
            // GetLicense reads the result.
            license.LicenseCode = m_LicenseCode;
            license.UpdateLicense();

            m_LicenseValid = license.GetLicense();

            if (!m_LicenseValid)
            {
                // Returns false even when the user enters a code, because GetLicenseCode leaves
                // m_LicenseValid false.
                GetLicenseCode();
                return m_LicenseValid;
            }
            LicenseStatus status = new LicenseStatus();
            license.GetLicenseStatus(ref status);

            DateTime now = DateTime.Now;
            DateTime lastKnownDataTime = status.LKDT;
            // A positive span means the last recorded use is later than the current clock. For
            // example, LKDT 10:00 and now 09:30 give +30 minutes, so the license is rejected. This
            // check applies only to licenses with an expiration date.
            TimeSpan span = lastKnownDataTime - now;

            if (status.HasExpirationDateLimit && span.TotalMinutes > 0)
            {
                m_ErrorMessage = string.Format("计算机时间错误！\n\n您最后一次使用软件的时间为{0}\n当前时间为{1}\n\n请修正计算机时间或重新注册！", lastKnownDataTime.ToString(), now.ToString());
                m_LicenseValid = false;
                return m_LicenseValid;
            }

            //执行次数记录-开始********************
            m_ExecutionCounter = status.ExecutionCounter;
            if (status.HasExecutionLimit)
            {
                // The counter is saved only for run-limited licenses. With fewer than 6 runs left,
                // a warning is shown at every start; for example, 5 shows a message with 5
                // remaining runs.
                Product.SaveTrialExecutionCounter(m_ExecutionCounter);

                if (m_ExecutionCounter < 6)
                {
                    m_ErrorMessage = string.Format("试用即将到期，剩余次数 {0} 次。", status.ExecutionCounter);
                    HYMessageBox.Show(m_ErrorMessage);
                }
                else
                {
                    // The message is cleared when enough runs remain.
                    m_ErrorMessage = string.Empty;
                }
            }
            //执行次数记录-结束********************

            if (m_LicenseValid)
            {
                // Every failure returned earlier, so the timer always starts when this point is
                // reached.
                StartTimer();
            }

            return m_LicenseValid;
        }

        /// <summary>
        /// 检查软件的授权
        /// </summary>
        /// <returns>返回授权结果，成功为True，失败为False</returns>
        public override bool CheckLicense()
        {
            //如果是私有版直接返回-开始********************
            if (m_IsPrivateVersion)
            {
                m_LicenseValid = true;
                return m_LicenseValid;
            }
            //如果是私有版直接返回-END********************

            m_LicenseValid = m_License.CheckLicense();
            if (!m_LicenseValid)
            {
                // The base error handler is called before false is returned.
                OnLicenseError();
            }

            return m_LicenseValid;
        }

        #region --------------  授权码保存文件路径  -------------------
        /// <summary>
        /// 产品Id转换为文件名
        /// </summary>
        private static string ProductIdToFileNameStr()
        {
            // Produces uppercase hex with the first and second byte pairs swapped, plus "0100".
            // For example, an id with hex "ABCD" becomes "CDAB0100". The hex form needs at least
            // four digits for both Substring calls, and only the first four are used.
            string str = Helper.ProductId.ToString("X");
            string s1 = str.Substring(0, 2);
            string s2 = str.Substring(2, 2);
            str = s2 + s1 + "0100";
            return str;
        }

        private string LicenseCodeFilePath
        {
            get
            {
                //%ProgramData%\WelviVio\Product Licenses
                string dirWin7 = Environment.ExpandEnvironmentVariables(@"%ProgramData%\WelviVio\Product Licenses\");
                string dirVista = Environment.ExpandEnvironmentVariables(@"%ALLUSERSPROFILE%\Application Data\WelviVio\Product Licenses\");

                // A major version below 6 selects the older All Users path.
                if (Environment.OSVersion.Version.Major < 6)//Xp
                {
                    dirWin7 = dirVista;
                }

                string fileName = ProductIdToFileNameStr() + ".dat";//文件名

                string fileFullName = Path.Combine(dirWin7, fileName);//文件完全路径

                return fileFullName;
            }
        }
        #endregion

        /// <summary>
        /// 保存授权码
        /// </summary>
        /// <param name="licenseCode">授权码</param>
        private void SaveLicenseCode(string licenseCode)
        {
            // Overwrites any existing file. The Product Licenses directory must already exist,
            // because StreamWriter does not create it.
            StreamWriter sw = new StreamWriter(LicenseCodeFilePath);
            sw.WriteLine(licenseCode);
            sw.Close();
        }

        /// <summary>
        /// 加载授权码
        /// </summary>
        /// <returns>返回授权码，没有授权码则返回空字符串</returns>
        private string LoadLicenseCode()
        {
            string strFilePath = LicenseCodeFilePath;
            // With no file, an empty code is returned and GetLicense passes it to the license
            // unchanged.
            if (!File.Exists(strFilePath))
            {
                return string.Empty;
            }

            StreamReader sr = new StreamReader(strFilePath);
            // Only the first line is used; an empty file gives null, because ReadLine returns null
            // at the end of the stream.
            string licenseCode = sr.ReadLine();
            sr.Close();

            return licenseCode;
        }
    }
}
