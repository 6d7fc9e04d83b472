// Stand-in for the CAD program's API: references to outside files (linked models and the like).
// The stand-in's way to give an element one is its ExternalFileReference.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum ExternalFileReferenceType
    {
        CADLink,
        DWFMarkup,
        RevitLink,
        KeynoteTable
    }

    public class ModelPath
    {
        public ModelPath(string path)
        {
            Path = path;
        }

        public string Path { get; private set; }
    }

    public class ExternalFileReference
    {
        public ExternalFileReference(ExternalFileReferenceType type, string path)
        {
            ExternalFileReferenceType = type;
            m_path = new ModelPath(path);
        }

        private readonly ModelPath m_path;

        public ExternalFileReferenceType ExternalFileReferenceType { get; private set; }

        public ModelPath GetAbsolutePath()
        {
            return m_path;
        }
    }

    public partial class Element
    {
        /// <summary>Stand-in only: the outside file this element refers to, if any.</summary>
        public ExternalFileReference ExternalFileReference { get; set; }

        public bool IsExternalFileReference()
        {
            return ExternalFileReference != null;
        }

        public ExternalFileReference GetExternalFileReference()
        {
            return ExternalFileReference;
        }
    }

    public static class ExternalFileUtils
    {
        public static ICollection<ElementId> GetAllExternalFileReferences(Document doc)
        {
            return doc.Elements.Where(e => e.IsExternalFileReference()).Select(e => e.Id).ToList();
        }
    }

    public static class ModelPathUtils
    {
        public static string ConvertModelPathToUserVisiblePath(ModelPath path)
        {
            return path.Path;
        }
    }
}
