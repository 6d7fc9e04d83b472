/*
 * Reads the transmission data stored with a Revit model at a given path and returns its Revit-link
 * references as LinkFile records, each holding the link's user-visible path and reference type;
 * other reference types are dropped.
 */
#region namespace
using System.Collections.Generic; 

using Autodesk.Revit.DB;  
using Autodesk.Revit.UI;  
#endregion  

namespace WelviVio.Revit.MEP.Opening
{
    public class LinkFile
    {
        /// <summary>
        /// 文件类型
        /// </summary>
        public ExternalFileReferenceType FlieType { get; set; }
        /// <summary>
        /// 连接文件名
        /// </summary>
        public string FileName { get; set; }


        public LinkFile(string fileName, ExternalFileReferenceType type)
        {
            FlieType = type;
            FileName = fileName;
        }

        /// <summary>
        /// The file is read through TransmissionData rather than opened as a document; when it
        /// holds no transmission data the loop is skipped.
        /// </summary>
        public static List<LinkFile> GetLinkFiles(ModelPath location)
        {
            ModelPathUtils.ConvertModelPathToUserVisiblePath(location);
            List<LinkFile> list = new List<LinkFile>();

            TransmissionData data = TransmissionData.ReadTransmissionData(location);

            if (data != null)
            {
                ICollection<ElementId> id = data.GetAllExternalFileReferenceIds();
                foreach (ElementId referenceId in id)
                {
                    ExternalFileReference externalReference
                      = data.GetLastSavedReferenceData(referenceId);

                    // The path comes from the last-saved reference data, so it reflects the link
                    // as recorded at the model's last save.
                    var link = ModelPathUtils.ConvertModelPathToUserVisiblePath(externalReference.GetAbsolutePath());

                    if (externalReference.ExternalFileReferenceType == ExternalFileReferenceType.RevitLink)
                    {
                        list.Add(new LinkFile(link, externalReference.ExternalFileReferenceType));
                    }

                }
            }
            // May be empty: no transmission data, or no Revit-link references.
            return list;

        }
    }
}
