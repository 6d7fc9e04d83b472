/*
 * Keeps product settings in an INI file in the install directory, read and written through the
 * Win32 profile functions, and builds typed getters and setters on top for product name and
 * version, license type, splash picture, waiting time and the chosen Revit product. Installed
 * Revit products are listed, filtered by a minimum version and a resolvable executable, and one is
 * picked from the saved name or type. CreateAddInFile copies .addin manifests into a product's
 * all-users add-in folder, pointing each Assembly path at a version-specific Bin folder under the
 * install directory. InitEnvironment loads a DLL by reflection and calls a static initializer in
 * it. All members are static and share the cached install directory and the config path derived
 * from it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Xml.Linq;
using System.IO;
using Autodesk.RevitAddIns;
using System.Reflection;
using System.Windows.Forms;
using WelviVio.Public;
using WelviVio.BIM.Commands;

namespace WelviVio.BIM
{
    /// <summary>
    /// EncryptType，加密类型，试用、单机、网络
    /// </summary>
    public enum EncryptType
    {
        /// <summary>
        /// Standalone and Network get the values 2 and 3, so valid values are 1 to 3; ToEncryptType
        /// and the stored "Type" key rely on that range.
        /// </summary>
        Trial = 1,
        Standalone ,
        Network    ,
    }
    class Helper
    {
        #region Current Product Install Path
        /// <summary>
        /// Empty until InstallDir is first read, then it holds the startup directory of the running
        /// executable (Windows Forms Application.StartupPath).
        /// </summary>
        static string m_InstallDir = string.Empty;
        public static string InstallDir
        {
            get
            {
                if (string.IsNullOrEmpty( m_InstallDir ) )
                {
                    m_InstallDir = Application.StartupPath;
                }

                return m_InstallDir;
            }
        }
        /// <summary>
        /// Set when the class is first initialized; it calls InstallDir, so the INI path is fixed
        /// from then on. m_InstallDir is declared above it, so its initializer has already run when
        /// this line reads it.
        /// </summary>
        static string ConfigFile = Path.Combine( InstallDir, "HYRME.ini");
        static string StartUpSection = "StartUp";
        #endregion

        #region  ToString(EncryptType et)
        /// <summary>
        /// Unknown values fall through the switch and keep the Trial text set before it.
        /// </summary>
        public static string  ToString(EncryptType et)
        {
            string s = Properties.Resources.Trial;
            switch ( et )
            {
                case EncryptType.Trial:
                    s = Properties.Resources.Trial;
                    break;
                case EncryptType.Standalone:
                    s = Properties.Resources.Standalone;
                    break;
                case EncryptType.Network:
                    s = Properties.Resources.Network;
                    break;
                default:
                    break;
            }
            return s;
        }

        /// <summary>
        /// Out-of-range values are clamped to Trial: 0 or 7 gives Trial, while 2 gives Standalone.
        /// </summary>
        public static EncryptType  ToEncryptType(int type)
        {
            if (type < 1 || type > 3)
            {
                type = 1;
            }
            return ( EncryptType )type;
        }
        #endregion

        #region 读取/写 INI文件
        #region Import
        /// <summary>
        /// Win32 profile functions from kernel32 that read and write key=value pairs under
        /// [section] headers in an INI file.
        /// </summary>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
        #endregion

        /// <summary>
        /// Null or empty values are not written, so the key keeps whatever value it already had.
        /// </summary>
        public static void WriteSetting(String section, String key, String val)
        {
            if (!String.IsNullOrEmpty(val))
            {
                WritePrivateProfileString(section, key, val, ConfigFile);
            }
        }
        /// <summary>
        /// Reads at most 255 characters and passes "" as the API default, so a missing key or an
        /// empty value both return 0 characters and the caller's def is used instead.
        /// </summary>
        public static String GetSetting(String section, String key, String def)
        {
            String str = def;
            int INT_LEN = 255;
            StringBuilder buffer = new StringBuilder(INT_LEN);
            if (0 < GetPrivateProfileString(section, key, "", buffer, INT_LEN, ConfigFile))
            {
                str = buffer.ToString();
            }
            return str;
        }
        #endregion

        #region 获取配置文件setup.ini中版本信息
        public static string GetProductName()
        {
            // Falls back to the built-in name when the [Product] Name key is absent.
            string productName = GetSetting("Product", "Name", "HYMEP for Revit");   //产品名称
            return productName;
        }


        /// <summary>
        /// Only the short Version key is returned, with "2.0" as the default.
        /// </summary>
        public static string GetVersionString ()
        {
            string shortVersion = GetSetting ( "Product", "Version", "2.0" );
            string longVersion = GetSetting ( "Product", "BuildVersion", "2.0.20121031.900" );
            return shortVersion;
        }


        /// <summary>
        /// With both defaults this gives "HYMEP for Revit  V2.0", with two spaces before the V.
        /// </summary>
        public static string GetProductNameVersionString ()
        {
            string productName = GetProductName ();
            string version = GetVersionString ();
            return productName + "  V" + version;
        }
        #endregion

        #region 闪屏
        /// <summary>
        /// When SPLASH_PICTURE is missing, fileName is empty and Path.Combine returns InstallDir
        /// itself rather than a file path.
        /// </summary>
        public static string GetSplashPicture()
        {
            string fileName = GetSetting( StartUpSection, "SPLASH_PICTURE", "" );
            return Path.Combine(InstallDir,  fileName );
        }
        #endregion

        #region 最低Revit版本
        /// <summary>
        /// Get Revit min version 
        /// </summary>
        /// <returns></returns>
        public static RevitVersion GetMinRevitVersion ()
        {
            // The value is stored as an enum name such as "Revit2012" and parsed without regard to
            // case; a value that does not parse falls back to Revit2012.
            string revitVersionStr = GetSetting(StartUpSection, "MinVersion", RevitVersion.Revit2012.ToString() );
            RevitVersion version = RevitVersion.Revit2012;
            if (!RevitVersion.TryParse(revitVersionStr, true, out version))
            {
                version = RevitVersion.Revit2012;
            }
            return version; 
        }
        #endregion

        #region  Addin File Name
        /// <summary>
        /// Get SOURCE_FILENAME
        /// </summary>
        public static string [] GetSourceAddInFile ()
        {
            // Comma-separated list of manifest names; empty entries are dropped, so
            // "A.addin,,B.addin" gives two names. Surrounding spaces are trimmed later in
            // CreateAddInFile.
            string sourceFiles = GetSetting ( "Addin", "SOURCE_FILENAME", "WelviVio.addin" );
            char[] separator = { ',' };
            string [] files = sourceFiles.Split( separator, StringSplitOptions.RemoveEmptyEntries );

            return files ;
        }
        /// <summary>
        /// Create AddIn file by revitVersion
        /// </summary>
        public static bool CreateAddInFile( RevitProduct product )
        {
            bool bOk;
            try
            {
                // Creates the target folder first so that root.Save has somewhere to write;
                // nothing happens if the folder already exists.
                Directory.CreateDirectory ( product.AllUsersAddInFolder );

                string [] sourceFileNameList = GetSourceAddInFile ();
                foreach ( string fileName in sourceFileNameList )
                {
                    string fName = fileName.Trim();
                    // Source manifests come from the Data subfolder of the install directory; a
                    // name with no matching file is skipped without error.
                    string sourceFullName = Path.Combine( InstallDir, @"Data\" + fName );
                    if ( File.Exists ( sourceFullName ) )
                    {
                        string newFileName = Path.Combine ( product.AllUsersAddInFolder, fName ) ;
                        string versionStr = product.Version.ToString ();                // Revit2012
                        // Maps the product version name to a folder name, for example Revit2014
                        // becomes Bin2014.
                        string binFolder = versionStr.Replace ( "Revit", @"Bin" );  // Bin2012
                        
                        XElement root = XElement . Load ( sourceFullName );
                        // Expects a root element with an AddIn child holding an Assembly child,
                        // and rewrites only the first such pair. If either element is missing, a
                        // NullReferenceException is thrown and the method returns false.
                        XElement assemblyElement = root . Element ( "AddIn" ) . Element ( "Assembly" );
                        string assemblyName = assemblyElement.Value;
                        // Replaces the assembly name with a full path, for example
                        // InstallDir\Bin2014\<name>.
                        assemblyElement . Value = Path.Combine ( InstallDir, binFolder, assemblyName );
                        // Overwrites any existing manifest of the same name in the add-in folder.
                        root . Save ( newFileName );
                    }
                }
                bOk = true;
            }
            catch
            {
                // Any exception gives false, but manifests already saved for earlier names in the
                // list stay on disk.
                bOk = false;
            }

            return bOk;
        }
        #endregion

        #region EncryptType
        public static EncryptType GetEncryptType ()
        {
            string type = GetSetting ( "Product", "Type", "1" );
            int iType=1;
            // A value that is not a number makes TryParse set iType to 0, which ToEncryptType then
            // turns into Trial.
            int.TryParse(type,out iType);
            return ToEncryptType(iType); 
        }


        public static void SaveEncryptType (  EncryptType et )
        {
            int iType = (int)et;
            WriteSetting ( "Product", "Type", iType.ToString() );
        }
        #endregion

        #region Waiting Time
        /// <summary>
        /// Get waiting time
        /// </summary>
        /// <returns></returns>
        public static int GetWaitingTime ()
        {
            string waitTimeStr = GetSetting(StartUpSection, "TIME", "15");
            int iTime = 15;
            // The default of 15 applies only when the key is missing; a value that is not a number
            // makes TryParse set iTime to 0. Negative numbers are replaced by 10.
            int.TryParse(waitTimeStr, out iTime);
            if (iTime < 0 )
            {
                iTime = 10;
            }
            return iTime;
        }


        public static void SaveWaitingTime (int wt)
        {
            // Negative input is stored as 10, which matches the read side.
            if (wt < 0)
            {
                wt = 10;
            }
            WriteSetting(StartUpSection, "TIME",wt.ToString());
        }
        #endregion

        #region 寻找/安装启动Revit的信息 RevitStartInfo
        public static string GetPlatformName ()
        {
            return GetSetting ( StartUpSection, "PlatformName", "" ); 
        }


        public static void SavePlatformName (string revitProductName )
        {
            WriteSetting( StartUpSection, "PlatformName", revitProductName );
        }


        public static ProductType GetPlatformType()
        {
            string platformType =GetSetting( StartUpSection, "PlatformType", "Unknown");
            // Enum.Parse is case-sensitive and throws if the stored text is not a ProductType
            // name.
            ProductType type = (ProductType)Enum . Parse ( typeof ( ProductType ), platformType );
            return type;      
        }


        public static void SavePlatformType ( ProductType productType )
        {
            WriteSetting ( StartUpSection, "PlatformType", productType.ToString() );
        }

        public static void SavePlatformArchitecture(AddInArchitecture architecture)
        {
            int value = (int)architecture;
            WriteSetting(StartUpSection, "Architecture", value.ToString());
        }

        public static AddInArchitecture GetPlatformArchitecture()
        {
            string architecture = GetSetting(StartUpSection, "Architecture", "2");
            int iType = 2;
            // A value that is not a number gives 0. There is no range check, so any integer is
            // cast to AddInArchitecture as it stands.
            int.TryParse(architecture, out iType);
            return (AddInArchitecture)iType;
        }

        public static void SavePlatformAddInFolder(string allUsersAddInFolder)
        {
            WriteSetting(StartUpSection, "AddInFolder", allUsersAddInFolder);
        }

        public static string GetPlatformAddInFolder ()
        {
            return GetSetting(StartUpSection, "AddInFolder", "");
        }

        /// <summary>
        /// Records the chosen product so that GetStartInfo can find it again, first by the saved
        /// name. Fields that are null or empty are skipped by WriteSetting, so older values stay in
        /// place.
        /// </summary>
        public static void SaveStartInfo ( RevitProduct revitProduct )
        {
            // Save RevitStartInfo . 
            WriteSetting ( StartUpSection, "PlatformtInstallLocation", revitProduct.InstallLocation );
            SavePlatformName ( revitProduct.Name );
            SavePlatformType ( revitProduct.Product );
            SavePlatformArchitecture(revitProduct.Architecture);
            SavePlatformAddInFolder(revitProduct.AllUsersAddInFolder);
        }
        /// <summary>
        /// 获取Revit启动信息
        /// </summary>
        public static RevitProduct GetStartInfo ()
        {
            // The default ProductType.Revit argument reaches the default case in GetRevitProducts,
            // so every valid installed product is returned.
            List<RevitProduct> products = GetRevitProducts();
            if (products.Count == 0)
            {
                // Throws with a localized message when no installed product passes ValidVersion.
                throw new Exception ( Properties.Resources.NoInstallRevit );
            }

            if (1 == products.Count)
            {
                return products[0];
            }
            else
            {
                // Selection order: a product matching the saved name, otherwise one matching the
                // saved type, otherwise the last product in the list. For example, with no saved
                // name, a saved type of MEP and exactly one MEP product installed, that product is
                // returned. GetPlatformType can throw here if the saved type does not parse.
                RevitProduct result = products.Last();
                string revitProductName = GetPlatformName();
                if (string.IsNullOrEmpty(revitProductName))
                {
                    ProductType productType = GetPlatformType();
                    result = products.Find(product =>
                    {
                        return product.Product == productType;
                    }
                        );
                }
                else
                {
                    result = products.Find(product =>
                                {
                                    return product.Name == revitProductName;
                                }
                                );
                }

                if (result == null)
                {
                    result = products.Last();
                }
                return result;
            }
        }
        #endregion

        #region 获取Revit版本

        /// <summary>
        /// Drops products older than the configured minimum and those whose executable path cannot
        /// be found. The minimum is read from the INI again for every product checked.
        /// </summary>
        private static bool ValidVersion (RevitProduct product ) 
        { 
            if ( product.Version < GetMinRevitVersion () )
            {
                return false;
            }
            string exeFilePath;
            return RevitProductExtern.GetExeFilePath(product, out exeFilePath);
        }


        public static List<RevitProduct> GetRevitProducts ( ProductType productType = ProductType.Revit )
        {
            List<RevitProduct> products = RevitProductUtility.GetAllInstalledRevitProducts ();
            List<RevitProduct> result = products.FindAll ( ValidVersion );
            List<RevitProduct> validProducts = result;
            // For Architecture, MEP or Structure, products whose type is plain Revit are also
            // kept. Any other type returns every valid product unchanged.
            switch (productType)
            {
                case ProductType.Architecture:
                    result = validProducts
                        .FindAll(revitProduct =>
                        {
                            return revitProduct.Product == ProductType.Architecture ||
                                revitProduct.Product == ProductType.Revit;
                        });
                    break;
                case ProductType.MEP:
                    result = validProducts
                        .FindAll(revitProduct =>
                        {
                            return revitProduct.Product == ProductType.MEP ||
                                revitProduct.Product == ProductType.Revit;
                        });
                    break;
                case ProductType.Structure:
                    result = validProducts
                        .FindAll(revitProduct =>
                        {
                            return revitProduct.Product == ProductType.Structure ||
                                revitProduct.Product == ProductType.Revit;
                        });
                    break;
                default:
                    break;
            }
            return result;
        }
        #endregion

        #region 反射代码

        /// <summary>
        /// Loads the assembly from a file path, and for each type whose namespace and name match,
        /// looks up a public method by name. It then creates an instance with the parameterless
        /// constructor and calls the method with ObjArrayParams. Every exception, including
        /// AmbiguousMatchException for overloaded names, is caught and only its message is kept in
        /// a local variable.
        /// </summary>
        static void DllInvoke(string DllFileName, string NameSpace, string ClassName, string MethodName, Object[] ObjArrayParams = null)
        {
            try
            {
                //加载DLL文件
                Assembly assembly = Assembly.LoadFrom(DllFileName);
                //获得DLL文件中的所有类型
                Type[] types = assembly.GetTypes();
                foreach (Type type in types)
                {
                    //查找指定的类型
                    if (type.Namespace == NameSpace && type.Name == ClassName)
                    {
                        MethodInfo methode = type.GetMethod( MethodName );
                        if ( methode != null )
                        {
                            object dllClass = Activator.CreateInstance(type);
                            //调用指定类型的方法
                            methode.Invoke(dllClass, ObjArrayParams );
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
            }
        }

        static void StaticInvoke(string DllFileName, string NameSpace, string ClassName, string MethodName )
        {
            try
            {
                //加载DLL文件
                Assembly assembly = Assembly.LoadFrom(DllFileName);
                //获得DLL文件中的所有类型
                Type[] types = assembly.GetTypes();
                foreach (Type type in types)
                {
                    //查找指定的类型
                    if (type.Namespace == NameSpace && type.Name == ClassName)
                    {
                        MethodInfo methode = type.GetMethod( MethodName );
                        if ( methode != null )
                        {
                            // Invoked with no target and no arguments, so the method found must be
                            // static and take no parameters; otherwise the call throws and the
                            // catch below swallows the error.
                            methode.Invoke(null, null );
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string msg = ex.Message;
            }
        }

        #endregion


        #region 初始化Helper  InitEnvironment
        public static void InitEnvironment ()
        {
            // Uses the fixed Bin2014 folder under InstallDir, whatever Revit product was chosen,
            // and calls the static Init method of WelviVio.Public.Product through StaticInvoke.
            string realDllFullName = System.IO.Path.Combine(Helper.InstallDir, @"Bin2014\HYControls.dll");
            StaticInvoke(realDllFullName, "WelviVio.Public", "Product", "Init");
        }
        #endregion
    }
}
