// Stand-in for the CAD program's API: the document's electrical settings, listing its wire types.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB.Electrical
{
    public class ElectricalSetting
    {
        private readonly Document m_document;

        internal ElectricalSetting(Document document)
        {
            m_document = document;
        }

        public IEnumerable<WireType> WireTypes
        {
            get { return m_document.Elements.OfType<WireType>(); }
        }
    }
}
