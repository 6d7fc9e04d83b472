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
