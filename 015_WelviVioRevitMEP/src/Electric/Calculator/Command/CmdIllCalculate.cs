/*
 * Illuminance calculation command built on HYCommandManual, with its work done in the HYExcute
 * override. It checks the active view and then hands control to SelectionTagUtility, which shows
 * the main dialog. There are three outcomes: a non-plan view shows a message and returns
 * Cancelled; a plan view template returns Failed with no message; otherwise the dialog runs and
 * the command returns Succeeded.
 */
using System.Drawing;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI.Selection;

using System.Windows.Forms;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.ApplicationServices;
using Microsoft.Office.Interop.Word;
using Application = System.Windows.Forms.Application;
using View = Autodesk.Revit.DB.View;
using Assist;


namespace WelviVio.Revit.MEP.Electric.Calculator.Command
{
    /// <summary>
    /// 照度计算
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdIllCalculate : HYCommandManual
    {
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            UIApplication uiApp = cmdData.Application;
            View view = uiApp.ActiveUIDocument.Document.ActiveView;

            if (view is ViewPlan)
            {
                // A view template can be a ViewPlan, so this check keeps templates out of the
                // calculation.
                if (view.IsTemplate == false)
                {
                    WelviVio.Revit.MEP.Calculator.SelectionTagUtility t = new WelviVio.Revit.MEP.Calculator.SelectionTagUtility(uiApp);
                    t.ShowMainDlg();
                    return Result.Succeeded;
                }
                return Result.Failed;
            }
            MessageBox.Show("照度计算功能无法在此视图中执行，请切换到平面视图下运行!","鸿业提示");
            return Result.Cancelled;
        }
    }
}
