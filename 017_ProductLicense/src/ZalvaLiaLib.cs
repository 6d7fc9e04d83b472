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
