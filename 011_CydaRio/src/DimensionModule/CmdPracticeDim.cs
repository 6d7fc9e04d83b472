/*
 * Shows DlgPracticeDim modelessly over the Revit main window and returns focus to Revit. It then
 * creates practice dimensions one transaction at a time until a creation pass does not succeed or
 * throws. The Revit window handle is looked up once and cached in a static field for later runs of
 * the command.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Assist;
using HYTools;

namespace CydaRio.DimensionModule
{
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    public class CmdPracticeDim : HYCommandManual
    {
        public static WindowHandle _hWndRevit = null;

        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);

        #region Method - Command Entry
        /// <summary>
        /// 引用外部命令插件入口方法
        /// </summary>
        /// <param name="commandData">Revit数据对象</param>
        /// <param name="message">返回消息串</param>
        /// <param name="elements">返回图元对象</param>
        /// <returns></returns>
        protected override Result HYExcute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Takes the main window of the first process named Revit. If none exists, the cached
            // handle stays null and is looked up again on the next run.
            if (null == _hWndRevit)
            {
                Process[] processes = Process.GetProcessesByName("Revit");
                if (0 < processes.Length)
                {
                    System.IntPtr handle = processes[0].MainWindowHandle;
                    _hWndRevit = new WindowHandle(handle);
                }
            }

            UIApplication application = commandData.Application;
            UIDocument uiDoc = application.ActiveUIDocument;
            Document doc = uiDoc.Document;
            DlgPracticeDim dlg = new DlgPracticeDim(commandData);
            // Show, unlike ShowDialog, leaves the dialog open without blocking while the loop
            // below runs.
            dlg.Show(_hWndRevit);

            int WM_SETFOCUS = 7;
            // WM_SETFOCUS is Win32 message 7; sending it hands keyboard focus back to the Revit
            // window after the dialog opens.
            SendMessage(_hWndRevit.Handle, WM_SETFOCUS, IntPtr.Zero, IntPtr.Zero);
            // Each pass has its own transaction, so every commit is a separate undo step. The loop
            // leaves through the break taken when Create does not return Succeeded or throws.
            while (true)
            {
                Transaction transaction = new Transaction(doc);
                transaction.Start("practiceDim");
                ElementSet element = new ElementSet();
                try
                {
                    // Each pass builds a new creator from the same dialog and command data.
                    PracticeDimCreator practiceDim = new PracticeDimCreator(dlg, commandData);
                    if (practiceDim.Create(ref message) != Result.Succeeded)
                    {
                        if (dlg != null)
                        {
                            dlg.Close();
                        }
                        // The transaction is rolled back before the loop ends, so the pass that
                        // stops leaves no partial changes, while earlier committed passes remain.
                        transaction.RollBack();
                        break;
                    }
                    else
                    {
                        transaction.Commit();
                    }
                }
                catch (Exception exc)
                {
                    message = exc.Message;
                    if (dlg != null)
                    {
                        dlg.Close();
                    }
                    transaction.RollBack();
                    break;
                }
            }
            // Succeeded is returned even after an exception; the exception text is kept only in
            // message.
            return Result.Succeeded;
        }
    }
    #endregion

}
