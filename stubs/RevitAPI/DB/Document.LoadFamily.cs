// Stand-in for the CAD program's API: loading a family file without asking for the family.
namespace Autodesk.Revit.DB
{
    public partial class Document
    {
        public bool LoadFamily(string fileName)
        {
            Family family;
            return LoadFamily(fileName, out family);
        }
    }
}
