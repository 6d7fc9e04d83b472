using System;

namespace Welvivio.ProductLicense
{
    /// <summary>
    /// Subclasses must store every operation's result in m_errorCode so that ErrorCode stays
    /// current.
    /// </summary>
    public abstract class License
    {
        protected int m_productId;
        protected int m_errorCode;
        protected string m_productName;
        protected string m_productVersion;

        public abstract bool GetLicense();
        public abstract bool CheckLicense();
        public abstract void ReleaseLicense();

        public License()
        {
        }

        /// <summary>
        /// The error code returned after last automatic or manual license operation.
        /// </summary>
        public int ErrorCode
        {
            get { return this.m_errorCode; }
        }

        /// <summary>
        /// The ID of the product license to be operated.
        /// </summary>
        public int ProductId
        {
            get { return this.m_productId; }
            set { this.m_productId = value; }            
        }

        /// <summary>
        /// The product name for displaying purpose.
        /// </summary>
        public string ProductName
        {
            get { return this.m_productName; }
            set { this.m_productName = value; }
        }

        /// <summary>
        /// The product version for displaying purpose.
        /// </summary>
        public string ProductVersion
        {
            get { return this.m_productVersion; }
            set { this.m_productVersion = value; }
        }
    }

    /// <summary>
    /// The LicenseCodeInfo struct stores the information decoded from an offline 
    /// activation code.
    /// </summary>
    public struct LicenseCodeInfo
    {
        /// <summary>
        /// Unset DateTime fields in this struct default to DateTime.MinValue, and counts default to
        /// 0.
        /// </summary>
        private bool m_bHasExpirationDateLimit;
        private DateTime m_expirationDate;
        private Int32 m_nTrialDays;
        private Int32 m_nTrialHours;
        private Int32 m_nExecutionCount;
        private DateTime m_generateDate;

        /// <summary>
        /// 是否有过期日期限制, true为有限制, false为无限制.
        /// </summary>
        public bool HasExpirationDateLimit
        {
            get { return m_bHasExpirationDateLimit; }
            set { m_bHasExpirationDateLimit = value; }
        }
        
        /// <summary>
        /// The expiration date limit for production license code.
        /// </summary>
        public DateTime ExpirationDate
        {
            get { return m_expirationDate; }
            set { m_expirationDate = value; }
        }
        
        /// <summary>
        /// The trial days limit for trial license code.
        /// </summary>
        public int TrialDays
        {
            get { return m_nTrialDays; }
            set { m_nTrialDays = value; }
        }

        /// <summary>
        /// The available trial hours for trial license code.
        /// </summary>
        public int TrialHours
        {
            get { return m_nTrialHours; }
            set { m_nTrialHours = value; }
        }

        /// <summary>
        /// The maximum number of activation for production license code.
        /// </summary>
        public int ExecutionCount
        {
            get { return m_nExecutionCount; }
            set { m_nExecutionCount = value; }
        }

        /// <summary>
        /// The date the activation code is generated.
        /// </summary>
        public DateTime GenerateDate
        {
            get { return m_generateDate; }
            set { m_generateDate = value; }
        }
    }

    /// <summary>
    /// The LicenseStatus struct defines the current license status summary.
    /// </summary>
    public struct LicenseStatus
    {
        private int m_nInstallCounter;
        private bool m_bHasExpirationDateLimit;
        private DateTime m_expirationDate;
        private bool m_bHasHourLimit;
        private int m_nHourCounter;
        private int m_nMinuteCounter;
        private bool m_bHasExecutionLimit;
        private int m_nExecutionCounter;
        /// <summary>
        /// Unset fields default to false, 0 or DateTime.MinValue, since this is a struct.
        /// </summary>
        private DateTime m_lkdt;
        private int m_nTimeTamper;

        /// <summary>
        /// Get the install counter value.
        /// </summary>
        public int InstallCounter
        {
            get { return m_nInstallCounter; }
            set { m_nInstallCounter = value; }
        }

        /// <summary>
        /// 是否有过期日期限制, true为有限制, false为无限制.
        /// </summary>
        public bool HasExpirationDateLimit
        {
            get { return m_bHasExpirationDateLimit; }
            set { m_bHasExpirationDateLimit = value; }
        }

        /// <summary>
        /// Get the expiration date.
        /// </summary>
        public DateTime ExpirationDate
        {
            get { return m_expirationDate; }
            set { m_expirationDate = value; }
        }

        /// <summary>
        /// 是否有使用小时限制, true为有限制, false为无限制.
        /// </summary>
        public bool HasHourLimit
        {
            get { return m_bHasHourLimit; }
            set { m_bHasHourLimit = value; }
        }

        /// <summary>
        /// Get the sum of hours used for trial license check.
        /// </summary>
        public int HourCounter
        {
            get { return m_nHourCounter; }
            set { m_nHourCounter = value; }
        }

        /// <summary>
        /// Get the sum of minutes used for trial license check.
        /// </summary>
        public int MinuteCounter
        {
            get { return m_nMinuteCounter; }
            set { m_nMinuteCounter = value; }
        }

        /// <summary>
        /// 是否有启动次数数限制, true为有限制, false为无限制.
        /// </summary>
        public bool HasExecutionLimit
        {
            get { return m_bHasExecutionLimit; }
            set { m_bHasExecutionLimit = value; }
        }

        /// <summary>
        /// Get the execution counter for production license check.
        /// </summary>
        public int ExecutionCounter
        {
            get { return m_nExecutionCounter; }
            set { m_nExecutionCounter = value; }
        }

        /// <summary>
        /// Get the last known date when the license check is performed.
        /// </summary>
        public DateTime LKDT
        {
            get { return m_lkdt; }
            set { m_lkdt = value; }
        }

        /// <summary>
        /// A value of zero or more indicating that the system timer has been rewind by x minutes.
        /// </summary>
        public int TimeTamper
        {
            // This is a count of minutes the clock was wound back, where zero means no rewind was
            // seen.
            get { return m_nTimeTamper; }
            set { m_nTimeTamper = value; }
        }
    }

    public class NetworkLicense : License
    {
        public override bool GetLicense()
        {
            // The product ID is cast to ushort, so only its low 16 bits reach the native call; for
            // example, 70000 is sent as 4464. The ushort result widens to Int32, so every stored
            // error code stays within 0 to 65535.
            Int32 errCode1 = NetLicense.HyTestNet_2((ushort)m_productId);

            //put a key to make sure TestNet() indeed called.
            errCode1 ^= (ushort)m_productId ^ 0x7CD8;

            // The login step runs only after the test step succeeds. A failed test leaves
            // ErrorCode holding the transformed test result.
            if (errCode1 != 0)
            {
                m_errorCode = errCode1;
                // errCode1 is nonzero here, so this always returns false.
                return errCode1 == 0;
            }

            // ErrorCode is overwritten with the login result, so after success it reads 0.
            Int32 errCode2 = NetLicense.HyLoginNet_2((ushort)m_productId);

            errCode2 ^= (ushort)m_productId ^ 0x7CD8;

            m_errorCode = errCode2;
            return errCode2 == 0;
        }

        public override bool CheckLicense()
        {
            // Each check replaces ErrorCode, so it reflects only the most recent operation.
            Int32 errCode = NetLicense.HyCheckNet_2((ushort)m_productId);

            // This uses the same transform as GetLicense, so a check result is zero only when the
            // native return equals the product ID XOR 0x7CD8.
            errCode ^= (ushort)m_productId ^ 0x7CD8;	 
            m_errorCode = errCode;

            return errCode == 0;
        }

        public override void ReleaseLicense()
        {
            // The native return value is discarded, and ErrorCode keeps the value from the
            // previous operation.
            NetLicense.HyLogoutNet_2((ushort)m_productId);
        }
    }

    public class StandaloneLicense : License
    {
        public override bool GetLicense()
        {
            // Success needs Hykey to return (ushort)m_productId ^ 0x76DC. This uses a different
            // constant from the network path, so the two error code spaces differ for the same raw
            // return.
            Int32 errCode = Hardkey.Hykey((int)Hardkey.Commands.HY_LOGIN_COMMAND, (ushort)m_productId);

            //put a key here to make sure Hykey() indeed called.
            errCode ^= (ushort)m_productId ^ 0x76DC;

            m_errorCode = errCode;
            return errCode == 0;
        }

        public override bool CheckLicense()
        {
            // The check uses the same command call and transform as login, with only the command
            // value changed.
            Int32 errCode = Hardkey.Hykey((int)Hardkey.Commands.HY_CHECK_COMMAND, (ushort)m_productId);

            errCode ^= (ushort)m_productId ^ 0x76DC;

            m_errorCode = errCode;
            return errCode == 0;
        }

        /// <summary>
        /// This does nothing, so ErrorCode is unchanged and calling it any number of times has no
        /// effect.
        /// </summary>
        public override void ReleaseLicense()
        {
            //No release mechanism in the ZalvaLia Library for stand-alone dongle.
        }
    }

    public partial class TrialLicense : License
    {
        private string m_licenseCode;

        /// <summary>
        /// The activation code to be used for offline/device-independent activation.
        /// </summary>
        public string LicenseCode
        {
            get { return this.m_licenseCode; }
            set { this.m_licenseCode = value; }
        }
    }
}
