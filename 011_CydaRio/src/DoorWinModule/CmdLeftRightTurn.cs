/*
 * Mirrors a picked door or window across a plane perpendicular to its host wall so that it flips
 * left to right. It then deletes the original and, if the original was tagged, tags the new copy
 * with the same tag type. Each pass of the loop runs one transaction: pick, check the base offset,
 * mirror, list the category's instances before and after the mirror, find the original's tag,
 * delete the original and commit. Picking repeats until the user cancels or any exception ends the
 * command through the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System.Windows.Forms;

namespace CydaRio.DoorWinModule
{
    /// <summary>
    /// Manual transaction mode lets the command open its own Transaction on each pick; m_doc and
    /// m_uiDoc are not declared here and come from the HYCommandManual base.
    /// </summary>
    [TransactionAttribute(TransactionMode.Manual)]
    [RegenerationAttribute(RegenerationOption.Manual)]
    public class CmdLeftRightTurn : global::Assist.HYCommandManual
    {
       
        //选择要翻转的门的位置进行操作
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            // The loop has no normal exit; it ends only through the return statements in the two
            // catch blocks.
            while (true)
            {
                try
                {
                    // A continue or an exception leaves this block before Commit, so anything done
                    // in the transaction is dropped when it is disposed.
                    using (Transaction tran = new Transaction(m_doc, "temp"))
                    {
                        tran.Start();
                        Selection selection = cmdData.Application.ActiveUIDocument.Selection;
                        ISelectionFilter selFilter = new global::Assist.DoorWinFilter();
                        ElementId eid = selection.PickObject(ObjectType.Element, selFilter, "请选择要左右翻转的门窗").ElementId;
                        FamilyInstance fi = global::Assist.RevitVersionFuncs.GetElement(m_doc, eid) as FamilyInstance;

                        Parameter offsetO = fi.get_Parameter(BuiltInParameter.INSTANCE_ELEVATION_PARAM);
                        // The comparison is exact, so any nonzero offset, however small, is
                        // refused and the user is asked to pick again.
                        if (offsetO.AsDouble() != 0.0)
                        {
                            MessageBox.Show("目前只能翻转底标高为0的门窗");
                            continue;
                        }

                        Wall wall = fi.Host as Wall;
                        LocationCurve lc = wall.Location as LocationCurve;
                        
                        BuiltInCategory bc = (BuiltInCategory)fi.Category.Id.IntegerValue;

                        // The plane's normal is the wall curve's tangent at the insertion point
                        // and its origin is that point, so the mirror plane runs across the wall
                        // through the element and swaps its left and right sides.
                        Plane pl = new Plane(
                        global::Assist.CurveAssistFunc.GetCurveTangentVector(lc.Curve,
                              global::Assist.DoorWinAssistFunc.GetInsertPt(fi)),
                              global::Assist.DoorWinAssistFunc.GetInsertPt(fi));

                        // Taking the category's instance ids before and after MirrorElement lets
                        // the new element be told apart from the existing ones, because the mirror
                        // produces a separate element.
                        List<ElementId> list1 = global::Assist.AssistFunc.GetAllFamilyInstance(m_doc, bc).ToList();

                        ElementTransformUtils.MirrorElement(cmdData.Application.ActiveUIDocument.Document,
                                eid, pl);//镜像

                        List<ElementId> list2 = global::Assist.AssistFunc.GetAllFamilyInstance(m_doc ,bc).ToList();

                        // flags holds what SubCollection returns for the after and before lists;
                        // each of its entries is tagged below.
                        var flags = global::Assist.AssistFunc.SubCollection(list2, list1);

                        #region 标记处理

                        // For any category other than doors and windows, totc stays INVALID.
                        var totc = BuiltInCategory.INVALID;
                        if (bc == BuiltInCategory.OST_Doors)
                        {
                            totc = BuiltInCategory.OST_DoorTags;
                        }
                        else if (bc == BuiltInCategory.OST_Windows)
                        {
                            totc = BuiltInCategory.OST_WindowTags;
                        }

                        // The tag search runs before the original is deleted, while the tag still
                        // refers to eid; only the first matching tag's type is kept.
                        var eles = global::Assist.ElementFiltering.FindSpecialElements(m_doc, typeof(IndependentTag), totc);
                        bool bIsTag = false;
                        ElementId tagId = null;
                        foreach (Element e in eles)
                        {
                            if (((IndependentTag)e).TaggedLocalElementId.IntegerValue == eid.IntegerValue)
                            {
                                tagId = ((IndependentTag)e).GetTypeId();
                                bIsTag = true;
                                break;
                            }
                        }

                        m_doc.Delete(eid);
                        tran.Commit();

                        // Tags are inserted after Commit, so the mirrored elements already exist
                        // in the document when ImpDoorWinTagInsert.Do receives them.
                        if (bIsTag)
                        {
                            foreach (ElementId item in flags)
                            {
                                Element ele = global::Assist.RevitVersionFuncs.GetElement(m_doc,item);
                                ImpDoorWinTagInsert.Do(m_uiDoc,ele,tagId);
                            }
                        }
                        #endregion
                    }
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {
                    // Cancelling the pick is the normal way out of the loop and hands control to
                    // the base implementation.
                    return base.HYExcute(cmdData, ref message, elements);
                }
                catch (System.Exception e)
                {
                    e.Message.ToString();
                    return base.HYExcute(cmdData, ref message, elements);
                }
            }
        }

        /// <summary>
        /// 计算坐标
        /// </summary>
        public static XYZ RelativePoint(XYZ basePoint, XYZ vecter)
        {
            // Plain vector addition with no unit conversion, so both arguments must be in the same
            // units.
            return basePoint + vecter;
        }
    }
}
