using System.Windows.Forms;
using Autodesk.Revit.DB;
using SolneRio.DataManager;

namespace WelviVio.DataModel
{
    /// <summary>
    /// 给排水族库读取: the same reading as HVACDataReader, from the plumbing family library.
    /// </summary>
    public class PlumbingDataReader : HVACDataReader
    {
        public PlumbingDataReader(Document doc)
            : base(doc, SubjectType.Plumbing)
        {
        }

        /// <summary>
        /// One tree holding the named categories side by side (those the library has).
        /// </summary>
        public TreeView GetPipeAccessoryFamilyAllInfoTree(params string[] categoryNames)
        {
            TreeView tv = new TreeView();
            foreach (string categoryName in categoryNames)
            {
                DbCategory category = GetCategory(categoryName);
                if (category != null)
                {
                    tv.Nodes.Add(GetCategoryNode(category));
                }
            }
            return tv;
        }
    }
}
