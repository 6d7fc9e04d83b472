/*
 * Copies each subject library from an earlier version to the file path for the current Revit
 * version and upgrades every family in the copy while showing progress. The constructor sets the
 * bar's maximum from the family counts of the source libraries. OnShown runs Upgrade on the UI
 * thread and then closes the form with OK. Upgrade opens each copy as a SqliteDatabase, resaves
 * each family with the running application, stamps the current version on the family row and on
 * the library, and closes the connection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Autodesk.Revit.UI;
using SolneRio.DataManager;

namespace SolneRio.FamilyLibModule
{
    /// <summary>
    /// 族库升级进度窗口：把上一版本的各专业族库复制为当前版本的族库，
    /// 逐个族用当前版本重新保存族文件，并把族和族库的版本改为当前版本。打开后即开始，完成后关闭。
    /// </summary>
    public class DlgProgress : Form
    {
        private List<FamilyLibDatabase> m_dbList;
        private UIApplication m_uiApp;
        private ProgressBar progressBar;
        private Label lblFamily;

        /// <summary>
        /// 族库列表中有未找到的族库（null）时抛出
        /// </summary>
        public DlgProgress(List<FamilyLibDatabase> dbList, UIApplication uiApp)
        {
            m_dbList = dbList;
            m_uiApp = uiApp;
            this.progressBar = new ProgressBar { Dock = DockStyle.Top, Step = 1 };
            this.lblFamily = new Label { Dock = DockStyle.Fill };
            this.Controls.Add(this.lblFamily);
            this.Controls.Add(this.progressBar);
            this.ClientSize = new System.Drawing.Size(400, 60);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "族库升级";
            foreach (FamilyLibDatabase db in dbList)
            {
                // One step per family across all libraries, so the bar fills as the last family
                // finishes.
                this.progressBar.Maximum += db.FamilyTable.Count();
            }
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Runs once the form is visible, so the label and bar can be seen; setting
            // DialogResult afterwards closes the modal form.
            Upgrade();
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 按加入的顺序升级各族库
        /// </summary>
        public void Upgrade()
        {
            string version = m_uiApp.Application.VersionNumber;
            foreach (FamilyLibDatabase db in m_dbList)
            {
                string fileName = FamilyLibDatabase.GetSqliteFileName(db.SubjectTable.SubjectType, version);
                // Creates the target folder if it is missing and overwrites any earlier file at
                // the target path.
                Directory.CreateDirectory(Path.GetDirectoryName(fileName));
                File.Copy(db.Name, fileName, true);
                // Families are read and written in the copy, so the source library stays
                // unchanged.
                FamilyLibDatabase newDb = new SqliteDatabase(fileName);
                foreach (DbFamily family in newDb.FamilyTable.GetAll())
                {
                    this.lblFamily.Text = family.Name;
                    family.Update(m_uiApp.Application);
                    family.Version = version;
                    newDb.FamilyTable.Update(family);
                    this.progressBar.PerformStep();
                    // Lets the form repaint the label and bar between families, since the work
                    // blocks the UI thread.
                    Application.DoEvents();
                }
                newDb.SubjectTable.SetVersion(version);
                // Closes the connection so the file is released before the next library is copied.
                newDb.dbCon.Close();
            }
        }
    }
}
