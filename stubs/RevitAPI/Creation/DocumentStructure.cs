// Stand-in for the CAD program's API: beams along a curve on a level, and floors from a profile
// with their normal (the profile stays as given; the normal is the program's up).
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.Creation
{
    public partial class Document
    {
        public FamilyInstance NewFamilyInstance(Curve curve, FamilySymbol symbol, Level level, StructuralType structuralType)
        {
            FamilyInstance instance = new FamilyInstance
            {
                TypeId = symbol.Id,
                Category = symbol.Category,
                Location = new LocationCurve(curve),
                LevelId = level.Id
            };
            instance.Name = symbol.Name;
            return Doc.Add(instance);
        }

        public Floor NewFloor(CurveArray profile, FloorType floorType, Level level, bool structural, XYZ normal)
        {
            return NewFloor(profile, floorType, level, structural);
        }
    }
}
