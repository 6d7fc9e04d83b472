/*
 * Finds, starts and signals the external HCLoad program. IsInatallHCLoad70 gets the install folder
 * from the registry, or from a folder picker when that fails, and stores the full executable path
 * in HCLoadExeFile; StartHCLoad needs that field set first. SendMessageToReadGbxml writes a file
 * name to an ini file next to the running program, then posts a custom window message, so the name
 * and the signal travel separately. The registry helpers read and write the install Location under
 * a version subkey taken from the product configuration.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;
using WelviVio.LIB;
using System.Windows.Forms;
using Microsoft.Win32;

namespace WelviVio.HCLoad
{
    public static class HCLoadUtility
    {
        /// <summary>
        /// Posted by SendMessageToReadGbxml with both parameters zero, so it carries no data
        /// itself.
        /// </summary>
        private const int WM_GBXML = 0xBFFF;
        /// <summary>
        /// Relative to the install folder; joined with it to form HCLoadExeFile.
        /// </summary>
        private static string HCLoadEXE = @"Sys\R17\HCLoad.exe";
        private static string HCLoadRelease = string.Empty;

        /// <summary>
        /// Null until IsInatallHCLoad70 sets it; with it unset, Start throws inside StartHCLoad and
        /// null is returned.
        /// </summary>
        public static string HCLoadExeFile;


        /// <summary>
        /// 向HCLoad发送命令
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "PostMessage", CharSet = CharSet.Unicode)]
        public static extern IntPtr PostMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

       
        /// <summary>
        /// 确认HCload当前是否打开，如果打开则返回Process， 如果没有打开返回null
        /// </summary>
        /// <returns></returns>
        public static System.Diagnostics.Process GetHCloadProcess()
        {
            // Matched by process name without extension; when several instances run, only the
            // first is used.
            System.Diagnostics.Process[] processes = System.Diagnostics.Process.GetProcessesByName("HCLoad");
            if (processes == null || processes.Length == 0) return null;

            System.Diagnostics.Process process = processes[0];
            if (process.HasExited)
                process.Start();

            return process;
        }


        /// <summary>
        /// 启动HCLoad主程序， 如果fileName为空，只启动软件，如果文件名不为空， 同时打开指定文件名
        /// </summary>
        /// <param name="fileName"></param>
        public static System.Diagnostics.Process StartHCLoad(string fileName)
        {
            try
            {
                System.Diagnostics.Process pro = new System.Diagnostics.Process();
                pro.StartInfo.FileName = HCLoadUtility.HCLoadExeFile;
                // The path is quoted so a path with spaces stays one argument; a missing file
                // starts the program with no argument.
                if (System.IO.File.Exists(fileName))
                {
                    pro.StartInfo.Arguments = "\"" + fileName + "\"";
                }

                pro.Start();
                return pro;
            }

            catch
            {
                // Any start failure, including an unset HCLoadExeFile, is reported as null.
                return null;
            }
        }


        /// <summary>
        /// 向HCLoad里面发送消息，用于读取GBXML文件
        /// </summary>
        /// <param name="fileName"></param>
        public static void SendMessageToReadGbxml(System.Diagnostics.Process process, string fileName)
        {
            if (process == null) return ;

            // write file in ini file
            string filePath = process.MainModule.FileName;
            // For X\Sys\R17\HCLoad.exe, the two GetDirectoryName calls climb to X\Sys, so the ini
            // file is X\Sys\HCLoad.ini.
            string destDir = Path.GetDirectoryName(Path.GetDirectoryName(filePath));
            destDir = Path.Combine(destDir, "HCLoad.ini");
            // Written before the post because the message itself carries no file name.
            IniHelper.WriteSetting("GBXML", "FileName", fileName, destDir);

            // send message
            PostMessage(process.MainWindowHandle, WM_GBXML,  IntPtr.Zero,  IntPtr.Zero);
        }

        /// <summary>
        /// 确认本机上是否安装了HCLoad 7.0， 如果没有安装， 则返回false， 如果安装了返回true
        /// </summary>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        public static bool IsInatallHCLoad70(out string errorMessage)
        {
            #region 确认本机已经安装HCLoad 7.0
            errorMessage = "";
            string hcloadLocation = GetRegistryHCLoadLocation(); // 通过注册表确认安装路径

            // 如果没有能够自动到安装文件， 调用FolderBrower选择文件路径
            if (string.IsNullOrEmpty(hcloadLocation)
                && !ManualSelectLocation(ref hcloadLocation)) // 手工选择没有选择文件夹
            {
                errorMessage = "没有安装HCLoad7.0，不能运行!";
                return false;
            }

            // 确认 HCLoad.exe 是否存在            
            HCLoadUtility.HCLoadExeFile = Path.Combine(hcloadLocation, HCLoadEXE);
            // A folder chosen by hand is checked here again; on failure HCLoadExeFile still holds
            // the missing path.
            if (!File.Exists(HCLoadUtility.HCLoadExeFile))
            {
                errorMessage = HCLoadExeFile + "没有找到HCLoad7.0启动程序，不能运行此命令。  ";
                return false;
            }

            #endregion

            return true;
        }


        /// <summary>
        /// 如果注册表里面没有读到安装位置，
        /// 调用手工选择功能设置工资夹
        /// </summary>
        /// <param name="hcloadlocation"></param>
        /// <returns></returns>
        private static bool ManualSelectLocation(ref string hcloadlocation)
        {
            FolderBrowserDialog fd = new FolderBrowserDialog();
            fd.Description = "请选择负荷计算软件的安装路径";
            // Cancelling returns false, which IsInatallHCLoad70 reports as not installed.
            if (fd.ShowDialog() != DialogResult.OK)
            {
                return false;
            }

            hcloadlocation = fd.SelectedPath;
            string  exefile = Path.Combine(hcloadlocation, HCLoadEXE);
            if (!File.Exists(exefile))
            {
                MessageBox.Show("没有找到HCLoad7.0启动程序, 请重新选择");
                // The dialog is shown again through a recursive call until a folder containing the
                // program is chosen or the user cancels.
                ManualSelectLocation(ref hcloadlocation);
            }
            else
            {
                // A valid manual choice is stored in the registry so later runs find it there.
                SaveRegistryHCLoadLocation(hcloadlocation);
            }

            return true;
        }


        # region 和注册表有关的操作

        private static bool IsNullOrEmpty(string[] strings) { return strings == null || strings.Length == 0; }

        //// 通过HCLoad版本号获取注册表信息
        private static string GetRegistryHCLoadLocation()
        {
            // Used when the config file has no HCLoad/Version setting.
            string defaultVer = "7.0\\HcLoad-214";
            // HC version
           string ver = IniHelper.GetSetting("HCLoad", "Version", Product.ConfigFileName, defaultVer);

           string hc7reg32 = @"SOFTWARE\Wow6432Node\Welvivio\HcLoad\" + ver;
           string hc7reg = @"SOFTWARE\Welvivio\HcLoad\" + ver;
            string location = string.Empty;

            // The Wow6432Node path is tried first; the plain SOFTWARE path is used when that key
            // is missing or has no Location.
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(hc7reg32))
            {
                if (key != null)
                {
                    location = (string)key.GetValue("Location", string.Empty);
                }

                if (string.IsNullOrEmpty(location))
                {
                    RegistryKey key1 = Registry.LocalMachine.OpenSubKey(hc7reg);
                    if (key1 != null)
                    {
                        location = (string)key1.GetValue("Location", string.Empty);
                    }                
                }
            }

            // An empty string means neither key held a Location.
            return location;
        }//GetRegistryHCLoadLocation


        //SaveRegistryHCLoadLocation
        private static void SaveRegistryHCLoadLocation(string location)
        {
            if (string.IsNullOrEmpty(location))
                return;

            //// 如果发现路径为
            //// SOFTWARE\Wow6432Node\Welvivio\HcLoad\7.0\HcLoad-214
            string defaultVer = "7.0\\HcLoad-214";
            // HC version
            string ver = IniHelper.GetSetting("HCLoad", "Version", Product.ConfigFileName, defaultVer);
            string hc7reg32 = @"SOFTWARE\Wow6432Node\Welvivio\HcLoad\" + ver;

            // Only the Wow6432Node key is updated, and only if it already exists; opening HKLM for
            // writing can throw when the process lacks permission.
            RegistryKey key = Registry.LocalMachine.OpenSubKey(hc7reg32, true);
            if (key == null)
                return;
            key.SetValue("Location", location);
            key.Close();
        }

        #endregion

        /// <summary>
        /// Returns the second-to-last dot-separated field of HCLoadRelease as an int: "1.2.3.4.5.6"
        /// becomes "1.2.3.4.5", then "5". An empty value returns 0. The field itself is overwritten
        /// along the way.
        /// </summary>
        private static int GetHCLoadCompiledDate()
        {
           // 7.0.0.0.20120316.2640
            if (!string.IsNullOrEmpty(HCLoadRelease))
            {
                HCLoadRelease = HCLoadRelease.Substring(0, HCLoadRelease.LastIndexOf("."));
                HCLoadRelease = HCLoadRelease.Substring(HCLoadRelease.LastIndexOf(".") + 1);
                return int.Parse(HCLoadRelease);
            }

            return 0;
        }
    }
}
