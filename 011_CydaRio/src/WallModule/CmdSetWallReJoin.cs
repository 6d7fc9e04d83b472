/*
 * Revit command that restores automatic wall joins through repeated picks. It mirrors
 * CmdSetWallJoin but passes JoinType.ReJoin, names its transaction SetWallReJoin, and shares its
 * window handle with CmdSetWallJoin. A modeless SetWallJoinForm stays open while a loop runs
 * WallJoinOperator in the mode given by the form's TheType: 0 for one wall end, 1 for both ends of
 * one wall, and other values for a box selection. Every change made in the loop belongs to one
 * transaction, which is committed when the loop ends and rolled back if an exception escapes the
 * picking.
 */
#region Namespaces
using System;
using System.Diagnostics;
using System.Windows.Forms;

using Autodesk.Revit.UI;
using HYTools;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
using System.Runtime.InteropServices;
using Assist;
#endregion

namespace CydaRio.WallModule
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdSetWallReJoin : IExternalCommand
    {
        /// <summary>
        /// Static, so the handle built on the first run is reused by later runs; this copy and
        /// CmdSetWallJoin's copy are kept in separate fields.
        /// </summary>
        public static WindowHandle _hWndRevit = null;
        /// <summary>
        /// Command data reused by every WallJoinOperator call in the loop.
        /// </summary>
        ExternalCommandData m_Revit = null;

        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);
        public Result Execute(ExternalCommandData cmdData,
                 ref string msg, ElementSet elems)
        {
            if (null == _hWndRevit)
            {
                // The add-in runs inside Revit's process, so this main window handle is Revit's
                // window.
                Process p = Process.GetCurrentProcess();
                IntPtr m_ParenthWnd = p.MainWindowHandle;
                _hWndRevit = new WindowHandle(m_ParenthWnd);
            }
            try
            {
                if (null == cmdData)
                    throw new ArgumentNullException("commandData");

                m_Revit = cmdData;

                // The window's buttons hand the focus back through CmdSetWallJoin's handle.
                if (null == CmdSetWallJoin._hWndRevit)
                {
                    CmdSetWallJoin._hWndRevit = _hWndRevit;
                }
                SetWallJoinForm myForm = new SetWallJoinForm(cmdData);
                // Owning the form by Revit's window keeps it above Revit while the user picks in
                // the model.
                myForm.Show(_hWndRevit);

                int secret = 0x0007;
                SendMessage(_hWndRevit.Handle, secret, IntPtr.Zero, IntPtr.Zero);

                Document doc = cmdData.Application.ActiveUIDocument.Document;
                Transaction postOilTrap = null;
                postOilTrap = new Transaction(doc);
                postOilTrap.Start("SetWallReJoin");

                try
                {
                    WallJoinOperator joinOperator = new WallJoinOperator();

                    // The loop is left only through the break below or an exception.
                    while (true)
                    {
                        if (myForm.TheType == 0)
                        {
                            if (!joinOperator.SetSingle(m_Revit, JoinType.ReJoin))
                            {
                                // A cancelled pick ends the session unless the form has set
                                // PickButton; in that case the flag is reset and the next round
                                // reads TheType again.
                                if (!myForm.PickButton)
                                {
                                    break;
                                }
                                myForm.PickButton = false;
                            }
                        }
                        else if (myForm.TheType == 1)
                        {
                            if (!joinOperator.SetOne(m_Revit, JoinType.ReJoin))
                            {
                                if (!myForm.PickButton)
                                {
                                    break;
                                }
                                myForm.PickButton = false;
                            }
                        }
                        else
                        {
                            if (!joinOperator.SetMulti(m_Revit, JoinType.ReJoin))
                            {
                                if (!myForm.PickButton)
                                {
                                    break;
                                }
                                myForm.PickButton = false;
                            }
                        }

                    }
                }
                catch (Exception e)
                {
                    // A rollback discards every rejoin from all earlier rounds, not just the round
                    // that failed.
                    if (postOilTrap != null
                        && postOilTrap.HasStarted()
                        && !postOilTrap.HasEnded()
                        )
                    {
                        postOilTrap.RollBack();
                    }

                    // msg is left unchanged on this path, unlike the outer handler.
                    myForm.Close();
                    return Result.Failed;
                }
                // Committing once after the loop makes the whole session a single SetWallReJoin
                // change.
                postOilTrap.Commit();
                myForm.Close();
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                // Failures before the transaction starts, such as a null cmdData, end here with
                // their text in msg.
                msg = ex.Message;
                return Result.Failed;
            }
        }
    }
}
