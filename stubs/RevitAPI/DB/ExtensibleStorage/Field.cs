// Stand-in for the CAD program's API: a field of a schema: its name, value type and unit type.
using System;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class Field
    {
        internal Field(Schema schema, string fieldName, Type valueType) { Schema = schema; FieldName = fieldName; ValueType = valueType; }
        public Schema Schema { get; }
        public string FieldName { get; }
        public Type ValueType { get; }
        public UnitType UnitType { get; internal set; } = UnitType.UT_Undefined;
    }
}
