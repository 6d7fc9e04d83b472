// Stand-in for the CAD program's API: a model's path, as the program passes it between calls.
namespace Autodesk.Revit.DB
{
    public class ModelPath
    {
        internal ModelPath(string path) { Path = path; }
        internal string Path { get; }
    }

    public static class ModelPathUtils
    {
        public static ModelPath ConvertUserVisiblePathToModelPath(string path) { return new ModelPath(path); }
        public static string ConvertModelPathToUserVisiblePath(ModelPath path) { return path.Path; }
    }
}
