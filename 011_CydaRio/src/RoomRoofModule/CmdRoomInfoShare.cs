/*
 * Starts room-information sharing. A settings dialog chooses between a file mode and a network
 * mode and supplies a file name; after OK, a room-information window opens without blocking, owned
 * by Revit's main window. Settings are read and saved under the key "RoomInfoShare". Any exception
 * is shown in a task dialog, and the command still returns Succeeded.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;


using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;

using CydaRio.Assist;

using System.Xml.XPath;
using System.Xml.Serialization;

using DBService;
using Assist;
using HYTools;
using XmlUtils = WelviVio.Revit.MEP.Opening.XmlUtils;



namespace CydaRio.RoomRoofModule
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    internal class CmdRoomInfoShare: IExternalCommand
    {
        /// <summary>
        /// 房间信息协同
        /// </summary>
        public Autodesk.Revit.UI.Result Execute(ExternalCommandData cmdData, ref string messages, ElementSet elements)
        {
            Autodesk.Revit.UI.UIApplication m_app = cmdData.Application;
            Autodesk.Revit.ApplicationServices.Application appService = m_app.Application;
            Document docCurrent = m_app.ActiveUIDocument.Document;

            try
            {
                System.Diagnostics.Process thisProc = System.Diagnostics.Process.GetCurrentProcess();
                if (thisProc != null)
                {
                    DlgSynergyType dlgSynergyType = new DlgSynergyType();
                    // Saved settings are loaded before the dialog is shown and written back only
                    // when the user confirms with OK.
                    dlgSynergyType.ReadDlgData("RoomInfoShare");
                    if (dlgSynergyType.ShowDialog() == DialogResult.OK)
                    {
                        dlgSynergyType.SaveDlgData("RoomInfoShare");


                        bool bNetWorkMode = false;
                        // SynergyType 1 selects network mode; 0 and any other value stay in file
                        // mode.
                        if (dlgSynergyType.SynergyType == 0)
                        {
                            bNetWorkMode = false;
                        }
                        else if (dlgSynergyType.SynergyType == 1)
                        {
                            bNetWorkMode = true;
                        }



                        IntPtr hWndRevit = thisProc.MainWindowHandle;
                        WindowHandle hWndRevitParent = new WindowHandle(hWndRevit);


                        // File mode needs the data file on disk, so a missing file is created
                        // first; network mode skips this step.
                        if (!bNetWorkMode)
                        {
                            if(!System.IO.File.Exists(dlgSynergyType.FileName))
                            {
                                XmlUtils.CreateDataFile(dlgSynergyType.FileName);
                            }
                        }

                        // The window comes from GetInstance rather than a constructor, and Show
                        // returns at once, so the command finishes while the window stays open.
                        DlgRoomInfo dlgRoomInfo = DlgRoomInfo.GetInstance(cmdData, bNetWorkMode, dlgSynergyType.FileName);
                        
                        dlgRoomInfo.Show(hWndRevitParent);
                    }
                    
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("未能得到当前Revit进程！");
                }
            }
            catch (System.Exception ex)
            {
                Autodesk.Revit.UI.TaskDialog.Show("error", ex.ToString());
            }

            return Autodesk.Revit.UI.Result.Succeeded;
        }

    }
}
