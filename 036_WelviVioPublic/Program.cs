using System;
using System.Windows.Forms;

namespace WelviVio.Public
{
    static class Program
    {
        /// <summary>
        /// 启动设置: the start-up settings window, beside the launcher and its HYRME.ini.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new StartUpSetForm());
        }
    }
}
