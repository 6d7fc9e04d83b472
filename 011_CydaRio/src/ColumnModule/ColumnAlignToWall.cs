/*
 * Runs the column-to-wall alignment inside one transaction. AlignOperator does the work, and its
 * result is returned after the commit. Any exception rolls back a transaction that has started and
 * returns Failed with the exception text.
 */
using System;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using CydaRio.Assist;

namespace CydaRio.ColumnModule
{
    [Regeneration(RegenerationOption.Manual)]
    [Transaction(TransactionMode.Manual)]
    public class ColumnAlignToWall : global::Assist.HYCommandManual
    {
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            Transaction transaction = null;
            try
            {
                if (null == cmdData)
                {
                    throw new ArgumentNullException("commandData");
                }

                Document doc = cmdData.Application.ActiveUIDocument.Document;


                transaction = new Transaction(doc);
                transaction.Start("column align to wall");

                AlignOperator operator_1 = new AlignOperator(cmdData);
                Result result = operator_1.Operate(ref message);

                // The commit happens whatever Operate returns, including Cancelled or Failed.
                transaction.Commit();
                return result;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                // Rollback is attempted only for a transaction that has started and not yet ended,
                // since the exception may come before Start or after Commit.
                if (null != transaction && transaction.HasStarted() && !transaction.HasEnded())
                {
                    transaction.RollBack();
                }
                return Result.Failed;
            }
        }
    }
}
