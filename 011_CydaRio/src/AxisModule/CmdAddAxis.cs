/*
 * Runs the axis-creation step in a loop. One AixsCreator built from the command data is asked to
 * Create again and again until a call returns anything other than Succeeded, and then the command
 * reports Succeeded.
 */
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Assist;
using System.Windows.Interop;


namespace CydaRio.AxisModule
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class CmdAddAxis : HYCommandAuto
    {
        //外部执行
        protected override Autodesk.Revit.UI.Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            #region 初始化
            
            // The same creator instance serves every pass of the loop, so whatever it holds
            // between calls carries over from one axis to the next.
            AixsCreator ac = new AixsCreator(cmdData);           
            Result rt = Result.Succeeded;
            do
            {
                rt = ac.Create(ref message);

            } while (rt == Autodesk.Revit.UI.Result.Succeeded);
            #endregion
            // The result of the last Create call is not passed on, so the command ends as
            // Succeeded however the loop stopped.
            return Autodesk.Revit.UI.Result.Succeeded;
        }
        

    }


}
