/*
 * Revit command that opens one transaction, shows PipeSlopeForm, and on OK runs HYPipeSlope with
 * the form's slope and start elevation before committing. A Revit cancellation exception ends in
 * success and any other exception shows its message and fails; in both cases the finally block
 * rolls back the uncommitted transaction.
 */
using System;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.Attributes;

using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

using WelviVio.HVAC;
using WelviVio.DataModel;

namespace WelviVio.HVAC
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class PipeSlope : IExternalCommand
    {
        private UserSetting userSetting = new UserSetting();
        public Result Execute(ExternalCommandData cmdData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {

            Autodesk.Revit.DB.Transaction trans = null;
            try
            {
                UIDocument uiDoc = cmdData.Application.ActiveUIDocument;
                Document doc = uiDoc.Document;

                trans = new Autodesk.Revit.DB.Transaction(doc, "水管坡度调整");
                trans.Start();

                PipeSlopeForm frmSlope = new PipeSlopeForm(userSetting);
                frmSlope.ShowDialog();
                if (frmSlope.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    // The form's slope is divided by 100, so 2 becomes 0.02 before HYPipeSlope
                    // multiplies it by each pipe length.
                    HYPipeSlope hy = new HYPipeSlope(frmSlope.slope / 100,frmSlope.startElevation);

                    hy.MovePipe(uiDoc);

                }

                // Also reached when the dialog is not OK, committing a transaction with no
                // changes.
                trans.Commit();
                return Result.Succeeded;
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "系统提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return Result.Failed;
            }
            finally
            {
                if (trans != null && trans.GetStatus() != Autodesk.Revit.DB.TransactionStatus.Committed)
                {
                    trans.RollBack();
                }
            }
        }


    }

}
