/*
 * Two annotation helpers and an interactive wire-tagging command. DimensionUtil finds the active
 * view's tags that point at one element, optionally filtered by a type parameter, and deletes a
 * given tag list. CmdWireDim shows a modeless family-selection dialog and then loops. Each pass
 * picks a wire, loads the chosen tag family, opens a transaction, picks a tag point, ensures the
 * wire has its annotation parameters, writes a specification string, removes older tags and
 * leaders, places a new tag with or without a leader, and commits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using WelviVio.Revit;
using WelviVio.Revit.Electric.Common;

using Assist;

namespace CalriFen.Dimension
{
    public class DimensionUtil
    {
        public DimensionUtil()
        { }

        /// <summary>
        /// 获取给定类型给定选中元素已绘制的指定标记类型的标记
        /// </summary>
        /// <param name="element">选中元素</param>
        /// <param name="category">标记类型</param>
        /// <param name="tags">指定标记名称（"导线标记","桥架标记"等）</param>
        public static List<Element> ElementTags(Document doc, Element element, BuiltInCategory category, List<string> tags)
        {
            // A null document or element yields null, not an empty list, so callers must check for
            // both.
            if (doc == null || element == null)
                return null;

            List<Element> filterElements = new List<Element>();

            // Only tags owned by the active view are searched, so tags of the same element in
            // other views are never returned.
            FilteredElementCollector tagCollector = new FilteredElementCollector(doc, doc.ActiveView.Id);
            IList<Element> tagElements = tagCollector.OfClass(typeof(IndependentTag)).OfCategory(category).ToElements();

            foreach (Element el in tagElements)
            {
                IndependentTag indepandentTag = el as IndependentTag;
                // OfClass guarantees each item is an IndependentTag, so the cast is never null. A
                // tag is kept only if it tags this element in the host document.
                if (indepandentTag.TaggedLocalElementId == element.Id)
                {
                    FamilySymbol symbol = null;
                    symbol = doc.GetElementById(el.GetTypeId()) as FamilySymbol;
                    if (symbol != null)
                    {
                        // An empty name list means no filtering, and every tag of the element
                        // whose type is a FamilySymbol is returned. Otherwise the type's 标记类别 text
                        // must match one entry exactly, and a type without that parameter is
                        // skipped.
                        if (tags.Count == 0)
                        {
                            filterElements.Add(el);
                        }
                        else
                        {
                            Parameter typeParameter = symbol.get_Parameter("标记类别");
                            if (typeParameter != null)
                            {
                                string typeMark = typeParameter.AsString();
                                if (tags.Contains(typeMark))
                                {
                                    filterElements.Add(el);
                                }
                            }
                        }
                    }
                }
            }

            return filterElements;
        }

        /// <summary>
        /// 删除元素上绘制的所有标记
        /// </summary>
        public static void DeleteElementTags(Document doc, List<Element> tags)
        {
            // Deleting changes the model, so this must run inside a transaction the caller has
            // already started.
            foreach (Element element in tags)
            {
                doc.Delete(element.Id);
            }
            // A single regeneration after all deletions brings the document up to date before
            // later queries; an empty list still regenerates.
            doc.Regenerate();
        }
    }

    /// <summary>
    /// 导线标注
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdWireDim : global::Assist.HYCommandManual
    {
        Transaction m_trans = null;
        /// <summary>
        /// Each loop pass tags one wire in its own transaction. Pressing Esc at either pick throws,
        /// which lands in the catch, so the usual way out ends with Succeeded.
        /// </summary>
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            m_doc = cmdData.Application.ActiveUIDocument.Document;
            DlgWireTagInsert dlgWireDim = new DlgWireTagInsert(cmdData.Application);
            dlgWireDim.Show(WindowHelper.HWndRevit);
            WindowHelper.SendMessageToWndRevit();
            try
            {
                while (true)  //循环标注导线标记
                {
                    Autodesk.Revit.UI.Selection.Selection selection = cmdData.Application.ActiveUIDocument.Selection;

                    Autodesk.Revit.UI.Selection.ISelectionFilter selectionFilter = new WireFilter();
                    Reference pickReference = selection.PickObject(Autodesk.Revit.UI.Selection.ObjectType.Element, selectionFilter, "请选择需要标注的导线"); //选择导线

                    if (pickReference != null)
                    {
                        Wire pickWire = m_doc.GetElementById(pickReference.ElementId) as Wire;

                        // The family is loaded again on every pass. A null result closes the
                        // dialog and cancels the whole command.
                        Autodesk.Revit.DB.Family loadResult = dlgWireDim.SelectDbFamily.Load(m_doc);  //载入标记类型

                        if (loadResult == null)
                        {
                            dlgWireDim.Close();
                            return Result.Cancelled;
                        }

                        FamilySymbol dberTagSymbol = null;

                        // Takes the first non-null type in the loaded family's Symbols
                        // enumeration.
                        foreach (FamilySymbol symbol in loadResult.Symbols)  //找到导线符号类型
                        {
                            if (symbol != null)
                            {
                                dberTagSymbol = symbol;
                                break;
                            }
                        }

                        if (dberTagSymbol == null || dberTagSymbol.Id == null)
                        {
                            dlgWireDim.Close();
                            return Result.Cancelled;
                        }
                        // The transaction opens before the point pick, so cancelling that pick
                        // leaves a started transaction that the catch block rolls back.
                        StartTransaction();

                        XYZ dimPoint = selection.PickPoint("请点选标注位置");  //选择标注位置

                        AddWireShareParam(m_doc, pickWire);

                        bool bSetParamValue = SetStandardParamValue(dlgWireDim.SelectDbFamily.Name, pickWire);  //设置标准化参数值

                        // A missing wire parameter rolls back this pass and ends the command with
                        // Succeeded rather than an error result.
                        if (!bSetParamValue)
                        {
                            MessageBox.Show("导线缺少标注参数,请使用“设备连线”功能重新连接！", "鸿业提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                            RollbackTransaction();

                            dlgWireDim.Close();

                            return Result.Succeeded;
                        }

                        WireDimension.DeleteLeadLineGroups(m_doc, pickWire, "导线标记引线ID");
                        WireDimension.DeleteTagOfElement(m_doc, pickWire, "导线标记");

                        if (dlgWireDim.cbxLeadDim.Checked)
                        {
                            CreatWireTag(cmdData.Application.ActiveUIDocument, pickReference, dimPoint, dberTagSymbol);
                        }
                        else
                        {
                            // Without a leader, the tag sits at the picked point and the stored
                            // leader ID is cleared to an empty string.
                            IndependentTag tag = m_uiDoc.Document.Create.NewTag(m_uiDoc.ActiveView, pickWire, false, TagMode.TM_ADDBY_CATEGORY, TagOrientation.Horizontal, dimPoint);
                            tag.ChangeTypeId(dberTagSymbol.Id);
                            pickWire.get_Parameter("导线标记引线ID").Set("");
                        }

                        CommitTransaction();
                    }
                }
            }
            catch (Exception)
            {
                // Rollback acts only on a transaction still in the Started state. A pass that
                // already committed is left as is, and one cancelled during the point pick is
                // undone.
                RollbackTransaction();
                dlgWireDim.Close();
                return Result.Succeeded;
            }
        }

        /// <summary>
        /// Places the tag at the picked point and measures its width in the view. It draws a leader
        /// from the wire's picked point with WireDimension.CreatLeadLine, shifts the tag half its
        /// width along the leader direction, and stores the leader's ID on the wire.
        /// </summary>
        public void CreatWireTag(Autodesk.Revit.UI.UIDocument uiDoc, Reference refer, XYZ pickPoint, Autodesk.Revit.DB.FamilySymbol fs)
        {
            Document doc = uiDoc.Document;
            Autodesk.Revit.DB.View activeView = doc.ActiveView;
            XYZ tagHead = new XYZ(1, 0, 0);

            XYZ tempPoint = refer.GlobalPoint;

            Wire wire = uiDoc.Document.GetElement(refer) as Wire;

            // The tag point takes the Z of the point where the wire was picked, so tag and leader
            // share one height.
            pickPoint = new XYZ(pickPoint.X, pickPoint.Y, tempPoint.Z);

            IndependentTag tag = doc.Create.NewTag(activeView, wire, false, TagMode.TM_ADDBY_CATEGORY, TagOrientation.Horizontal, pickPoint);

            tag.ChangeTypeId(fs.Id);

            BoundingBoxXYZ boxXYZ = tag.get_BoundingBox(doc.ActiveView);

            // Only this line's length is used: the X extent of the tag's view bounding box, which
            // is the tag width.
            Line viewLine = doc.Application.Create.NewLineBound(new XYZ(boxXYZ.Min.X, boxXYZ.Min.Y, 0), new XYZ(boxXYZ.Max.X, boxXYZ.Min.Y, 0));

            // The tag extends to the left when the pick point lies left of the wire's picked
            // point, otherwise to the right.
            if (pickPoint.X<tempPoint.X)
            {
                tagHead = new XYZ(-1, 0, 0);
            }

            ElementId leaderID = WireDimension.CreatLeadLine(uiDoc, wire, tempPoint, pickPoint, tagHead, viewLine.Length, true);

            // This equals pickPoint + 0.5·width·tagHead. For example, with width 2 and tagHead
            // (−1,0,0), a pick at (10,5) gives (9,5), so the tag moves 1 foot left.
            XYZ newPoint = 0.5 *(pickPoint + (pickPoint + viewLine.Length * tagHead));
            
            ElementTransformUtils.MoveElement(doc, tag.Id, newPoint - pickPoint);
                   
            wire.get_Parameter("导线标记引线ID").Set(leaderID.ToString());
        }

        /// <summary>
        /// 设置标准化的参数值
        /// </summary>
        private bool SetStandardParamValue(String selectFamilyName, Wire wire)
        {
            // Any failure, including a missing parameter whose get_Parameter returns null, is
            // caught and reported as false.
            try
            {                
                string endPhase = wire.get_Parameter("火线截面").AsString();
                string pe = wire.get_Parameter("PE/N截面").AsString();
                
                int hotCount= wire.get_Parameter(BuiltInParameter.RBS_ELEC_WIRE_HOT_ADJUSTMENT).AsInteger();
                int earthCount = wire.get_Parameter(BuiltInParameter.RBS_ELEC_WIRE_GROUND_ADJUSTMENT).AsInteger();
                int zeroCount= wire.get_Parameter(BuiltInParameter.RBS_ELEC_WIRE_NEUTRAL_ADJUSTMENT).AsInteger();

                int totalCount = hotCount + earthCount + zeroCount;
                
                String wireSpecification = "";

                // When the phase and PE sections are equal, one combined count is used: 3 hot, 1
                // neutral, 1 ground and "4" give "5×4". Otherwise the two parts are listed
                // separately, so PE "2.5" gives "3×4＋(1+1)×2.5".
                if (endPhase == pe)
                {
                    wireSpecification =  string.Format("{0}×{1}", totalCount, pe);
                }
                else
                {
                    wireSpecification =  string.Format("{0}×{1}＋({2}+{3})×{4}", hotCount, endPhase, zeroCount, earthCount, pe);
                }

                wire.get_Parameter("规格").Set(wireSpecification);
                return true;
            }
            catch(Exception)
            { 
                return false;
            }
        }

        /// <summary>
        /// 添加共用属性
        /// </summary>
        private void AddWireShareParam(Document doc, Wire wire)
        {           
            Dictionary<string, ParameterType> dicWireParam = new Dictionary<string, ParameterType>();  //添加标注属性名称集

            dicWireParam.Add("导线标记引线ID", ParameterType.Text);
            dicWireParam.Add("规格", ParameterType.Text);  

            // If either parameter is missing, the whole dictionary is passed to
            // InsertSharedParameter in one call and the loop stops. At most one insert happens per
            // wire.
            foreach (KeyValuePair<string, ParameterType> lostWireParam in dicWireParam)
            {
                Parameter para = wire.get_Parameter(lostWireParam.Key);
                if (para == null)
                {
                    SharedParameter.InsertSharedParameter(doc,BuiltInCategory.OST_Wire, "电气数据", dicWireParam, false);  //添加标注属性
                    break;
                }
            }
        }

        /// <summary>
        /// 开始事务
        /// </summary>
        private void StartTransaction()
        {
            m_trans = new Transaction(m_doc, "LeadTag");
            m_trans.Start();
        }

        /// <summary>
        /// 提交事务
        /// </summary>
        private void CommitTransaction()
        {
            if (m_trans != null)
            {
                m_trans.Commit();
            }
        }

        /// <summary>
        /// 回滚事务
        /// </summary>
        private void RollbackTransaction()
        {
            // Checking the status skips transactions that were never started or were already
            // committed.
            if (m_trans != null && m_trans.GetStatus() == TransactionStatus.Started)
            {
                m_trans.RollBack();
            }
        }
    }
}
