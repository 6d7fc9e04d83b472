/*
 * Runs the single-grid rename over and over: each pass asks RenameAxis for one pick and one new
 * name. The loop ends on the first pass that is cancelled or fails.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace CydaRio.AxisModule
{
    /// <summary>
    /// 轴线重命名命令
    /// </summary>
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    public class CmdRenameAxis : global::Assist.HYCommandAuto
    {

        #region Method - Command Entry
        /// <summary>
        /// Process the command entry
        /// </summary>
        /// <param name="cmdData">commandData</param>
        /// <param name="message">message</param>
        /// <param name="elements">elements</param>
        /// <returns>command result</returns>
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            RenameAxis renameCmd = new RenameAxis(cmdData);
            Result res = Result.Succeeded;
            do
            {
                res = renameCmd.Rename(ref message);
            }
            while (res == Result.Succeeded);
            // Succeeded is returned however the loop ended, so a failure shows only through the
            // text RenameAxis left in message.
            return Result.Succeeded;
        }
        #endregion
    }
}
