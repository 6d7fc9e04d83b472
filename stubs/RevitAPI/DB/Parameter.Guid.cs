// Stand-in for the CAD program's API: a shared parameter's GUID (its definition's), and an
// element's shared parameter found by it (or bound to its category: Element.SharedParameters.cs).
using System;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class Parameter
    {
        public Guid GUID
        {
            get
            {
                if (!IsShared) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The parameter is not shared.");
                return Definition is ExternalDefinition d ? d.GUID : Guid.Empty;
            }
        }
    }

    public partial class Element
    {
        public Parameter get_Parameter(Guid guid)
        {
            return Parameters.Cast<Parameter>().FirstOrDefault(p => p.IsShared && p.GUID == guid) ?? BoundParameter(d => d.GUID == guid);
        }
    }
}
