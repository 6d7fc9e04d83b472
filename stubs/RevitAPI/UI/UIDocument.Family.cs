// Stand-in for the CAD program's API: placing family instances where the user clicks.
using System.Linq;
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
        /// the placed instances afterwards. An instance stands on the active view's level; one of a
        /// wall-hosted family (its Host 1) goes into the wall of that level picked, on its line, and a
        /// pick beside every wall places none.
        /// </summary>
        public void PromptForFamilyInstancePlacement(FamilySymbol familySymbol)
        {
            Level level = Document.ActiveView?.GenLevel;
            bool onWall = familySymbol.Family?.get_Parameter("Host")?.AsInteger() == 1;
            while (Autodesk.Revit.UI.Selection.Selection.Picks.Count > 0)
            {
                XYZ point = Selection.PickPoint();
                Wall wall = null;
                foreach (Wall w in Document.Elements.OfType<Wall>().Where(w => onWall && (level == null || w.LevelId == level.Id)))
                {
                    Curve c = (w.Location as LocationCurve)?.Curve;
                    IntersectionResult on = c?.Project(new XYZ(point.X, point.Y, c.GetEndPoint(0).Z));
                    if (on != null && on.Distance <= w.Width / 2) { wall = w; point = on.XYZPoint; break; }
                }
                if (onWall && wall == null) continue;
                using (Transaction t = new Transaction(Document, "Place " + familySymbol.Name))
                {
                    t.Start();
                    if (wall != null) Document.Create.NewFamilyInstance(point, familySymbol, wall, StructuralType.NonStructural);
                    else if (level != null) Document.Create.NewFamilyInstance(point, familySymbol, level, StructuralType.NonStructural);
                    else Document.Create.NewFamilyInstance(point, familySymbol, StructuralType.NonStructural);
                    t.Commit();
                }
            }
        }
    }
}
