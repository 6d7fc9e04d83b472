// Stand-in for the CAD program's API: takes a parameter of the element away (what removing a
// family parameter does to the family's types).
namespace Autodesk.Revit.DB
{
    public partial class Element
    {
        /// <summary>Stand-in only: the element no longer has the parameter of that name.</summary>
        internal void RemoveParameter(string name)
        {
            Parameter p;
            if (!m_named.TryGetValue(name, out p)) return;
            m_named.Remove(name);
            if (p.Definition is InternalDefinition d && d.BuiltInParameter != BuiltInParameter.INVALID) m_builtIn.Remove(d.BuiltInParameter);
        }
    }
}
