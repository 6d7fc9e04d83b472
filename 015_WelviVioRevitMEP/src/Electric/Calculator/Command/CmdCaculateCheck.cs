/*
 * Revit command that opens the illuminance check window, but only in a plan view. It creates a
 * RequestHandler, wraps it in an ExternalEvent, and gives both to a modeless CaculateCount window
 * parented to the Revit main window. A modeless window cannot change the document directly, so the
 * event carries its requests back into the Revit API context.
 */
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;

using WelviVio.Revit.Electric.Common;
using WelviVio.Revit.MEP.Calculator;

namespace WelviVio.Revit.MEP.Electric.Calculator.Command
{
    /// <summary>
    /// 照度校核
    /// </summary>
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CmdCaculateCheck : IExternalCommand
    {
        public delegate void MethedOperaton(UIApplication ui_app);

        public Result Execute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            UIApplication uiApp = cmdData.Application;
            Autodesk.Revit.DB.View view = uiApp.ActiveUIDocument.Document.ActiveView;

            if (view is ViewPlan)
            {
               RequestHandler handler = new RequestHandler();
               ExternalEvent exEvent = ExternalEvent.Create(handler);

               CaculateCount t = new CaculateCount(exEvent, handler, cmdData.Application);
               // Show returns at once, so the command reports Succeeded while the window stays
               // open.
               t.Show(WindowHelper.HWndRevit);
            }
            else
            {
                MessageBox.Show("照度校核功能无法在此视图中执行，请切换到平面视图下运行!", "鸿业提示");
                // Any non-plan view, such as a 3D view or a section, is refused with a message.
                return Result.Cancelled;
            }
            return Result.Succeeded;
        }
    }
}
