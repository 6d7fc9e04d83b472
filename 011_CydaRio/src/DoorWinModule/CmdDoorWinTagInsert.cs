using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace CydaRio.DoorWinModule
{
    /// <summary>
    /// 门窗编号: opens the door and window tag window; after 确定 the user picks the doors (or
    /// windows) to number and tag.
    /// </summary>
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    public class CmdDoorWinTagInsert : global::Assist.HYCommandManual
    {
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            using (DlgDoorWinTagInsert dlg = new DlgDoorWinTagInsert(cmdData.Application))
            {
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    TagPicked(cmdData.Application, dlg);
                }
            }
            return Result.Succeeded;
        }

        /// <summary>
        /// What the window's settings say: the first type of its tag family; the doors or windows
        /// picked one at a time until Esc, or picked as one selection (by type: only those of the
        /// first one's type); each numbered with the prefix and the tag text (&lt;默认编号&gt;:
        /// by its size) and tagged as the insertion tags a placed door or window.
        /// </summary>
        private static void TagPicked(UIApplication uiApp, DlgDoorWinTagInsert dlg)
        {
            Family family = ((SolneRio.DataManager.DbFamily)dlg.cbxSymbol.SelectedItem).Load(uiApp.ActiveUIDocument.Document);
            ImpDoorWinInsert tagger = new ImpDoorWinInsert(uiApp, new DoorWinDatum());
            tagger.AddTag = true;
            tagger.TagFamilysymbol = family.Symbols.Cast<FamilySymbol>().First();
            tagger.FirstTagString = dlg.tbxStart.Text.Trim();
            tagger.SecondTagString = dlg.tbxTag.Text.Trim();
            BuiltInCategory category = dlg.rbtDoor.Checked ? BuiltInCategory.OST_Doors : BuiltInCategory.OST_Windows;
            Selection selection = uiApp.ActiveUIDocument.Selection;
            try
            {
                if (dlg.rbSelection.Checked)
                {
                    List<FamilyInstance> picked = selection.PickObjects(ObjectType.Element, new global::Assist.DoorWinFilter(), "请选择门窗")
                        .Select(r => uiApp.ActiveUIDocument.Document.GetElement(r) as FamilyInstance)
                        .Where(f => f.Category.Id.IntegerValue == (int)category).ToList();
                    foreach (FamilyInstance instance in picked.Where(f => !dlg.cbByType.Checked || f.Symbol.Id == picked[0].Symbol.Id))
                    {
                        tagger.DoInsertTag(instance);
                    }
                    return;
                }
                while (true)
                {
                    FamilyInstance instance = uiApp.ActiveUIDocument.Document.GetElement(selection.PickObject(ObjectType.Element, new global::Assist.DoorWinFilter(), "请选择门窗")) as FamilyInstance;
                    if (instance.Category.Id.IntegerValue == (int)category)
                    {
                        tagger.DoInsertTag(instance);
                    }
                }
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
            }
        }
    }
}
