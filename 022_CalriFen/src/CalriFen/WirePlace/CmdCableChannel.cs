/*
 * Converts picked wires, straight model lines or cable trays in a plan view into cable trays
 * tagged as a cable trench. It finds where the picked curves cross and splits each curve into tray
 * segments between its crossings. Width, height and a negative offset come from the dialog values.
 * Segments that meet at a crossing are then joined with an elbow, tee or cross fitting, chosen by
 * how many segments meet there, and the picked elements are deleted. The fields hold the document,
 * view, level and sizes shared by HYExcute and its helpers, so HYExcute must set them before any
 * helper runs. The js tolerance of 0.01 internal length units is used for every point match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Assist;
using System.Windows.Forms;
using Autodesk.Revit.ApplicationServices;

namespace CalriFen.WirePlace
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]

    public class CmdCableChannel : HYCommandAuto    
    {
        #region 字段
        /// <summary>
        /// 应用程序
        /// </summary>
        Autodesk.Revit.ApplicationServices.Application app;

        /// <summary>
        /// 文档
        /// </summary>
        Document doc;

        /// <summary>
        /// 当前视图
        /// </summary>
        Autodesk.Revit.DB.View v;

        /// <summary>
        /// 选择集
        /// </summary>
        Selection sel;

        /// <summary>
        /// 当前视图所在标高
        /// </summary>
        Level level;

        /// <summary>
        /// 电缆沟深度
        /// </summary>
        double channelDeep;

        /// <summary>
        /// 电缆沟宽度
        /// </summary>
        double channelWidth;

        /// <summary>
        /// 误差值
        /// </summary>
        double js = 0.01;

         
        #endregion   

        /// <summary>
        /// Runs the whole cable-trench conversion: read width and depth from the dialog, pick
        /// elements, split their curves at mutual intersections, create trays, join them with
        /// fittings at each intersection, then delete the picked elements. A cancelled pick ends
        /// it as Succeeded with nothing created; any other exception fails it, so nothing is kept.
        /// </summary>
        protected override Result HYExcute(ExternalCommandData cmdData, ref string message, ElementSet elements)
        {
            UIApplication uiApp = cmdData.Application;
            app = uiApp.Application;
            doc = uiApp.ActiveUIDocument.Document;
            sel = uiApp.ActiveUIDocument.Selection;
            v = doc.ActiveView;
            // GenLevel is null for a view with no generating level, and the first tray creation
            // then throws, failing the command.
            level = v.GenLevel;
            try
            {
                // The 3D check happens before the dialog opens, so the user is never asked for
                // sizes in a 3D view.
                if(v is View3D)
                {
                    MessageBox.Show("电缆沟功能无法在三维视图中进行，请切换到平面视图下运行命令！","鸿业提示",MessageBoxButtons.OK,MessageBoxIcon.Information);
                    return Result.Cancelled;
                }
                DlgCableChannel f = new DlgCableChannel();
                try
                {
                    // A dialog result other than OK or Cancel skips all the work and the command
                    // ends as Succeeded.
                    DialogResult diaRs = f.ShowDialog();
                    if (diaRs == DialogResult.Cancel)
                    {
                        return Result.Cancelled;   
                    }
                    else if(diaRs == DialogResult.OK)
                    {
                        // Both values are read as millimetres and converted to feet only when
                        // applied to a tray. Text that is not a number throws, and the outer catch
                        // then fails the command with nothing created.
                        channelDeep = Convert.ToDouble(f.txtChannelDeep.Text.Trim());

                        channelWidth = Convert.ToDouble(f.txtChannelWidth.Text.Trim());

                        // PickObjects throws if the user cancels the pick. That exception is
                        // absorbed by the outer catch.
                        IList<Reference> refs = sel.PickObjects(ObjectType.Element, new CableChannelFilter(), "请选择要替换的导线、模型线、桥架");

                        // This runs before the empty-selection check, so the view's detail level
                        // and visibility are changed even when the command then returns Cancelled.
                        SetCableTrayPara();
                        

                        #region  获取选择的构件的曲线信息
                        if (refs.Count <= 0)
	                        {
                                MessageBox.Show("没有选择的对象！", "鸿业提示");
                                return Result.Cancelled;
	                        }
                        // Both lists hold the same curves, so the nested loops below test every
                        // pair in both orders and also pair each curve with itself.
                        List<Curve> elementCurve1 = new List<Curve>();
                        List<Curve> elementCurve = new List<Curve>();
                        foreach (Reference item in refs)
                        {
					        Element elem = doc.GetElement(item);
				            LocationCurve lc = elem.Location as LocationCurve;

                            elementCurve1.Add(lc.Curve);

                            elementCurve.Add(lc.Curve);
                        }
                        #endregion
                        
                        #region 得到所有交点位置
                        List<XYZ> intersectionPoints = new List<XYZ>();
                        foreach (Curve item in elementCurve1)
                        {
                            foreach (Curve item1 in elementCurve)
                            {
                                // Each crossing is found twice, once for each order of the pair,
                                // and the duplicate check keeps a single copy.
                                XYZ p1 = IntersectionPoint(item, item1);
                                if(p1 != null)
                                {
                                    // RemoveDuplicates compares only X and Y within js. For
                                    // example, (10, 5, 0) and (10.005, 5, 3) count as the same
                                    // crossing.
                                    if (!RemoveDuplicates(intersectionPoints,p1))
                                    {
                                        intersectionPoints.Add(p1);
                                    }
                                }
                            }

                        }
	                    #endregion

                        #region 创建不同的电缆桥架族
                        List<CableTray> allCableTray = new List<CableTray>();
                        foreach (Curve curve in elementCurve)
                        {
                            // This collects the crossings that lie on this curve, including any at
                            // its end points, for example the corner of an L.
                            List<XYZ> allIntersectionPoint = new List<XYZ>();
                            foreach (XYZ item in intersectionPoints)
                            {
                                if(curve.Distance(item) < js)
                                {
                                    allIntersectionPoint.Add(item);
                                }
                            }

                            // 处理存在交点的情况
                            if (allIntersectionPoint.Count > 0)
                            {
                                List<Autodesk.Revit.DB.Line> allShortCurve = new List<Autodesk.Revit.DB.Line>();
                                foreach (XYZ item in allIntersectionPoint)
                                {
                                    try
                                    {
                                        // With one crossing, the line runs from the start point to
                                        // the crossing. If the crossing sits on the start point,
                                        // that line is too short and throws, so the end point is
                                        // used instead. Either way, end point 1 of the line is the
                                        // crossing.
                                        if (allIntersectionPoint.Count == 1)
                                        {
                                            try
                                            {
                                                allShortCurve.Add(app.Create.NewLineBound(curve.get_EndPoint(0), item));
                                                continue;
                                            }
                                            catch (Exception)
                                            {
                                                allShortCurve.Add(app.Create.NewLineBound(curve.get_EndPoint(1), item));
                                                continue;
                                            }    
                                        }
                                        // With several crossings, each one gives a line from the
                                        // start point. A crossing at the start point throws, and
                                        // the empty catch skips it.
                                        allShortCurve.Add(app.Create.NewLineBound(curve.get_EndPoint(0), item));
                                    }
                                    catch (Exception)
                                    {
                                    }
                                }

                                if (allShortCurve.Count > 0)
                                {
                                    // A bubble sort by length orders the crossings by distance
                                    // from the start point. Example: crossings 8 and 3 feet along
                                    // sort to lengths 3 then 8, so orderPoint becomes [p3, p8].
                                    for (int i = 0; i < allShortCurve.Count - 1; i++)
                                    {
                                        for (int j = 0; j < allShortCurve.Count - 1 - i; j++)
                                        {
                                            Autodesk.Revit.DB.Line curve11 = null;
                                            if (allShortCurve[j].Length > allShortCurve[j + 1].Length)
                                            {
                                                curve11 = allShortCurve[j];
                                                allShortCurve[j] = allShortCurve[j + 1];
                                                allShortCurve[j + 1] = curve11;
                                            }
                                        }
                                    }
                                   
                                    // 有交点
                                    List<XYZ> orderPoint = new List<XYZ>();
                                    foreach (Autodesk.Revit.DB.Line item in allShortCurve)
                                    {
                                        orderPoint.Add(item.get_EndPoint(1));
                                    }

                                    // 创建桥架
                                    CableTray driftStart = this.CreateCableTray(curve.get_EndPoint(0), orderPoint[0]);
                                    if (driftStart != null)
                                    {
                                        allCableTray.Add(driftStart);
                                    }
                                    
                                    // The last tray runs from the farthest crossing to the end
                                    // point. For a T branch whose end touches the run, the full
                                    // branch comes from driftStart, and this zero-length piece
                                    // returns null.
                                    CableTray driftEnd = this.CreateCableTray(orderPoint[orderPoint.Count - 1], curve.get_EndPoint(1));
                                    if (driftEnd != null)
                                    {
                                        allCableTray.Add(driftEnd);
                                    }

                                    int count = 0;
                                    for (int i = 0; i < orderPoint.Count - 1; i++)
                                    {
                                        count = i;
                                        // count is i, and ++count makes the second argument i + 1
                                        // because C# evaluates arguments left to right. For three
                                        // crossings this makes trays p0 to p1 and p1 to p2.
                                        CableTray drift = this.CreateCableTray(orderPoint[count], orderPoint[++count]);
                                        if (drift != null)
                                        {
                                            allCableTray.Add(drift);
                                        }
                                    }
                                }
                                
                            }
                            // 没有交点
                            else
                            {
                                // A curve with no crossing becomes one tray. It is not added to
                                // allCableTray because no fitting can involve it.
                                CreateCableTray(curve.get_EndPoint(0), curve.get_EndPoint(1));
                            }
                        }
                        #endregion

                        #region 创建零部件
                        // Each crossing collects the trays whose line passes through it at tray
                        // height. An L corner gives 2 trays, a T gives 3 (two run pieces plus the
                        // whole branch), and an X gives 4.
                        foreach (XYZ point in intersectionPoints)
                        {
                            List<CableTray> allCableTrayByCurrentPoint = new List<CableTray>();
                            foreach (CableTray item in allCableTray)
                            {
						        LocationCurve lc = item.Location as LocationCurve;

                                // Trays are offset to -channelWidth from the level, so the crossing is moved to
                                // that height before the distance test. The connectors of the
                                // adjoining trays lie on this point.
                                if (lc.Curve.Distance(new XYZ(point.X, point.Y, level.Elevation + AssistFunc.mmToFeet(-channelWidth))) < js)
                                {
                                    allCableTrayByCurrentPoint.Add(item);
                                }
                            }

                            // Any other count, such as 1 or more than 4, leaves the crossing
                            // without a fitting.
                            switch (allCableTrayByCurrentPoint.Count)
                            {
                                case 2:
                                    CreateElbow(allCableTrayByCurrentPoint);
                                    break;
                                case 3:
                                    CreateTeeFitting(allCableTrayByCurrentPoint, new XYZ(point.X, point.Y, level.Elevation + AssistFunc.mmToFeet(-channelWidth)));
                                    break;
                                case 4:
                                    CreateNewCrossFitting(allCableTrayByCurrentPoint, new XYZ(point.X, point.Y, level.Elevation + AssistFunc.mmToFeet(-channelWidth)));
                                    break;
                                default:
                                    break;
                            }
                        }
                        #endregion

                        #region 删除原始数据
                        // The picked elements are deleted only after every tray and fitting has
                        // been created from their curves.
                        foreach (Reference item in refs)
                        {
                            Element elem = doc.GetElement(item);
                            doc.Delete(elem);
                        }
                        #endregion

                        // 执行文档重生成
                        doc.Regenerate();
                    }
                }
                finally
                {
                    // The dialog is disposed on every path out of the inner block, including the
                    // early Cancelled returns.
                    if (f != null) f.Dispose();
                }
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                // Any failure, including a non-numeric size, no tray type or no level, ends up
                // here and fails the command.
                message = ex.Message;
                return Result.Failed;
            }
            return Result.Succeeded;
        }

        private void SetCableTrayPara()
        {
            v.get_Parameter(BuiltInParameter.VIEW_DETAIL_LEVEL).Set(3);

            Categories categroy = doc.Settings.Categories;
            //显示桥架及桥架配件
            Category column = categroy[BuiltInCategory.OST_CableTray];
            Category columnCut = categroy[BuiltInCategory.OST_CableTrayFitting];
            // v and doc.ActiveView are the same view. Turning on the tray and tray fitting
            // categories lets the created trench show in it.
            doc.ActiveView.setVisibility(column, true);
            doc.ActiveView.setVisibility(columnCut, true);
        }

        /// <summary>
        /// 创建连接弯头
        /// </summary>
        private void CreateElbow(List<CableTray> allCableTrayByCurrentPoint)
        {
            // Any exception in this method is swallowed, so a failure only leaves the crossing
            // without an elbow.
            try
            {
                IList<XYZ> curve1Connects = new List<XYZ>();
                IList<Connector> curve1ConnectList = new List<Connector>();

                ConnectorSetIterator connector1Iterator = allCableTrayByCurrentPoint[0].ConnectorManager.Connectors.ForwardIterator();
                while (connector1Iterator.MoveNext())
                {
                    Connector connetor = connector1Iterator.Current as Connector;
                    curve1Connects.Add(connetor.Origin);
                    curve1ConnectList.Add(connetor);
                }

                IList<XYZ> curve2Connects = new List<XYZ>();
                IList<Connector> curve2ConnectList = new List<Connector>();
                
                ConnectorSetIterator connector2Iterator = allCableTrayByCurrentPoint[1].ConnectorManager.Connectors.ForwardIterator();
                while (connector2Iterator.MoveNext())
                {
                    Connector connetor = connector2Iterator.Current as Connector;    
                    curve2Connects.Add(connetor.Origin);     
                    curve2ConnectList.Add(connetor);
                }

                // Each tray has two connectors, and their origins are its two end points.
                Curve curve1 = Autodesk.Revit.DB.Line.get_Bound(curve1Connects.ElementAt(0), curve1Connects.ElementAt(1));
                Curve curve2 = Autodesk.Revit.DB.Line.get_Bound(curve2Connects.ElementAt(0), curve2Connects.ElementAt(1));

                // Unbounding turns both trays into infinite lines, so their axes meet even though
                // the segments only touch at their ends.
                curve1.MakeUnbound();
                curve2.MakeUnbound();
                // 判断是否相交
                IntersectionResultArray ira = new IntersectionResultArray();
                SetComparisonResult result = curve1.Intersect(curve2, out ira);
                XYZ intersectionPoint = null;
                // For parallel trays no point is found, intersectionPoint stays null, and the
                // DistanceTo call that follows throws into the empty catch.
                if (SetComparisonResult.Disjoint != result && !ira.IsEmpty)
                {
	                intersectionPoint = ira[0].XYZPoint;
                }

                Connector founctionStart = curve1ConnectList.ElementAt(0);
                // On each tray, the connector nearer the axis intersection is the one taken to the
                // elbow.
                if (intersectionPoint.DistanceTo(curve1Connects.ElementAt(0)) > intersectionPoint.DistanceTo(curve1Connects.ElementAt(1)))
                {
                    founctionStart = curve1ConnectList.ElementAt(1);
                }

                Connector founctionEnd = curve2ConnectList.ElementAt(0); ;
                if (intersectionPoint.DistanceTo(curve2Connects.ElementAt(0)) > intersectionPoint.DistanceTo(curve2Connects.ElementAt(1)))
                {
                    founctionEnd = curve2ConnectList.ElementAt(1);
                }

                if (founctionStart != null && founctionEnd != null)
                {
                    founctionStart.ConnectTo(founctionEnd);
    	            doc.Create.NewElbowFitting(founctionStart, founctionEnd);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 创建三通件
        /// </summary>
        private void CreateTeeFitting(List<CableTray> allCableTrayByCurrentPoint, XYZ point)
        {
            try
            {

                // relative ends as the index of the tray passed last to NewTeeFitting, which the
                // Revit API takes as the branch. The two trays for which IntersectionPoint returns
                // null are treated as the run.
                int relative = 0;

                Curve curve01 = (allCableTrayByCurrentPoint[0].Location as LocationCurve).Curve;
                Curve curve02 = (allCableTrayByCurrentPoint[1].Location as LocationCurve).Curve;
                Curve curve03 = (allCableTrayByCurrentPoint[2].Location as LocationCurve).Curve;

                //判断哪两个构件相交

                if (IntersectionPoint(curve01, curve02) == null)
                {
                    relative = 2;
                }
                else if(IntersectionPoint(curve01, curve03) == null)
                {
                    relative = 1;
                }
                else
                {
                    relative = 0;
                }

                // point is the crossing at tray height, so each lookup should return the connector
                // of that tray that lies on the crossing.
                Connector startConnector = GetConnector(allCableTrayByCurrentPoint[0],point);
                Connector coveredConnector = GetConnector(allCableTrayByCurrentPoint[1], point);
                Connector springConnector = GetConnector(allCableTrayByCurrentPoint[2], point);

                if (startConnector != null && coveredConnector != null && springConnector != null)
                {
                    switch (relative)
                    {
	                    case 0:
                            doc.Create.NewTeeFitting(coveredConnector, springConnector, startConnector);
                            break;
	                    case 1:
                            doc.Create.NewTeeFitting(startConnector, springConnector, coveredConnector);
                            break;
                        case 2:
                            doc.Create.NewTeeFitting(startConnector, coveredConnector, springConnector);
                            break;
	                    default:
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void CreateNewCrossFitting(List<CableTray> allCableTrayByCurrentPoint, XYZ point)
        {
            try
            {
                // relative holds the indices of the pair that does not form a run with tray 0. If
                // none of tray 0's pairings gives a null intersection, it stays {0, 0} and no
                // fitting is made.
                int[] relative = new int[2];
                Curve curve01 = (allCableTrayByCurrentPoint[0].Location as LocationCurve).Curve;
                Curve curve02 = (allCableTrayByCurrentPoint[1].Location as LocationCurve).Curve;
                Curve curve03 = (allCableTrayByCurrentPoint[2].Location as LocationCurve).Curve;
                Curve curve04 = (allCableTrayByCurrentPoint[3].Location as LocationCurve).Curve;

                if (IntersectionPoint(curve01, curve02) == null)
                {
                    relative[0] = 2;
                    relative[1] = 3;
                }
                else if (IntersectionPoint(curve01, curve03) == null)
                {
                    relative[0] = 1;
                    relative[1] = 3;
                }
                else if(IntersectionPoint(curve01, curve04) == null)
                {
                    relative[0] = 1;
                    relative[1] = 2;
                }

                var coveredConnector = GetConnector(allCableTrayByCurrentPoint[0], point);
                var coveredConnector1 = GetConnector(allCableTrayByCurrentPoint[1], point);
                var springConnector = GetConnector(allCableTrayByCurrentPoint[2], point);
                var springConnector1 = GetConnector(allCableTrayByCurrentPoint[3], point);

                if (coveredConnector != null && coveredConnector1 != null && springConnector != null && springConnector1 != null)
                {
                    // Each call passes one pair of trays that together form a straight run first
                    // and the other pair after. For example, when trays 0 and 1 form a run, the
                    // call is (2, 3, 0, 1).
                    if (relative[0] == 2 && relative[1] == 3)
                    {
                        doc.Create.NewCrossFitting(springConnector, springConnector1, coveredConnector, coveredConnector1);
                    }
                    else if(relative[0] == 1 && relative[1] == 3)
                    {
                        doc.Create.NewCrossFitting(coveredConnector1, springConnector1, coveredConnector, springConnector);
                    }
                    else if (relative[0] == 1 && relative[1] == 2)
                    {
                        doc.Create.NewCrossFitting(coveredConnector1, springConnector, coveredConnector, springConnector1);
                    }
                } 
                  
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 获取所传入点存在的连接件
        /// </summary>
        /// <param name="allCableTrayByCurrentPoint">桥架</param>
        /// <param name="point">连接点</param>
        /// <returns>位于该点的连接件，否则为另一端的连接件</returns>
        private Connector GetConnector(CableTray allCableTrayByCurrentPoint, XYZ point)
        {
            Connector result = null;

            IList<Connector> connectorList = new List<Connector>();
            ConnectorSetIterator curve1Iterator = allCableTrayByCurrentPoint.ConnectorManager.Connectors.ForwardIterator();

            while (curve1Iterator.MoveNext())
            {
                Connector connetor = curve1Iterator.Current as Connector;
                connectorList.Add(connetor);
            }

            // Only the first connector is compared, using the default IsAlmostEqualTo tolerance.
            // If it does not match, the second connector is returned without being checked.
            if (connectorList[0].Origin.IsAlmostEqualTo(point))
            {
                result = connectorList[0];
            }
            else
            {
                result = connectorList[1];
            }

            return result;
        }

        private CableTray CreateCableTray(XYZ start, XYZ end)
        {
            try
            {
                // A zero-length line returns null, and callers skip null trays. Any other failure,
                // such as a missing type or level, is thrown.
                CableTrayType trayStyle = GetCableTrayType();
		        CableTray ct = CableTray.Create(doc, trayStyle.Id, start, end, level.Id);
		
		        GetSharedParameter(ct); 
		
		        // GetSharedParameter has just made sure the parameter 类别 exists, so the lookup by
		        // name can be set directly.
		        ct.get_Parameter("类别").Set("电缆沟");
		
		        ct.get_Parameter(BuiltInParameter.RBS_CABLETRAY_WIDTH_PARAM).Set(AssistFunc.mmToFeet(channelWidth));
		        ct.get_Parameter(BuiltInParameter.RBS_CABLETRAY_HEIGHT_PARAM).Set(AssistFunc.mmToFeet(channelDeep));
		        // The offset is the negative of the width, not the depth. For example, a width of
		        // 300 mm places the tray 300 mm below the level. The fitting search in HYExcute
		        // uses the same height, so the two must change together.
		        ct.get_Parameter(BuiltInParameter.RBS_OFFSET_PARAM).Set(AssistFunc.mmToFeet(-channelWidth));
                return ct;				
            }
            catch (Autodesk.Revit.Exceptions.ArgumentException)
            {
                return null;
            }
        }

        /// <summary>
        /// 加载共享参数类别
        /// </summary>
        private void GetSharedParameter(CableTray ct)
        {
            Dictionary<string, ParameterType> allParameter = new Dictionary<string, ParameterType>();    // 存储要创建的参数： 参数名称与参数类型
            allParameter.Add("类别", ParameterType.Text);
            
            // The shared parameter is inserted for the cable tray category only when the new tray
            // does not already have it.
            Parameter cahnnelType = ct.get_Parameter("类别");
            if (cahnnelType == null)
            {
                SharedParameter.InsertSharedParameter(doc, BuiltInCategory.OST_CableTray, "电气数据", allParameter, true);
            }
            
        }

        private CableTrayType GetCableTrayType()
        {
            FilteredElementCollector collecor = new FilteredElementCollector(doc);
            IList<Element> cableTrayType = collecor.OfClass(typeof(CableTrayType)).ToElements();

            foreach (CableTrayType item in cableTrayType)
            {
                // The type named 单轨电缆桥架 is preferred. Otherwise the first type found is used, and
                // with no tray types at all the index throws and the command fails.
                if (item.Name.Equals("单轨电缆桥架"))
                {
                    return item;
                }
            }

            return cableTrayType[0] as CableTrayType; 
        }

        /// <summary>
        /// 判断点是否已存在
        /// </summary>
        private bool RemoveDuplicates(List<XYZ> allPoint, XYZ point)
        {
            foreach (XYZ item in allPoint)
            {
                // Only X and Y are compared, so points stacked at different heights count as
                // duplicates.
                if (Math.Abs(item.X - point.X) <= js && Math.Abs(item.Y - point.Y) <= js)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 获取两条线交点位置
        /// </summary>
        public XYZ IntersectionPoint(Curve curve1, Curve curve2)
        {
            IntersectionResultArray ira;
            // Intersect works in three dimensions, so curves at different heights give no point.
            SetComparisonResult result = curve1.Intersect(curve2, out ira);
            // Only a result of Overlap with exactly one point counts as a crossing. Disjoint
            // curves and any result with zero or several points return null.
            if (result != SetComparisonResult.Overlap)
            {
                return null;
            }
            if (ira == null || ira.Size != 1)
            {
                return null;
            }

            IntersectionResult iresult = ira[0];
            return iresult.XYZPoint;
        }
    }

	    /// <summary>
	    /// 选择器，保证只进行电缆沟相关图元的选择
	    /// </summary>
    internal class CableChannelFilter : ISelectionFilter
    {

	    #region ISelectionFilter 成员

        public bool AllowElement(Element ele)
        {
            // The category is compared by the name of its BuiltInCategory value. Wires are
            // accepted only when their type parameter is 1.
            if (((BuiltInCategory)ele.Category.Id.IntegerValue).ToString() == "OST_Wire")
            {
                if (ele.get_Parameter(BuiltInParameter.WIRE_TYPE_PARAM).AsInteger() == 1)
                {
                    return true;
                }                
            }
            else if (((BuiltInCategory)ele.Category.Id.IntegerValue).ToString() == "OST_CableTray")
            {
                // Cable trays are accepted without further checks.
                return true;
            }
            else if (((BuiltInCategory)ele.Category.Id.IntegerValue).ToString() == "OST_Lines")
            {
                LocationCurve width = ele.Location as LocationCurve;
                // Model lines are accepted only when their curve is a straight Line, so arcs and
                // other curves are rejected.
                Line linear = width.Curve as Line;
                if (linear != null)
                {
                    return true;
                }
            }
		    return false;
	    }

	    public bool AllowReference(Reference refer, XYZ point)
	    {
		    return false;
	    }

	    #endregion
    }
}
