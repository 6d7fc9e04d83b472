// Stand-in for the CAD program's API: what a command and an application are handed.
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    /// <summary>
    /// Command plumbing for a host run without the program: a command's data points at the session,
    /// OpenAndActivateDocument replaces the active document, and TaskDialog prints rather than
    /// shows.
    /// </summary>
    public enum Result { Failed = -1, Succeeded = 0, Cancelled = 1 }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public class ExternalCommandData
    {
        /// <summary>Stand-in only: the host makes one for each command it runs.</summary>
        public ExternalCommandData(UIApplication application) { Application = application; }
        public UIApplication Application { get; }
        public View View { get { return Application.ActiveUIDocument?.Document.ActiveView; } }
        public System.Collections.Generic.IDictionary<string, string> JournalData { get; } = new System.Collections.Generic.Dictionary<string, string>();
    }

    public partial class UIApplication
    {
        /// <summary>Stand-in only: the host's session, with the document it opened.</summary>
        public UIApplication(Autodesk.Revit.ApplicationServices.Application application) { Application = application; }
        public Autodesk.Revit.ApplicationServices.Application Application { get; }
        public UIDocument ActiveUIDocument { get; set; }

        public UIDocument OpenAndActivateDocument(string fileName)
        {
            ActiveUIDocument = new UIDocument(Application.OpenDocumentFile(fileName));
            return ActiveUIDocument;
        }
    }

    public partial class UIDocument
    {
        public UIDocument(Document document) { Document = document; Selection = new Autodesk.Revit.UI.Selection.Selection(document); }
        public Document Document { get; }
        public Autodesk.Revit.UI.Selection.Selection Selection { get; }
        public View ActiveView { get { return Document.ActiveView; } set { Document.ActiveView = value; } }
        /// <summary>
        /// Does nothing in this stub, whereas the program redraws the active view.
        /// </summary>
        public void RefreshActiveView() { }
        /// <summary>
        /// No ShowElements overload here changes the view, unlike the program, which brings the
        /// elements into view.
        /// </summary>
        public void ShowElements(ElementId id) { }
        public void ShowElements(Element element) { }
        public void ShowElements(System.Collections.Generic.ICollection<ElementId> ids) { }
    }

    public enum TaskDialogResult { None = 0, Ok = 1, Cancel = 2, Retry = 4, Yes = 6, No = 7, Close = 8, CommandLink1 = 1001, CommandLink2 = 1002, CommandLink3 = 1003, CommandLink4 = 1004 }

    [System.Flags]
    public enum TaskDialogCommonButtons { None = 0, Ok = 1, Yes = 2, No = 4, Cancel = 8, Retry = 16, Close = 32 }

    /// <summary>Shows its title and text on standard output; asked a question, it answers with the first button given.</summary>
    public partial class TaskDialog
    {
        public static TaskDialogResult Show(string title, string mainInstruction)
        {
            System.Console.WriteLine("[" + title + "] " + mainInstruction);
            return TaskDialogResult.Close;
        }

        public static TaskDialogResult Show(string title, string mainInstruction, TaskDialogCommonButtons buttons)
        {
            Show(title, mainInstruction);
            if ((buttons & TaskDialogCommonButtons.Ok) != 0) return TaskDialogResult.Ok;
            if ((buttons & TaskDialogCommonButtons.Yes) != 0) return TaskDialogResult.Yes;
            if ((buttons & TaskDialogCommonButtons.No) != 0) return TaskDialogResult.No;
            return TaskDialogResult.Cancel;
        }
    }
}
