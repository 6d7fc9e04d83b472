/*
 * Static helpers for the plug-in: tolerance-based double comparison, digit checks and parsing,
 * array sums and maxima, paths under the install folder, INI reads and writes through the Win32
 * profile API, mapping load-object types to construction types, and loading project files.
 * InstallDirectory is computed once from the executing assembly and cached; the data, help and
 * parameter file paths build on it, with IsEnglish choosing the language variant. LoadHclxFile
 * runs TransformFile, which calls the bundled Tools\zlib.exe to write a temp file, then has
 * DataBase.LoadXMLFile read that file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using WelviVio.HCLoad.XmlData;
using WelviVio.Revit;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB;
using WelviVio.HCLoad.Properties;

namespace WelviVio.HCLoad.Utils
{
    public static class HcUtils
    {
        /// <summary>
        /// Absolute tolerance for DoubleEquals and IsZero: 0.0005 counts as zero, 0.002 does not.
        /// </summary>
        static double dZeroPrec = 0.001;

        /// <summary>
        /// The ini file reader API
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key,
            string def, StringBuilder retVal, int size, string filePath);
        /// <summary>
        /// The INI file writer API
        /// </summary>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString
            (string lpApplicationName,string lpKeyName, string lpString,string lpFileName);

        /// <summary>
        /// The tolerance is absolute, not relative, so large values equal only when they differ by
        /// less than 0.001.
        /// </summary>
        public static bool DoubleEquals(double x, double y) { return Math.Abs(x - y) < dZeroPrec; }
        public static bool IsZero(this double x) { return Math.Abs(x) < dZeroPrec; }
        public static bool IsNum(this string pstr)
        {
            if (string.IsNullOrEmpty(pstr)) { return false; }

            // Only unsigned digit strings match: "12" passes, while "-1", "1.5" and " 12" fail.
            Regex regex = new Regex("^(\\d+)$");
            return regex.IsMatch(pstr);
        }
        public static int ToInt(string str)
        {
            if (string.IsNullOrEmpty(str)) { return 0; }

            // int.Parse throws on text that is not a number or is out of range; only null or empty
            // maps to 0.
            return int.Parse(str);
        }

        public static double[] Sum(double[] ary1, double[] ary2)
        {
            int nCount1 = ary1.Length;
            int nCount2 = ary2.Length;
            // The result is as long as the shorter input: lengths 3 and 5 give 3 sums, and the
            // longer array's tail is dropped.
            int nCount = (nCount1 > nCount2) ? nCount2 : nCount1;

            double[] ary = new double[nCount];
            for (int i = 0; i < nCount; i++)
            {
                ary[i] = ary1[i] + ary2[i];
            }

            return ary;
        }
        public static double GetMaxValue(double[] aryDoubles)
        {
            // An empty array throws IndexOutOfRangeException here.
            double max = aryDoubles[0];

            foreach (double x in aryDoubles)
            {
                double y = (double)x;
                if (y > max) { max = y; }
            }

            return max;
        }

        /// <summary>
        /// Only a strictly greater value moves the index, so the first maximum wins: {2,5,5} gives
        /// 1; an empty array gives 0.
        /// </summary>
        public static int GetMaxValueIndex(double[] aryDoubles)
        {
            int index = 0;
            for (int i = 1; i < aryDoubles.Length; i++)
            {
                if (aryDoubles[i] > aryDoubles[index])
                {
                    index = i;
                }
            }

            return index;
        }
        public static string ConstructFileFilter(String sFileExternsion)
        {
            // For "xml" this gives "xml files (*.xml)|*.xml|All files (*.*)|*.*", the filter
            // format file dialogs use.
            return sFileExternsion + " files (*." + sFileExternsion + ")|*." + sFileExternsion + "|All files (*.*)|*.*";
        }

        public static string GetLocalLanguage()
        {
            const int CAPTION_LENGTH = 255;
            StringBuilder pRetValue = new StringBuilder(CAPTION_LENGTH);
            // Reads Options/Language from Data\HCLoad.ini under the install folder; a missing key
            // gives the empty default.
            int rvalue = GetPrivateProfileString("Options", "Language",
                "", pRetValue, CAPTION_LENGTH, InstallDirectory + "\\Data\\HCLoad.ini");

            if (rvalue < 0) { return ""; }

            return pRetValue.ToString();
        }

        #region
        public static string InstallDirectory
        {
            get
            {
                // An empty string marks the value as not yet computed; after the first call the
                // cached path is returned.
                if (m_sInstallDirectory.Length == 0)
                {
                    // Full path of the assembly
                    string location = Assembly.GetExecutingAssembly().Location;

                    // parent directory of the application\Binaries folder
                    location = Path.GetDirectoryName(location);
                    // Two levels up from the assembly: for X\Bin\plugin.dll, location becomes
                    // X\Bin and then X.
                    m_sInstallDirectory = Path.GetDirectoryName(location);
                }

                return m_sInstallDirectory;
            }
        }//

        private static string
		m_sInstallDirectory = "";
        #endregion


        #region shared parameters file
        private static bool m_bIsEnglish = false;
        public static bool IsEnglish { get { return m_bIsEnglish; } set { m_bIsEnglish = value; } }
        
        
        static string sWelviVioSharedParametersFile_En = @"WelviVio Shared Parameters_EN.txt";
        static string sWelviVioSharedParametersFile_Cn = @"WelviVio Shared Parameters_CN.txt";
        public static string SharedParametersFile
        {
            get
            {
                // IsEnglish chooses the _EN file, otherwise the _CN file; the help file below
                // follows the same rule.
                string sWelviVioSharedParametersFile = (IsEnglish)
                    ? sWelviVioSharedParametersFile_En
                    : sWelviVioSharedParametersFile_Cn;
                return InstallDirectory + "\\Data\\" + sWelviVioSharedParametersFile;
            }
        }

        static string sWelviVioSpaceParametersFile = @"WelviVio Space Parameters.xml";
        public static string SpaceParametersFile
        {
            get
            {
                return InstallDirectory + "\\Data\\" + sWelviVioSpaceParametersFile;
            }
        }
        #endregion

        #region trsnform file(hcx to hcc)
        static bool TransformFile(String sSourceFilename, String sTargetFilename)
        {
            try
            {
                string sZlibExe = InstallDirectory + "\\Tools\\zlib.exe";
                // Both paths are quoted so spaces in temp or source paths do not split the
                // arguments.
                string argument = String.Format("\"{0}\" \"{1}\"", sSourceFilename, sTargetFilename);

                Process pProc = new Process();
                ProcessStartInfo pInfo = new ProcessStartInfo(sZlibExe, argument);

                // CREATE_NO_WINDOW
                // This ProcessStartInfo specifies that the console window not shown.
                pInfo.WindowStyle = ProcessWindowStyle.Hidden;

                // A child process started to run *.cmd or *.bat file
                // should be allowed to create no window also.
                // Setting pProc.StartInfo.CreateNoWindow to true does the trick.
                pProc.StartInfo = pInfo;
                pProc.StartInfo.CreateNoWindow = true;
                // CreateNoWindow takes effect only with UseShellExecute off, so the tool runs with
                // no console window.
                pProc.StartInfo.UseShellExecute = false;
                pProc.Start();

                // wait the process end
                pProc.WaitForExit();
                // WaitForExit blocks until the tool ends, so reaching this line means the process
                // has ended.
                return pProc.HasExited;
            }
            catch(Exception e)
            {
                // Any failure, such as a missing zlib.exe, falls through to return false.
                String err = e.Message;
            }
            return false;
        }

        public static bool LoadHclxFile(String sHclxFile, ref DataBase db)
        {
            // get temp filename
            string sTempHccFilename = System.IO.Path.GetTempFileName();

            // GetTempFileName creates an empty temp file for the tool to write into; a failure
            // shows a resource message.
            if (!TransformFile(sHclxFile, sTempHccFilename))
            {
                MessageBox.Show(Resources.Error_Transfrom_Failed);
                return false;
            }

            if (!db.LoadXMLFile(sTempHccFilename))
            {
                MessageBox.Show(Resources.Error_LoadFile_Failed);
                return false;
            }

            // The temp file is deleted once its content has been loaded into db.
            System.IO.File.Delete(sTempHccFilename);

            return true;
        }//LoadHccXMLFile

        #endregion

        #region Help file
        static String sHcHelpFileName_En = "HCLoad_EN.chm";
        static String sHcHelpFileName_Cn = "HCLoad_CN.chm";
        public static string HelpFile
        {
            get
            {
                string sHcHelpFileName = (IsEnglish)
                    ? sHcHelpFileName_En
                    : sHcHelpFileName_Cn;
                return InstallDirectory + "\\Help\\" + sHcHelpFileName;
            }
        }
        public static bool ShowHelp()
        {
            // Opens the .chm with its associated viewer; a missing file makes Process.Start throw
            // instead of returning false.
            Process.Start(HelpFile); return true;
        }
        #endregion


        #region INI file operation
        /// <summary>
        /// Write value to ini file 
        /// </summary>
        /// <param name="section">the name of section, it's a keyword </param>
        /// <param name="key">the name of setting value,it's a key </param>
        /// <param name="value">setting value </param>
        /// <returns></returns>
        public static long WriteIniKey(string section, string key, 
            string value, String sFileName)
        {
            // A blank or whitespace-only section, key or value writes nothing and returns 0; a
            // null argument throws on Trim.
            if (section.Trim().Length<=0 || key.Trim().Length<=0 || value.Trim().Length<=0) return 0;
            return WritePrivateProfileString(section, key, value, sFileName);
        }
        #endregion


        #region ServicePack

        public static bool OpenHcLoadSPURL()
        {
            const int CAPTION_LENGTH = 255;

            StringBuilder pRetValue = new StringBuilder(CAPTION_LENGTH);

            int rvalue = GetPrivateProfileString("ServicePack", "URL", "",
                pRetValue, CAPTION_LENGTH, InstallDirectory + "\\Data\\HCLoad.ini");

            // An empty value counts as failure, so only a non-empty URL reaches Process.Start.
            bool bSuccessed = (rvalue > 0);
            if (!bSuccessed) { return false; }

            string url = pRetValue.ToString();
            // The URL is handed to the shell, which opens it with the default handler.
            Process.Start(url);
            
            return bSuccessed;
        }
        #endregion

        public static ConstructionType ToConstructionType(HcObjectType hcot)
        {
            // kRoof is also the result for any object type not listed below.
            ConstructionType ct = ConstructionType.kRoof;
            switch (hcot)
            {
                case HcObjectType.hotRoof: ct = ConstructionType.kRoof; break;
                case HcObjectType.hotEwall: ct = ConstructionType.kWallEast; break;
                // Both south wall types map to kWallSouth.
                case HcObjectType.hotSwall: case HcObjectType.hotMswall: ct = ConstructionType.kWallSouth; break;
                case HcObjectType.hotWwall: ct = ConstructionType.kWallWest; break;
                case HcObjectType.hotNwall: ct = ConstructionType.kWallNorth; break;
                case HcObjectType.hotInWall: ct = ConstructionType.kPartition; break;
                case HcObjectType.hotWindow: ct = ConstructionType.kWindow; break;
                // hotSkyLightWin and hotUnderGroupWin both map to kSkylight.
                case HcObjectType.hotSkyLightWin: case HcObjectType.hotUnderGroupWin: ct = ConstructionType.kSkylight; break;
            }//switch

            return ct;
        }//ToConstructionType

        public static string ToConstructionTypeStr(HcObjectType hcot)
        {
            ConstructionType ct = ToConstructionType(hcot);
            // Gives the enum name, e.g. kWallEast for hotEwall; SaveConstructionChanges writes it
            // as the surfaceType attribute.
            return ct.ToString();
        }//ToConstructionTypeStr

            
        /// <summary>
        /// Get Linked Project Type
        /// </summary>
        /// <param name="elemt"></param>
        /// <returns></returns>
        public static String GetObjectTypeString(this Element elemt)
        {
          // getting type
          ElementId idType = elemt.GetTypeId();
          Element type = elemt.Document.GetElementById(idType);
          // When the type lookup gives null, an empty string is returned.
          if (type != null)
              return type.Name;

            return string.Empty;
        }//GetObjecType

    }


}
