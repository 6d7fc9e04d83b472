/*
 * Runs one placement session for a family type. Based on subject and equipment type, it shows one
 * of three non-modal option forms, hands placement to Revit's own placement prompt, then adjusts
 * the new instances and closes the form. New instances are found by listing the category's
 * family-instance ids before and after the prompt and keeping ids missing from the first list.
 * Inside one transaction, each new instance loses its matching tag in the active view and takes
 * rotation, elevation and install height from the open form. Helpers also place a switch on a wall
 * next to a door edge and map equipment categories to tag categories.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.Exceptions;
using System.Windows.Forms;
using Assist;
using WelviVio.Revit;
using CydaRio.Assist;
using CydaRio.WallModule;
using System.Drawing;
using System.Collections;
using System.Drawing.Imaging;
using WelviVio.Revit.Electric.Common;

namespace CalriFen.EquipmentLayout
{
    public class RandomLayOut : EquipmentLayoutBase
    {
        /// <summary>
        /// Same symbol handed to the base class; its category drives both instance snapshots and
        /// the tag lookup.
        /// </summary>
        FamilySymbol colSym;
        /// <summary>
        /// At most one of these three forms is created, by the constructor's if/else chain. LayOut
        /// reads options from whichever is non-null, checking randomlayoutFrom first, then
        /// randomLOAForm, then randomLOLForm.
        /// </summary>
        private RandomLOAForm randomLOAForm;
        private RandomLOLForm randomLOLForm;
        private RandomLayoutForm randomlayoutFrom;


        /// <summary>
        /// All the work happens here: choosing a form, running LayOut and closing the form.
        /// Constructing the object therefore runs the whole command.
        /// </summary>
        public RandomLayOut(ExternalCommandData cmdData, FamilySymbol colSym, Subject subType, EquipmentType equipType)
            : base(cmdData, colSym)
        {
            this.colSym = colSym;
            #region 根据类型判断是否显示窗体
            // This test comes first, so Bump with Place gets this form even though Place alone
            // would also match the next branch.
            if (subType == Subject.Place && equipType == EquipmentType.Bump)
            {
                randomlayoutFrom = new RandomLayoutForm();
                // Shown non-modal with Revit's window as owner, so the user can edit values while
                // placing; LayOut reads them only after placement ends.
                randomlayoutFrom.Show(WindowHelper.HWndRevit);
                WindowHelper.SendMessageToWndRevit();
            }
            else if ((subType == Subject.Wall || subType == Subject.Place || equipType == EquipmentType.Switch || equipType == EquipmentType.Socket) || equipType == EquipmentType.SwitchBox)
            {
                // Any Wall or Place subject, or a switch, socket or switch box under any subject,
                // lands here. For example, Ceiling with Switch uses this form, not the ceiling
                // branch.
                randomLOLForm = new RandomLOLForm(equipType, subType);
                randomLOLForm.Show(WindowHelper.HWndRevit);
                WindowHelper.SendMessageToWndRevit();
            }
            else if (subType == Subject.Ceiling || equipType == EquipmentType.Transformer)
            {
                // Reached only for Ceiling subjects or transformers not caught above. Any other
                // combination shows no form, and LayOut then only removes tags, setting no
                // rotation or height.
                randomLOAForm = new RandomLOAForm();

                randomLOAForm.Show(WindowHelper.HWndRevit);
                WindowHelper.SendMessageToWndRevit();
            }
            #endregion           
            // Blocks until the user leaves the placement prompt; the forms are closed only after
            // that.
            LayOut();
            #region 关闭窗口
            if (randomlayoutFrom != null)
            {
                randomlayoutFrom.Close();
            }
            if (randomLOLForm != null)
            {
                randomLOLForm.Close();
            }
            if (randomLOAForm != null)
            {
                randomLOAForm.Close();
            }
            #endregion


        }

        protected override int LayOut()
        {
            // Snapshot of this category's existing instances across the whole document, taken
            // before placement so that new ones can be told apart afterwards.
            ICollection<ElementId> ids = GetAllFamilyInstance(m_document, (BuiltInCategory)colSym.Category.Id.IntegerValue);
            try
            {
                // Ending placement with Esc throws OperationCanceledException. It is swallowed, so
                // instances already placed are still processed.
                m_UIdoc.PromptForFamilyInstancePlacement(colSym);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
            }
            // The second snapshot is also document-wide, while tags come only from the active
            // view, in the tag category given by GetEquipmentTag.
            ICollection<ElementId> insertDeviceIds = GetAllFamilyInstance(m_document, (BuiltInCategory)colSym.Category.Id.IntegerValue);
            IList<Element> elementTags = GetAllTag(m_document, (BuiltInCategory)colSym.Category.Id.IntegerValue);
            Transaction t = new Transaction(m_document, "设置实例参数");
            t.Start();
            Element ele = null;
            // Declared outside the loop and cleared after each deletion, so a tag found for one
            // instance is not reused for the next.
            Element eleTag = null;
            foreach (ElementId id in insertDeviceIds)
            {
                bool tag = false;
                #region//获取右键布置的设备
                // Linear search of the first snapshot: an id not found there was created during
                // this prompt. With n current and m earlier instances this costs up to n×m
                // comparisons.
                foreach (ElementId ele_id in ids)
                {
                    if (id == ele_id)
                    {
                        tag = true;
                        break;
                    }
                }
                #endregion
                if (!tag)//tag为false，说明是右键布置生成的设备
                {
                    ele = m_document.GetElementById(id);
                    #region//找到这次右键布置构件对应关联的构建标记并删除
                    foreach (Element tagItem in elementTags)
                    {
                        // A tag matches when its tagged local element id equals the new instance's
                        // id. The match is removed from the list so later instances do not scan
                        // it, and the break is needed because the list changed during its own
                        // foreach.
                        if ((tagItem as Autodesk.Revit.DB.IndependentTag).TaggedLocalElementId.IntegerValue == id.IntegerValue)
                        {
                            Line axis = m_uiapp.Application.Create.NewLineUnbound((ele.Location as LocationPoint).Point, XYZ.BasisZ);
                            eleTag = tagItem;
                            elementTags.Remove(tagItem);
                            break;
                        }
                    }
                    #endregion
                    #region//如果是手动布置设备，带有构件标记，则将该构件标记一起删除
                     if (eleTag != null)
                    {
                        m_document.Delete(eleTag);
                        eleTag = null;
                    }
                    #endregion

                    #region//根据窗体类型获取构件的属性
                    // Vertical axis through the instance point; the instance must have a point
                    // location, because Location is cast to LocationPoint.
                    Line axis1 = m_uiapp.Application.Create.NewLineUnbound((ele.Location as LocationPoint).Point, XYZ.BasisZ);
                    if (randomlayoutFrom != null)
                    {
                        // Rotation is applied only when the form's angle is nonzero and the combo
                        // box text is not blank. The text is read as degrees and converted to
                        // radians, for example 90 becomes π/2.
                        if (randomlayoutFrom.AngleForm != 0 && randomlayoutFrom.cmbAngle.Text.Trim() != "")
                        {
                            Autodesk.Revit.DB.ElementTransformUtils.RotateElement(m_document, ele.Id, axis1, AssistFunc.AngleToRadian(Convert.ToDouble(randomlayoutFrom.cmbAngle.Text)));
                        }
                        // The elevation text is in millimetres and converted to feet for the
                        // built-in parameter, for example 1300 becomes about 4.27 ft.
                        if (ele.get_Parameter(BuiltInParameter.INSTANCE_ELEVATION_PARAM) != null && randomlayoutFrom.txtLevel.Text.Trim() != "")
                        {
                            ele.get_Parameter(BuiltInParameter.INSTANCE_ELEVATION_PARAM).Set(AssistFunc.mmToFeet(Convert.ToDouble(randomlayoutFrom.txtLevel.Text)));
                        }
                        if (ele.get_Parameter("安装高度") != null)
                        {
                            // The install-height parameter gets the form value divided by 1000,
                            // with no feet conversion, for example 1300 becomes 1.3.
                            double elevation = randomlayoutFrom.TbLevelText / 1000.0;
                            ele.get_Parameter("安装高度").Set(elevation);
                        }
                    }
                    else if (randomLOAForm != null)
                    {
                        // This form only supplies rotation; elevation and install height stay as
                        // placed.
                        if (randomLOAForm.AngleForm != 0 && randomLOAForm.cmbAngle.Text.Trim() != "")
                        {
                            Autodesk.Revit.DB.ElementTransformUtils.RotateElement(m_document, ele.Id, axis1, AssistFunc.AngleToRadian(Convert.ToDouble(randomLOAForm.cmbAngle.Text)));
                        }
                    }
                    else if (randomLOLForm != null)
                    {
                        // This form supplies elevation and install height, but no rotation.
                        if (ele.get_Parameter(BuiltInParameter.INSTANCE_ELEVATION_PARAM) != null && randomLOLForm.txtLevel.Text.Trim() != "")
                        {
                            ele.get_Parameter(BuiltInParameter.INSTANCE_ELEVATION_PARAM).Set(AssistFunc.mmToFeet(Convert.ToDouble(randomLOLForm.txtLevel.Text)));
                        }
                        if (ele.get_Parameter("安装高度") != null)
                        {
                            double elevation = randomLOLForm.TbLevelText / 1000.0;
                            ele.get_Parameter("安装高度").Set(elevation);
                        }
                    }
                    #endregion
                }
            }
            // One commit covers all tag deletions and parameter changes. If nothing new was
            // placed, it commits with no change.
            t.Commit();
            return 0;
        }

        #region 开关放置
        /// <summary>
        /// Puts fs on the wall host at dButtWidth mm along the wall from the door edge or wall end
        /// nearest ptPick, on the side where the pick lies. It returns null when the view has no
        /// level or the door query returns null.
        /// </summary>
        private Element DoInsert(ExternalCommandData cmdData, double dButtWidth, FamilySymbol fs, Wall host, XYZ ptPick, double elevation)
        {
            UIDocument uiDoc = cmdData.Application.ActiveUIDocument;
            UIApplication uiApp = cmdData.Application;
            Document doc = uiDoc.Document;
            Level level = AssistFunc.GetCurrentViewLevel(doc);
            if (level == null)
            {
                return null;
            }
            #region 获取所有门窗
            IList<FamilyInstance> instances = WallAssistFunc.GetWallAssoDoorWins(doc, host,
                                                               BuiltInCategory.OST_Doors, level);
            if (instances == null)
            {
                MessageBox.Show("所选墙体没有门对象，请确认！", "鸿业提示！");
                return null;
            }
            #endregion

            XYZ ptDown = null;//墙插入点
            XYZ ptDoor = null;//最近门洞点
            XYZ wallStart = WallAssistFunc.GetStartPt(host);
            XYZ wallEnd = WallAssistFunc.GetEndPt(host);
            // Candidate reference points are both wall ends plus two boundary points for each door
            // on the wall.
            IList<XYZ> arBoundPt = new List<XYZ>();
            arBoundPt.Add(wallStart);
            arBoundPt.Add(wallEnd);

            #region 
            if (instances != null)
            {
                for (int i = 0; i < instances.Count; i++)
                {
                    FamilyInstance fa = instances.ElementAt<FamilyInstance>(i);
                    arBoundPt.Add(fa.GetBoundPt(host, 0));
                    arBoundPt.Add(fa.GetBoundPt(host, 1));
                }
            }
            #endregion

            #region 获取最近门边界点
            // The start value is larger than any expected distance, so the closest candidate
            // becomes ptDoor.
            double dLen = 10000000;
            foreach (XYZ pt in arBoundPt)
            {
                double dLenTemp = (ptPick - pt).GetLength();
                if (dLenTemp < dLen)
                {
                    dLen = dLenTemp;
                    ptDoor = pt;
                }
            }
            #endregion

            #region
            if (WallAssistFunc.GetWallCurveType(host) == WallCurveType.eLineWall)
            {
                // The pick is first projected onto the wall line. If the direction from ptDoor to
                // the pick is within 45° of the start-to-end direction, the offset runs toward the
                // wall end, otherwise toward the start. For example, a door edge at x=0 and a pick
                // at x=2 on a wall along +X puts the switch at +dButtWidth.
                ptPick = CurveAssistFunc.GetClosestPointTo(uiApp, WallAssistFunc.GetWallCurve(host), ptPick, false);
                XYZ line1Dir = (ptPick - ptDoor).Normalize();
                XYZ line2Dir = (WallAssistFunc.GetEndPt(host) - WallAssistFunc.GetStartPt(host)).Normalize();
                XYZ ptDownDir = new XYZ();
                if (Math.Abs(line1Dir.AngleTo(line2Dir)) < Math.PI / 4)
                {
                    ptDownDir = line2Dir;
                }
                else
                {
                    ptDownDir = line2Dir.Negate();
                }
                ptDown = ptDoor + ptDownDir * AssistFunc.mmToFeet(dButtWidth);
            }
            else if (WallAssistFunc.GetWallCurveType(host) == WallCurveType.eArcWall)
            {
                Arc arc = WallAssistFunc.GetWallCurve(host) as Arc;
                ptPick = CurveAssistFunc.GetClosestPointTo(uiApp, arc, ptPick, false);
                // On an arc wall the offset length becomes an angle: width in feet over radius, so
                // 300 mm on a 10 ft radius gives about 0.098 rad. The turn is positive when the
                // pick lies less than 90° from ptDoor about the arc normal, and negative
                // otherwise.
                double dAng = (ptDoor - arc.Center).AngleOnPlaneTo(ptPick - arc.Center, arc.Normal);
                double dDen = AssistFunc.mmToFeet(dButtWidth) / arc.Radius;
                dDen = dAng < Math.PI / 2 ? dDen : -dDen;
                Transform transform = Transform.get_Rotation(arc.Center, arc.Normal, dDen);
                ptDown = transform.OfPoint(ptDoor);
            }
            #endregion
            #region 放置开关
            // The height is the view level's elevation plus elevation in millimetres converted to
            // feet; the instance is hosted on the wall itself.
            XYZ symbolLocation = new XYZ(ptDown.X, ptDown.Y, AssistFunc.GetCurrentViewLevel(doc).Elevation + AssistFunc.mmToFeet(elevation));
            Level switchLevel = AssistFunc.GetCurrentViewLevel(doc);
            if (switchLevel == null)
            {
                return null;
            }
            return doc.Create.NewFamilyInstance(symbolLocation, fs, host, StructuralType.NonStructural);
            #endregion
        }
        #endregion

        #region 插入开关
        /// <summary>
        /// Repeatedly asks for a wall, using WallFilter to limit the selection. Cancelling returns
        /// Succeeded and any other exception returns Failed. Each pick's transaction commits with
        /// no model change before the loop asks again.
        /// </summary>
        public Result ButtressInsert(ExternalCommandData cmdData, FamilySymbol type, double elevation)
        {

            UIDocument uiDoc = cmdData.Application.ActiveUIDocument;
            UIApplication uiApp = cmdData.Application;
            Document doc = uiDoc.Document;
            while (true)
            {
                Transaction trans = new Transaction(doc, "temp");
                trans.Start();
                try
                {
                    WallFilter wallfi = new WallFilter();
                    Reference hostw = uiDoc.Selection.PickObject(Autodesk.Revit.UI.Selection.ObjectType.Element, wallfi, "请点选要插入开关的墙体：");
                    if (hostw == null)
                    {
                        return Result.Failed;
                    }
                    Wall host = doc.GetElement(hostw) as Wall;
                    XYZ ptPick = new XYZ(hostw.GlobalPoint.X, hostw.GlobalPoint.Y, 0);
                    trans.Commit();
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {
                    trans.RollBack();
                    return Result.Succeeded;
                }
                catch (Exception ex)
                {
                    trans.RollBack();
                    return Result.Failed;
                }

            }
        }
        #endregion

        #region 二次修改用方法

        /// <summary>
        /// 获取项目中指定类别的所有构件
        /// </summary>
        /// <param name="doc">项目</param>
        /// <param name="builtInCategory">构件类别</param>
        /// <returns>构件集合</returns>
        public ICollection<ElementId> GetAllFamilyInstance(Document doc, BuiltInCategory builtInCategory)
        {

            // The collector is not limited to a view, so every family instance of the category in
            // the document is returned.
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            ElementOwnerViewFilter viewFilter = new ElementOwnerViewFilter(doc.ActiveView.Id);
            return collector.OfCategory(builtInCategory).OfClass(typeof(FamilyInstance)).ToElementIds();


        }
        /// <summary>
        /// 获取当前视图下指定类别构件的标记
        /// </summary>
        /// <param name="doc">项目</param>
        /// <param name="builtInCategory">构件类别</param>
        /// <returns>构件标记集合</returns>
        public IList<Element> GetAllTag(Document doc, BuiltInCategory builtInCategory)
        {

            // Limited to elements visible in the active view, unlike GetAllFamilyInstance, so tags
            // in other views are left alone.
            FilteredElementCollector collector = new FilteredElementCollector(doc, doc.ActiveView.Id);

            return collector.OfClass(typeof(IndependentTag)).OfCategory(GetEquipmentTag(builtInCategory)).ToElements();

        }
        /// <summary>
        /// 根据设备类别获取设备标记类别
        /// </summary>
        /// <param name="m_eCategory">设备类别</param>
        /// <returns>构件标记类别</returns>
        private BuiltInCategory GetEquipmentTag(BuiltInCategory m_eCategory)
        {
            // Every case, including default, reassigns this value, so the starting value never
            // survives. Unlisted categories map to cable-tray tags, for example OST_Doors gives
            // OST_CableTrayTags.
            BuiltInCategory tagcategory = BuiltInCategory.OST_ElectricalEquipmentTags;
            switch (m_eCategory)
            {
                case BuiltInCategory.OST_ElectricalEquipment:
                    tagcategory = BuiltInCategory.OST_ElectricalEquipmentTags;
                    break;
                case BuiltInCategory.OST_ElectricalFixtures:
                    tagcategory = BuiltInCategory.OST_ElectricalFixtureTags;
                    break;
                case BuiltInCategory.OST_LightingDevices:
                    tagcategory = BuiltInCategory.OST_LightingDeviceTags;
                    break;
                case BuiltInCategory.OST_LightingFixtures:
                    tagcategory = BuiltInCategory.OST_LightingFixtureTags;
                    break;
                case BuiltInCategory.OST_Wire:
                    tagcategory = BuiltInCategory.OST_WireTags;
                    break;
                case BuiltInCategory.OST_CableTray:
                    tagcategory = BuiltInCategory.OST_CableTrayTags;
                    break;
                default:
                    tagcategory = BuiltInCategory.OST_CableTrayTags;
                    break;
            }
            return tagcategory;
        }
        #endregion

    }
}
