/*
 * Revit command that shows UpgradeFileForm modally, handing it the command data, and returns
 * Succeeded once the dialog closes whatever its result. A null argument or any exception raised
 * while building or showing the form comes back through msg as Failed.
 */
using System;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI.Selection;

namespace HYTools
{
    [TransactionAttribute(TransactionMode.Automatic)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    public class CmdUpgradeFile : IExternalCommand
    {
        public Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            try
            {
                if (null == cmdData)
                {
                    throw new ArgumentNullException("commandData");
                }

                UpgradeFileForm autoSaveMdg = new UpgradeFileForm(cmdData);

                autoSaveMdg.ShowDialog();

                return Autodesk.Revit.UI.Result.Succeeded;
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                return Autodesk.Revit.UI.Result.Failed;
            }
        } 
    }
}
