using System.Timers;

using Welvivio.ProductLicense;

namespace WelviVio.Public.Encrypt
{
    /// <summary>
    /// 授权检查: gets the licence once, then checks it again every few seconds while the program
    /// runs; after the given number of failed checks in a row the licence is taken as lost.
    /// </summary>
    abstract class LicenseChecker
    {
        protected License m_License;

        protected bool m_LicenseValid;

        protected string m_ErrorMessage = string.Empty;

        private readonly int m_CheckSecond;

        private readonly int m_MaxError;

        private int m_ErrorCount;

        private Timer m_Timer;

        protected LicenseChecker(int checkSecond, int maxError)
        {
            m_CheckSecond = checkSecond;
            m_MaxError = maxError;
        }

        public bool LicenseValid
        {
            get { return m_LicenseValid; }
        }

        public string ErrorMessage
        {
            get { return m_ErrorMessage; }
        }

        public abstract bool GetLicense();

        public abstract bool CheckLicense();

        /// <summary>
        /// 开始定时检查授权
        /// </summary>
        protected void StartTimer()
        {
            m_ErrorCount = 0;
            m_Timer = new Timer(m_CheckSecond * 1000);
            m_Timer.Elapsed += (sender, e) =>
            {
                if (CheckLicense())
                {
                    m_ErrorCount = 0;
                }
            };
            m_Timer.Start();
        }

        /// <summary>
        /// 授权检查失败: the checks stop once the failures reach the limit.
        /// </summary>
        protected void OnLicenseError()
        {
            m_ErrorCount++;
            if (m_ErrorCount < m_MaxError)
            {
                return;
            }
            if (m_Timer != null)
            {
                m_Timer.Stop();
            }
            m_ErrorMessage = "授权检查失败！";
        }
    }
}
