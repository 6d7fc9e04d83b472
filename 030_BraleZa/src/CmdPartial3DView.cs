using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using WelviVio.Revit;

namespace BraleZa
{
    /// <summary>
    /// 局部三维: asks for floors and offsets in Partial3DViewForm, then shows a 3D view whose
    /// section box keeps the model between the form's bottom and top elevations.
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CmdPartial3DView : IExternalCommand
    {
        private const string ViewName = "局部三维";

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Partial3DViewForm form = new Partial3DViewForm(commandData);
            if (form.ShowDialog() != DialogResult.OK)
            {
                return Result.Cancelled;
            }
            UIDocument uiDoc = commandData.Application.ActiveUIDocument;
            uiDoc.ActiveView = CreatePartial3DView(uiDoc.Document, form);
            return Result.Succeeded;
        }

        /// <summary>
        /// 生成局部三维视图: the last one made is replaced when Temp3dViewNameSetting is checked,
        /// else the new view gets the next free name.
        /// </summary>
        public static View3D CreatePartial3DView(Document doc, Partial3DViewForm form)
        {
            List<View3D> views = new FilteredElementCollector(doc).OfClass(typeof(View3D)).Cast<View3D>().ToList();
            Transaction trans = new Transaction(doc, ViewName);
            trans.Start();
            string name = ViewName;
            View3D last = views.FirstOrDefault(v => v.Name == ViewName);
            if (last != null && form.Temp3dViewNameSetting)
            {
                doc.Delete(last.Id);
            }
            else
            {
                for (int i = 1; views.Any(v => v.Name == name); i++)
                {
                    name = ViewName + i;
                }
            }
            View3D view3D = doc.CreatBraleZa3D(new XYZ(-1, 1, -1));
            view3D.Name = name;
            BoundingBoxXYZ box = view3D.GetSectionBox();
            box.Min = new XYZ(box.Min.X, box.Min.Y, form.BottomElevation());
            box.Max = new XYZ(box.Max.X, box.Max.Y, form.TopElevation());
            view3D.SetSectionBox(box);
            view3D.IsSectionBoxActive = true;
            trans.Commit();
            return view3D;
        }
    }
}
