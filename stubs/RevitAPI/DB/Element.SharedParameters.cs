// Stand-in for the CAD program's API: the shared parameters that the document binds to an
// element's category stand on the element, given to it when first asked for (or by a model file).
using System;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Element
    {
        /// <summary>The parameter of the first bound shared definition that matches, given to the element on first use.</summary>
        protected Parameter BoundParameter(Func<ExternalDefinition, bool> match)
        {
            if (Document == null || Category == null) return null;
            ExternalDefinition definition = Document.ParameterBindings.Definitions.OfType<ExternalDefinition>().FirstOrDefault(d =>
                match(d) && Document.ParameterBindings.get_Item(d) is ElementBinding b && b.Categories.Cast<Category>().Any(c => c.Id == Category.Id));
            if (definition == null) return null;
            return AddSharedParameter(definition, definition.ParameterType == ParameterType.Integer || definition.ParameterType == ParameterType.YesNo ? StorageType.Integer
                : definition.ParameterType == ParameterType.Text ? StorageType.String : StorageType.Double);
        }

        /// <summary>Gives the element a shared parameter of the definition (as bound, or as a model file gives it).</summary>
        internal Parameter AddSharedParameter(ExternalDefinition definition, StorageType type)
        {
            Parameter p = new Parameter(this, definition, type);
            m_named[definition.Name] = p;
            return p;
        }
    }

    public partial class Parameter
    {
        /// <summary>A shared parameter of the element, of the definition bound to its category.</summary>
        internal Parameter(Element element, ExternalDefinition definition, StorageType storageType)
        {
            Element = element;
            StorageType = storageType;
            Definition = definition;
            IsShared = true;
            m_value = Default(storageType);
        }
    }
}
