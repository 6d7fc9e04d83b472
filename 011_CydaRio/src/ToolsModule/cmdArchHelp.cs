/*
 * Help and About commands for the ribbon. cmdArchHelp opens the compiled help file under the
 * application root, and cmdAbout shows the AboutBox with a fixed title. cmdAboutWebSite,
 * cmdAboutBBS and cmdAboutContact pass addresses from WelviVio.LIB.Product to Process.Start. None
 * of these commands reads the command data or touches the document, and each returns Succeeded
 * once its call comes back.
 */
#region Namespaces
using System.Diagnostics;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using Assist;
using WelviVio.Controls;
using System.Windows.Forms;
#endregion

namespace CydaRio.ToolsModule
{
    [Transaction(TransactionMode.Automatic)]
    [Regeneration(RegenerationOption.Manual)]
    public class cmdArchHelp : IExternalCommand
    {
        public Result Execute(ExternalCommandData cmdData,
                 ref string messages, ElementSet elements)
        {
            string fileName = hyGetPath();
            // The shell opens the .chm path with whichever viewer is associated with that
            // extension.
            Process.Start(fileName);
            return Result.Succeeded;
        }

        /// <summary>
        /// The help file is expected at Help\CydaRio.chm under the root returned by
        /// AssistFunc.GetAppRootPath.
        /// </summary>
        public string hyGetPath()
        {
            string dllPath = AssistFunc.GetAppRootPath();
            // Example: a root of C:\App gives C:\App\Help\CydaRio.chm; the root is joined as
            // returned, with no separator check.
            return dllPath + "\\Help\\CydaRio.chm";
        }
    }

    [Transaction(TransactionMode.Automatic)]
    [Regeneration(RegenerationOption.Manual)]
    public class cmdAbout : IExternalCommand
    {
        public Result Execute(ExternalCommandData cmdData,
                 ref string messages, ElementSet elements)
        {
            AboutBox aboutForm = new AboutBox();
            aboutForm.Text = "CydaRio For Revit";
            // ShowDialog is modal, so the command returns only after the box is closed.
            aboutForm.ShowDialog();
            return Result.Succeeded;
        }
    }

    [Transaction(TransactionMode.Automatic)]
    [Regeneration(RegenerationOption.Manual)]
    public class cmdAboutWebSite : IExternalCommand
    {
        public Result Execute(ExternalCommandData cmdData,
                 ref string messages, ElementSet elements)
        {
            // The address comes from WelviVio.LIB.Product and is handed to the shell, which
            // chooses the program that opens it.
            Process.Start(WelviVio.LIB.Product.GetHomePageURL());
            return Result.Succeeded;
        }
    }

    [Transaction(TransactionMode.Automatic)]
    [Regeneration(RegenerationOption.Manual)]
    public class cmdAboutBBS : IExternalCommand
    {
        public Result Execute(ExternalCommandData cmdData,
                 ref string messages, ElementSet elements)
        {
            // As with the home page, the shell picks the program that opens the forum address.
            Process.Start(WelviVio.LIB.Product.GetForumURL());
            return Result.Succeeded;
        }
    }

    [Transaction(TransactionMode.Automatic)]
    [Regeneration(RegenerationOption.Manual)]
    public class cmdAboutContact : IExternalCommand
    {
        public Result Execute(ExternalCommandData cmdData,
                 ref string messages, ElementSet elements)
        {
            // The value from GetEmailURL goes to the shell unchanged, so whichever handler is
            // registered for it opens it.
            Process.Start(WelviVio.LIB.Product.GetEmailURL());
            return Result.Succeeded;
        }
    }
}
