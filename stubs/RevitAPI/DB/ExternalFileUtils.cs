// Stand-in for the CAD program's API: the outside files a model refers to. In the stand-in these
// are its linked models, the RevitLinkType elements (PathName names the linked model file).
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public static class ExternalFileUtils
    {
        public static ICollection<ElementId> GetAllExternalFileReferences(Document doc)
        {
            return doc.Elements.Where(e => e.IsExternalFileReference()).Select(e => e.Id).ToList();
        }
    }

    public partial class Element
    {
        public bool IsExternalFileReference()
        {
            return this is RevitLinkType;
        }

        public ExternalFileReference GetExternalFileReference()
        {
            RevitLinkType link = this as RevitLinkType;
            return link == null ? null : new ExternalFileReference(ExternalFileReferenceType.RevitLink, link.PathName);
        }
    }
}
