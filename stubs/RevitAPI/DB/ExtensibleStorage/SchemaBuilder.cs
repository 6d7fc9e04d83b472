// Stand-in for the CAD program's API: the building of a schema by GUID; Finish registers it for
// Schema.Lookup.
using System;
using System.Collections.Generic;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public class SchemaBuilder
    {
        private readonly Schema m_schema;

        public SchemaBuilder(Guid guid)
        {
            m_schema = new Schema { GUID = guid };
        }

        public SchemaBuilder SetSchemaName(string schemaName)
        {
            m_schema.SchemaName = schemaName;
            return this;
        }

        public FieldBuilder AddArrayField(string fieldName, Type fieldType)
        {
            Field field = new Field(m_schema, fieldName, typeof(IList<>).MakeGenericType(fieldType));
            m_schema.Fields[fieldName] = field;
            return new FieldBuilder(field);
        }

        public Schema Finish()
        {
            Schema.Registered[m_schema.GUID] = m_schema;
            return m_schema;
        }
    }
}
