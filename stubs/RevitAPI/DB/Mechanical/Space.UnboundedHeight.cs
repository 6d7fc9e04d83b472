// Stand-in for the CAD program's API: a space's unbounded height, the read-only parameter the program
// derives from its upper limit (the upper level's elevation plus the limit offset, less its own level's).
namespace Autodesk.Revit.DB.Mechanical
{
    public partial class Space
    {
        public override Parameter get_Parameter(BuiltInParameter parameterId)
        {
            Parameter p = base.get_Parameter(parameterId);
            Parameter upper = base.get_Parameter(BuiltInParameter.ROOM_UPPER_LEVEL);
            if (p != null || parameterId != BuiltInParameter.ROOM_HEIGHT || upper == null) return p;
            double top = (Document?.GetElement(upper.AsElementId()) as Level)?.Elevation ?? 0;
            top += base.get_Parameter(BuiltInParameter.ROOM_UPPER_OFFSET)?.AsDouble() ?? 0;
            return new Parameter(this, parameterId, ParameterType.Length, top - (Level?.Elevation ?? 0));
        }
    }
}
