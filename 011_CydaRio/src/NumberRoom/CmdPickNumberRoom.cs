using System;
using System.Diagnostics;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace CydaRio.NumberRoom
{
    /// <summary>
    /// 房间编号: numbers the rooms picked one after another (PickNumberControler), its window held
    /// over the host's main window.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdPickNumberRoom : IExternalCommand
    {
        public static HYTools.WindowHandle _hWndRevit = null;

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            if (_hWndRevit == null)
            {
                _hWndRevit = new HYTools.WindowHandle(Process.GetCurrentProcess().MainWindowHandle);
            }
            PickNumberControler controler = new PickNumberControler(commandData);
            controler.Create();
            return Result.Succeeded;
        }
    }
}
