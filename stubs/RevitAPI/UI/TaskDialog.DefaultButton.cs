// Stand-in for the CAD program's API: the task dialog's default choice (kept; the stand-in answers
// with its first command link).
namespace Autodesk.Revit.UI
{
    public partial class TaskDialog
    {
        public TaskDialogResult DefaultButton { get; set; }
    }
}
