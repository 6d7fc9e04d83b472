using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace WelviVio.HVAC
{
    /// <summary>
    /// What the ribbon (034 WelviVio.Public.Ribbon) takes from the selection-set commands: the
    /// tabs it made, and the selection sets that fill its "selList" combo box.
    /// </summary>
    partial class CmdTools
    {
        public static List<string> listTabName = new List<string>();

        /// <summary>
        /// The selection sets of Data\SelSets.xml, the file XmlInfo.hyLoadXml reads.
        /// </summary>
        public static XmlNodeList hyGetSelList()
        {
            XmlDocument selSets = new XmlDocument();
            selSets.Load(Path.Combine(WelviVio.LIB.Product.DataLocation, "SelSets.xml"));
            return selSets.SelectNodes("SelSets/SelSet");
        }
    }
}
