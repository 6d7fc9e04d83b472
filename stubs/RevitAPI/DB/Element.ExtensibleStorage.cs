// Stand-in for the CAD program's API: the extensible storage data that an element holds, one
// entity per schema.
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace Autodesk.Revit.DB
{
    public partial class Element
    {
        internal Dictionary<Guid, Entity> m_entities;

        public void SetEntity(Entity entity)
        {
            (m_entities ?? (m_entities = new Dictionary<Guid, Entity>()))[entity.Schema.GUID] = entity;
        }

        public Entity GetEntity(Schema schema)
        {
            Entity entity;
            return m_entities != null && m_entities.TryGetValue(schema.GUID, out entity) ? entity : new Entity();
        }
    }
}
