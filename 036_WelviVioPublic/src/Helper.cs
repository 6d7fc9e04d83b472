/*
 * Reads and writes startup and licensing settings in an INI file in the executable's folder
 * through the Win32 private-profile calls. It also lists the installed Revit products for the
 * startup dialog. Every Save method goes through WriteSetting and every Get method through
 * GetSetting, and both use the one file path fixed when the class is first touched. ToString and
 * ToEncryptType convert licensing modes to display text and from stored integers.
 */
using System.Collections.Generic;
using Autodesk.RevitAddIns;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System;

namespace WelviVio.Public
{
    class Helper
    {
        private static string m_InstallDir = string.Empty;
        /// <summary>
        /// This relies on m_InstallDir being declared above it. Static initializers run in text
        /// order, so InstallDir sees the empty string and fills it with the startup folder before
        /// the path is combined.
        /// </summary>
        private static string ConfigFile = Path.Combine(InstallDir, "HYRME.ini");
        [DllImport("kernel32", CharSet = CharSet.Ansi)]
        private static extern long WritePrivateProfileString(string section,
          string key, string val, string filePath);
        [DllImport("kernel32", CharSet = CharSet.Ansi)]
        private static extern int GetPrivateProfileString(string section,
                 string key, string def, StringBuilder retVal,
            int size, string filePath);

        private static string StartUpSection = "StartUp";

       
        /// <summary>
        /// Maps a mode to its resource text. A value outside the three members, such as
        /// (EncryptType)7, matches no case and keeps the Trial text.
        /// </summary>
        public static string ToString(EncryptType et)
        {
            string resStr = Properties.Resources.Trial;
            switch (et)
            {
                case EncryptType.Trial:
                    resStr = Properties.Resources.Trial;
                    break;
                case EncryptType.Standalone:
                    resStr = Properties.Resources.Standalone;
                    break;
                case EncryptType.Network:
                    resStr = Properties.Resources.Network;
                    break;
            }

            return resStr;
        }

        /// <summary>
        /// Clamps stored integers into the enum's range: 0 or 4 both become 1 (Trial), while 2
        /// stays Standalone.
        /// </summary>
        public static EncryptType ToEncryptType(int type)
        {
            if (type < 1 || type > 3)
            {
                type = 1;
            }

            return (EncryptType)type;
        }

        public static string InstallDir
        {
            get
            {
                if (string.IsNullOrEmpty(m_InstallDir))
                {
                    m_InstallDir = global::System.Windows.Forms.Application.StartupPath;
                }
                return m_InstallDir;
            }
        }

        public static void WriteSetting(string section, string key, string val)
        {
            // Null or empty values are never written, so this method cannot blank an existing
            // entry.
            if (!string.IsNullOrEmpty(val))
            {
                WritePrivateProfileString(section, key, val, ConfigFile);
            }
        }
        /// <summary>
        /// Returns def when the key is missing or its value is empty, because the native call then
        /// copies zero characters. Longer values are cut to fit the 255-character buffer, which
        /// includes the terminator.
        /// </summary>
        public static string GetSetting(string section, string key, string def)
        {
            string str = def;
            int sizeInfo = 255;
            StringBuilder localInfo = new StringBuilder(sizeInfo);
            if (0 < GetPrivateProfileString(section, key, "", localInfo, sizeInfo, ConfigFile))
            {
                str = localInfo.ToString();
            }

            return str;
        }
        /// <summary>
        /// Returns the raw stored text, such as "2", or an empty string when nothing was saved.
        /// Callers map it to a mode themselves.
        /// </summary>
        public static string GetEncryptType()
        {
            return GetSetting("Product", "Type", "");
        }

        public static void SaveEncryptType(EncryptType et)
        {
            int type = (int)et;
            WriteSetting("Product", "Type", type.ToString());
        }

        public static string GetPlatformName()
        {
            return GetSetting(StartUpSection, "PlatformName", "");
        }

        public static void SavePlatformName(string revitProductName)
        {
            WriteSetting(StartUpSection, "PlatformName", revitProductName);
        }

        public static ProductType GetPlatformType()
        {
            string productType = GetSetting(StartUpSection, "PlatformType", "Unknown");

            // Enum.Parse needs the stored text to be a ProductType member name, as
            // SavePlatformType writes it. A missing key parses the default "Unknown".
            ProductType type = (ProductType)(Enum.Parse(typeof(Autodesk.RevitAddIns.ProductType), productType));

            return type;
        }

        public static void SavePlatformType(ProductType productType)
        {
            WriteSetting(StartUpSection, "PlatformType", productType.ToString());
        }

        public static void SavePlatformArchitecture(Autodesk.RevitAddIns.AddInArchitecture architecture)
        {
            int arch = (int)architecture;
            WriteSetting(StartUpSection, "Architecture", arch.ToString());
        }

        public static AddInArchitecture GetPlatformArchitecture()
        {
            string archString = GetSetting(StartUpSection, "Architecture", "2");
            int archInt = 2;
            int.TryParse(archString, out archInt);
            return (AddInArchitecture)archInt;
        }

        public static void SavePlatformAddInFolder(string allUsersAddInFolder)
        {
            WriteSetting(StartUpSection, "AddInFolder", allUsersAddInFolder);
        }

        public static string GetPlatformAddInFolder()
        {
            return GetSetting(StartUpSection, "AddInFolder", "");
        }

        /// <summary>
        /// Writes five StartUp keys in turn. Any property that is null or empty is skipped by
        /// WriteSetting and leaves the old value in place.
        /// </summary>
        public static void SaveStartInfo(RevitProduct revitProduct)
        {
            Helper.WriteSetting(StartUpSection, "PlatformtInstallLocation", revitProduct.InstallLocation);
            Helper.SavePlatformName(revitProduct.Name);
            Helper.SavePlatformType(revitProduct.Product);
            Helper.SavePlatformArchitecture(revitProduct.Architecture);
            Helper.SavePlatformAddInFolder(revitProduct.AllUsersAddInFolder);
        }

        public static List<RevitProduct> GetRevitProducts(ProductType productType = ProductType.Revit)
        {
            // Keeps only products older than Revit 2015 and drops Revit 2012, using RevitVersion's
            // numeric order. For example, 2013 and 2014 pass.
            List<RevitProduct> allRevits = RevitProductUtility.GetAllInstalledRevitProducts().FindAll((RevitProduct product) =>
               {
                   return product.Version != RevitVersion.Revit2012 && product.Version < RevitVersion.Revit2015;
               });
            // For Architecture, MEP or Structure, keeps that discipline's products plus the
            // combined Revit product. Any other value, including the default Revit, returns the
            // version-filtered list unchanged.
            switch (productType)
            {
                case ProductType.Architecture:
                    {
                        allRevits = allRevits.FindAll(revitProduct => revitProduct.Product == ProductType.Architecture || revitProduct.Product == ProductType.Revit);
                        break;
                    }
                case ProductType.MEP:
                    {
                        allRevits = allRevits.FindAll(revitProduct => revitProduct.Product == ProductType.MEP || revitProduct.Product == ProductType.Revit);
                        break;
                    }

                case ProductType.Structure:
                    {
                        allRevits = allRevits.FindAll(revitProduct => revitProduct.Product == ProductType.Structure || revitProduct.Product == ProductType.Revit);
                        break;
                    }
            }
            return allRevits;
        }
    }
}
