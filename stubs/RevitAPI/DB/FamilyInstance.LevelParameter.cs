// Stand-in for the CAD program's API: a family instance's level, as the read-only parameter the
// program gives it.
namespace Autodesk.Revit.DB
{
    public partial class FamilyInstance
    {
        public override Parameter get_Parameter(BuiltInParameter parameterId)
        {
            Parameter p = base.get_Parameter(parameterId);
            if (p != null || parameterId != BuiltInParameter.FAMILY_LEVEL_PARAM) return p;
            p = new Parameter(this, parameterId.ToString(), StorageType.ElementId, parameterId);
            p.Init(LevelId);
            p.IsReadOnly = true;
            return p;
        }
    }
}
