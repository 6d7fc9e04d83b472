/*
 * Runs as a Revit external command that asks the user to confirm a long upgrade. It then opens the
 * SQLite libraries for five subjects, taken from the previous Revit version number, and shows a
 * progress dialog owned by Revit's main window. Any exception along the way is reported as a
 * missing previous library, and the base result is returned either way.
 */
#region Using Derectives

using System;

using System.Collections.Generic;



using System.Windows.Forms;

using System.Diagnostics;

using Autodesk.Revit;

using Autodesk.Revit.DB;

using Autodesk.Revit.UI;

using Autodesk.Revit.Attributes;

using SolneRio.DataManager;

using SolneRio.FamilyLibModule;

using Assist;

using HYTools;

#endregion

namespace SolneRio.FamilyLibModule
{
    [Transaction(TransactionMode.Manual),

     Regeneration(RegenerationOption.Manual)]

    public class CmdUpdate : HYCommandManual
    {
        /// <summary>
        /// 族库升级命令执行
        /// </summary>
        /// <param name="cmdData"></param>
        /// <param name="message"></param>
        /// <param name="elements"></param>
        /// <returns></returns>
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            try
            {
                DialogResult r = MessageBox.Show("升级族库将要花费将近1-2个小时的时间，是否继续执行？",
                    "族库升级", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);

                if (r == DialogResult.Yes)
                {
                    List<FamilyLibDatabase> dbList = new List<FamilyLibDatabase>();

                    // VersionNumber is parsed as an integer and reduced by one, so a version
                    // string of 100 looks up libraries for 99. A non-numeric version throws and
                    // ends up in the catch below.
                    dbList.Add(FamilyLibDatabase.GetSqliteDB(SubjectType.Architecture, (Convert.ToInt32(m_uiApp.Application.VersionNumber) - 1).ToString()));
                    dbList.Add(FamilyLibDatabase.GetSqliteDB(SubjectType.Electric, (Convert.ToInt32(m_uiApp.Application.VersionNumber) - 1).ToString()));
                    dbList.Add(FamilyLibDatabase.GetSqliteDB(SubjectType.HVAC, (Convert.ToInt32(m_uiApp.Application.VersionNumber) - 1).ToString()));
                    dbList.Add(FamilyLibDatabase.GetSqliteDB(SubjectType.Plumbing, (Convert.ToInt32(m_uiApp.Application.VersionNumber) - 1).ToString()));
                    dbList.Add(FamilyLibDatabase.GetSqliteDB(SubjectType.System, (Convert.ToInt32(m_uiApp.Application.VersionNumber) - 1).ToString()));

                    // The dialog receives the databases in the order Architecture, Electric, HVAC,
                    // Plumbing, System.
                    DlgProgress dlgProgress = new DlgProgress(dbList, m_uiApp);

                    Process p = Process.GetCurrentProcess();

                    if (p != null)
                    {
                        IntPtr h = p.MainWindowHandle;

                        WindowHandle wHandle = new WindowHandle(h);

                        dlgProgress.ShowDialog(wHandle);
                    }
                }
            }
            catch (Exception)
            {
                // Every exception, whatever its cause, shows this same message about the previous
                // library.
                MessageBox.Show("没有检测到上一版本族库。");
            }
            return base.HYExcute(cmdData, ref message, elements);

        }

    }
}
