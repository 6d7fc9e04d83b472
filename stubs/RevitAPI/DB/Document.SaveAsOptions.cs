// Stand-in for the CAD program's API: saving under a new name; an existing file is kept unless
// the options say to overwrite it.
using System.IO;

namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        public void SaveAs(string fileName, SaveAsOptions options)
        {
            if (File.Exists(fileName) && !options.OverwriteExistingFile)
            {
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("The file already exists.");
            }
            SaveAs(fileName);
        }
    }
}
