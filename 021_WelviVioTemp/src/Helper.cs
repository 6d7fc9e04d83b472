/*
 * Runs a modal dialog loop. SearchBranch searches the active document and dumps the result into a
 * pipe system, and ShowMainForm shows the reused form. The form's result either picks an element
 * or searches again, and then ShowMainForm calls itself to reopen the dialog. CommandData must be
 * set before either method runs.
 */
using System;
using System.Windows.Forms;

namespace WelviVio.Temp
{
    internal class Helper
    {
        private MainForm m_form = null;
        private HYPipeSystem m_system = null;
        
        public IntPtr RevitHandle
        {
            get { return m_revitHandle; }
            set { m_revitHandle = value; }
        }
        private IntPtr m_revitHandle = IntPtr.Zero;

        public Autodesk.Revit.UI.ExternalCommandData CommandData { get; set; }

        public bool SearchBranch()
        {
            Search search = new Search();
            if (!search.Run(CommandData.Application.ActiveUIDocument)) { return false; }
            // The out argument overwrites m_system even when this call returns false.
            if (!search.DumpIntoPipeSystem(out m_system)) { return false; }
            return true;
        }

        public void ShowMainForm(bool bFirst = true)
        {
            if (m_form == null)
            {
                m_form = new MainForm(CommandData.Application.ActiveUIDocument);
            }
            if (m_system != null)
            {
                if (bFirst) { m_form.Attach(m_system); bFirst = false; }
            }
            m_form.WindowState = System.Windows.Forms.FormWindowState.Normal;
            DialogResult result = m_form.ShowDialog();
            switch (result)
            {
                case DialogResult.Abort:
                    // 选择要查看的实体
                    Search.PickHvacElement("选择要查看的实体", CommandData.Application.ActiveUIDocument);
                    ShowMainForm(false);
                    return;
                case DialogResult.OK:
                    // 搜索分支
                    if (SearchBranch())
                    {
                        // Passing false to the recursive call stops the same system from being
                        // attached twice.
                        m_form.Attach(m_system); bFirst = false;
                    }
                    ShowMainForm(bFirst);
                    return;
                // Any other result, such as Cancel, ends the loop.
                default:
                    return;
            }
        }

    }

}
