/*
 * Runs a Revit external command that opens one manual transaction and builds an
 * AuxiliaryLineOperate from the command data. It calls DrawDiamondArc once with fixed literal
 * arguments, then regenerates and commits. There is no form or loop, and no other editing call is
 * made.
 */
using System;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Architecture;
using System.Windows.Forms;
using WelviVio;
using WelviVio.DataModel;
using System.Security.Cryptography;

namespace WelviVio.HVAC
{
    [Transaction(TransactionMode.Manual)]
    public class TestBoostLine : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            Transaction tran = null;
            try
            {
                if (commandData == null)
                {
                    throw new ArgumentNullException();
                }

                Document doc = commandData.Application.ActiveUIDocument.Document;
                tran = new Transaction(doc, "绘制辅助线");
                tran.Start();

                WelviVio.DataModel.AuxiliaryLineOperate op = new AuxiliaryLineOperate(commandData);
                // The arguments are hard-coded, so every run passes the same four values.
                op.DrawDiamondArc(0, 0, 9.84251968503937, 9.84251968503937);

                doc.Regenerate();
                tran.Commit();
                return Result.Succeeded;

            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                // A cancellation raised inside the drawing call is reported as success, not
                // failure.
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return Result.Failed;
            }
            finally
            {
                if (tran != null)
                {
                    // This also runs after either catch. A transaction still Started because
                    // DrawDiamondArc threw gets committed, while an Error status is rolled back.
                    TransactionStatus staus = new TransactionStatus();
                    staus = tran.GetStatus();
                    if (staus == TransactionStatus.Started)
                        tran.Commit();
                    else if (staus == TransactionStatus.Error)
                        tran.RollBack();
                }
            }
        }

    }
}
