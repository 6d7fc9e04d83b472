using System.IO;
using System.Linq;
using Autodesk.RevitAddIns;

namespace WelviVio.BIM.Commands
{
    /// <summary>
    /// What the add-in utility does not tell about an installed product: its program file.
    /// </summary>
    public static class RevitProductExtern
    {
        /// <summary>
        /// The product's program is the Revit*.exe in its install folder; false when there is none.
        /// </summary>
        public static bool GetExeFilePath(RevitProduct product, out string exeFilePath)
        {
            exeFilePath = Directory.Exists(product.InstallLocation)
                ? Directory.GetFiles(product.InstallLocation, "Revit*.exe").OrderBy(f => f).FirstOrDefault() : null;
            return exeFilePath != null;
        }
    }
}
