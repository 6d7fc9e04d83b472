/*
 * Picks a door or window and mirrors it through the vertical plane that contains its host wall's
 * tangent at its insertion point, then deletes the original. Picks repeat until the user cancels
 * the selection or any exception occurs, and either case ends the command through base.HYExcute.
 * If the original carried a tag, that tag's type id is passed on when tagging the mirrored result
 * after the transaction commits.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

using Assist;
using System.Windows.Forms;

namespace CydaRio.DoorWinModule
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdUpDownTurn : HYCommandManual
    {
         protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
         {
             while (true)
             {
             try
             {
                 // Step 1 创建Tansaction
                 using (Transaction trans = new Transaction(m_doc, "temp"))
                 {
                 // The transaction is opened before the pick. When the sill check jumps to the
                 // next round, the using block disposes it uncommitted, so nothing from that round
                 // is kept.
                 trans.Start();
                 // Step 2 选择一个门窗
                 Selection sel = cmdData.Application.ActiveUIDocument.Selection;
                 ISelectionFilter selFilter = new DoorWinFilter();
                 Reference re = sel.PickObject(ObjectType.Element, selFilter, "请选择要上下翻转的门窗");
                 
                 ElementId id = re.ElementId;
                 // Step 3  获取用户选择的门窗
                 FamilyInstance fi = m_doc.GetElement(re) as FamilyInstance;
                 // Step 3  判断该门窗的底标高是否为0
                 Parameter para = fi.get_Parameter(BuiltInParameter.INSTANCE_SILL_HEIGHT_PARAM);
                 // The sill height must be exactly zero; any other value shows a message and
                 // restarts with a new pick.
                 if (para.AsDouble() != 0)
                 {
                     MessageBox.Show("目前只能翻转底标高为0的门窗");
                     continue;
                 }

                 // Step 4  获取墙对象
                 Wall wal = fi.Host as Wall;
                 LocationCurve lc = wal.Location as LocationCurve;

                 // 获取当前门窗的类型
                 BuiltInCategory enum_cat_id = (BuiltInCategory)fi.Category.Id.IntegerValue;

                 // Step 5 获取要翻转门窗的切线向量
                 XYZ tangVec = CurveAssistFunc.GetCurveTangentVector(lc.Curve, DoorWinAssistFunc.GetInsertPt(fi));


                 // Crossing the wall tangent with the Z axis gives a horizontal normal across the
                 // wall. For a wall along (1,0,0) the normal is (0,-1,0), so the mirror swaps the
                 // element's Y side about its insertion point.
                 XYZ upVec = tangVec.CrossProduct(new XYZ(0, 0, 1));

                 XYZ originPt = DoorWinAssistFunc.GetInsertPt(fi);


                 Plane pl = new Plane(upVec, originPt);


                 // Step 7 获取当前文档中该类型的门窗
                 List<ElementId> listBefore = AssistFunc.GetAllFamilyInstance(m_doc, enum_cat_id).ToList();


                 // Step 8 更新门窗

                 ElementTransformUtils.MirrorElement(cmdData.Application.ActiveUIDocument.Document, id, pl);
                 

                 List<ElementId> listAfter = AssistFunc.GetAllFamilyInstance(m_doc, enum_cat_id).ToList();

                 // Step 9 获取两集合中不同的门窗
                 ICollection<ElementId> col = AssistFunc.SubCollection(listAfter, listBefore);
                 
                 // Step 9-1 判断该id对应的标签是否存在
                 BuiltInCategory bc_tag = BuiltInCategory.INVALID;
                 if (enum_cat_id == BuiltInCategory.OST_Doors)
                 {
                    bc_tag = BuiltInCategory.OST_DoorTags;
                 }
                 else if (enum_cat_id == BuiltInCategory.OST_Windows)
                 {
                    bc_tag = BuiltInCategory.OST_WindowTags;
                 }

                 IList<Element> listTag = ElementFiltering.FindSpecialElements(m_doc, typeof(IndependentTag), bc_tag);

                 bool exist = false;

                 ElementId tagid = null;
                 foreach (Element tag in listTag)
                 {
                     // Only the first tag whose tagged element is the picked one counts, and its
                     // type id, not the tag itself, is kept.
                     if ((tag as IndependentTag).TaggedLocalElementId.IntegerValue == re.ElementId.IntegerValue)
                     {
                         tagid = (tag as IndependentTag).GetTypeId();
                         exist = true;
                         break;
                     }
                 }

                 // Step 9-2 删除翻转前的构件和标签
                 m_doc.Delete(re.ElementId);
                 
                 trans.Commit();

                 // Step 10 给新的构件对象,添加标签
                 if (exist)
                 {
                     foreach (ElementId id1 in col)
                     {
                         Element elem = RevitVersionFuncs.GetElement(m_doc, id1);
                         ImpDoorWinTagInsert.Do(m_uiDoc, elem, tagid);
                     }
                 }
                 }


             }
             catch (Autodesk.Revit.Exceptions.OperationCanceledException)
             {
                 return base.HYExcute(cmdData, ref message, elements);
             }
             catch (Exception ex)
             {
                 string msg = ex.Message;
                 return base.HYExcute(cmdData, ref message, elements);
             }
             }
         }
    }
}
