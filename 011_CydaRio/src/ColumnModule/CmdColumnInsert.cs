/*
 * Runs an interactive column placement loop against a modeless settings dialog owned by the Revit
 * main window. Each pass reads the insert mode from the dialog and collects insertion points with
 * the ColumnCreator pick method for that mode, inside one transaction. It then refreshes the
 * column settings from the dialog and inserts a column at every collected point in a second
 * transaction. The loop ends only when a pick method returns something other than Succeeded, which
 * closes the dialog and rolls back the pick transaction.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using autodesk = Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using System.Runtime.InteropServices;
using System.Diagnostics;
using CydaRio.Assist;

namespace CydaRio.ColumnModule
{
    [TransactionAttribute(TransactionMode.Manual),
    RegenerationAttribute(RegenerationOption.Manual)]
    public class CmdColumnInsert : global::Assist.HYCommandManual
    {
        /// <summary>
        /// Because it is static, this is cached across runs of the command; it is set only on a run
        /// that finds a process named Revit, and it takes the first match's main window.
        /// </summary>
        public static HYTools.WindowHandle _hWndRevit = null;

        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);
        protected override Autodesk.Revit.UI.Result HYExcute(Autodesk.Revit.UI.ExternalCommandData cmdData, ref string message, Autodesk.Revit.DB.ElementSet elements)
        {
            if (_hWndRevit == null)
            {
                Process[] arProcess = System.Diagnostics.Process.GetProcessesByName("Revit");
                if (0 < arProcess.Length)
                {
                    IntPtr hWnd = arProcess[0].MainWindowHandle;
                    _hWndRevit = new HYTools.WindowHandle(hWnd);
                }
            }

            DlgColumnInsert dlgReinforcePoleCrossSectionDesigner = new DlgColumnInsert(m_uiApp);
            // Show rather than ShowDialog leaves the dialog open while picks continue; the focus
            // message sent next hands input back to the Revit window.
            dlgReinforcePoleCrossSectionDesigner.Show(_hWndRevit);
            int WM_SETFOCUS = 0x0007;
            SendMessage(_hWndRevit.Handle, WM_SETFOCUS, System.IntPtr.Zero, System.IntPtr.Zero);

            ColumnDatum columnData = new ColumnDatum();

            // A null level ends the command with Failed before any transaction is started.
            columnData.level = global::Assist.AssistFunc.GetCurrentViewLevel(m_doc);
            if (columnData.level == null)
            {
                System.Windows.Forms.MessageBox.Show("只能在平面视图中运行此命令，请检查当前视图是否为平面视图！");
                return Autodesk.Revit.UI.Result.Failed;
            }
            ColumnCreator colCreator = new ColumnCreator(m_uiApp, columnData);

            int insertType = 0;
            while (true)
            {
                // The mode is read on every pass, so a mode change made in the open dialog applies
                // to the next pick round. A value other than 0, 1 or 2 leaves result as Succeeded
                // and the list empty, so the pass commits nothing and loops again.
                insertType = dlgReinforcePoleCrossSectionDesigner.m_insertType;

                Autodesk.Revit.UI.Result result = Autodesk.Revit.UI.Result.Succeeded;
                List<XYZ> listPtInsert = new List<XYZ>();

                Transaction trans1 = new Transaction(m_doc,"getpts");
                trans1.Start();
                if (insertType == 0)
                {
                    result = colCreator.GetPointPts(ref listPtInsert);
                }
                else if (insertType == 1)
                {
                    result = colCreator.GetAxisPts(ref listPtInsert);
                }
                else if (insertType == 2)
                {
                    result = colCreator.GetRectPts(ref listPtInsert);
                }
                if (result == Autodesk.Revit.UI.Result.Succeeded)
                {
                    trans1.Commit();
                }
                else
                {
                    dlgReinforcePoleCrossSectionDesigner.Close();
                    trans1.RollBack();
                    break;
                }

                // Settings are pulled after picking, so edits made in the dialog during the pick
                // apply to this batch.
                dlgReinforcePoleCrossSectionDesigner.RefreshColumnData();
                columnData.colSym = dlgReinforcePoleCrossSectionDesigner.m_colSym;
                columnData.xOffset = dlgReinforcePoleCrossSectionDesigner.m_xOffset;
                columnData.yOffset = dlgReinforcePoleCrossSectionDesigner.m_yOffset;
                columnData.angle = dlgReinforcePoleCrossSectionDesigner.m_angle;
                columnData.autoRotate = dlgReinforcePoleCrossSectionDesigner.m_autoRotate;
                columnData.idTopLevel = dlgReinforcePoleCrossSectionDesigner.m_idTopLevel;
                columnData.ConvertUnit(true);
                colCreator.SetColumnDatum(columnData);

                Transaction trans = new Transaction(m_doc,"insertcol");
                trans.Start();
                foreach (autodesk.XYZ pt in listPtInsert)
                {
                    colCreator.InsertColumn(pt);
                }
                // The class declares manual regeneration, so the model is regenerated explicitly
                // before the batch is committed.
                m_doc.Regenerate();
                trans.Commit();
            }

            return Autodesk.Revit.UI.Result.Succeeded;
        }
        

    }
}
