/*
 * Revit external command that runs OutWallControler.OutWallsOffset on the command data and reports
 * the result to Revit.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;

namespace CydaRio.WallModule
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdOutWallsOffset : IExternalCommand
    {
        public Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet elems)
        {
            try
            {
                // A null cmdData is thrown and then caught below, so it ends as Failed with the
                // exception message in msg.
                if (cmdData == null)
                {
                    throw new ArgumentNullException("commandData");
                }

                EditOutWall.OutWallControler ctrl = new EditOutWall.OutWallControler(cmdData);
                Result ret = ctrl.OutWallsOffset(ref msg);

                // Only Succeeded passes through; any other result becomes Failed.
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
