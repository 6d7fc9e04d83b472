using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace Assist
{
    public partial class AssistFunc
    {
        /// <summary>
        /// 载入族: the user picks a family file, which is loaded into the active document in a
        /// transaction of its own. False when the user cancels or the file does not load.
        /// </summary>
        public static bool LoadStandardFamily(UIApplication uiApp)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "族文件(*.rfa)|*.rfa";
            if (dlg.ShowDialog() != DialogResult.OK)
                return false;

            Document doc = uiApp.ActiveUIDocument.Document;
            Transaction trans = new Transaction(doc, "载入族");
            trans.Start();
            bool loaded = doc.LoadFamily(dlg.FileName);
            if (loaded)
                trans.Commit();
            else
                trans.RollBack();
            return loaded;
        }

        /// <summary>
        /// 按名称查找标高: the first level of that name, null if there is none.
        /// </summary>
        public static Level GetLevelByName(Document doc, string name)
        {
            foreach (Element e in new FilteredElementCollector(doc).OfClass(typeof(Level)))
            {
                if (e.Name == name)
                    return e as Level;
            }
            return null;
        }
    }
}
