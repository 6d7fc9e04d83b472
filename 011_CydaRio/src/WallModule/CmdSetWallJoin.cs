/*
 * Revit command that lets the user switch off wall joins by picking, repeatedly, until they stop.
 * It shows a modeless SetWallJoinForm owned by Revit's main window and opens one transaction. It
 * then loops, calling a WallJoinOperator with JoinType.UnJoin in the mode set by the form's
 * TheType: 0 for one picked wall end, 1 for both ends of a picked wall, and any other value for a
 * box selection. The form's PickButton flag decides whether a cancelled pick ends the loop or
 * starts another round. All changes are committed together when the loop ends, or rolled back
 * together if an exception escapes.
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
    public class CmdSetWallJoin : IExternalCommand
    {
        /// <summary>
        /// Static, so every run in the process shares it; it is built from the current process's
        /// main window on first use, and CmdSetWallReJoin may also fill it.
        /// </summary>
        public static WindowHandle _hWndRevit = null;
        /// <summary>
        /// Holds the command data passed to each operator call inside the loop.
        /// </summary>
        ExternalCommandData m_Revit = null;

        /// <summary>
        /// Win32 SendMessage through the ANSI entry point, used to send one message to Revit's
        /// window after the form appears.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessageA")]
        public static extern int SendMessage(IntPtr hwnd, int wMsg, IntPtr wParam, IntPtr lParam);
        public Result Execute(ExternalCommandData cmdData,
                 ref string msg, ElementSet elems)
        {
            if (null == _hWndRevit)
            {
                Process p = Process.GetCurrentProcess();
                IntPtr m_ParenthWnd = p.MainWindowHandle;
                _hWndRevit = new WindowHandle(m_ParenthWnd);
            }
            try
            {
                if (null == cmdData)
                    throw new ArgumentNullException("commandData");

                m_Revit = cmdData;

                SetWallJoinForm myForm = new SetWallJoinForm(cmdData);
                // Show rather than ShowDialog keeps the form open while Revit's own pick prompts
                // run.
                myForm.Show(_hWndRevit);

                int secret = 0x0007;
                SendMessage(_hWndRevit.Handle, secret, IntPtr.Zero, IntPtr.Zero);

                Document doc = cmdData.Application.ActiveUIDocument.Document;
                Transaction postOilTrap = null;
                postOilTrap = new Transaction(doc);
                postOilTrap.Start("SetWallJoin");

                try
                {
                    WallJoinOperator joinOperator = new WallJoinOperator();

                	// Each operator call returns false only when its pick call threw, as on
                	// cancel; a true result, even after a non-wall pick, keeps the loop going.
                	while(true) {
                        if (myForm.TheType == 0)
                		{
                
                            if (!joinOperator.SetSingle(m_Revit, JoinType.UnJoin))
		                    {
                                // When the form has set PickButton, the flag is cleared and the
                                // loop starts another round, reading TheType again; otherwise the
                                // cancel ends the session.
                                if (!myForm.PickButton)
	                            {
	                            	break;
		                        }
                                myForm.PickButton = false;
                            }
                		}
                        else if (myForm.TheType == 1)
                        {
                            if (!joinOperator.SetOne(m_Revit, JoinType.UnJoin))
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
                            if (!joinOperator.SetMulti(m_Revit, JoinType.UnJoin))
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
                    // The rollback also undoes the changes from every earlier round, since all
                    // rounds share this one transaction.
                    if (postOilTrap != null
                        && postOilTrap.HasStarted()
                        && !postOilTrap.HasEnded()
                        )
                    {
                        postOilTrap.RollBack();
                    }

                    // The form is closed on failure too, so it does not stay open after the
                    // command returns.
                    myForm.Close();
                    return Result.Failed;
                }
                // The commit runs only after the loop breaks, so the whole session becomes one
                // change named SetWallJoin.
                postOilTrap.Commit();
                myForm.Close();
                return Result.Succeeded;
            }
            catch (Exception ex)
            {
                // Errors before or outside the picking loop, such as a null cmdData, end here with
                // their text in msg.
                msg = ex.Message;
                return Result.Failed;
            }
        }
    }
}
