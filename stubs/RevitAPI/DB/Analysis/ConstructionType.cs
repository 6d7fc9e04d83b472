// Stand-in for the CAD program's API: the kinds of construction (the values the project names).
namespace Autodesk.Revit.DB.Analysis
{
    public enum ConstructionType
    {
        ExternalWall, Ground, Internal, OpeningTransparent, Roof, ExternalOpening, Skylight,
        kRoof, kCeiling, kWallEast, kWallSouth, kFloor, kWallWest, kWallNorth, kPartition, kWindow, kSkylight
    }
}
