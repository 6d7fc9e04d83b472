/*
 * Revit command that opens a transaction, shows SlopeForm, and on OK dispatches on the form's
 * mode: 0 runs CalculateElevation with the slope, 1 runs CalculateSlope with the elevation and the
 * start-or-end index, and any other value changes nothing. The document is regenerated before
 * commit; cancellation returns success, other exceptions show a message and fail, and the finally
 * block rolls back whatever was not committed.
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
    public class Slope : IExternalCommand
    {
        private UserSetting userSetting = new UserSetting();
        public Result Execute(ExternalCommandData cmdData,ref string message,Autodesk.Revit.DB.ElementSet elements)
        {
            Autodesk.Revit.DB.Transaction trans = null;
            try
            {
                UIDocument uiDoc = cmdData.Application.ActiveUIDocument;
                Document doc = uiDoc.Document;
                double dElevation = 0;
                int index = 0;
                double dSlope = 0;

                trans = new Autodesk.Revit.DB.Transaction(doc, "标高定坡度");
               

                // Started before the dialog, so whichever calculator runs does its work inside
                // this transaction.
                trans.Start();

                SlopeForm frmSlopeType = new SlopeForm(userSetting);
                frmSlopeType.ShowDialog();
                if (frmSlopeType.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    dElevation = frmSlopeType.elevation;
                    index = frmSlopeType.iStartorEnd;
                    // Divided by 100 as in PipeSlope, so a form value of 2 becomes 0.02.
                    dSlope = frmSlopeType.slope / 100;

                    if (frmSlopeType.iSlopeorElevation == 0)
                    {
                        CalculateElevation cElevation = new CalculateElevation(dSlope);
                        cElevation.MovePipe(uiDoc);
                    }
                    else if (frmSlopeType.iSlopeorElevation == 1)
                    {
                        CalculateSlope cSlope = new CalculateSlope(dElevation, index);
                        cSlope.MovePipe(uiDoc);
                    }

                    // Regenerates the model so the moved elements are brought up to date before
                    // the commit.
                    doc.Regenerate();

                }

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
                // Covers both exception paths and any path that left without committing.
                if (trans != null && trans.GetStatus() != TransactionStatus.Committed)
                {
                    trans.RollBack();
                }
            }
        }
    }
}
