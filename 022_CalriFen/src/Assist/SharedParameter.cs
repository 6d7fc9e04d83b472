using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using WelviVio.LIB;

namespace Assist
{
    /// <summary>
    /// 共享参数：adds parameters to the user's shared parameter file and binds them to a
    /// category's instances.
    /// </summary>
    public class SharedParameter
    {
        /// <summary>
        /// Each parameter of the group (made when the file lacks it, visible or not as asked) is
        /// bound to the category; false when a binding fails.
        /// </summary>
        public static bool InsertSharedParameter(Document doc, BuiltInCategory category, string groupName, Dictionary<string, ParameterType> parameters, bool visible)
        {
            Application app = doc.Application;
            string fileName = Path.GetFullPath(Product.UserSharedParametersFile);
            if (!File.Exists(fileName))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(fileName));
                File.WriteAllText(fileName, "");
            }
            app.SharedParametersFilename = fileName;
            DefinitionFile definitionFile = app.OpenSharedParameterFile();
            DefinitionGroup group = definitionFile.Groups[groupName] ?? definitionFile.Groups.Create(groupName);
            CategorySet categories = app.Create.NewCategorySet();
            categories.Insert(doc.Settings.Categories.get_Item(category));
            bool result = true;
            foreach (KeyValuePair<string, ParameterType> parameter in parameters)
            {
                Definition definition = group.Definitions[parameter.Key] ?? group.Definitions.Create(parameter.Key, parameter.Value, visible);
                InstanceBinding binding = app.Create.NewInstanceBinding(categories);
                result &= doc.ParameterBindings.Insert(definition, binding) || doc.ParameterBindings.ReInsert(definition, binding);
            }
            return result;
        }
    }
}
