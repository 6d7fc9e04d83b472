/*
 * Lets the user choose where opening-check data comes from, then passes that choice to
 * ShowDlgCheckOpening. Execute caches Revit's main window handle on its first run. It then shows a
 * source-selection dialog whose settings are stored under the key "CmdCheckOpening". Finally it
 * turns the dialog's SynergyType into a database flag and passes the flag, the chosen file name
 * and the UI application to ShowDlgCheckOpening.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Structure;

namespace WelviVio.Revit.MEP.Opening
{
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    public class CmdCheckOpening : IExternalCommand
    {
        /// <summary>
        /// Per-process cache of Revit's main window handle, filled by the first Execute call of
        /// this class and kept across later runs.
        /// </summary>
        public static HYTools.WindowHandle _hWndRevit = null;
        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam); 

        public Result Execute(ExternalCommandData cmdData, ref string messages, ElementSet elements)
        {
            UIDocument UIdoc = cmdData.Application.ActiveUIDocument;

            Autodesk.Revit.DB.Document doc = UIdoc.Document;

            try
            {
                if (_hWndRevit == null)
                {
                    //获取revit本身的进程之
                    Process currentProcess = Process.GetCurrentProcess();
                    IntPtr pWndRevit = currentProcess.MainWindowHandle;
                    _hWndRevit = new HYTools.WindowHandle(pWndRevit);
                }

                // Settings are read before the dialog is shown and saved only after OK, so
                // cancelling leaves the stored choice unchanged.
                Assist.DlgSynergyType dlgSynType = new Assist.DlgSynergyType(1);
                dlgSynType.ReadDlgData("CmdCheckOpening");
                if (dlgSynType.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    // Cancelling the dialog still reports Succeeded to Revit.
                    return Result.Succeeded;
                }
                dlgSynType.SaveDlgData("CmdCheckOpening");
                bool isSynDB = false;
                // SynergyType 1 sets isSynDB to true; 0 or any other value leaves it false.
                if (dlgSynType.SynergyType == 0)
                    isSynDB = false;
                else if (dlgSynType.SynergyType == 1)
                    isSynDB = true;
                string xmlFileName = dlgSynType.FileName;

                SolsaTo.ShowDlgApp.ThisApp.ShowDlgCheckOpening(cmdData.Application, isSynDB, xmlFileName);
            }
            catch
            {
                
            }


            return Result.Succeeded;
        }

    }
}
