// Stand-in for the CAD program's API: a schema's fields, by name.
using System.Collections.Generic;

namespace Autodesk.Revit.DB.ExtensibleStorage
{
    public partial class Schema
    {
        internal readonly Dictionary<string, Field> Fields = new Dictionary<string, Field>();

        public Field GetField(string fieldName)
        {
            Field field;
            return Fields.TryGetValue(fieldName, out field) ? field : null;
        }
    }
}
