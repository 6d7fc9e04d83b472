// Stand-in for the CAD program's API: openings cut in walls and floors, floors made from a profile,
// and family instances placed on a host.
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        /// <summary>A rectangular opening in the wall, with the two corners given.</summary>
        public Opening NewOpening(Wall wall, XYZ pntStart, XYZ pntEnd)
        {
            return Doc.Add(new Opening
            {
                HostId = wall.Id,
                LevelId = wall.LevelId,
                BoundaryRect = new[] { pntStart, pntEnd }
            });
        }

        /// <summary>An opening in a floor (or other host) with the boundary given.</summary>
        public Opening NewOpening(Element hostElement, CurveArray profile, bool bPerpendicularFace)
        {
            return Doc.Add(new Opening
            {
                HostId = hostElement.Id,
                LevelId = hostElement.LevelId,
                BoundaryCurves = profile
            });
        }

        /// <summary>A floor of the type on the level, with its height offset from the level (0).</summary>
        public Floor NewFloor(CurveArray profile, FloorType floorType, Level level, bool structural)
        {
            Floor floor = new Floor
            {
                TypeId = floorType.Id,
                LevelId = level.Id,
                Profile = profile,
                Category = Doc.Settings.Categories.get_Item(BuiltInCategory.OST_Floors)
            };
            floor.AddParameter("Height Offset From Level", StorageType.Double, 0.0, BuiltInParameter.FLOOR_HEIGHTABOVELEVEL_PARAM).Definition.ParameterType = ParameterType.Length;
            return Doc.Add(floor);
        }

        /// <summary>An instance of the type at the point, on the host (none for a null host; in a straight wall, facing as the wall does), with the instance parameters every one has (Mark, Comments) and its elevation above its level.</summary>
        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Element host, StructuralType structuralType)
        {
            FamilyInstance instance = new FamilyInstance
            {
                TypeId = symbol.Id,
                Category = symbol.Category,
                Location = new LocationPoint(location, (host as Wall)?.Location is LocationCurve wallLine && wallLine.Curve is Line line ? System.Math.Atan2(line.Direction.Y, line.Direction.X) : 0),
                LevelId = host?.LevelId ?? ElementId.InvalidElementId,
                HostId = host?.Id ?? ElementId.InvalidElementId
            };
            instance.AddParameter("Mark", StorageType.String, "", BuiltInParameter.ALL_MODEL_MARK);
            instance.AddParameter("Comments", StorageType.String, "", BuiltInParameter.ALL_MODEL_INSTANCE_COMMENTS);
            instance.AddParameter("Elevation", StorageType.Double, location.Z - ((Doc.GetElement(instance.LevelId) as Level)?.Elevation ?? location.Z), BuiltInParameter.INSTANCE_ELEVATION_PARAM).Definition.ParameterType = ParameterType.Length;
            return Doc.Add(instance);
        }
    }
}
