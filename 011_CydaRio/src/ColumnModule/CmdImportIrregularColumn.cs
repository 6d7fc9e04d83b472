/*
 * Starts the irregular-column import by handing the command data to ImportColumnControler and
 * passing its result and message back to Revit.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Windows.Forms;
using CydaRio.Assist;

namespace CydaRio.ColumnModule
{
    // *********************
    //  Transaction mode: Manual
    //  Regeneration option: Manual
    // *********************
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdImportIrregularColumn : global::Assist.HYCommandManual
    {
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            try
            {
                // The thrown exception is caught below, so a null argument ends as Failed with its
                // text in message.
                if (null == cmdData)
                {
                    throw new ArgumentNullException("commandData");
                }
                ImportColumnControler controler = new ImportColumnControler(cmdData);
                string filePath = @"";
                Result result = controler.Import(filePath, ref message);
                // A non-success result from Import, Cancelled or Failed, is returned unchanged.
                if (result != Result.Succeeded)
                {
                    return result;
                }
                return Result.Succeeded;
            }
            catch(Exception ex)
            {
                message = ex.Message;
                return Result.Failed;
            }
        }
    }
}
