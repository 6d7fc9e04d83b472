/*
 * Places radiator family instances in Revit and keeps their tags and parameters in step with a
 * layout form. LayRadiator.Execute takes a family symbol and settings from the form, and may
 * create or reuse a reference plane as host. It then either hands over to Revit's own placement
 * prompt or loops over user picks, placing each batch in a subtransaction of one outer
 * transaction. SettingParameter then adds or deletes tags, writes the wall distance and sets the
 * level or elevation. RadiatorTag tags picked radiators one by one, loading the tag family when it
 * is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit;

using WelviVio.Revit;
using WelviVio.LIB;


namespace WelviVio.HVAC
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Automatic)]
    public class LayRadiator : IExternalCommand
    {

        /// <summary>
        /// Runs the radiator layout command. Pressing Esc during a pick raises
        /// OperationCanceledException, which ends the pick loop and is reported as Succeeded. The
        /// finally block keeps what the committed subtransactions placed and removes a plane this
        /// command created.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {

            // Declared outside the try so the finally block can commit or roll back whichever of
            // the three transactions was started.
            Transaction trans = null;
            Transaction transLine = null;
            Transaction tranPlane = null;

            // Holds the id of the host reference plane; when it is set and PlaneType is 0 or 1,
            // the finally block deletes that plane.
            ElementId elemId = null;
            // The form's plane choice; null means instances go on the active view's level.
            ListItemPlane parentLayplane = null;
            Document doc = null;

            #region 赋值

            try
            {
                if (commandData == null)
                {
                    throw new ArgumentNullException();
                }
                UIApplication uiApp = commandData.Application;
                UIDocument uiDoc = uiApp.ActiveUIDocument;
                doc = uiDoc.Document;
                Selection sel = uiDoc.Selection;
                ElementSet elementSet = null;

                HYEquipmentCommon equipmentCommon = new HYEquipmentCommon();
                // Snapshot of the existing mechanical equipment, taken before any placement, so
                // the native-placement path can later tell which instances are new.
                ICollection<ElementId> collectionId1 = equipmentCommon.GetAllFamilyInstance(doc, BuiltInCategory.OST_MechanicalEquipment);
                ICollection<Element> collectionId2 = null;

                ILayForm layForm = new ILayForm(doc);

                FamilySymbol familySymbol = layForm.LayRadiatorFormShow(doc, "散热设施");
                LayWindowParameter layWindowPara = layForm.layWindowParas;
                RadiatorParam radiatorPara = layForm.radiatorPara;
                LayLineParameter layLinePara = layForm.layLineParas;
                // Selects the placement mode used by the branches below: 0 places at one point, 1
                // picks a wall, 2 picks spaces and places beside their windows.
                int layRadiatorType = layForm.layRadiatorType;
                parentLayplane = layForm.planeParam;

                bool isNormalLay = false;

                // A null symbol ends the command as Cancelled before any transaction is started.
                if (null == familySymbol)
                {
                    return Result.Cancelled;
                }

                #endregion 赋值
                #region 构件布置 
                if (null != familySymbol)
                {
                    // True when instances go on the active view's level (no plane chosen, or
                    // PlaneType 4). False when they are hosted on the reference plane in elemId.
                    bool hasCreated = true;
                    ConnectHelper generalLayHelper = new ConnectHelper();
                    if (null != parentLayplane)
                    {
                        // PlaneType 4 keeps level placement and creates no plane. Type 2 reuses
                        // the plane whose id came from the form. Any other type creates a new
                        // reference plane at the form's OffSet.
                        if (4 == parentLayplane.PlaneType)
                        {
                            hasCreated = true;
                        }
                        else
                        {
                            tranPlane = new Transaction(doc, "创建平面");
                            tranPlane.Start();

                            hasCreated = false;
                            #region 创建平面
                            if (2 == parentLayplane.PlaneType)
                            {
                                // An existing plane chosen in the form; it is not created here,
                                // and the finally block does not delete it.
                                elemId = new ElementId(parentLayplane.PlaneId);
                            }
                            else
                            {
                                #region 创建临时参照平面
                                ReferencePlane refPlane;
                                // All three points share z = OffSet, so the new plane is
                                // horizontal at that height in the active view.
                                refPlane = doc.Create.NewReferencePlane2(new XYZ(0, 0, parentLayplane.OffSet),
                                    new XYZ(0, 1, parentLayplane.OffSet), new XYZ(1, 0, parentLayplane.OffSet), doc.ActiveView);
                                if (refPlane != null)
                                {
                                    elemId = refPlane.Id;
                                    // If another reference plane already uses the requested name,
                                    // a fresh GUID string is used instead and written back to
                                    // parentLayplane, so both carry the same name.
                                    if (this.CheckReferencePlaneName(doc, parentLayplane.PlaneName))
                                    {
                                        string uuid = System.Guid.NewGuid().ToString();
                                        refPlane.Name = uuid;
                                        parentLayplane.PlaneName = uuid;
                                    }
                                    else
                                    {
                                        refPlane.Name = parentLayplane.PlaneName;
                                    }
                                }
                                #endregion

                                //否则无法获取参照平面对应的方向
                                doc.Regenerate();
                            }
                            #endregion

                            // The plane is committed in its own transaction before placement
                            // starts, so the placement transaction can host instances on it.
                            tranPlane.Commit();
                        }

                    }

                    #region 放置
                    // Single placement on a level uses Revit's native placement prompt, which must
                    // be called with no transaction open. Parameters for those instances are set
                    // afterwards in the isNormalLay block.
                    if(layRadiatorType==0 && hasCreated!=false)
                    {
                        isNormalLay = true;
                        uiDoc.PromptForFamilyInstancePlacement(familySymbol);
                    }
                    else
                    {
                        trans = new Transaction(doc, "散热器布置");
                        trans.Start();

                        // Repeats until a pick throws. Each pass places one batch inside its own
                        // subtransaction, so an unfinished pass is undone without losing the
                        // earlier ones.
                        while (true)
                        {
                            SubTransaction subTransaction = null;
                            try
                            {
                                subTransaction = new SubTransaction(doc);
                                subTransaction.Start();
                                if (!hasCreated && layRadiatorType == 0)
                                {
                                    // The picked point is used to host a single instance on the
                                    // reference plane.
                                    XYZ ptPlace = sel.PickPoint("选择一个点");
                                    elementSet = generalLayHelper.LayFamilyInstance(ptPlace,
                                        (doc.GetElementById(elemId) as ReferencePlane).Reference, familySymbol, doc);
                                }
                                else if (1 == layRadiatorType)//沿线布置
                                {
                                    if (layLinePara != null)
                                    {
                                         ISelectionFilter wallFilter = new WallSelectionFilter();
                                         // The filter admits only walls. The clicked point on the
                                         // wall (GlobalPoint) and the wall's line are then used to
                                         // compute the placement points.
                                         Reference pickRef = sel.PickObject(ObjectType.Element,wallFilter, "请选择一面墙");
                                         Element elemWall = doc.GetElement(pickRef);

                                         XYZ ptPlace = pickRef.GlobalPoint;
                                         if (elemWall.Location is LocationCurve)
                                         {
                                             Curve curve = (elemWall.Location as LocationCurve).Curve;
                                             // Only straight walls are handled: a curved wall
                                             // shows a message and the loop moves on to the next
                                             // pick, while a wall without a location curve is
                                             // passed over silently.
                                             if (curve is Line)
                                             {
                                                 HYLine hyline = new HYLine(curve as Line);
                                                 List<XYZ> ptsList = new List<XYZ>();
                                                 // LimitFlag 1 places a fixed Count using Ratio.
                                                 // Otherwise Distance and DistanceSide, divided by
                                                 // 1000 before LengthToStd, set the spacing. The last
                                                 // argument is OffSet times 1000 converted as
                                                 // millimetres, so OffSet 0.5 is passed as 500 mm.
                                                 if (layLinePara.LimitFlag == 1)//数量
                                                 {
                                                     ptsList = hyline.GetLayLineXYZList(ptPlace, layLinePara.Count, layLinePara.Ratio,
                                                           (double)WelviVio.Revit.UnitConvert.CovertToAPI(radiatorPara.OffSet * 1000,
                                                                DisplayUnitType.DUT_MILLIMETERS));
                                                 }
                                                 else
                                                 {
                                                     ptsList = hyline.GetLayLineXYZList(ptPlace, WelviVio.Revit.UnitConvert.LengthToStd(layLinePara.Distance / 1000),
                                                            WelviVio.Revit.UnitConvert.LengthToStd(layLinePara.DistanceSide / 1000),
                                                           (double)WelviVio.Revit.UnitConvert.CovertToAPI(radiatorPara.OffSet * 1000,
                                                                DisplayUnitType.DUT_MILLIMETERS));//cartesian z direction

                                                 }
                                                 // Instances are hosted on the reference plane when
                                                 // one is in use; otherwise they are placed on the
                                                 // active view's level as non-structural.
                                                 if (ptsList != null && ptsList.Count > 0)
                                                 {
                                                     if (!hasCreated)
                                                     {
                                                         elementSet = generalLayHelper.LayFamilyInstance(ptsList, (doc.GetElementById(elemId) as ReferencePlane).Reference, familySymbol, doc);
                                                     }
                                                     else
                                                     {
                                                         elementSet = generalLayHelper.LayFamilyInstance(ptsList, familySymbol, doc.ActiveView.GenLevel,
                                                             Autodesk.Revit.DB.Structure.StructuralType.NonStructural, doc);
                                                     }
                                                 }
                                                 else
                                                 {
                                                     // Only a message is shown; the subtransaction still
                                                     // commits and the loop asks for the next pick.
                                                     System.Windows.Forms.MessageBox.Show("布置失败", "系统提示",
                                                          System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                                 }
                                             }
                                             else
                                             {
                                                 System.Windows.Forms.MessageBox.Show("布置失败，请选择一条直线", "系统提示",
                                                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                             }
            

                                         }
                                    }
                                    else
                                    {
                                        System.Windows.Forms.MessageBox.Show("布置失败，沿线布置参数为空", "系统提示",
                                               System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                    }
                                }
                                else if (2 == layRadiatorType)//靠窗布置
                                {
                                    if (layWindowPara != null)
                                    {
                                          ISelectionFilter spaceFilter = new SpaceSelectionFilter();
                                          // Every space inside the dragged rectangle is returned.
                                          // Each window in those spaces yields one point, with the
                                          // converted offset as z and layWindowPara.Distance
                                          // passed on in millimetres.
                                          IList<Element> refList = sel.PickElementsByRectangle(spaceFilter, "请选择要布置的空间");
                                          List<XYZ> ptsList = new List<XYZ>();

                                          ptsList = GetLayWindowXYZList(doc, refList, familySymbol,
                                                WelviVio.Revit.UnitConvert.CovertToAPI(radiatorPara.OffSet * 1000, DisplayUnitType.DUT_MILLIMETERS), layWindowPara.Distance);
                                          if (ptsList != null && ptsList.Count > 0)
                                          {
                                              if (!hasCreated)
                                              {
                                                  elementSet = generalLayHelper.LayFamilyInstance(ptsList, (doc.GetElementById(elemId) as ReferencePlane).Reference, familySymbol, doc);
                                              }
                                              else
                                              {
                                                  elementSet = generalLayHelper.LayFamilyInstance(ptsList, familySymbol, doc.ActiveView.GenLevel,
                                                      Autodesk.Revit.DB.Structure.StructuralType.NonStructural, doc);
                                              }
                                          }
                                          else
                                          {
                                              System.Windows.Forms.MessageBox.Show("布置失败", "系统提示",
                                                   System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                          }

                                    }
                                    else
                                    {
                                        System.Windows.Forms.MessageBox.Show("布置失败，靠窗布置参数为空", "系统提示",
                                              System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                                    }

                                }

                                // Regenerates before the tags are read and the new instances'
                                // parameters are set.
                                doc.Regenerate();

                                // Tags are read again on every pass because SettingParameter
                                // removes the tags it matches from the collection it receives.
                                collectionId2 = equipmentCommon.GetAllTag(doc, BuiltInCategory.OST_MechanicalEquipmentTags);
                                if (null != elementSet)
                                {
                                    // isSetLevel is hasCreated: level-placed instances get their
                                    // level and offset set. Plane-hosted instances (uni 1) have
                                    // their elevation reset to 0 instead.
                                    SettingParameter(doc, elementSet, collectionId2, radiatorPara, hasCreated, 1);
                                }
                                subTransaction.Commit();
                                
                            }
                            catch (System.Exception ex)
                            {
                                // Rethrown so that a cancelled pick leaves the loop and reaches
                                // the outer catch; the finally below first rolls back the
                                // unfinished subtransaction.
                                throw ex;
                            }
                            finally
                            {
                                if (subTransaction != null)
                                {
                                    if (subTransaction.GetStatus() != TransactionStatus.Committed)
                                    {
                                        subTransaction.RollBack();
                                    }
                                }
                            }
                        }
                    }//if(layRadiatorType==0 && hasCreated!=false)) end
                    #endregion 放置
                }
                #endregion 构件布置
                #region 设置参数
                // Native-placement path: the new instances are found by comparing the current
                // mechanical equipment ids with the snapshot taken before the form was shown.
                if (isNormalLay)
                {
                    bool isSetLevel = false;
                    if (null == parentLayplane)
                    {
                        // Level and offset are set only when no plane was chosen. With PlaneType
                        // 4, only the tag and the wall distance are updated.
                        isSetLevel = true;
                    }
                    transLine = new Transaction(doc, "设置单个布置散热器参数");
                    transLine.Start();

                    collectionId2 = equipmentCommon.GetAllTag(doc, BuiltInCategory.OST_MechanicalEquipmentTags);
                    ICollection<ElementId> collectionId1New = equipmentCommon.GetAllFamilyInstance(doc, BuiltInCategory.OST_MechanicalEquipment);
                    elementSet = new ElementSet();
                    foreach (ElementId elementId in collectionId1New)
                    {
                        bool isExisted = false;
                        // A linear search per instance; any id that is not in the snapshot counts
                        // as placed by this command.
                        foreach (ElementId eleId in collectionId1)
                        {
                            if (elementId == eleId)
                            {
                                isExisted = true;
                                break;
                            }
                        }
                        if (!isExisted)
                            elementSet.Insert(doc.GetElementById(elementId));
                    }
                    // Passing uni 2 means the elevation reset meant for plane placement never runs
                    // on this path.
                    SettingParameter(doc, elementSet, collectionId2, radiatorPara, isSetLevel,2);
                    transLine.Commit();
                }
                #endregion
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException ex)
            {

                // Esc during a pick is the normal way to finish, so it counts as success; the
                // finally block still commits the layout transaction.
                return Autodesk.Revit.UI.Result.Succeeded;
            }
            catch (Exception ex)
            {

                // Any other error is returned through message with Failed. A started layout
                // transaction is still committed in finally, which keeps the instances from
                // completed passes.
                message = ex.Message;
                return Autodesk.Revit.UI.Result.Failed;
            }
            finally
            {
                if (trans != null)
                {
                    // Commits rather than rolls back: any unfinished pass was already rolled back
                    // by its subtransaction, so only completed placements remain.
                    if (trans.GetStatus() == TransactionStatus.Started)
                    {
                        trans.Commit();
                    }
                }
                if (transLine != null)
                {
                    if (transLine.GetStatus() != TransactionStatus.Committed)
                    {
                        transLine.RollBack();
                    }
                }
                if (tranPlane != null)
                {
                    if (tranPlane.GetStatus() != TransactionStatus.Committed)
                    {
                        tranPlane.RollBack();
                    }
                }

                // A plane created by this command (PlaneType 0 or 1) is deleted in its own
                // transaction after the others are closed. A plane chosen in the form (type 2) is
                // kept.
                if (null != elemId)
                {
                    if (parentLayplane != null && doc != null)
                    {
                        if (1 == parentLayplane.PlaneType || parentLayplane.PlaneType == 0)
                        {
                            //删除临时参照平面
                            Transaction transDelete = new Transaction(doc, "删除临时平面");
                            transDelete.Start();
                            doc.Delete(elemId);
                            transDelete.Commit();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 获取靠窗布置XYZ列表
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="elemSpace">空间元素列表</param>
        /// <param name="familySymbol">族实例</param>
        /// <param name="offSet">标高偏移</param>
        /// <param name="windowDistance">靠窗距离</param>
        /// <returns></returns>
        private List<XYZ> GetLayWindowXYZList(Document doc, IList<Element> elemSpace, FamilySymbol familySymbol, double offSet, double windowDistance)
        {
            // Each window hosted in a picked space gives one point, moved from the window along
            // its host wall toward the nearer wall end by half the WINDOW_WIDTH value plus
            // windowDistance. Example: if that value is 3 ft and the distance is 304.8 mm, the
            // point moves 1.5 + 1 = 2.5 ft.
            List<XYZ> ptsList = new List<XYZ>();

            // The selection filter admits only spaces, so each element is cast to a Space.
            IList<Space> spaceList = new List<Space>();
            foreach (Element elem in elemSpace)
            {
                Space space = elem as Space;
                spaceList.Add(space);
            }


            // Collects every window in the document; the same collector is iterated again for each
            // picked space.
            FilteredElementCollector collectorAllWindow = new FilteredElementCollector(doc);
            collectorAllWindow.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_Windows);
            foreach (Space space in spaceList)
            {
                foreach (FamilyInstance item in collectorAllWindow)
                {
                    // A window counts for a space when its Space property gives that space's id;
                    // windows without a space are skipped.
                    if (item.Space != null && space.Id == item.Space.Id)
                    {
                        XYZ ptSpace = (item.Location as LocationPoint).Point;
                        double x = 0;
                        double y = 0;
                        // windowDistance is in millimetres, and dividing it by 304.8 gives feet to
                        // add to half the window width.
                        double MoveDistance = item.Symbol.get_Parameter(BuiltInParameter.WINDOW_WIDTH).AsDouble() / 2 + windowDistance / 304.8;
                        // The end of the host wall that lies nearer to the window sets the
                        // direction of the shift.
                        XYZ ptEnd = (item.Host.Location as LocationCurve).Curve.get_EndPoint(0);
                        if (ptSpace.DistanceTo(ptEnd) > ptSpace.DistanceTo((item.Host.Location as LocationCurve).Curve.get_EndPoint(1)))
                        {
                            ptEnd =(item.Host.Location as LocationCurve).Curve.get_EndPoint(1);
                        }

                        double slopeX = ptEnd.X - ptSpace.X;
                        double slopeY = ptEnd.Y - ptSpace.Y;
                        // This is the unit vector in plan from the window toward that end, scaled
                        // by MoveDistance. With the window at (0,0), the end at (10,0) and
                        // MoveDistance 2.5, the point is (2.5,0).
                        x = ptSpace.X + slopeX * MoveDistance / Math.Sqrt(Math.Pow(ptSpace.X - ptEnd.X, 2) + Math.Pow(ptSpace.Y - ptEnd.Y, 2));
                        y = ptSpace.Y + slopeY * MoveDistance / Math.Sqrt(Math.Pow(ptSpace.X - ptEnd.X, 2) + Math.Pow(ptSpace.Y - ptEnd.Y, 2));
                        // z is the given offset, not the window's own height.
                        XYZ ptsItem = new XYZ(x, y, offSet);
                        ptsList.Add(ptsItem);
                    }
                }

    
            }
            return ptsList;
        }

        //设置参照平面是否重名
        private bool CheckReferencePlaneName(Document doc, String name)
        {
            // Returns true as soon as any element in the OST_CLines category is a reference plane
            // that already carries the name; otherwise it returns false.
            IList<Element> tagList = HYElementFilter.GetElementByCategory(doc, BuiltInCategory.OST_CLines);
            foreach (Element tag in tagList)
            {
                if (tag is ReferencePlane && (tag as ReferencePlane).Name == name)
                {
                    return true;
                }

            }
            return false;
        }

        /// <summary>
        /// Brings each placed instance in line with radiatorPara. It adds or deletes the instance's
        /// tag, writes the wall distance, and either sets the level and offset (isSetLevel) or, for
        /// plane placement (uni 1), sets the elevation to 0. collectionId2 must hold the active
        /// view's current tags; matched tags are removed from it.
        /// </summary>
        private void SettingParameter(Document doc, ElementSet es, ICollection<Element> collectionId2,
            RadiatorParam radiatorPara, bool isSetLevel, int uni)
        {
            Element elem = null;
            Element elemTag = null;
            XYZ ptTag;
            foreach (Element item in es)
            {
                if (item != null)
                {
                    // The instance's location point is where a new tag is placed; the code reads a
                    // LocationPoint from every instance.
                    ptTag = (item.Location as LocationPoint).Point;
                    elem = item;
                    bool isTagExisted = false;
                    foreach (Element tagElem in collectionId2)
                    {
                        // A tag matches when its tagged element id equals the instance id. The
                        // loop breaks right after removing the match, so enumeration does not
                        // continue over the changed collection, and later scans are shorter.
                        if ((tagElem as IndependentTag).TaggedLocalElementId.IntegerValue == item.Id.IntegerValue)
                        {
                            isTagExisted = true;
                            elemTag = tagElem;
                            collectionId2.Remove(tagElem);
                            break;
                        }
                    }
                    // A tag is created only when it is missing and wanted, and deleted only when
                    // it is present and unwanted; otherwise it is left as it is.
                    if (!isTagExisted && radiatorPara.Tag)//是标记
                    {
                        doc.Create.NewTag(doc.ActiveView, elem, false, TagMode.TM_ADDBY_CATEGORY, TagOrientation.Horizontal, ptTag);
                    }
                    else if (isTagExisted && !radiatorPara.Tag)
                    {
                        doc.Delete(elemTag);
                    }

                    //设置离墙距离参数
                    Parameter paraDistanceToWall = elem.get_Parameter("离墙距离");
                    if (null != paraDistanceToWall)
                    {
                        paraDistanceToWall.Set(Revit.UnitConvert.CovertToAPI(radiatorPara.DistanceToWall, DisplayUnitType.DUT_MILLIMETERS));
                    }

                    if (isSetLevel)
                    {
                        Parameter paraOffSet = null;
                        Parameter paraHostOffSet = null;
                        double changedOffSet = 0;
                        // Families with a base-level offset parameter get that offset. Others get
                        // their level parameter set to the active view's level instead.
                        if (null != elem.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM))//零件族
                        {
                            paraHostOffSet = elem.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM);
                        }
                        else//常规族
                        {
                            Parameter paraHostLevel = elem.get_Parameter(BuiltInParameter.FAMILY_LEVEL_PARAM);
                            if (null != paraHostLevel)
                            {
                                paraHostLevel.Set(doc.ActiveView.GenLevel.Id);
                            }
                        }
                        if (null != paraHostOffSet)//主体标高偏移
                        {
                            paraHostOffSet.Set(Revit.UnitConvert.CovertToAPI(radiatorPara.OffSet * 1000, DisplayUnitType.DUT_MILLIMETERS));
                            changedOffSet = paraHostOffSet.AsDouble();
                        }

                        // Fallback for when the base offset was not applied. OffSet 0.6 is passed
                        // as 600 mm; a family without the base offset keeps changedOffSet at 0,
                        // which differs, so the elevation parameter gets 600 mm. With OffSet 0
                        // both sides are 0 and nothing more is set.
                        if (changedOffSet != WelviVio.Revit.UnitConvert.CovertToAPI(radiatorPara.OffSet * 1000, DisplayUnitType.DUT_MILLIMETERS))//修改了族参数
                        {
                            if (null != elem.get_Parameter(BuiltInParameter.INSTANCE_ELEVATION_PARAM))
                            {
                                paraOffSet = elem.get_Parameter(BuiltInParameter.INSTANCE_ELEVATION_PARAM);
                            }

                            if (null != paraOffSet)
                            {
                                paraOffSet.Set(WelviVio.Revit.UnitConvert.CovertToAPI(radiatorPara.OffSet * 1000, DisplayUnitType.DUT_MILLIMETERS));
                            }
                        }
                    }
                    else if (uni == 1)//平面布置
                    {
                        //把实例标高偏移设为0
                        Parameter paraOffSet = null;
                        if (null != elem.get_Parameter(BuiltInParameter.INSTANCE_ELEVATION_PARAM))
                        {
                            paraOffSet = elem.get_Parameter(BuiltInParameter.INSTANCE_ELEVATION_PARAM);
                        }
                        if (null != paraOffSet)
                        {
                            paraOffSet.Set(0);
                        }
                    }

                    // Regenerates after each instance, before the next one is processed.
                    doc.Regenerate();
                }
            }
        }



        }

    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Automatic)]
    public class RadiatorTag : IExternalCommand
    {
       
        /// <summary>
        /// Tags radiators one at a time. Each pass picks a piece of equipment and a point, then
        /// places a horizontal category tag with a leader at that point. If the tag family is not
        /// found, it is loaded from the product's install folder first. All passes share one
        /// transaction; Esc ends the loop as Succeeded, and finally commits every tag placed.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Transaction trans = null;

            #region 标记构件
            try
            {
                #region 获取变量值
                UIApplication uiApp = commandData.Application;
                Autodesk.Revit.ApplicationServices.Application app = uiApp.Application;
                Document doc = uiApp.ActiveUIDocument.Document;
                UIDocument uidoc = commandData.Application.ActiveUIDocument;
                Autodesk.Revit.DB.View activeView = doc.ActiveView;
                Selection sel = uidoc.Selection;
                #endregion
                trans = new Transaction(doc, "散热器标注");
                trans.Start();

                while (true)
                {
                    ISelectionFilter Filter = new EquipmentFilter();
                    Reference pickRef = sel.PickObject(ObjectType.Element, Filter, "请选择要标注的散热器");
                    Element elem = doc.GetElement(pickRef);
                    XYZ ptPlace = sel.PickPoint("请选择标注位置的点");
                    IndependentTag newTag = null;

                    HYRevitTools.DeleteTagOfElement(doc, BuiltInCategory.OST_MechanicalEquipmentTags, elem);

                    FamilySymbol openTagFamilySymbol = HYRevitTools.GetFamilySymbol(doc, "散热器标记",BuiltInCategory.OST_MechanicalEquipmentTags);
                    // Both branches create the same category tag; the else branch first loads the
                    // family file from the install folder.
                    if (null != openTagFamilySymbol)
                    {
                        newTag = doc.Create.NewTag(activeView, elem, false, TagMode.TM_ADDBY_CATEGORY, TagOrientation.Horizontal, ptPlace);
                        newTag.HasLeader = true;
                    }
                    else if (null == openTagFamilySymbol)
                    {
                        string openTagFilePath = System.IO.Path.Combine(Product.InstallLocation, @"MarkTagFamily\EquipmentTagFamily\散热器标记.rfa");
                        doc.LoadFamily(openTagFilePath);
                        newTag = doc.Create.NewTag(activeView, elem, false, TagMode.TM_ADDBY_CATEGORY, TagOrientation.Horizontal, ptPlace);
                        newTag.HasLeader = true;
                    }



                }
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return Result.Succeeded;
            }
            catch (System.Exception ex)
            {
                // Other errors are shown in a message box. The finally block still commits the
                // started transaction, so tags placed before the error are kept.
                MessageBox.Show(ex.Message, "系统提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return Result.Failed;
            }
            finally
            {
                if (trans != null)
                {
                    if (trans.GetStatus() == TransactionStatus.Started)
                    {
                        trans.Commit();
                    }
                }
                // Runs after the commit attempt above, so it rolls back only when the status is
                // still not Committed.
                if (trans != null)
                {
                    if (trans.GetStatus() != TransactionStatus.Committed)
                    {
                        trans.RollBack();
                    }
                }

            }
            #endregion
        }
    
    }

       /// <summary>
       /// Plain container for four height values, with get/set properties and no behaviour.
       /// </summary>
       public class ATParameter
   {
        private double topHeight;
        private double connectHeight;
        private double fixHeight;
        private double bottomHeigh;


        public double TopHeight
        {
            get { return topHeight; }
            set { topHeight = value; }
        }

        public double ConnectHeight
        {
            get { return connectHeight; }
            set { connectHeight = value; }
        }
        public double FixHeight
        {
            get { return fixHeight; }
            set { fixHeight = value; }
        }
        public double BottomHeigh
        {
            get { return bottomHeigh; }
            set { bottomHeigh = value; }
        }
   
    }


    /// <summary>
    /// Lets picks accept only Space elements; AllowReference refuses every reference. Used by the
    /// beside-window layout.
    /// </summary>
    public class SpaceSelectionFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            if (elem is Space)
            {
                return true;
            }
            return false;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }

    /// <summary>
    /// Accepts only detail lines and refuses every reference.
    /// </summary>
    public class DetailLineSelectionFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            if (elem is DetailLine)
            {
                return true;
            }
            return false;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }

    /// <summary>
    /// Accepts detail lines and model lines and refuses every reference.
    /// </summary>
    public class DetailLineAndModelLineSelectionFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            if (elem is DetailLine || elem is ModelLine)
            {
                return true;
            }
            return false;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }

    /// <summary>
    /// Accepts only walls and refuses every reference; used by the along-wall layout.
    /// </summary>
    public class WallSelectionFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            if (elem is Wall)
            {
                return true;
            }
            return false;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }
}
