using System.Windows.Forms;

namespace WelviVio.Revit.Electric.Common
{
    /// <summary>
    /// 按键：types the keys into the host program's main window, as the user would type a shortcut
    /// (none when the host shows no window).
    /// </summary>
    public static class Press
    {
        public static void Keys(string keys)
        {
            if (WindowHelper.HWndRevit == null)
            {
                return;
            }
            WindowHelper.SendMessageToWndRevit();
            SendKeys.SendWait(keys);
        }
    }
}
