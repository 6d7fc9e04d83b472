// Stand-in for the CAD program's API: a task dialog built up and shown; it writes its title, text
// and choices to standard output and answers with its first command link, else its first button.
using System.Collections.Generic;

namespace Autodesk.Revit.UI
{
    public enum TaskDialogCommandLinkId { CommandLink1 = 1001, CommandLink2 = 1002, CommandLink3 = 1003, CommandLink4 = 1004 }

    public partial class TaskDialog
    {
        private readonly string m_title;
        private readonly List<TaskDialogCommandLinkId> m_links = new List<TaskDialogCommandLinkId>();

        public TaskDialog(string title) { m_title = title; }

        public string MainInstruction { get; set; } = "";
        public TaskDialogCommonButtons CommonButtons { get; set; }

        public void AddCommandLink(TaskDialogCommandLinkId id, string mainContent)
        {
            m_links.Add(id);
            System.Console.WriteLine("[" + m_title + "] " + id + ": " + mainContent);
        }

        public TaskDialogResult Show()
        {
            if (m_links.Count > 0)
            {
                Show(m_title, MainInstruction);
                return (TaskDialogResult)(int)m_links[0];
            }
            return Show(m_title, MainInstruction, CommonButtons);
        }
    }
}
