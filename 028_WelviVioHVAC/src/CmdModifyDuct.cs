using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace WelviVio.HVAC
{
    /// <summary>
    /// 风管编辑: the picked ducts go to FrmDuct, which edits them in its own transaction; its
    /// Retry picks again.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdModifyDuct : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIDocument uiDoc = commandData.Application.ActiveUIDocument;
            DialogResult userResult;
            try
            {
                do
                {
                    // Picks that are not ducts are dropped. If none is a duct, the command ends as
                    // cancelled without opening the form.
                    List<Duct> ducts = uiDoc.Selection.PickObjects(ObjectType.Element, "请选择要编辑的风管")
                        .Select(r => uiDoc.Document.GetElement(r)).OfType<Duct>().ToList();
                    if (ducts.Count == 0)
                    {
                        return Result.Cancelled;
                    }
                    // A Retry from FrmDuct loops back to a new pick; any other result ends the
                    // command as succeeded.
                    userResult = new FrmDuct(commandData, ducts).ShowDialog();
                } while (userResult == DialogResult.Retry);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                // Revit raises this when the user presses Esc during the pick.
                return Result.Cancelled;
            }
            return Result.Succeeded;
        }
    }
}
