/*
 * Renames one grid per call. The user picks a grid or multi-segment grid and enters a name in
 * RenameAxisForm. The old and new names then go to AxisNameManager.ChangeName, and the document is
 * regenerated. Rename turns every outcome into a Result: Cancelled when the dialog is not
 * confirmed, Failed with the exception text in message when the pick yields nothing or anything
 * throws.
 */
using System;
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;


namespace CydaRio.AxisModule
{
    public class RenameAxis
    {
        protected ExternalCommandData m_Revit;
        public RenameAxis(ExternalCommandData cmdData)
        {
            m_Revit = cmdData;
        }

        /// <summary>
        /// 重命名轴网,单个对象
        /// </summary>
        public Result Rename(ref string message)
        {
            try
            {
                Element elem = SelectGrid();
                if (elem == null)
                {
                    // A cancelled or non-grid pick ends up here, so it reports Failed rather than
                    // Cancelled. A caller that loops while the result is Succeeded stops either
                    // way.
                    throw new ArgumentNullException("isn't aixs");
                }

                RenameAxisForm renameForm = new RenameAxisForm();
                if (renameForm.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return Result.Cancelled;
                }
                string strName = renameForm.NewName;
                return RenameOne(elem, strName);
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return Result.Failed;
            }
        }

        /// <summary>
        /// 选择轴网
        /// </summary>
        /// <returns></returns>
        private Element SelectGrid()
        {
            Selection choices = m_Revit.Application.ActiveUIDocument.Selection;
            try
            {
                Assist.AxisFilter sf = new Assist.AxisFilter();
                Reference r = choices.PickObject(ObjectType.Element, sf, "选择轴线");
                Element e = m_Revit.Application.ActiveUIDocument.Document.GetElement(r);
                // The type comparison is exact, so subclasses of Grid or MultiSegmentGrid are
                // rejected and yield null.
                if (e.GetType() == typeof(MultiSegmentGrid) || e.GetType() == typeof(Grid))
                {
                    return e;
                }
            }
            catch (System.Exception)
            {
                return null;
            }

            return null;
        }

        /// <summary>
        /// 修改轴线类型名称
        /// </summary>
        /// <param name="axis">轴线</param>
        /// <param name="name">新名称</param>
        public Result RenameOne(Element axis, string name)
        {
            string oldName = "";
            // An element of any other type keeps the empty old name.
            if (axis.GetType() == typeof(MultiSegmentGrid))
            {
                MultiSegmentGrid grid = axis as MultiSegmentGrid;
                oldName = grid.Text;
            }
            else if (axis.GetType() == typeof(Grid))
            {
                oldName = axis.Name;
            }

            // An unchanged name changes nothing yet still reports Succeeded, so a looping caller
            // goes on to the next pick.
            if (oldName.CompareTo(name) == 0)
            {
                return Result.Succeeded;
            }
            AxisNameManager de = new AxisNameManager(m_Revit);
            de.ChangeName(oldName, name);

            m_Revit.Application.ActiveUIDocument.Document.Regenerate();

            return Result.Succeeded;
        }
    }
}
