// Stand-in for the CAD program's API: the shared parameters that the document binds to an
// element's category stand on the element, found by their GUID or name.
using System;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Element
    {
        public Parameter get_Parameter(Guid guid)
        {
            return m_named.Values.FirstOrDefault(p => p.GUID == guid) ?? BoundParameter(d => d.GUID == guid);
        }

        /// <summary>The parameter of the first bound shared definition that matches, given to the element on first use.</summary>
        protected Parameter BoundParameter(Func<ExternalDefinition, bool> match)
        {
            if (Document == null || Category == null) return null;
            ExternalDefinition definition = Document.ParameterBindings.Definitions.OfType<ExternalDefinition>().FirstOrDefault(d =>
                match(d) && Document.ParameterBindings.get_Item(d) is ElementBinding b && b.Categories.Cast<Category>().Any(c => c.Id == Category.Id));
            if (definition == null) return null;
            StorageType type = definition.ParameterType == ParameterType.Integer || definition.ParameterType == ParameterType.YesNo ? StorageType.Integer
                : definition.ParameterType == ParameterType.Text ? StorageType.String : StorageType.Double;
            Parameter p = AddParameter(definition.Name, type, null);
            p.GUID = definition.GUID;
            p.IsShared = true;
            return p;
        }
    }

    public partial class Parameter
    {
        public Guid GUID { get; internal set; }
    }
}
