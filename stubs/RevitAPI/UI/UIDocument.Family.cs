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
        /// until the user ends the placement (the picks run out); then it returns, as its callers read
        /// the placed instances afterwards.
        /// </summary>
        public void PromptForFamilyInstancePlacement(FamilySymbol familySymbol)
        {
            while (Autodesk.Revit.UI.Selection.Selection.Picks.Count > 0)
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
