/*
 * Calls Rename on one shared RenameMoreAxis instance for as long as each call returns Succeeded.
 */
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using CydaRio.TagModule;



namespace CydaRio.AxisModule
{
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    public class CmdRenameMoreAxis : global::Assist.HYCommandAuto
    {

        /// <summary>
        /// Process the command entry
        /// </summary>
        /// <param name="cmdData">commandData</param>
        /// <param name="message">message</param>
        /// <param name="elements">elements</param>
        /// <returns>command result</returns>
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            RenameMoreAxis renameCmd = new RenameMoreAxis(cmdData);
            Result res = Result.Succeeded;
            do
            {
                    res = renameCmd.Rename(ref message);
            }
            while (res == Result.Succeeded);
            // The command reports Succeeded whether the loop stopped on Cancelled or on Failed.
            // Any failure text is left only in message, where the last Rename call wrote it.
            return Result.Succeeded;
        }

    }
}
