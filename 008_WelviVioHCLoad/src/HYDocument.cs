using Autodesk.Revit.DB;

namespace WelviVio.Revit
{
    /// <summary>
    /// The document the load commands work on; looks elements up by id.
    /// </summary>
    public class HYDocument
    {
        private Document m_document;

        public HYDocument(Document doc)
        {
            m_document = doc;
        }

        public Document Document
        {
            get { return m_document; }
        }

        public Element GetElement(ElementId id)
        {
            return m_document.GetElement(id);
        }
    }
}
