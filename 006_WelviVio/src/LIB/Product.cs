/*
 * Static source of the application's folders, file paths and product settings. Folders come from
 * the executing assembly's location, and settings come from an INI file in that location's parent
 * folder. Most paths are worked out on first use and cached in static fields, so later INI changes
 * are not seen by those values. Init should run before the user files are used: it creates the
 * working and User folders, copies the shipped data files into them when missing, and creates the
 * user configuration file. Product settings are read and written through IniHelper in one INI
 * section, and the type and counter values are clamped to valid ranges.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace WelviVio.LIB
{
	/// <summary>
	/// this function can get the par of the software , such as locaton , version,builder version etc 
	/// </summary>
	public static class Product
	{
		/// <summary>
		/// INI section used by all product-level reads and writes below.
		/// </summary>
		private const string m_ProductSection = "Product";
		
		private static string installLocation;		//安装路径
		
		private static string binLocation;			//二进制文件所在的位置
		
		private static string workingLocation;		//工作路径（用户选择自定义的工作路径）
		
		private static string userConfigFileName;	//用户配置文件名
		
		//	私有变量
		private static string m_userConfigFile;
		
		//数据源
		private static string m_DataSourceFilename = String.Empty;
		private static string m_userDataSourceFile;
		
		//共享参数文件
		private static string m_userSharedParametersFile;

        /// <summary>
        /// The cached paths start as empty or null, and most getters test with IsNullOrEmpty, so
        /// each is computed on first access. installLocation is left null because its getter tests
        /// only for null.
        /// </summary>
        static Product()
        {
            binLocation = String.Empty;
            workingLocation = String.Empty;
            userConfigFileName = null;
        }

        /// <summary>
        /// Get install location
        /// </summary>
        public static string InstallLocation
        {
            get
            {
                // Only a null check is made, so an empty result is cached too. For example, an
                // assembly in C:\App\bin gives BinLocation C:\App\bin and InstallLocation C:\App.
                if (installLocation == null)
                {
                    installLocation = Path.GetDirectoryName(BinLocation);
                }
                return installLocation;
            }
        }

        /// <summary>
        /// Get the binaries location
        /// </summary>
        public static string BinLocation
        {
            get
            {
                if (String.IsNullOrEmpty(binLocation))
                {
                    // This is the file path of the assembly that contains this code; the next line
                    // reduces it to its folder.
                    binLocation = Assembly.GetExecutingAssembly().Location;
                    binLocation = Path.GetDirectoryName(binLocation);
                }
                return binLocation;
            }
        }

        /// <summary>
        /// 数据所在路径，一般位于路径 InstallLocation\Data 下
        /// </summary>
        public static string DataLocation
        {
            get
            {
                // Not cached, but cheap, since it builds on the cached InstallLocation.
                return Path.Combine(InstallLocation, "Data");
            }
        }

        /// <summary>
        /// 资源目录所在路径，一般位于路径 InstallLocation\Res 下
        /// </summary>
        public static string ResLocation
        {
            get
            {
                return Path.Combine(InstallLocation, "Res");
            }
        }

        /// <summary>
        /// INI配置文件
        /// </summary>
        public static string ConfigFileName
        {
            get
            {
                // The INI file sits in the install folder, one level above the binaries.
                return Path.Combine(InstallLocation, "HYRME.ini");
            }
        }

        /// <summary>
        /// 工作文件夹，即用户自定义的选定的工作文件夹位置
        /// </summary>
        public static string WorkingLocation
        {
            get
            {
                // Read once and cached.
                if (String.IsNullOrEmpty(workingLocation))
                {
                    // When the key is missing, the value is empty and Path.Combine returns
                    // InstallLocation unchanged, so the working folder falls back to the install
                    // folder.
                    string configLocation = IniHelper.GetSetting("System", "WorkingLocation", ConfigFileName, "");
                    // Environment variables in the INI value are expanded, e.g. %APPDATA%\Work
                    // becomes the full profile path; a relative value is a folder of the install
                    // folder.
                    workingLocation = Path.Combine(InstallLocation, Environment.ExpandEnvironmentVariables(configLocation));
                }
                return workingLocation;
            }
        }

        /// <summary>
        /// 用户数据文件夹，用于保存用户的数据，放在数据目录
        /// </summary>
        public static string UserDataLocation
        {
            get
            {
                return Path.Combine(WorkingLocation, "User");
            }
        }

        #region 用户配置文件
        /// <summary>
        /// 用户配置文件的名
        /// </summary>
        public static string UserConfigFileName
        {
            get
            {
                // An empty value from the INI is not kept as a real name, so the file is read
                // again on every access until the key has a value.
                if (String.IsNullOrEmpty(userConfigFileName))
                {
                    string config = IniHelper.GetSetting("Data", "UserConfigFileName", ConfigFileName, "");
                    userConfigFileName = config;
                }
                return userConfigFileName;
            }
        }

        /// <summary>
        /// 保存在用户目录下的配置文件，放在数据目录下
        /// </summary>
        public static string UserConfigFile
        {
            get
            {
                if (string.IsNullOrEmpty(m_userConfigFile))
                {
                    // If the name is empty, Path.Combine yields the User folder itself, and that
                    // folder path is cached as the file.
                    m_userConfigFile = Path.Combine(UserDataLocation, UserConfigFileName);
                }
                return m_userConfigFile;
            }
        }
        #endregion

        #region 数据源文件
        /// <summary>
        /// 数据源文件名
        /// </summary>
        public static string DataSourceFileName
        {
            get
            {
                // Same pattern as UserConfigFileName: an empty value leads to another INI read on
                // the next access.
                if (string.IsNullOrEmpty(m_DataSourceFilename))
                {
                    string config = IniHelper.GetSetting("Data", "DataSourceFileName", ConfigFileName, "");
                    m_DataSourceFilename = config;
                }
                return m_DataSourceFilename;
            }
        }

        /// <summary>
        /// 保存在用户目录下的数据源文件，放在数据目录下
        /// </summary>
        public static string UserDataSourceFile
        {
            get
            {
                if (string.IsNullOrEmpty(m_userDataSourceFile))
                {
                    // Same cached combination as UserConfigFile; an empty file name caches the
                    // User folder path.
                    m_userDataSourceFile = Path.Combine(UserDataLocation, DataSourceFileName);
                }

                return m_userDataSourceFile;
            }
        }
        #endregion

        #region 共享参数
        /// <summary>
        /// 共享参数文件名
        /// </summary>
        public static string SharedParametersFileName
        {
            get
            {
                // Unlike the other file names, this one is not cached and is read from the INI on
                // each access.
                string config = IniHelper.GetSetting("Data", "SharedParametersFileName", ConfigFileName, "");
                return config;
            }
        }

        /// <summary>
        /// 用户自定义共享参数文件，放在数据目录下
        /// </summary>
        public static string UserSharedParametersFile
        {
            get
            {
                if (string.IsNullOrEmpty(m_userSharedParametersFile))
                {
                    // The combined path is cached, so a later change to SharedParametersFileName
                    // is not reflected here.
                    m_userSharedParametersFile = Path.Combine(UserDataLocation, SharedParametersFileName);
                }
                return m_userSharedParametersFile;
            }
        }
        #endregion

        /// <summary>
        /// Init product information 
        /// </summary>
        public static bool Init()
        {
        	// Directory.CreateDirectory also creates any missing parent folders.
        	if (!Directory.Exists(WorkingLocation))
			{
				Directory.CreateDirectory(WorkingLocation);
			}
        	
        	if (!Directory.Exists(UserDataLocation))
			{
				Directory.CreateDirectory(UserDataLocation);
			}
        	
			//复制数据源文件
        	if (!File.Exists(Path.Combine(UserDataLocation, DataSourceFileName)))
			{
				// The shipped copy in the Data folder is copied only when the user copy is
				// missing, so existing user files are never overwritten. File.Copy throws if the
				// source file does not exist.
				File.Copy(Path.Combine(DataLocation, DataSourceFileName), Path.Combine(UserDataLocation, DataSourceFileName));
			}
        	
			//复制共享参数文件
        	if (!File.Exists(Path.Combine(UserDataLocation, SharedParametersFileName)))
			{
				// Same copy-if-missing rule for the shared parameters file.
				File.Copy(Path.Combine(DataLocation, SharedParametersFileName), Path.Combine(UserDataLocation, SharedParametersFileName));
			}
			
			//创建用户配置文件
            CreateUserConfigFile();
            
            // Always true; failures show up as exceptions from the file and folder calls above.
            return true;
        }

        /// <summary>
        /// 创建用户配置文件
        /// </summary>
        public static void CreateUserConfigFile()
        {
            // Writes an XML document with only an empty root element. The User folder must already
            // exist, which Init ensures beforehand; called earlier, the save would fail.
            if (!File.Exists(UserConfigFile))
            {
                XElement root = new XElement("HYUserConfig");
                root.Save(UserConfigFile);
            }
        }

        /// <summary>
        /// Get software full name
        /// </summary>
        public static string GetSoftWareName()
        {
        	// The third argument is the fallback used when the INI has no Name key.
        	string softname = IniHelper.GetSetting(m_ProductSection, "Name", ConfigFileName, "鸿业MEP for Revit"); 
            return softname;
        }

        /// <summary>
        /// Get software 2 letter version eg.2.0
        /// </summary>
        public static string GetSoftWareVer()
        {
        	string softver = IniHelper.GetSetting(m_ProductSection, "Version", ConfigFileName, "2.0");
            return softver;
        }

        /// <summary>
        /// Get software 4 letter build version eg.2.0.0.0
        /// </summary>
        public static string GetSoftWareBuildVer()
        {
            string buildver = IniHelper.GetSetting(m_ProductSection, "BuildVersion", ConfigFileName, "2.0.0.0");
            return buildver;
        }

        /// <summary>
        /// Get software type, 1 full ,2 trila,3 process
        /// </summary>
        public static int GetSoftWareType()
        {
            // Values outside 1 to 3 fall back to 1, e.g. 0 or 5 both give 1.
            int softtype = IniHelper.GetIntSetting(m_ProductSection, "Type", ConfigFileName, 1);
            if (softtype < 1 || softtype > 3)
            {
                softtype = 1;
            }
            return softtype;
        }

        /// <summary>
        /// 是否为建筑软件
        /// </summary>
        public static bool IsArchitecture()
        {
            // Upper-casing lets any casing of "arch" match; the other test looks for a non-Latin
            // character, which is not affected by case.
            string name = GetSoftWareName().ToUpper();
            return name.Contains("ARCH") || name.Contains("建");
        }

        /// <summary>
		/// Get limit time
		/// </summary>
		public static DateTime GetLimitTime()
		{
		    // A fixed constant; unlike the other settings, it is never read from the INI.
		    DateTime limittime = new DateTime(2014, 9, 1);
		    
		    DateTime dt = limittime;
		    return dt;
		}

        /// <summary>
        /// 保存新的软件类型，用户可激活软件
        /// </summary>
        public static void SaveSoftWareType(int type)
        {
            // Clamped the same way GetSoftWareType reads the value, so the stored type is always
            // in 1 to 3.
            if (type < 1 || type > 3)
            {
                type = 1;
            }
            IniHelper.WriteSetting(m_ProductSection, "Type", type, ConfigFileName);
        }

        /// <summary>
        /// 保存Trial软件的执行次数
        /// </summary>
        public static void SaveTrialExecutionCounter(int executionCounter)
        {
            // Written as given, without clamping; GetTrialExecutionCounter turns negative values
            // into 0 when reading.
            IniHelper.WriteSetting(m_ProductSection, "ExecutionCounter", executionCounter, ConfigFileName);
        }

        /// <summary>
        /// 试用版的执行次数
        /// </summary>
        public static int GetTrialExecutionCounter()
        {
            int executionCounter = IniHelper.GetIntSetting(m_ProductSection, "ExecutionCounter", ConfigFileName, 0);
            // For example, a stored -3 is returned as 0.
            if (executionCounter < 0)
            {
                executionCounter = 0;
            }
            return executionCounter;
        }

        /// <summary>
        /// 获取服务器地址
        /// </summary>
        /// <returns></returns>
        public static string GetContactServer()
        {
            // The built-in default is used only when the INI has no ContactServer key.
            string server = IniHelper.GetSetting(m_ProductSection, "ContactServer", ConfigFileName, "192.168.0.1");
            return server;
        }

        /// <summary>
        /// 保存服务器地址
        /// </summary>
        public static void SaveContactServer(string contactServer)
        {
            IniHelper.WriteSetting(m_ProductSection, "ContactServer", contactServer, ConfigFileName);
        }

         /// <summary>
        /// 更新授权的网址，若没有则使用默认网址
        /// </summary>
        /// <returns></returns>
        public static string GetAuthorizationURL()
        {
            string url = "http://www.vendor.example/Applications/index.asp";
            // The INI value, when present, replaces the built-in default; the email, home page and
            // forum getters follow the same pattern.
            url = IniHelper.GetSetting(m_ProductSection, "AuthorizationURL", ConfigFileName, url);
            return url;
        }

        /// <summary>
        /// 公司邮箱地址
        /// </summary>
        public static string GetEmailURL()
        {
            string url = "MailTo:support@vendor.example";
            url = IniHelper.GetSetting(m_ProductSection, "Email", ConfigFileName, url);
            return url;
        }

        /// <summary>
        /// 公司网站地址
        /// </summary>
        public static string GetHomePageURL()
        {
            string url = "http://www.vendor.example";
            url = IniHelper.GetSetting(m_ProductSection, "HomePage", ConfigFileName, url);
            return url;
        }

        /// <summary>
        /// 公司论坛地址
        /// </summary>
        public static string GetForumURL()
        {
            string url = "http://www.vendor.example//forum";
            url = IniHelper.GetSetting(m_ProductSection, "Forum", ConfigFileName, url);
            return url;
        }
	}
}
