// Stand-in for the CAD program's API: a level's type, and its elevation as the parameter the
// program gives every level (a length, kept once asked for).
namespace Autodesk.Revit.DB
{
    public partial class Level
    {
        private Parameter m_elevation;

        public LevelType LevelType
        {
            get { return Document?.GetElement(TypeId) as LevelType; }
            set { ChangeTypeId(value.Id); }
        }

        public override Parameter get_Parameter(BuiltInParameter parameterId)
        {
            Parameter p = base.get_Parameter(parameterId);
            if (p != null || parameterId != BuiltInParameter.LEVEL_ELEV) return p;
            if (m_elevation == null)
            {
                m_elevation = new Parameter(this, parameterId, ParameterType.Length, Elevation);
                m_elevation.IsReadOnly = false;
            }
            return m_elevation;
        }
    }
}
