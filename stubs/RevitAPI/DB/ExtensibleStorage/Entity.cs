// Stand-in for the CAD program's API: the data of one schema that an element holds, field by
// field. Length values are kept in the program's feet and converted by the display unit given.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class Entity
    {
        internal readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

        public Entity() { }
        public Entity(Schema schema) { Schema = schema; }

        public Schema Schema { get; private set; }

        public bool IsValid() { return Schema != null; }

        public void Set<FieldType>(Field field, FieldType value, DisplayUnitType unitType)
        {
            double ratio = Ratio(field, unitType);
            IList<double> numbers = value as IList<double>;
            m_values[field.FieldName] = numbers != null ? numbers.Select(v => v / ratio).ToList() : value;
        }

        public FieldType Get<FieldType>(Field field, DisplayUnitType unitType)
        {
            object value;
            if (!m_values.TryGetValue(field.FieldName, out value)) return default(FieldType);
            double ratio = Ratio(field, unitType);
            List<double> numbers = value as List<double>;
            return numbers != null ? (FieldType)(object)numbers.Select(v => v * ratio).ToList() : (FieldType)value;
        }

        /// <summary>Display units per foot for a length field, else 1.</summary>
        private static double Ratio(Field field, DisplayUnitType unitType)
        {
            if (field.UnitType != UnitType.UT_Length) return 1.0;
            switch (unitType)
            {
                case DisplayUnitType.DUT_DECIMAL_INCHES: return 12.0;
                case DisplayUnitType.DUT_MILLIMETERS: return 304.8;
                case DisplayUnitType.DUT_METERS: return 0.3048;
                default: return 1.0;
            }
        }
    }
}
