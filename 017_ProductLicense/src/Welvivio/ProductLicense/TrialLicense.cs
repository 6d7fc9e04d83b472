using System;

namespace Welvivio.ProductLicense
{
    /// <summary>
    /// 试用授权: a trial granted by the licence library for an offline activation code.
    /// </summary>
    public partial class TrialLicense
    {
        public TrialLicense(int productId)
        {
            m_productId = productId;
        }

        /// <summary>
        /// Hands the current activation code to the library.
        /// </summary>
        public bool UpdateLicense()
        {
            m_errorCode = TrialKey.HyTrialUpdate_2((ushort)m_productId, m_licenseCode ?? string.Empty);
            return m_errorCode == 0;
        }

        public override bool GetLicense()
        {
            m_errorCode = TrialKey.HyTrialLogin_2((ushort)m_productId);
            return m_errorCode == 0;
        }

        public override bool CheckLicense()
        {
            m_errorCode = TrialKey.HyTrialCheck_2((ushort)m_productId);
            return m_errorCode == 0;
        }

        public override void ReleaseLicense()
        {
            TrialKey.HyTrialLogout_2((ushort)m_productId);
        }

        /// <summary>
        /// Reads the trial's status from the library.
        /// </summary>
        public bool GetLicenseStatus(ref LicenseStatus status)
        {
            int executionCounter, hasExecutionLimit, hasExpirationDateLimit;
            long lastKnownTicks;
            m_errorCode = TrialKey.HyTrialStatus_2((ushort)m_productId, out executionCounter, out hasExecutionLimit,
                out hasExpirationDateLimit, out lastKnownTicks);
            status.ExecutionCounter = executionCounter;
            status.HasExecutionLimit = hasExecutionLimit != 0;
            status.HasExpirationDateLimit = hasExpirationDateLimit != 0;
            status.LKDT = new DateTime(lastKnownTicks);
            return m_errorCode == 0;
        }
    }
}
