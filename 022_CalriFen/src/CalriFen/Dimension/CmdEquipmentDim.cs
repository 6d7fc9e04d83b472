/*
 * Runs an interactive tagging loop for one electrical category: a modeless dialog supplies the tag
 * family, and then each element the user picks is retagged at a point the user clicks. Subclasses
 * set the protected fields before calling HYExcute; the category then picks the selection filter
 * and the tag category used to find old tags. Each pass opens a transaction through the shared
 * m_trans field, deletes the element's existing tags, places the new one and commits. When the
 * dialog text selects the lead dialog, a lead-line group can be drawn and its id stored in a
 * shared parameter on the element. Any exception, including cancelling a pick, rolls back and ends
 * the command as succeeded.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using View = Autodesk.Revit.DB.View;

using Assist;
using CalriFen;
using CalriFen.Dimension;
using WelviVio.Revit;
using WelviVio.Revit.Electric.Common;

namespace CalriFen.Dimension
{
    [Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    public class CmdEquipmentDim : HYCommandManual
    {
        /// <summary>
        /// Category to tag; it chooses both the pick filter in CreateSelectionFilter and the tag
        /// category and type names in GetEquipmentTag.
        /// </summary>
        protected BuiltInCategory m_eCategory = BuiltInCategory.OST_LightingFixtures;
        /// <summary>
        /// Tag type names handed to the dialog; when empty the command fails at once, so subclasses
        /// must fill it first.
        /// </summary>
        protected List<string> m_lstElecTagType = new List<string>();
        /// <summary>
        /// Dialog text, which is also compared with a fixed string to choose the lead dialog and
        /// used as every transaction's name.
        /// </summary>
        protected string m_dlgText = "";
        protected string m_prompt = "设备标注";
        /// <summary>
        /// Transaction opened by StartTransaction and closed by Commit or Rollback; it is replaced
        /// on each start, so only the latest one is reachable.
        /// </summary>
        private Transaction m_trans;

        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            if (m_lstElecTagType.Count == 0)
            {
                return Result.Failed;
            }
            m_doc = cmdData.Application.ActiveUIDocument.Document;
            Form dlg = null;
            if ("桥架标注" == m_dlgText)
            {
                dlg = new DlgLeadEquipmentDim(cmdData.Application, m_lstElecTagType, m_dlgText);
            }
            else
            {
                dlg = new DlgEquipmentDim(cmdData.Application, m_lstElecTagType, m_dlgText);
            }
            // The dialog is shown modeless with Revit as owner, so it stays open and its choices
            // can be read on every pass of the pick loop below.
            dlg.Show(WindowHelper.HWndRevit);
       		WindowHelper.SendMessageToWndRevit();
            ISelectionFilter filter;
            // A category with no matching filter stops the command before any picking starts.
            if (!CreateSelectionFilter(out filter))
            {
                return Result.Failed;
            }
            Selection selection;

            // The loop has no normal exit; it ends only through the catch block or a failed family
            // load.
            while (true)
            {
                try 
                {
                    selection = cmdData.Application.ActiveUIDocument.Selection;
                    Reference refer = selection.PickObject(ObjectType.Element, filter, m_prompt);
                    if(null != refer)
                    {
                        Element wire = m_doc.GetElementById(refer.ElementId);  
                        FamilySymbol fs = null;
                        Family tagFamily = null;
                        if ("桥架标注" == m_dlgText)
                        {
                            // The family is loaded again from the dialog on each pick, so a family
                            // chosen between picks is used for the next tag.
                            tagFamily = ((DlgLeadEquipmentDim)(dlg)).SelectDbFamily.Load(m_doc);
                        }
                        else
                        {
                            tagFamily = ((DlgEquipmentDim)(dlg)).SelectDbFamily.Load(m_doc);
                        }
                        if (null == tagFamily)
                        {
                            dlg.Close();
                            return Result.Failed;
                        }
                        // Only the first non-null symbol of the family is used as the tag type.
                        foreach (FamilySymbol symbol in tagFamily.Symbols)
                        {
                            if (null != symbol)
                            {
                                fs = symbol;
                                break;
                            }
                        }
                        if ((null == fs) || (fs.Id == null))
                        {
                            dlg.Close();
                            return Result.Failed;
                        }
                        // This transaction covers the deletion, the shared parameter, the lead
                        // line and the new tag, so a cancel at PickPoint undoes the deletion too.
                        StartTransaction();
                        //删除导线已存在的标记
                        DeleteEquipmentTag(wire);
                        //获取用户点击的设备标记位置
                        XYZ pickPoint = selection.PickPoint("请点选标注位置");
                        if ("桥架标注" == m_dlgText)
                        {
                            // Adds the lead-id parameter if the element lacks it, before
                            // DeleteLeadLineGroups and CreateEquipmentTag read or write it.
                            AddEquipmentShareParam(cmdData.Application.ActiveUIDocument.Document, wire);
                            //删除引线组
                            WireDimension.DeleteLeadLineGroups(m_doc, wire, "桥架标记引线ID");
                            // The lead checkbox picks between a tag with a lead-line group and a
                            // plain tag.
                            if (((DlgLeadEquipmentDim)(dlg)).chkLeadDim.Checked)
                            {
                                //创建一个标记并附带一根引线组
                                CreateEquipmentTag(cmdData.Application.ActiveUIDocument, refer, pickPoint, fs);
                            }
                            else
                            {
                                //创建一个标记
                                IndependentTag tag = m_uiDoc.Document.Create.NewTag(m_uiDoc.ActiveView, wire, false, TagMode.TM_ADDBY_CATEGORY, TagOrientation.Horizontal, pickPoint);
                                // NewTag by category creates the tag with a default type;
                                // ChangeTypeId switches it to the symbol chosen in the dialog.
                                tag.ChangeTypeId(fs.Id);
                            }
                        }
                        else
                        {
                            //创建一个标记
                            IndependentTag tag = m_uiDoc.Document.Create.NewTag(m_uiDoc.ActiveView, wire, false, TagMode.TM_ADDBY_CATEGORY, TagOrientation.Horizontal, pickPoint);
                            tag.ChangeTypeId(fs.Id);
                        }
                        
                        // On the lead path this commits the second transaction that
                        // CreateEquipmentTag opened, not the one started above.
                        CommitTransaction();
                    }
                }
                catch (System.Exception)
                {
                    // Rollback only acts on a transaction still started, so a cancel between
                    // picks, after a commit, changes nothing.
                    RollbackTransaction();
                    dlg.Close();
                    // Cancelling a pick arrives here as an exception, so ending with Succeeded
                    // makes Esc the normal way to finish.
                    return Result.Succeeded;
                }          
            }
        }

        /// <summary>
        /// Places a cable tray tag at the clicked point and draws a lead from the picked point on
        /// the element, sized from the tag family's own line. It commits the caller's transaction
        /// so the family can be opened for editing, then starts a new one that the caller commits.
        /// </summary>
        private void CreateEquipmentTag(UIDocument uiDoc, Reference refer, XYZ pickPoint, FamilySymbol fs)
        {
            Document doc = uiDoc.Document;
            View view = doc.ActiveView;

            //创建设备标记实例
            XYZ headDirection = new XYZ(1, 0, 0);

            XYZ wireHeadPt = refer.GlobalPoint;
            Element wire = uiDoc.Document.GetElement(refer);
            // Drops the clicked point to the picked element's height so the lead line and tag stay
            // level with the element.
            pickPoint = new XYZ(pickPoint.X, pickPoint.Y, wireHeadPt.Z);
            IndependentTag equipTag = doc.Create.NewTag(view, wire as CableTray, false, TagMode.TM_ADDBY_CATEGORY, TagOrientation.Horizontal, pickPoint);
            equipTag.ChangeTypeId(fs.Id);
            // Revit does not allow EditFamily while a transaction is open on the document, so the
            // tag is committed first.
            CommitTransaction();

            //获取设备标记的族族对象
            Family equipTagFamily = fs.Family;
            //获取设备标记族的族文档
            Document edifDoc = doc.EditFamily(equipTagFamily);
            if ((null == edifDoc) || (true != edifDoc.IsFamilyDocument))
            {
                MessageBox.Show("it's family document");
                return;
            }
            FilteredElementCollector collector = new FilteredElementCollector(edifDoc);
            IList<Element> lines = collector.OfClass(typeof(CurveElement)).ToElements();
            // The first curve element in the tag family is taken as the tag's line; its length
            // sizes the lead's horizontal head.
            DetailLine tagLine = lines[0] as DetailLine;
            LocationCurve li = tagLine.Location as LocationCurve;
            Curve curve = li.Curve;

            // Reopens a transaction for the lead line, the tag move and the parameter write; the
            // caller's CommitTransaction closes it.
            StartTransaction();
            //探头与（引线与导线的交点）的长度
            if (pickPoint.X < wireHeadPt.X)
            {
                headDirection = new XYZ(-1, 0, 0);
            }
            // Family length is multiplied by the view scale to get model length; for example a
            // 0.02 ft line at scale 100 gives a 2 ft head.
            double headLength = curve.Length * doc.ActiveView.Scale;
            //创建引线
            ElementId line = WireDimension.CreatLeadLine(uiDoc, wire, wireHeadPt, pickPoint, headDirection, headLength, false);
            // This is the midpoint of the head, pickPoint plus half the head; with pickPoint X =
            // 10, headLength 4 and direction +X it gives X = 12, so the tag moves 2 along X.
            XYZ lastPoint = (pickPoint + (pickPoint + headLength * headDirection)) / 2;
            //移动标记;移动距离为：从标记的originalmeter线段中点与pickPoint上。
            ElementTransformUtils.MoveElement(doc, equipTag.Id, lastPoint - pickPoint);
            //导线中记录所创建的引线的ElementId
            wire.get_Parameter("桥架标记引线ID").Set(line.ToString());
        }
        /// <summary>
        /// Makes sure the element has the text parameter holding the lead id, inserting it for the
        /// cable tray category when the element does not have it.
        /// </summary>
        private void AddEquipmentShareParam(Document doc, Element wire)
        {
            //共享参数设置 
            Dictionary<string, ParameterType> pdics = new Dictionary<string, ParameterType>();
            pdics.Add("桥架标记引线ID", ParameterType.Text);
            foreach (KeyValuePair<string, ParameterType> pdic in pdics)
            {
                //获取线路引线组的ID
                Parameter paraLineGroupId = wire.get_Parameter(pdic.Key);
                if (null == paraLineGroupId)
                {
                    SharedParameter.InsertSharedParameter(doc, BuiltInCategory.OST_CableTray, "电气数据", pdics, false);
                    // InsertSharedParameter gets the whole dictionary, so one insert covers every
                    // entry and the loop can stop.
                    break;
                }
            }
        }

        private void StartTransaction()
        {
            // A new transaction is created each time and named with the dialog text.
            m_trans = new Transaction(m_doc, m_dlgText);
            m_trans.Start();
        }
        private void CommitTransaction()
        {
            if (null != m_trans)
            {
                m_trans.Commit();
            }
        }
        private void RollbackTransaction()
        {
            if ((null != m_trans) && (m_trans.GetStatus() == TransactionStatus.Started))
            {
                m_trans.RollBack();
            }
        }

        /// <summary>
        /// Maps m_eCategory to the filter that limits PickObject; it returns false for any category
        /// not listed here.
        /// </summary>
        private bool CreateSelectionFilter(out Autodesk.Revit.UI.Selection.ISelectionFilter filter)
        {
            filter = null;
            switch (m_eCategory)
            {
                case BuiltInCategory.OST_CableTray:
                    {
                        filter = new CableTrayFilter();
                        break;
                    }
                case BuiltInCategory.OST_Wire:
                    {
                        filter = new WireFilter();
                        break;
                    }
                case BuiltInCategory.OST_ElectricalEquipment:
                    {
                        filter = new ElectricEquipmentFilter();
                        break;
                    }
                case BuiltInCategory.OST_ElectricalFixtures:
                    {
                        filter = new SocketFilter();
                        break;
                    }
                case BuiltInCategory.OST_LightingDevices:
                    {
                        filter = new LightingSwitchFilter();
                        break;
                    }
                case BuiltInCategory.OST_LightingFixtures:
                    {
                        filter = new LightFilter();
                        break;
                    }
                default:
                    break;
            }
            return (null != filter);
        }
        /// <summary>
        /// Deletes every tag GetEquipmentTag finds for the element; it returns false when there are
        /// none or the category is unmapped.
        /// </summary>
        private bool DeleteEquipmentTag(Element element)
        {
            //内部标记对象
            List<Element> indepTags = GetEquipmentTag(element);
            if ((null == indepTags) || (indepTags.Count == 0))
            {
                return false;
            }
            foreach (Element ele in indepTags)
            {
                m_doc.Delete(ele.Id);
            }
            // Regenerates once after all deletions, before the new tag is created in the same
            // transaction.
            m_doc.Regenerate();
            return true;
        }

        /// <summary>
        /// 获取设备标记
        /// </summary>
        /// <returns></returns>
        private List<Element> GetEquipmentTag(Element element)
        {
            if (null == element)
            {
                return null;
            }
            List<string> strTypeId = new List<string>();
            // Default tag category; each mapped case below overrides it.
            BuiltInCategory tagCategory = BuiltInCategory.OST_ElectricalEquipmentTags;
            switch (m_eCategory)
            {
                case BuiltInCategory.OST_LightingFixtures:
                    {
                        tagCategory = BuiltInCategory.OST_LightingFixtureTags;
                        strTypeId.Add("灯具标记");
                        break;
                    }
                case BuiltInCategory.OST_LightingDevices:
                    {
                        tagCategory = BuiltInCategory.OST_LightingDeviceTags;
                        strTypeId.Add("开关标记");
                        break;
                    }
                case BuiltInCategory.OST_ElectricalFixtures:
                    {
                        // Electrical fixtures match two tag type names, so both socket and switch
                        // tags on the element are found.
                        tagCategory = BuiltInCategory.OST_ElectricalFixtureTags;
                        strTypeId.Add("插座标记");
                        strTypeId.Add("开关标记");
                        break;
                    }
                case BuiltInCategory.OST_ElectricalEquipment:
                    {
                        tagCategory = BuiltInCategory.OST_ElectricalEquipmentTags;
                        strTypeId.Add("箱柜标记");
                        break;
                    }
                case BuiltInCategory.OST_Wire:
                    {
                        tagCategory = BuiltInCategory.OST_WireTags;
                        strTypeId.Add("导线标记");
                        break;
                    }
                case BuiltInCategory.OST_CableTray:
                    {
                        tagCategory = BuiltInCategory.OST_CableTrayTags;
                        strTypeId.Add("桥架标记");
                        break;
                    }
                default:
                    // Unmapped categories return null, which DeleteEquipmentTag treats as nothing
                    // to delete.
                    return null;
            }
            return DimensionUtil.ElementTags(m_doc, element, tagCategory, strTypeId);
        }
    }
}
