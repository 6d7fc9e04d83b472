// Stand-in for the CAD program's API: the external references a saved model file records (here the
// RevitLinkType elements of the stand-in's model file).
using System.Collections.Generic;
using System.IO;

namespace Autodesk.Revit.DB
{
    public enum ExternalFileReferenceType { CADLink, DWFMarkup, Decal, RevitLink, KeynoteTable, AssemblyCodeTable }

    public class ExternalFileReference
    {
        private readonly string m_path;
        internal ExternalFileReference(ExternalFileReferenceType type, string path) { ExternalFileReferenceType = type; m_path = path; }
        public ExternalFileReferenceType ExternalFileReferenceType { get; }
        public ModelPath GetAbsolutePath() { return new ModelPath(Path.GetFullPath(m_path)); }
    }

    public class TransmissionData
    {
        private readonly Dictionary<ElementId, ExternalFileReference> m_references = new Dictionary<ElementId, ExternalFileReference>();

        /// <summary>Null for a file that is not there (nothing was saved).</summary>
        public static TransmissionData ReadTransmissionData(ModelPath path)
        {
            string file = ModelPathUtils.ConvertModelPathToUserVisiblePath(path);
            if (!File.Exists(file)) return null;
            TransmissionData data = new TransmissionData();
            foreach (Element e in ModelFile.Load(file).Elements)
            {
                RevitLinkType link = e as RevitLinkType;
                if (link != null) data.m_references[link.Id] = new ExternalFileReference(ExternalFileReferenceType.RevitLink, link.PathName);
            }
            return data;
        }

        public ICollection<ElementId> GetAllExternalFileReferenceIds() { return m_references.Keys; }
        public ExternalFileReference GetLastSavedReferenceData(ElementId elementId) { return m_references[elementId]; }
    }
}
