/*
 * Opens the electrical family database for the running Revit version and collects the families of
 * each requested category under 电气标记, in the order the names are given. A missing database or a
 * missing 电气标记 category gives an empty list, and a name with no matching category is skipped.
 */
using System.Collections.Generic;
using Autodesk.Revit.UI;
using SolneRio.DataManager;

namespace CalriFen.Dimension
{
    /// <summary>
    /// 标记族库：the tag families of the electrical family library, by their category under
    /// "电气标记".
    /// </summary>
    public static class TagFamilyLibrary
    {
        public static List<DbFamily> GetTagFamilies(UIApplication uiApp, IEnumerable<string> tagTypes)
        {
            List<DbFamily> families = new List<DbFamily>();
            FamilyLibDatabase db = FamilyLibDatabase.GetSqliteDB(SubjectType.Electric, uiApp.Application.VersionNumber);
            DbCategory tags = db == null ? null : db.CategoryTable["电气标记"];
            if (tags == null)
            {
                return families;
            }
            foreach (string tagType in tagTypes)
            {
                DbCategory category = tags[tagType];
                if (category != null)
                {
                    // A name that appears twice in tagTypes adds its families twice.
                    families.AddRange(category.GetAllFamilies(false));
                }
            }
            return families;
        }
    }
}
