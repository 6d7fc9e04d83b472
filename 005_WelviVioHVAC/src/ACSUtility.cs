/*
 * Finds where ACS is installed by reading the local-machine registry, then starts its launcher so
 * that it opens a given Revit file. RunACS is the entry path. IsInatallACS90 fills the shared
 * ACSLocation and ACSRelease. PrepareToStart writes an import Lisp script, lists it in Sys\ACS.RX
 * and sets StartTime in identity.ini to 1. Only then is the executable started. A background
 * thread later writes the saved StartTime back and removes the script entry, using the static
 * waitingTime and ACSLocation set before it. GetCAD separately attaches to a running AutoCAD
 * instance through COM.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using Autodesk.Revit.DB;
using System.ComponentModel;
using Microsoft.Win32;
using Autodesk.AutoCAD.Interop;
using System.Threading;
using WelviVio.LIB;
using System.Windows.Forms;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 发送数据到ACS软件
    /// </summary>
    public class ACSUtility
    {
        //利用ini文件进行读和写
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);//这里是被DllImport限制的，故不能使用泛型T
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        /// <summary>
        /// COM ProgID that GetCAD passes to Marshal.GetActiveObject.
        /// </summary>
        private static string AutoCADID = "AutoCAD.Application.18";
        private static string ACSEXE = "HyAcsStart.exe";
        private static string ACSLocation = @"C:\Program Files\Welvivio\ACS9.0";
        private static string ArxName = "HYRevitToAcs.Arx";
        private static bool HasRevitToACS = false;
        private static string ACSRelease = string.Empty;

        /// <summary>
        /// Set by GetCAD to the attached running AutoCAD instance; it stays null if attaching
        /// fails.
        /// </summary>
        private static AcadApplication AcadApp = null;

        /// <summary>
        /// 是否安装了ACS9.0，在安装路径下检查
        /// </summary>
        /// <param name="errorMessage"></param>
        /// <returns></returns>

        public static bool IsInatallACS90(out string errorMessage)
        {
            errorMessage = "";
            // Overwrites the default initializer with the registry result, so every later path
            // built by RunACS, PrepareToStart and the reset thread points at the installed folder.
            ACSLocation = GetACSLocation();
            if (string.IsNullOrEmpty(ACSLocation))
            {
                errorMessage = "没有安装ACS9.0，不能运行此命令。请安装ACS9.0!";
                return false;
            }
           string path= Path.Combine(ACSLocation, ACSEXE);
            if (!File.Exists(path))
            {
                errorMessage = "没有找到ACS9.0启动程序，不能运行此命令。可能ACS9.0已经被删除，请重新安装ACS9.0!";
                return false;
            }
           
            return true;
        }

        //Check whether there is no data in array.
        private static bool IsNullOrEmpty(string[] strings)
        {
            return strings == null || strings.Length == 0;
        }
        //Get ACS main location
        private static string GetACSLocation()
        {
            RegistryKey AcsLocationKey = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Welvivio\\ACS\\9.0");
            if (AcsLocationKey == null)
            {
                return string.Empty;
            }
            // Each subkey is read in turn and the first one with a non-empty Location wins.
            // ACSRelease comes from that same key, or from the last key opened if no key has a
            // Location.
            string[] TempVersion = AcsLocationKey.GetSubKeyNames();
            if (IsNullOrEmpty(TempVersion))
            {
                return string.Empty;
            }
            foreach (string it in TempVersion)
            {
                RegistryKey TempAcsKey = AcsLocationKey.OpenSubKey(it);
                if (TempAcsKey != null)
                {
                    ACSLocation = (string)TempAcsKey.GetValue("Location", string.Empty);
                    ACSRelease = (string)TempAcsKey.GetValue("Release", string.Empty);
                    if (!string.IsNullOrEmpty(ACSLocation))
                    {
                        return ACSLocation;
                    }
                }
            }
            return string.Empty;
        }
        private static int GetACSCompiledDate()
        {
            if (!string.IsNullOrEmpty(ACSRelease))
            {
                // Keeps the text between the last two dots: Release "9.0.1234.5" becomes
                // "9.0.1234", then "1234", which parses to 1234. ACSRelease itself is overwritten
                // with the trimmed text.
                ACSRelease = ACSRelease.Substring(0, ACSRelease.LastIndexOf("."));
                ACSRelease = ACSRelease.Substring(ACSRelease.LastIndexOf(".") + 1);
                return int.Parse(ACSRelease);
            }
            return 0;
        }

        public static bool StartACS(string rvtFile, out string errorMsg, BackgroundWorker bkWorker = null)
        {
            // Forwards to RunACS; bkWorker is not used.
            return RunACS(rvtFile,out errorMsg);
        }
        public static bool GetCAD(out string errorMsg)
        {
            try
            {
                errorMsg = "";
                // GetActiveObject looks up an already running instance by ProgID. When none is
                // registered it throws, and the catch returns false with the exception message in
                // errorMsg.
                AcadApp = (Autodesk.AutoCAD.Interop.AcadApplication)Marshal.GetActiveObject(AutoCADID);
                return null != AcadApp;
            }
            catch (Exception ex)
            {
                errorMsg = ex.Message;
                return false;
            }
        }
        public static bool RunACS(string rvtFileName, out string errorMsg)
        {
            if (!IsInatallACS90(out errorMsg))
                return false;

                // Has to run before Process.Start, so that the import script and the StartTime
                // value of 1 are already on disk when the launcher starts.
                PrepareToStart(rvtFileName);
                Process.Start(Path.Combine(ACSLocation, ACSEXE));//启动ACS9
                //启动线程以去除下次启动反色问题
                System.Threading.Thread t = new Thread(ReSetACSStartInfo);
                t.Start();
                return true;
        }

        //设置启动选项和启动目录
        #region
        //Start AutoCAD with a RVT file
        static string waitingTime = "15";
        static string lispFile = "Lsp\\Revit.lsp";
        /// <summary>
        /// 使用lisp
        /// </summary>
        /// <param name="revitFileName"></param>
        /// <returns></returns>
        private static bool PrepareToStart(string revitFileName)
        {
            // Doubles each backslash because the path goes into a Lisp string literal, e.g.
            // C:\a\b.rvt is written as C:\\a\\b.rvt.
            string revitFile = revitFileName.Replace("\\", "\\\\");
            string[] acsLispContent = 
			{
				"(#ktas \"" + "HYRevitToACS" + "\")",
				"(RevitImport \"" +revitFile + "\")"
			};
            // Overwrites the script on every start, using the system default ANSI code page.
            File.WriteAllLines(Path.Combine(ACSLocation, lispFile), acsLispContent, System.Text.Encoding.Default);
            string acsLostLispPath = Path.Combine(ACSLocation, "Sys\\ACS.RX");
            bool isExistLisp = false;
            string[] datas = File.ReadAllLines(acsLostLispPath);

            foreach (string data in datas)
            {
                // A case-insensitive whole-line match keeps the script path from being appended to
                // ACS.RX a second time.
                if (string.Compare(data, lispFile, true) == 0)
                {
                    isExistLisp = true;
                    break;
                }
            }
            if (!isExistLisp)
            {
                File.AppendAllText(acsLostLispPath, "\n" + lispFile, System.Text.Encoding.Default);
            }
            string configPath = Path.Combine(ACSLocation, "identity.ini");
            // Saves the current StartTime in the shared waitingTime so that ReSetACSStartInfo can
            // restore it. The fallback is "15" when the key is absent or empty.
            waitingTime = GetSetting("StartCadSet", "StartTime", "15", configPath);
           
            WritePrivateProfileString("StartCadSet", "StartTime", "1", configPath);

            return true;
        }
        //此线程的目的是消除查看界面应用样式的变化
        private static void ReSetACSStartInfo()
        {
            // Waits 500 ms after the launch before restoring StartTime, then waits another 60 s
            // before it takes the script entry back out of ACS.RX.
            System.Threading.Thread.Sleep(500);
            string configPath = Path.Combine(ACSLocation, "identity.ini");
        
            WritePrivateProfileString("StartCadSet", "StartTime", waitingTime, configPath);
            System.Threading.Thread.Sleep(60000);

            string acsLostLispPath = Path.Combine(ACSLocation, "Sys\\ACS.RX");
            string datas = File.ReadAllText(acsLostLispPath, Encoding.Default);
            // Removes every occurrence of the script path, and TrimEnd drops the newline that
            // PrepareToStart added in front of it.
            datas = datas.Replace(lispFile, string.Empty).TrimEnd();
            File.WriteAllText(acsLostLispPath, datas, Encoding.Default);
        }
        public static string GetSetting(string section, string key, string def,string filePath)
        {
            string val = def;
            int bufferSize = 255;
            StringBuilder temp = new StringBuilder(bufferSize);
            // The native call gets an empty default, so a missing key and an empty value both
            // return 0 characters and fall back to def. Values longer than the 255-character
            // buffer are cut off.
            if (0 < GetPrivateProfileString(section, key, "", temp, bufferSize, filePath))
            {
                val = temp.ToString();
            }
            return val;
        }
        private static string GetArxFileName()
        {
            string arxFileName = ArxName;
            // A parsed release number above the fixed threshold returns the bare ArxName.
            // Otherwise the OS bitness picks the 64-bit or 32-bit copy under the product install
            // folder.
            int compliedDate = GetACSCompiledDate();
            if (compliedDate > 20121112)
                return arxFileName;
            if (Environment.Is64BitOperatingSystem)
                arxFileName = Path.Combine(WelviVio.LIB.Product.InstallLocation, @"Tools\64bit", ArxName);
            else
                arxFileName = Path.Combine(WelviVio.LIB.Product.InstallLocation, @"Tools\32bit", ArxName);
            return arxFileName;
        }
        #endregion
    }
}
