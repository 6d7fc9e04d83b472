/*
 * Revit external command that gets the document's level elements through
 * ElementFiltering.FindSpecialElements, filtered by the Level class and the levels category. It
 * shows each level's name in its own task dialog, one after another, then returns the base
 * implementation's result.
 */
using System.Collections.Generic;
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace CydaRio.DimensionModule
{
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    public class CmdRadiusDim : global::Assist.HYCommandAuto
    {
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            IList<Element> levels = global::Assist.ElementFiltering.FindSpecialElements(m_doc, typeof(Level),
            BuiltInCategory.OST_Levels);
            foreach (Element curElement in levels)
            {
                Level curLevel = curElement as Level;
                // One modal dialog per level, so the user closes as many dialogs as there are
                // levels before the command returns.
                Autodesk.Revit.UI.TaskDialog.Show("revit", curLevel.Name.ToString());
            }
            return base.HYExcute(cmdData, ref message, elements);
        }
    }
}
