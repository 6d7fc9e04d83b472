/*
 * Runs a pick-and-connect loop: the user chooses a pipe, then a sprinkler, and
 * HYPipeConnect.PipeConnectHSprinklersTee connects them. Each iteration opens and commits its own
 * transaction. Esc during a pick ends the command as a success.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.Exceptions;
using System.Windows.Forms;

namespace WelviVio.HVAC
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class HYPipeConnectHSprinklersTee : IExternalCommand
    {

        /// <summary>
        /// Any exception other than a cancellation ends the loop and returns Failed, with the
        /// exception text as the message.
        /// </summary>
        public Result Execute(ExternalCommandData commandData,
                    ref string message, ElementSet elements)
        {
            // Reassigned on every pass; the finally block sees only the last pass's transaction.
            Transaction trans = null;

            try
            {
                if (commandData == null)
                {
                    throw new System.ArgumentNullException("commandData", "is null");
                }

                // get the UIDocument & document & selections
                UIApplication uiApp = commandData.Application;
                UIDocument uiDoc = uiApp.ActiveUIDocument;
                Document doc = uiDoc.Document;
                Selection sel = uiDoc.Selection;
                // get the selected element
                Reference pipeRef = null;
                Pipe pipe = null;
                ISelectionFilter pipefilter = new PipeSelectionFilter();
                ISelectionFilter FamilyFilter = new PipeSprinklersSelectionFilter();

                HYPipeConnect pipeConn = new HYPipeConnect();

                string transName = "水管连接喷头";

                // The loop runs until a pick is cancelled, and each completed pass adds one
                // committed connection attempt.
                while (true)
                {                
                    sel.Elements.Clear();
                    // 创建事务
                    trans = new Transaction(doc, transName);
                    // Opened before the user picks anything, so cancelling a pick leaves this
                    // transaction open with no changes.
                    trans.Start();

                    pipeRef = sel.PickObject(Autodesk.Revit.UI.Selection.ObjectType.Element,
                        pipefilter, "选择一个水管");
                    pipe = doc.GetElement(pipeRef) as Pipe;

                    // The sprinkler filter is applied to the second pick; the as cast gives null
                    // for an element that is not a FamilyInstance.
                    pipeRef = sel.PickObject(Autodesk.Revit.UI.Selection.ObjectType.Element,
                            FamilyFilter, "选择一个喷头");

                    FamilyInstance fmlySprinklers = doc.GetElement(pipeRef) as FamilyInstance;
                 
                    // A false result is reported in a message box, and the loop carries on.
                    if (!pipeConn.PipeConnectHSprinklersTee(pipe, fmlySprinklers))
                    {
                        MessageBox.Show("连接失败", "鸿业提示", MessageBoxButtons.OK,
                             MessageBoxIcon.Asterisk);
                    }
                    // Regeneration and commit happen on every completed pass, whatever the
                    // connection result.
                    doc.Regenerate();
                    trans.Commit();

                }

            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                // Esc is treated as normal completion rather than cancellation, so previous passes
                // are not undone.
                return Result.Succeeded;
            }
            catch (System.Exception ex)
            {
                message = ex.Message;
                return Result.Failed;
            }
            finally
            {
                // Settles the transaction left open by the interrupted pass: a Started one is
                // committed, and one in the error state is rolled back.
                TransactionStatus eTransStatus = TransactionStatus.Started;
                eTransStatus = trans.GetStatus();
                if (eTransStatus == TransactionStatus.Started)
                {
                    trans.Commit();
                }
                else if (eTransStatus == TransactionStatus.Error)
                {
                    trans.RollBack();
                }
            }
        }
    }
}
