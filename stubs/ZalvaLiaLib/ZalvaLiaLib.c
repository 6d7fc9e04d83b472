/* Stand-in for the native licence library ZalvaLiaLib.dll (017 ZalvaLiaLib.cs, TrialLicense.cs).
   There is no licence server or dongle here: every call refuses. */
#define REFUSED 0xFFFF

unsigned short HyTestNet_2(unsigned short productId) { return REFUSED; }
unsigned short HyLoginNet_2(unsigned short productId) { return REFUSED; }
unsigned short HyCheckNet_2(unsigned short productId) { return REFUSED; }
void HyLogoutNet_2(unsigned short productId) { }
unsigned short Hykey(int command, unsigned short productId) { return REFUSED; }

unsigned short HyTrialUpdate_2(unsigned short productId, const char *licenseCode) { return REFUSED; }
unsigned short HyTrialLogin_2(unsigned short productId) { return REFUSED; }
unsigned short HyTrialCheck_2(unsigned short productId) { return REFUSED; }
void HyTrialLogout_2(unsigned short productId) { }
unsigned short HyTrialStatus_2(unsigned short productId, int *executionCounter, int *hasExecutionLimit,
                               int *hasExpirationDateLimit, long long *lastKnownTicks)
{
    *executionCounter = 0;
    *hasExecutionLimit = 0;
    *hasExpirationDateLimit = 0;
    *lastKnownTicks = 0;
    return REFUSED;
}
