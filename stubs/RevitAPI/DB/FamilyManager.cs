// Stand-in for the CAD program's API: the parameters of a family document, which are those of its
// types (FamilySymbols), each once by name.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class FamilyManager
    {
        private readonly Document m_doc;
        internal FamilyManager(Document doc) { m_doc = doc; }

        public FamilyParameterSet Parameters
        {
            get
            {
                return new FamilyParameterSet(m_doc.Elements.OfType<FamilySymbol>().SelectMany(s => s.Parameters.Cast<Parameter>())
                    .GroupBy(p => p.Definition.Name).Select(g => new FamilyParameter(g.First())));
            }
        }
    }

    public class FamilyParameterSet : IEnumerable
    {
        private readonly List<FamilyParameter> m_items;
        internal FamilyParameterSet(IEnumerable<FamilyParameter> items) { m_items = items.ToList(); }
        public int Size { get { return m_items.Count; } }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }

    public class FamilyParameter
    {
        private readonly Parameter m_parameter;
        internal FamilyParameter(Parameter parameter) { m_parameter = parameter; }
        public Definition Definition { get { return m_parameter.Definition; } }
        public StorageType StorageType { get { return m_parameter.StorageType; } }
        public DisplayUnitType DisplayUnitType { get { return m_parameter.DisplayUnitType; } }
        public ElementId Id { get { return m_parameter.Id; } }
        /// <summary>The types' parameters: none is an instance parameter or has a formula.</summary>
        public bool IsInstance { get { return false; } }
        public string Formula { get { return null; } }
    }
}
