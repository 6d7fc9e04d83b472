// Stand-in for the CAD program's API: a level's type, and its elevation as the parameter the
// program gives every level (a length: setting it moves the level).
namespace Autodesk.Revit.DB
{
    public partial class Level
    {
        public LevelType LevelType
        {
            get { return Document?.GetElement(TypeId) as LevelType; }
            set { ChangeTypeId(value.Id); }
        }

        public override Parameter get_Parameter(BuiltInParameter parameterId)
        {
            Parameter p = base.get_Parameter(parameterId);
            if (p != null || parameterId != BuiltInParameter.LEVEL_ELEV) return p;
            p = new Parameter(this, parameterId, ParameterType.Length, Elevation);
            p.IsReadOnly = false;
            return p;
        }

        internal override void ParameterChanged(Parameter parameter)
        {
            if ((parameter.Definition as InternalDefinition)?.BuiltInParameter == BuiltInParameter.LEVEL_ELEV) Elevation = parameter.AsDouble();
        }
    }
}
