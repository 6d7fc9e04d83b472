using System;
using System.Windows.Forms;

namespace WelviVio.BIM
{
    static class Program
    {
        /// <summary>
        /// 启动程序: shows the start window, which starts the chosen product.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.Run(new MainForm());
        }
    }
}
