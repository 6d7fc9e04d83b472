/*
 * Revit command that collects every drafting view in the active document and shows their names in
 * a selection dialog. It then either activates the chosen view, or creates a drafting view with
 * the typed name and activates it. Cancelling the dialog returns Cancelled and changes nothing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using TableTools.Forms;

namespace TableTools.Command
{
    /// <summary>
    /// 表格视图：新建一个绘图视图（给定名称）或选一个已有的绘图视图，设为当前视图
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdViewSelection : IExternalCommand
    {
        public Result Execute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            UIDocument uiDoc = cmdData.Application.ActiveUIDocument;
            Document doc = uiDoc.Document;
            // The names given to the dialog come from this list in the same order, so
            // SelectViewIndex picks the matching view.
            List<ViewDrafting> views = new FilteredElementCollector(doc).OfClass(typeof(ViewDrafting)).Cast<ViewDrafting>().ToList();
            using (ViewSelectionForm form = new ViewSelectionForm("表格", views.Select(v => v.Name).ToList()))
            {
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return Result.Cancelled;
                }
                if (!form.IsNewName)
                {
                    uiDoc.ActiveView = views[form.SelectViewIndex];
                    return Result.Succeeded;
                }
                // Creating and renaming the view change the document, so they run inside a manual
                // transaction; the view is activated only after the commit.
                Transaction t = new Transaction(doc, "Create drafting view");
                t.Start();
                ViewDrafting view = doc.Create.NewViewDrafting();
                view.Name = form.NewName;
                t.Commit();
                uiDoc.ActiveView = view;
            }
            return Result.Succeeded;
        }
    }
}
