/*
 * Static helpers over the Revit API used by the pipe calculation. They read an element's
 * connectors and walk the connections between elements, find the mechanical or piping system an
 * element belongs to, size connector profiles, replace the UI selection, run small vector tests,
 * and read or write built-in parameters. Parameter values leave and enter this class in SI units
 * such as metres, m/s, m³/s and Pa; the *ToStd methods turn SI into API internal units and the
 * *ToInternal methods turn internal units back into SI, both through UnitConvert. Most getters
 * chain GetValue with a *ToInternal conversion, while the setters chain a *ToStd conversion with
 * SetValue. Tol is the only shared state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using WelviVio.Revit;
using WelviVio.LIB;

namespace WelviVio.Temp
{
	internal static class RevitUtils
	{
		/// <summary>
		/// Compared directly with DistanceTo between connector origins in IsLink, so it is in the
		/// API's internal length units; being a public static field, a change affects every later
		/// call.
		/// </summary>
		public static double Tol = 0.1;
		/// <summary>
		/// BasisZ is the direction each connector faces, so the result is in radians from 0 to π;
		/// the two connectors of a straight joint face each other and give about π.
		/// </summary>
		public static double GetConnectorAngle(Connector conn1, Connector conn2)
		{
            XYZ vec1 = conn1.CoordinateSystem.BasisZ;
			XYZ vec2 = conn2.CoordinateSystem.BasisZ;
			return vec1.AngleTo(vec2);
        }
		public static double GetDistance(Connector con1, Connector con2)
		{
			double distance = con1.Origin.DistanceTo(con2.Origin);
			return DistanceToInternal(distance);
		}
		/// <summary>
		/// True when the API reports a connection or when the origins lie within Tol of each other,
		/// so coincident but unjoined connectors also count; a null connector gives false.
		/// </summary>
		public static bool IsLink(Connector con1, Connector con2)
		{
			if (con1 == null || con2 == null)
			{
				return false;
			}
			if (con1.IsConnectedTo(con2))
			{
				return true;
			}
			return con1.Origin.DistanceTo(con2.Origin) <Tol;
		}

		/// <summary>
		/// Anything that is not a FamilyInstance is cast to MEPCurve, so the element must be one of
		/// the two; any other kind ends in a NullReferenceException.
		/// </summary>
		public static ConnectorManager GetElementConnectorManager(Element element)
		{
			ConnectorManager connectorManager = null;
			if (element is FamilyInstance)
			{
				FamilyInstance familyInstance = element as FamilyInstance;
				connectorManager = familyInstance.MEPModel.ConnectorManager;
			}
			else
			{
				MEPCurve mEPCurve = element as MEPCurve;
				connectorManager = mEPCurve.ConnectorManager;
			}

			return connectorManager;
		}

		/// <summary>
		/// Copies the manager's connector set into a list; returns null rather than an empty list
		/// when no manager is found.
		/// </summary>
		public static List<Connector> GetElementConnectors(Element element)
		{
			ConnectorManager mgr = GetElementConnectorManager(element);
			if (mgr == null)
			{
				return null;
			}
			
			List<Connector> connectors = new List<Connector>();
			foreach (Connector item in mgr.Connectors)
			{
				connectors.Add(item);
			}
			return connectors;
		}
		/// <summary>
		/// Returns the first End-type connector in AllRefs owned by another element, skipping
		/// logical links and the connector's own element; null when nothing qualifies.
		/// </summary>
		public static Connector GetConnectedConnector(Connector connector)
		{
			if (connector == null)
			{
				return null;
			}
			Connector result = null;
			ConnectorSet allRefs = connector.AllRefs;
			foreach (Connector item in allRefs)
			{
				if (item.ConnectorType == ConnectorType.End && !item.Owner.Id.IntegerValue.Equals(connector.Owner.Id.IntegerValue))
				{
					result = item;
					break;
				}
			}
			return result;
		}
		/// <summary>
		/// 返回Element开放的Connector，考虑了元素有多个空Connector情况。返回null. 就是没找到
		/// </summary>
		/// <param name="element"></param>
		/// <param name="inputConnector">inputConnector可为Null, 空Connector并不在乎</param>
		/// <returns></returns>
		public static Connector GetOpenConnector(Element element, Connector inputConnector)
		{
			// Starts each search with a fresh visited set, so results do not depend on earlier
			// calls.
			return GetOpenConnector(element, inputConnector, new HashSet<int>());
		}

		/// <summary>
		/// Depth-first search for an unconnected connector. Connectors attached to inputConnector
		/// are skipped, an unconnected one is taken, and a connected one leads into the
		/// neighbouring element with the current connector as its new input, so that neighbour does
		/// not walk back. Example: from elbow B entered through b1, b2 leads to pipe C; C skips c1,
		/// which is attached to b2, and returns its open c2, which becomes the result because b2 is
		/// B's last connector.
		/// </summary>
		private static Connector GetOpenConnector(Element element, Connector inputConnector, HashSet<int> visited)
		{
			Connector retVal = null;
			// Element ids already searched stop the walk, so loops in the network end and no
			// element is searched twice within one call.
			if (!visited.Add(element.Id.IntegerValue))
			{
				return null;
			}

			List<Connector> connectors = RevitUtils.GetElementConnectors(element);
			if (connectors == null)
			{
				return null;
			}
			foreach (Connector connector in connectors)
			{
				if (inputConnector == null || !connector.IsConnectedTo(inputConnector))
				{
					if (!connector.IsConnected)
					{
						retVal = connector;
						break;
					}
					else
					{
						foreach (Connector subConnector in connector.AllRefs)
						{
							if (subConnector.ConnectorType == ConnectorType.End && subConnector.Owner.Id.IntegerValue != connector.Owner.Id.IntegerValue)
							{
								if (inputConnector != null)
								{
									// Neighbours owning inputConnector are where the walk came
									// from and are not re-entered.
									if (subConnector.Owner.Id.IntegerValue.Equals(inputConnector.Owner.Id.IntegerValue))
									{
										continue;
									}
								}
								retVal = GetOpenConnector(subConnector.Owner, connector, visited);
								if (retVal != null)
								{
									break;
								}
							}
						}
					}
				}
			}
			return retVal;
		}
		/// <summary>
		/// 根据选中实体从Element获取MEPSystem。
		/// 选中实体可能为连接件、MEPSystem、三通、弯头等
		/// </summary>
		/// <param name="selectedElement"></param>
		/// <returns></returns>
		public static MEPSystem ExtractMechanicalOrPipingSystem(Element selectedElement)
		{
			MEPSystem mepSystem = null;
			if (selectedElement is MEPSystem)
			{
				if (selectedElement is Autodesk.Revit.DB.Mechanical.MechanicalSystem || selectedElement is Autodesk.Revit.DB.Plumbing.PipingSystem)
				{
					mepSystem = selectedElement as MEPSystem;
					return mepSystem;
				}
			}
			else
			{
				FamilyInstance pickItem = selectedElement as FamilyInstance;
				if (pickItem != null)
				{
					MEPModel modelOwner = pickItem.MEPModel;
					ConnectorSet connectors = null;
					try
					{
						// When reading the connectors throws, connectors stays null and
						// ExtractSystemFromConnectors then returns null.
						connectors = modelOwner.ConnectorManager.Connectors;
					}
					catch (Exception)
					{
						mepSystem = null;
					}
					mepSystem = ExtractSystemFromConnectors(connectors);
				}
				else
				{
					MEPCurve pickMepCurve = selectedElement as MEPCurve;
					if (pickMepCurve != null)
					{
						ConnectorSet pickMepCurveConnectors = pickMepCurve.ConnectorManager.Connectors;
						mepSystem = ExtractSystemFromConnectors(pickMepCurveConnectors);
					}
				}
			}
			return mepSystem;
		}
		/// <summary>
		/// 从管线连接件读取管线系统
		/// 同一图元是否包含多个系统
		/// </summary>
		/// <param name="connectors"></param>
		/// <returns></returns>
		public static MEPSystem ExtractSystemFromConnectors(ConnectorSet connectors)
		{
			MEPSystem result = null;
			if (connectors == null || connectors.Size == 0)
			{
				return null;
			}
			List<MEPSystem> mepSysterns = new List<MEPSystem>();
			foreach (Connector item in connectors)
			{
				MEPSystem member = item.MEPSystem;
				if (member == null)
				{
					continue;
				}
				Autodesk.Revit.DB.Mechanical.MechanicalSystem mepSystem = member as Autodesk.Revit.DB.Mechanical.MechanicalSystem;
				if (mepSystem != null)
				{
					if (mepSystem.IsWellConnected)
					{
						mepSysterns.Add(member);
					}
				}
				else
				{
					Autodesk.Revit.DB.Plumbing.PipingSystem pipingSystem = member as Autodesk.Revit.DB.Plumbing.PipingSystem;
					if (pipingSystem != null && pipingSystem.IsWellConnected)
					{
						mepSysterns.Add(member);
					}
				}
			}
			switch (mepSysterns.Count)
			{
				case 0:
					break;
				default:
					{
						int num = 0;
						foreach (MEPSystem item2 in mepSysterns)
						{
							if (item2.Elements.Size > num)
							{
								result = item2;
								num = item2.Elements.Size;
							}
						}
						return result;
					}
			}
			return result;
		}
		/// <summary>
		/// 非矩形连接件尺匹配
		/// </summary>
		/// <param name="connModify"></param>
		/// <param name="connRef"></param>

		public static void MatchConnector(Connector connModify, Connector connRef)
		{
			if (connModify.Shape == ConnectorProfileType.Round)
			{
				connModify.Radius = connRef.Radius;
				return;
			}
			XYZ vec = connRef.CoordinateSystem.BasisX;
			XYZ vec2 = connModify.CoordinateSystem.BasisX;
			bool num = IsParallel(vec2, vec);
			if (num)
			{
				connModify.Width = connRef.Width;
				connModify.Height = connRef.Height;
			}
			else
			{
				connModify.Height = connRef.Width;
				connModify.Width = connRef.Height;
			}
		}
		/// <summary>
		/// 0,WidthOrDia指直径，1矩形pipe指宽度
		/// </summary>
		/// <param name="connector"></param>
		/// <param name="WidthOrDia"></param>
		/// <param name="Height"></param>
		public static void SetConnectorSize(Connector connector, double WidthOrDia, double Height)
		{
			if (connector.Shape == ConnectorProfileType.Round)
			{
				connector.Radius = WidthOrDia / 2.0;
				return;
			}
			if (connector.Width < connector.Height)
			{
				connector.Width = Height;
				connector.Height = WidthOrDia;
			}
			else
			{
				connector.Width = WidthOrDia;
				connector.Height = Height;
			}
		}

		/// <summary>
		/// Reads the value through GetValue, so a missing parameter gives 0.
		/// </summary>
		public static double GetFamilyCoefficient(FamilyInstance fi)
		{
			return GetValue(fi, (BuiltInParameter)(-1140228));
		}
		/// <summary>
		/// 返回，族名+图元实例名
		/// </summary>
		/// <param name="fi"></param>

		public static string GetFamilyInstanceName(FamilyInstance fi)
		{
			if (fi == null)
			{
				return string.Empty;
			}
			string name = fi.Name;
			string name2 = fi.Symbol.Family.Name;
			return name2 + "/" + name;
		}

		public static bool IsPipeSystemObject(Element elem)
		{
			if (DbUtils.IsPipe(elem) ||DbUtils.IsPipeAccessory(elem) ||
                DbUtils.IsPipeFitting(elem) || DbUtils.IsMechanicalEquipment(elem))
			{
				return true;
			}
			return  false;
		}

		public static Element GetElementById(Document doc, ElementId id)
		{
			return doc.GetElementById(id);
		}
		/// <summary>
		/// 利用Id选中构件
		/// </summary>
		/// <param name="uiDoc"></param>
		/// <param name="id"></param>

		public static void HighLight(UIDocument uiDoc, ElementId id)
		{
			Element elem = GetElementById(uiDoc.Document, id);
			HighLight(uiDoc, elem);
		}
		/// <summary>
		/// 选中构件
		/// </summary>
		/// <param name="uiDoc"></param>
		/// <param name="element"></param>
		public static void HighLight(UIDocument uiDoc, Element element)
		{
			if (element == null)
			{
				return;
			}
			uiDoc.Selection.Elements.Clear();
			uiDoc.Selection.Elements.Add(element);
		}
		/// <summary>
		/// 利用Id选中构件
		/// </summary>
		/// <param name="uiDoc"></param>
		/// <param name="ids"></param>

		public static void HighLight(UIDocument uiDoc,  ICollection<ElementId> ids)
		{
			uiDoc.Selection.Elements.Clear();
			Element element;
			foreach (ElementId id in ids)
			{
                element = GetElementById(uiDoc.Document, id);
				uiDoc.Selection.Elements.Add(element);
			}
		}
		/// <summary>
		/// 选中构件
		/// </summary>
		/// <param name="uiDoc"></param>
		/// <param name="elements"></param>

		public static void HighLight(UIDocument uiDoc,  ICollection<Element> elements)
		{
			uiDoc.Selection.Elements.Clear();
			foreach (Element element in elements)
			{
				uiDoc.Selection.Elements.Add(element);
			}
		}
		/// <summary>
		/// 判断两个向量是否平行
		/// </summary>
		/// <param name="vec1"></param>
		/// <param name="vec2"></param>

		public static bool IsParallel(XYZ vec1, XYZ vec2)
		{
			XYZ normalize = vec1.Normalize();
			XYZ normalize2 = vec2.Normalize();
			if (!normalize.IsAlmostEqualTo(normalize2))
			{
				return normalize.IsAlmostEqualTo(normalize2.Negate());
			}
			return true;
		}
		/// <summary>
		/// Accepts angles within 0.0001 radians of π/2.
		/// </summary>
		public static bool IsPerpendicular(XYZ vec1, XYZ vec2)
		{
			return Math.Abs(Math.PI / 2 - vec1.AngleTo(vec2)) < 0.0001;
        }
		/// <summary>
		/// Tests the Z component as given, without normalising, so the 0.0001 bound is absolute:
		/// (0.0001, 0, 0.00005) passes although it rises at about 27°.
		/// </summary>
		public static bool IsParallelToXYPlane(XYZ vec)
		{
			XYZ basisX = XYZ.BasisX;
			XYZ basisY = XYZ.BasisY;
			XYZ basisZ = XYZ.BasisZ;
			return Math.Abs(vec.Z) < 0.0001;
		}
		/// <summary>
		/// GetPipeSystem
		/// </summary>
		/// <param name="elem"></param>

		public static string GetSystemName(Element elem)
		{
			Parameter parameter = elem.get_Parameter((BuiltInParameter)(-1140324));
			if (parameter == null)
			{
				return "空调水系统";
			}
			return parameter.AsString();
		}
		/// <summary>
		/// GetPipeSystem
		/// </summary>
		/// <param name="elem"></param>

		public static bool GetPipeSystemType(Element elem)
		{
			Parameter parameter = elem.get_Parameter((BuiltInParameter)(-1140334));
			if (parameter == null)
			{
				return false;
			}
			ElementId id = parameter.AsElementId();
			if (elem.Document.GetElementById(id) is Autodesk.Revit.DB.Plumbing.PipingSystem pipingSystem)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// 获取夹角
		/// </summary>
		/// <param name="fi"></param>

		public static double GetAngle(FamilyInstance fi)
		{
			double result = 90.0 * Math.PI / 180.0;
			Parameter parameter = fi.get_Parameter("角度");
			if (parameter == null)
			{
				parameter = fi.get_Parameter("Angle");
			}
			if (parameter != null)
			{
				result = parameter.AsDouble();
			}
			return result;
		}
		/// <summary>
		/// 返回inernaldata。BuiltInParameter
		/// </summary>
		/// <param name="elem"></param>
		/// <param name="builtInParam"></param>

		public static double GetValue(Element elem, BuiltInParameter builtInParam)
		{
			Parameter parameter = elem.get_Parameter(builtInParam);
			if (parameter == null)
			{
				return 0.0;
			}
			return parameter.AsDouble();
		}

		/// <summary>
		/// Expects internal units and does nothing when the parameter is missing.
		/// </summary>
		public static void SetValue(Element elem, BuiltInParameter builtInParam, double valueImperial)
		{
			Parameter parameter = elem.get_Parameter(builtInParam);
			if (!(parameter == null))
			{
				parameter.Set(valueImperial);
			}
		}
		/// <summary>
		/// 返回 m
		/// </summary>
		/// <param name="elem"></param>
		/// <param name="builtInParam"></param>

		public static double GetDistance(Element elem, BuiltInParameter builtInParam)
		{
			double value = GetValue(elem, builtInParam);
			return DistanceToInternal(value);
		}
		/// <summary>
		/// 返回 m
		/// </summary>
		/// <param name="elem"></param>

		public static double GetCurveLength(Element elem, BuiltInParameter builtInParam = (BuiltInParameter)(-1004005))
		{
			return GetDistance(elem, builtInParam);
		}
		/// <summary>
		/// 返回 m/s
		/// </summary>
		/// <param name="elem"></param>

		public static double GetVelocity(Element elem, BuiltInParameter builtInParam = (BuiltInParameter)(-1140207))
		{
			double value = GetValue(elem, builtInParam);
			return VelocityToInternal(value);
		}
		/// <summary>
		/// 返回 立方米/秒
		/// </summary>
		/// <param name="elem"></param>

		public static double GetFlow(Element elem, BuiltInParameter builtInParam = (BuiltInParameter)(-1140213))
		{
			double value = GetValue(elem, builtInParam);
			return FlowToInternal(value);
		}
		/// <summary>
		/// 返回 Pa/m
		/// </summary>
		/// <param name="elem"></param>

		public static double GetRm(Element elem, BuiltInParameter builtInParam = (BuiltInParameter)(-1140206))
		{
			double value = GetValue(elem, builtInParam);
			// Converted to Pa/m straight through UnitConvert rather than through a *ToInternal
			// helper.
			return UnitConvert.CovertFromAPI(DisplayUnitType.DUT_PASCALS_PER_METER, value);
		}
		/// <summary>
		/// 返回 Pa
		/// </summary>
		/// <param name="elem"></param>

		public static double GetPressure(Element elem, BuiltInParameter builtInParam)
		{
			double value = GetValue(elem, builtInParam);
			return PressureToInternal(value);
		}
		/// <summary>
		/// 返回 m
		/// </summary>
		/// <param name="revitPipe"></param>
		public static double GetRoughness(Autodesk.Revit.DB.Plumbing.Pipe revitPipe, BuiltInParameter builtInParam = (BuiltInParameter)(-1140204))
		{
			double value = GetValue(revitPipe, (BuiltInParameter)(-1140204));
			return DistanceToInternal(value);
		}
		
		/// <summary>
		/// Setters take SI values and convert them with the matching *ToStd method before SetValue.
		/// </summary>
		public static void SetDistance(Element elem, BuiltInParameter builtInParam, double value)
		{
			double valueImperial = DistanceToStd(value);
			SetValue(elem, builtInParam, valueImperial);
		}

		public static void SetVelocity(Element elem, BuiltInParameter builtInParam, double value)
		{
			double valueImperial = VelocityToStd(value);
			SetValue(elem, builtInParam, valueImperial);
		}

		public static void SetFlow(Element elem, BuiltInParameter builtInParam, double value)
		{
			double valueImperial = FlowToStd(value);
			SetValue(elem, builtInParam, valueImperial);
		}
		/// <summary>
		/// 保留3位小数，四舍五入
		/// </summary>
		/// <param name="d"></param>
		/// <param name="prec"></param>

		public static double Fix(double d, int prec = 3)
		{
			double num = Math.Pow(10.0, prec);
			double num2 = Math.Floor(d * num + 0.5);
			return num2 / num;
		}
		/// <summary>
		/// 米 转换英尺
		/// </summary>
		/// <param name="meters"></param>
		/// <returns></returns>

		public static double DistanceToStd(double meters)
		{
			return UnitConvert.CovertToAPI(meters, DisplayUnitType.DUT_METERS);
		}
		/// <summary>
		/// 内部数据，英尺 转换 米
		/// </summary>
		/// <param name="imperial"></param>
		/// <returns></returns>

		public static double DistanceToInternal(double imperial)
		{
			return UnitConvert.CovertFromAPI(DisplayUnitType.DUT_METERS, imperial);
		}
		/// <summary>
		/// 米/秒 转换 英尺/秒
		/// </summary>
		/// <param name="meterPerSecond"></param>
		/// <returns></returns>

		public static double VelocityToStd(double meterPerSecond)
		{
			return UnitConvert.CovertToAPI(meterPerSecond, DisplayUnitType.DUT_METERS_PER_SECOND);
		}
		/// <summary>
		/// 内部数据，英尺/秒 转换 米/秒
		/// </summary>
		/// <param name="feetPerSecord"></param>
		/// <returns></returns>

		public static double VelocityToInternal(double feetPerSecord)
		{
			return UnitConvert.CovertFromAPI(DisplayUnitType.DUT_METERS_PER_SECOND, feetPerSecord);
		}
		/// <summary>
		/// 立方米/每秒 转换 内部数据
		/// </summary>
		/// <param name="cubicMetersPerSecond"></param>
		/// <returns></returns>
		public static double FlowToStd(double cubicMetersPerSecond)
		{
			return UnitConvert.CovertToAPI(cubicMetersPerSecond, DisplayUnitType.DUT_CUBIC_METERS_PER_SECOND);
		}
		/// <summary>
		/// 内部数据 转换 立方米/每秒
		/// </summary>
		/// <param name="cubicFeetPerMinute"></param>
		/// <returns></returns>

		public static double FlowToInternal(double cubicFeetPerMinute)
		{
			return UnitConvert.CovertFromAPI(DisplayUnitType.DUT_CUBIC_METERS_PER_SECOND, cubicFeetPerMinute);
		}
		/// <summary>
		/// 单位 帕 转换 内部数据
		/// </summary>
		/// <param name="poundPerSuqreFoot"></param>
		/// <returns></returns>

		public static double PressureToStd(double poundPerSuqreFoot)
		{
			return UnitConvert.CovertToAPI(poundPerSuqreFoot, DisplayUnitType.DUT_PASCALS);
		}
		/// <summary>
		/// 内部数据 转换 单位 帕
		/// </summary>
		/// <param name="poundPerSuqreFoot"></param>
		/// <returns></returns>

		public static double PressureToInternal(double poundPerSuqreFoot)
        {
            return UnitConvert.CovertFromAPI(DisplayUnitType.DUT_PASCALS, poundPerSuqreFoot);
        }

        /// <summary>
        /// The argument is dynamic, so ConnectorManager is resolved at run time and a type lacking
        /// it throws a RuntimeBinderException; returns the first connector enumerated, or null when
        /// there is none.
        /// </summary>
        public static Connector GetMEPObjectConnector(dynamic rvtMEPModel)
        {
			Connector retVal = null;
			foreach (Connector item in rvtMEPModel.ConnectorManager.Connectors)
			{
				retVal = item;
				break;
			}
			return retVal;
        }

        /// <summary>
        /// Returns false only for a null connector or specification. Diameter is the radius
        /// converted to metres, scaled to millimetres, truncated and doubled: 0.0505 m gives 50.5,
        /// then 50, then 100.
        /// </summary>
        public static bool UpdateSection(ref HYPipeSpecification ds, Connector conn,  bool vertical=false)
		{
			if (conn == null || ds == null)
			{
				return false;
			}
			else
			{
                ds.Diameter = 2 * (int)(1000 * DistanceToInternal(conn.Radius));
                double flow = FlowToInternal(conn.Flow);
                return true;
			}
        }
    }
}
