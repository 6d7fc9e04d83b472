/*
 * Revit external command that builds an OutWallControler from the command data and runs its
 * OutWallsChangeType, passing msg through so the controller can set the message.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;

namespace CydaRio.WallModule
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdOutWallsChangeType : IExternalCommand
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
                Result ret = ctrl.OutWallsChangeType(ref msg);

                // Any result other than Succeeded, Cancelled included, is reported to Revit as
                // Failed.
                if (ret != Result.Succeeded)
                {
                    return Result.Failed;
                }

                return Result.Succeeded;
            }
            catch (Exception e)
            {
                // The exception's text replaces msg, which Revit shows to the user when Failed is
                // returned.
                msg = e.Message;
                return Result.Failed;
            }
        }
    }
}
