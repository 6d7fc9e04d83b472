/*
 * Entry command for placing steps: it refuses to run unless the active view is a floor plan, then
 * hands drawing and creation to FootstepDesigner.Design.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

using SYSTEM = System;
using System.Windows.Forms;
using CydaRio.Assist;
using CydaRio.BalAndStepModule.CreateFootstep;

namespace CydaRio.BalAndStepModule
{
    //创建台阶
    [Journaling(JournalingMode.UsingCommandData)]
    [Transaction(TransactionMode.Manual), Regeneration(RegenerationOption.Manual)]
    public class CreateStairStep : global::Assist.HYCommandManual
    {
        protected override Result HYExcute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            try
            {
                if (commandData == null)
                {
                    throw new System.ArgumentNullException("commandData");
                }

                //设计台阶时只能在楼层平面视图
                ViewPlan view = commandData.View as ViewPlan;
                // A null cast rejects non-plan views; other plan kinds such as ceiling plans fail
                // the ViewType check.
                if (view == null || view.ViewType != ViewType.FloorPlan)
                {
                    MessageBox.Show("请在楼层平面视图运行.");
                    return Result.Failed;
                }

                //通过draw generate创建台阶
                FootstepDesigner footstepDesigner = new FootstepDesigner(commandData);
                // The outcome of Design is not inspected; the command reports Succeeded whenever
                // it returns without throwing.
                footstepDesigner.Design();

                return Result.Succeeded;
            }
            catch (SYSTEM.Exception ex)
            {
                // Any exception's text goes back to Revit through message with Failed.
                message = ex.Message;
                return Result.Failed;
            }
        }
    }

}
