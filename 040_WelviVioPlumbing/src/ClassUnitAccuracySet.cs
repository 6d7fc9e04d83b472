/*
 * Runs as a Revit command that starts a transaction on the active document, shows the unit
 * accuracy form modally, and then commits. Any edits the form makes therefore fall inside that one
 * transaction. A cancel returns success, and any other exception shows its message and returns
 * failure. In both of those cases the finally block rolls back the uncommitted transaction.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;

namespace WelviVio.Plumbing
{
    /// <summary>
    /// Manual mode means the command itself must open the transaction the form's edits need.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(RegenerationOption.Manual)]
    public class ClassUnitAccuracySet : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Transaction trans = null;
            try
            {

                UIApplication application = commandData.Application;
                Autodesk.Revit.ApplicationServices.Application applicationA10 = application.Application;
                Document document = application.ActiveUIDocument.Document;
               
                UIDocument activeUIDocument = commandData.Application.ActiveUIDocument;

                Autodesk.Revit.DB.View activeView = document.ActiveView;
                Autodesk.Revit.UI.Selection.Selection selection = activeUIDocument.Selection;


                //开始事务
                trans = new Transaction(document, "单位精度设置");
                // The transaction is started before the dialog opens, so changes made while it is
                // shown can be committed.
                trans.Start();

                System.Windows.Forms.Form d = new FormUnitAccuracySet(document);
                // ShowDialog blocks until the form closes, so the commit only runs afterward.
                d.ShowDialog();

                //提交事务
                trans.Commit();

                return Result.Succeeded;
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                // A cancel counts as success, but the transaction is still rolled back below.
                return Result.Succeeded;
            }

            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message, "示例软件提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return Result.Failed;

            }
            finally
            {

                if (trans != null)
                {
                    // This check skips only the committed case, so an exception or cancel discards
                    // all pending edits.
                    if (trans.GetStatus() != TransactionStatus.Committed)
                    {
                        trans.RollBack();
                    }
                }

            }




        }


    }
}
