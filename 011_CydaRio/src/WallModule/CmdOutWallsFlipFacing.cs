/*
 * Revit external command that hands the command data to an OutWallControler and runs
 * OutWallsFlipFacing, turning its outcome into Succeeded or Failed.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;

namespace CydaRio.WallModule
{
    /// <summary>
    /// In manual transaction mode Revit opens no transaction for this command, so any model edit
    /// needs one opened by the code it calls.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdOutWallsFlipFacing : IExternalCommand
    {
        public Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            try
            {
                if (cmdData == null)
                {
                    throw new ArgumentNullException("commandData");
                }
                EditOutWall.OutWallControler ctrl = new EditOutWall.OutWallControler(cmdData);
                Result ret = ctrl.OutWallsFlipFacing(ref msg);

                // Cancelled is also folded into Failed here.
                if (ret != Result.Succeeded)
                {
                    return Result.Failed;
                }
                return Result.Succeeded;
            }
            catch (Exception e)
            {
                msg = e.Message;
                return Result.Failed;
            }
        }
    }
}
