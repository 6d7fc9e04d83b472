/*
 * Processes opening tags picked in the model against stored wall or floor opening records, one
 * pick at a time. Execute caches Revit's window handle, lets the user choose a database or XML
 * source (settings keyed "CmdCreateOpening"), and opens the create-opening dialog. It then loops
 * on picks filtered by OpeningTagFilter. Each tag's Mark holds a GUID that selects a record, which
 * is created in the document, written back, and has its tag removed. Pressing Esc closes the
 * dialog and returns Succeeded; any other exception returns Failed.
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
using Autodesk.Revit.DB.Structure;
using DBService;
using Assist;

namespace WelviVio.Revit.MEP.Opening
{
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]  
    public class CmdCreateOpening : IExternalCommand
    {
        /// <summary>
        /// Per-process cache of Revit's main window handle, set only on the first run of this
        /// class.
        /// </summary>
        public static HYTools.WindowHandle _hWndRevit = null;
        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam); 

        public Result Execute(ExternalCommandData cmdData, ref string messages, ElementSet elements)
        {
            UIDocument UIdoc = cmdData.Application.ActiveUIDocument;
            Document doc = UIdoc.Document;
            try
            {
                if (_hWndRevit == null)
                {
                    //获取revit本身的进程之
                    Process currentProcess = Process.GetCurrentProcess();
                    IntPtr pWndRevit = currentProcess.MainWindowHandle;
                    _hWndRevit = new HYTools.WindowHandle(pWndRevit);
                }

                Assist.DlgSynergyType dlgSynType = new Assist.DlgSynergyType(1);
                dlgSynType.ReadDlgData("CmdCreateOpening");
                if (dlgSynType.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    // Unlike the check command, cancelling here returns Cancelled to Revit.
                    return Result.Cancelled;
                }
                dlgSynType.SaveDlgData("CmdCreateOpening");
                bool isSynDB = false;
                // SynergyType 1 selects the SQL Server records; 0 or any other value uses the XML
                // file named in the dialog.
                if (dlgSynType.SynergyType == 0)
                    isSynDB = false;
                else if (dlgSynType.SynergyType == 1)
                    isSynDB = true;
                string xmlFileName = dlgSynType.FileName;

                SolsaTo.ShowDlgApp.ThisApp.ShowDlgCreateOpening(cmdData.Application,isSynDB,xmlFileName);

                //获取墙洞标记
                try
                {
                    // Repeats until PickObject throws OperationCanceledException when the user
                    // presses Esc; each pass handles one tag.
                    while (true)
                    {
                        Autodesk.Revit.DB.FamilyInstance famInst;
                        Autodesk.Revit.DB.Reference eMarkRef = UIdoc.Selection.PickObject(Autodesk.Revit.UI.Selection.ObjectType.Element,
                            new OpeningTagFilter(), "选择需要开洞的开洞标记。");
                        famInst = RevitVersionFuncs.GetElement(doc,eMarkRef.ElementId) as Autodesk.Revit.DB.FamilyInstance;
                        // The Mark must hold a GUID string; a null or malformed Mark makes
                        // Guid.Parse throw, which reaches the outer catch and returns Failed.
                        Guid guid = Guid.Parse(famInst.get_Parameter(BuiltInParameter.ALL_MODEL_MARK).AsString());

                        // The trimmed type name picks the branch; a name matching neither branch
                        // does nothing, and the loop asks for the next pick.
                        string fam_type_name = famInst.get_Parameter(BuiltInParameter.SYMBOL_NAME_PARAM).AsString().Trim();
                        if (fam_type_name.Equals("墙洞标记"))
                        {
                            // 墙待开洞信息 （wall opening to be open)
                            if (isSynDB)
                            {
                                // The record is loaded by GUID from the default SQL Server
                                // connection, then created in the document, saved back to the
                                // database, and its tag removed.
                                DbWallToBeOpened wallOpening2 = DbWallToBeOpened.GetFromDB(guid, SqlServerDb.Default);
                                wallOpening2.Create(UIdoc.Document);
                                wallOpening2.UpdateToDb();
                                wallOpening2.RemoveOpeningTag(UIdoc.Document);
                            }
                            else
                            {
                                // The record is read from the dialog's file, but the update goes
                                // to the file XmlUtils derives from the document, so these can be
                                // two different files.
                                DbWallToBeOpened wallOpening4 = DbWallToBeOpened.ReadFromXML(guid, xmlFileName);
                                wallOpening4.Create(UIdoc.Document);
                                wallOpening4.UpdateToXML(XmlUtils.GetDataFileName(doc));
                                wallOpening4.RemoveOpeningTag(UIdoc.Document);
                            }
                        }
                        else if (fam_type_name.Equals("板洞标记"))
                        {
                            // 板待开洞信息 （floor opening to be open)
                            if (isSynDB)
                            {
                                // Follows the wall branch's create, save and remove-tag sequence,
                                // using floor records.
                                DbFloorToBeOpened floorOpening3 = DbFloorToBeOpened.GetFromDB(guid, SqlServerDb.Default);
                                floorOpening3.Create(UIdoc.Document);
                                floorOpening3.UpdateToDb();
                                floorOpening3.RemoveOpeningTag(UIdoc.Document);
                            }
                            else
                            {
                                DbFloorToBeOpened floorOpening4 = DbFloorToBeOpened.ReadFromXML(guid, xmlFileName);
                                floorOpening4.Create(UIdoc.Document);
                                floorOpening4.UpdateToXML(XmlUtils.GetDataFileName(doc));
                                floorOpening4.RemoveOpeningTag(UIdoc.Document);
                            }
                        }
                    }

                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {
                    // Esc is the normal way out, so the dialog opened above is closed here and the
                    // command counts as succeeded.
                    SolsaTo.ShowDlgApp.ThisApp.CloseDlgCreateOpening();
                    return Result.Succeeded;
                }
            }
            catch
            {
                // Any other exception, such as a failed GUID parse, ends the command as Failed.
                return Result.Failed;
            }
        }

    }
}
