// Stand-in for the add-in utility of the CAD program (Autodesk.RevitAddIns): the installed
// products are the lines of RevitProducts.xml beside this assembly (on this machine: the
// stand-in host, stubs/RevitHost); its folders are relative to that file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Autodesk.RevitAddIns
{
    public static class RevitProductUtility
    {
        /// <summary>Stand-in only: the settings file listing the installed products.</summary>
        public static string SettingsFile { get; set; } = Path.Combine(Path.GetDirectoryName(typeof(RevitProduct).Assembly.Location), "RevitProducts.xml");

        public static List<RevitProduct> GetAllInstalledRevitProducts()
        {
            if (!File.Exists(SettingsFile)) return new List<RevitProduct>();
            string dir = Path.GetDirectoryName(SettingsFile);
            return XElement.Load(SettingsFile).Elements("Product").Select(p => new RevitProduct
            {
                Name = (string)p.Attribute("Name"),
                Version = (RevitVersion)Enum.Parse(typeof(RevitVersion), (string)p.Attribute("Version")),
                Product = (ProductType)Enum.Parse(typeof(ProductType), (string)p.Attribute("Product")),
                Architecture = (AddInArchitecture)Enum.Parse(typeof(AddInArchitecture), (string)p.Attribute("Architecture")),
                InstallLocation = Path.GetFullPath(Path.Combine(dir, (string)p.Attribute("InstallLocation"))),
                AllUsersAddInFolder = Path.GetFullPath(Path.Combine(dir, (string)p.Attribute("AllUsersAddInFolder"))),
            }).ToList();
        }
    }
}
