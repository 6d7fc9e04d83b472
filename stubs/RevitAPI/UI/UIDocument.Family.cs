// Stand-in for the CAD program's API: placing family instances where the user clicks.
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI.Selection;

namespace Autodesk.Revit.UI
{
    public partial class UIDocument
    {
        /// <summary>
        /// Places one instance of the type at each point the user picks, each in its own transaction,
        /// until the user presses Esc (the picks run out), which ends it with OperationCanceledException.
        /// </summary>
        public void PromptForFamilyInstancePlacement(FamilySymbol familySymbol)
        {
            while (true)
            {
                XYZ point = Selection.PickPoint();
                using (Transaction t = new Transaction(Document, "Place " + familySymbol.Name))
                {
                    t.Start();
                    Document.Create.NewFamilyInstance(point, familySymbol, StructuralType.NonStructural);
                    t.Commit();
                }
            }
        }
    }
}
