// Stand-in for the CAD program's API: the building of one field of a schema.
namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class FieldBuilder
    {
        private readonly Field m_field;
        internal FieldBuilder(Field field) { m_field = field; }

        public FieldBuilder SetUnitType(UnitType unitType)
        {
            m_field.UnitType = unitType;
            return this;
        }
    }
}
