/*
 * Numbers the six insert modes 1 to 6, so a default zero value matches none.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using CydaRio.Assist;

namespace CydaRio.DoorWinModule
{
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
