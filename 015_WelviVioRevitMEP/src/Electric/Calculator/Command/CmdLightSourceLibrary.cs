/*
 * Revit command that opens the light source library dialog modally. Cancel returns Cancelled and
 * any other result returns Succeeded; nothing from cmdData is used.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using WelviVio.Revit.MEP.Calculator;

namespace WelviVio.Revit.MEP.Electric.Calculator.Command
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CmdLightSourceLibrary:IExternalCommand
    {
        #region 实现接口
        public Result Execute(ExternalCommandData cmdData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            using (DlgLightSourceLibrary t = new DlgLightSourceLibrary())
            {
                System.Windows.Forms.DialogResult r = t.ShowDialog();

                // Closing the dialog by any means other than Cancel falls through to Succeeded.
                if (r == System.Windows.Forms.DialogResult.Cancel)
                    return Result.Cancelled;
            }
            return Result.Succeeded;
        }
        #endregion
    }
}
