using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DotNet;
using CydaRio.Assist;
using CydaRio.DoorWin;
using CydaRio.DoorWinModule.Dims;
using CydaRio.DoorWinModule.Dims.Utils;
using CydaRio.DoorWinModule.Views;
using CydaRio.DoorWinModule.Models;
using CydaRio.DoorWinModule.Utils;
using AssistFunc;
using HYRouteUtils;

namespace CydaRio.DoorWinModule
{
    /// <summary>
    /// Numbering starts at 1, so an unset InsertType field holds 0, which matches no named member.
    /// </summary>
    internal enum InsertType
    {
        eByPickPoint = 1,  
        eByEqual = 2,  
        eByButtress = 3,
        eByOrder = 4,
        eByFullWall = 5,
        eByGridLineEqual = 6
    }
}
