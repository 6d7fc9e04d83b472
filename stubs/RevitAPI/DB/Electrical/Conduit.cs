// Stand-in for the CAD program's API: conduits, MEP curves of the cable tray and conduit domain.
// Stand-in for the CAD program's API: a conduit, an MEP curve of the cable tray and conduit domain.
namespace Autodesk.Revit.DB.Electrical
{
    public class Conduit : MEPCurve
    {
        public Conduit() : base(Domain.DomainCableTrayConduit) { }

        /// <summary>A conduit of the type from start to end on the level, its offset its start's height above the level.</summary>
        public static Conduit Create(Document document, ElementId conduitTypeId, XYZ startPoint, XYZ endPoint, ElementId levelId)
        {
            Conduit conduit = new Conduit
            {
                TypeId = conduitTypeId,
                Location = new LocationCurve(Line.CreateBound(startPoint, endPoint)),
                Category = document.Settings.Categories.get_Item(BuiltInCategory.OST_Conduit),
                LevelId = levelId
            };
            document.Add(conduit);
            Level level = document.GetElement(levelId) as Level;
            conduit.LevelOffset = startPoint.Z - (level == null ? 0 : level.Elevation);
            return conduit;
        }
    }
}
