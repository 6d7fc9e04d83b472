using System.IO;
using Autodesk.Revit.UI;
using WelviVio.LIB;
using WelviVio.Public.Encrypt;

namespace WelviVio.Public
{
    /// <summary>
    /// The plug-in's main application: the user's working folder (Product.Init), the licence check,
    /// then the ribbon of every part from Data\Ribbon.xml, with its images in Res\.
    /// </summary>
    public class WelviVioApp : IExternalApplication
    {
        public Result OnStartup(UIControlledApplication application)
        {
            Product.Init();
            TrialLicenseChecker licenseChecker = new TrialLicenseChecker();
            if (!licenseChecker.GetLicense())
            {
                TaskDialog.Show(Encrypt.Helper.ProductName, licenseChecker.ErrorMessage);
                return Result.Failed;
            }

            new Ribbon().CreateTabs(application, Product.BinLocation, Path.Combine(Product.DataLocation, "Ribbon.xml"), Product.ResLocation);
            return Result.Succeeded;
        }

        public Result OnShutdown(UIControlledApplication application)
        {
            return Result.Succeeded;
        }
    }
}
