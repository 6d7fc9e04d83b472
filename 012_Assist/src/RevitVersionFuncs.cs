using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace Assist
{
    /// <summary>
    /// Calls whose form changed between versions of the program's interface, in one place.
    /// </summary>
    public partial class RevitVersionFuncs
    {
        public static Element GetElement(Document doc, ElementId id)
        {
            return doc.GetElement(id);
        }

        /// <summary>
        /// Places an annotation symbol of the type at the point of the view.
        /// </summary>
        public static AnnotationSymbol NewAnnotationSymbol(Document doc, XYZ location, AnnotationSymbolType symbolType, View view)
        {
            return doc.Create.NewAnnotationSymbol(location, symbolType, view);
        }

        /// <summary>
        /// Groups the elements of the set.
        /// </summary>
        public static Group NewGroup(Document doc, ElementSet elementSet)
        {
            List<ElementId> ids = new List<ElementId>();
            foreach (Element element in elementSet)
            {
                ids.Add(element.Id);
            }
            return doc.Create.NewGroup(ids);
        }

        /// <summary>
        /// The objects of a geometry element as an array.
        /// </summary>
        public static GeometryObjectArray GetGeometryObjectArray(GeometryElement geoElem)
        {
            GeometryObjectArray array = new GeometryObjectArray();
            foreach (GeometryObject obj in geoElem)
            {
                array.Append(obj);
            }
            return array;
        }

        /// <summary>
        /// Saves the document under a new file name.
        /// </summary>
        public static void SaveAs(Document doc, string fileName)
        {
            doc.SaveAs(fileName);
        }

        /// <summary>
        /// The central model's file of a workshared document, "" for one that is not workshared.
        /// </summary>
        public static string GetWorksharingCentralFilename(Document doc)
        {
            return doc.WorksharingCentralFilename;
        }
    }
}
