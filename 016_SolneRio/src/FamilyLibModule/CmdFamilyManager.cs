/*
 * Runs as a Revit external command with manual transaction and regeneration modes. It shows the
 * family browser dialog owned by Revit's main window and loops: each OK result creates the chosen
 * family symbol and starts instance placement, and any other result ends the loop. Exceptions are
 * reported only as message boxes. The method always returns the base class's HYExcute result.
 */
#region Using Derectives

using System;




using System.Windows.Forms;

using System.Runtime.InteropServices;

using System.Diagnostics;

using Autodesk.Revit;

using Autodesk.Revit.DB;

using Autodesk.Revit.UI;

using Autodesk.Revit.Attributes;

using Assist;

using HYTools;

#endregion

namespace SolneRio.FamilyLibModule
{
    [Transaction(TransactionMode.Manual),

    Regeneration(RegenerationOption.Manual)]

    public class CmdFamilyManager : HYCommandManual
    {
        [DllImport("user32.dll", EntryPoint = "keybd_event")]
        public static extern void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);

        /// <summary>
        /// 加载窗口
        /// </summary>
        /// <param name="cmdData"></param>
        /// <param name="message"></param>
        /// <param name="elements"></param>
        /// <returns></returns>
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            try
            {
                // The main window handle of the running process is wrapped so the dialog opens
                // modal over Revit.
                Process p = Process.GetCurrentProcess();

                if (p != null)
                {
                    IntPtr h = p.MainWindowHandle;

                    WindowHandle wHandle = new WindowHandle(h);

                    //加载主窗口
                    try
                    {
                        while (true)
                        {
                            // GetInstance is called again on every pass, after each placement
                            // ends.
                            DlgMain dlgFamilyMng = DlgMain.GetInstance(cmdData.Application);

                            if (dlgFamilyMng.ShowDialog(wHandle) == DialogResult.OK)
                            {
                                // Each OK result creates the symbol in the active document before
                                // placement prompting starts. Ending placement with Escape reopens the
                                // browser; any other exception here breaks out of the loop and shows
                                // only its message.
                                FamilySymbol familySymbol = dlgFamilyMng.DbFamilySymbo.Create(cmdData.Application.ActiveUIDocument.Document);

                                try
                                {
                                    m_uiApp.ActiveUIDocument.PromptForFamilyInstancePlacement(familySymbol);
                                }
                                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                                {
                                }
                            }
                            else
                            {
                                // Any dialog result other than OK ends the loop and the command.
                                break;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }
                else
                {
                    MessageBox.Show("未能得到当前Revit进程！");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            // Reached after success, cancellation or any reported exception, so the command's
            // result never reflects those errors.
            return base.HYExcute(cmdData, ref message, elements);
        }
    }

}
