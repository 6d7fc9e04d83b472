using System.Runtime.InteropServices;

        /// <summary>
        /// The product ID passed to these calls is 16 bits wide, and every call returns a 16-bit
        /// status except logout.
        /// </summary>
        public class NetLicense
	{
		[DllImport("ZalvaLiaLib.dll")]
		public static extern ushort HyTestNet_2(ushort productId);
        
        [DllImport("ZalvaLiaLib.dll")]
        public static extern ushort HyLoginNet_2(ushort productId);

        [DllImport("ZalvaLiaLib.dll")]
        public static extern ushort HyCheckNet_2(ushort productId);

        [DllImport("ZalvaLiaLib.dll")]
        public static extern void HyLogoutNet_2(ushort productId);
	}

	public class Hardkey
	{
        /// <summary>
        /// These values travel to Hykey as int, so they must match the native command numbers
        /// exactly.
        /// </summary>
        public enum Commands : int
        {
            HY_LOGIN_COMMAND = 26231,
            HY_CHECK_COMMAND = 12903
        }

		[DllImport("ZalvaLiaLib.dll")]
        public static extern ushort Hykey(int usCommand, ushort productId);
    }

	/// <summary>
	/// The trial licence calls: an offline activation code is handed to the library, which then
	/// grants, checks and reports the trial. Every call returns a 16-bit status except logout;
	/// 0 is success.
	/// </summary>
	public class TrialKey
	{
		[DllImport("ZalvaLiaLib.dll", CharSet = CharSet.Ansi)]
		public static extern ushort HyTrialUpdate_2(ushort productId, string licenseCode);

		[DllImport("ZalvaLiaLib.dll")]
		public static extern ushort HyTrialLogin_2(ushort productId);

		[DllImport("ZalvaLiaLib.dll")]
		public static extern ushort HyTrialCheck_2(ushort productId);

		[DllImport("ZalvaLiaLib.dll")]
		public static extern void HyTrialLogout_2(ushort productId);

		[DllImport("ZalvaLiaLib.dll")]
		public static extern ushort HyTrialStatus_2(ushort productId, out int executionCounter, out int hasExecutionLimit,
			out int hasExpirationDateLimit, out long lastKnownTicks);
	}
