/*
 * Drives the duct tool's dialog loop. SearchBranch runs a search on the active Revit document and
 * dumps the result into a duct system, and ShowMainForm shows a modal form bound to that system.
 * When the form closes with OK, it searches again, rebinds on success and reopens itself
 * recursively; any other result ends the loop. CommandData must be set before either method is
 * called.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using System.Windows.Forms;
using Autodesk.Revit.DB.Mechanical;
namespace WelviVio.Temp
{
    class Helper
    {
        IntPtr m_revitHandle = IntPtr.Zero;
        MainForm m_form;
        HYDuctSystem m_system;
        public IntPtr RevitHandle
        {
            get { return m_revitHandle; }
            set { m_revitHandle = value; }
        }
        public ExternalCommandData CommandData { get; set; }        
        public bool SearchBranch()
        {
            Search search = new Search();
            bool bSearch = search.Run(CommandData.Application.ActiveUIDocument);
            if(!bSearch)
                return false;
            // A failed Run returns before m_system is touched; otherwise DumpIntoDuctSystem
            // assigns it through the out parameter.
            return search.DumpIntoDuctSystem(out m_system);
        }
        public void ShowMainForm(bool bFirst = true)
        {
            if (m_form == null)
            {
                // The form is created once and reused on every later pass.
                m_form = new MainForm(CommandData.Application.ActiveUIDocument);
            }
            if (m_system != null)
            {
                if (bFirst)
                { 
                    m_form.Attach(m_system);
                    // Clearing the flag means a later reopen without a new successful search skips
                    // Attach and keeps the form's current binding.
                    bFirst = false;
                }
            }
            m_form.WindowState = FormWindowState.Normal;
            // The call blocks until the modal form closes.
            DialogResult result = m_form.ShowDialog();
            switch (result)
            {
                case DialogResult.OK:
                    break;
                case DialogResult.Cancel:
                case DialogResult.Abort:
                    return;
                default:
                    return;
            }
            if (SearchBranch())
            {
                m_form.Attach(m_system);
                bFirst = false;
            }
            // Each OK adds a recursion level rather than looping.
            ShowMainForm(bFirst);
        }
    }//class
}//namespace
