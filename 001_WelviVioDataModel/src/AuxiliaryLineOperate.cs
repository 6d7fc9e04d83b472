/*
 * Draws and tracks temporary Revit detail lines: circular range lines around placed family
 * instances, and grids of straight lines and arcs inside a picked box or a three-point area.
 * Range-line ids are recorded in an XML file, each tagged with a caller-chosen string, so
 * DeleteRangLine can later find those lines in the document, delete them and drop their records.
 * The grid methods compute end-point pairs with GetDLEndPoint, turn some pairs into arcs through
 * DrawCircleLine, GetCenterCircle and GetArcRadius, and pass all new ids to
 * HYRevitTools.SetDetailLineView. A separate pair of methods reads and writes integer flags kept
 * as attributes in another XML file.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using WelviVio.Controls;
using WelviVio.LIB;
using WelviVio.Revit;

namespace WelviVio.DataModel
{
	/// <summary>
	/// 辅助线操作
	/// </summary>
	public class AuxiliaryLineOperate
	{
		#region 字段面板
		/// <summary>
		/// Set only by the ExternalCommandData constructor. With the parameterless one these stay
		/// null, so only methods that take their document as an argument or use just the XML files
		/// (boost settings, DrawRangLine, DeleteRangLine, GetDLEndPoint, GetCenterCircle) can run.
		/// </summary>
		private ExternalCommandData cmmData;
		private UIApplication uiApp;
		private UIDocument uiDoc;
		private Document doc;
		private Selection sel;
		/// <summary>
		/// This is the active view at construction, and DrawCircleLine places every arc in it.
		/// </summary>
		private View view;
		/// <summary>
		/// Record file of range-line ids: a ListDetailLine root holding DetailLine children, whose
		/// text is an element id and whose dlType attribute is the tag.
		/// </summary>
		private string pathName = Product.InstallLocation + @"\Data\HYSprinklerCheck.XML";
		private string boostpath = Product.InstallLocation + @"\Data\HYMarkCheck.xml";
		#endregion

		public AuxiliaryLineOperate()
		{
		}

		public AuxiliaryLineOperate(ExternalCommandData exCommand)
		{
			// Order matters, because each member is derived from the one set before it.
			this.cmmData = exCommand;
			this.uiApp = cmmData.Application;
			this.uiDoc = uiApp.ActiveUIDocument;
			this.doc = uiDoc.Document;
			this.sel = uiDoc.Selection;
			this.view = doc.ActiveView;
		}

		#region 多管线升压表
		/// <summary>
		/// 获取升压表的配置信息
		/// </summary>
		/// <returns></returns>
		public Dictionary<string, int> GetBoostSetting()
		{
			// Every attribute of every BoostLine child of the root becomes one entry mapping its
			// name to an integer. For example, attributes a="1" and b="0" give a→1 and b→0. A
			// non-integer value throws FormatException, and the same attribute name on two
			// BoostLine elements throws on Add.
			Dictionary<string, int> boostdic = new Dictionary<string, int>();
			XElement xe = XElement.Load(boostpath);
			var xelements = xe.Elements();
			foreach (var item in xelements)
			{
				if (item.Name == "BoostLine")
				{
					var xatts = item.Attributes();
					foreach (var att in xatts)
					{
						var flag = Convert.ToInt32(att.Value);
						var name = att.Name.ToString();
						boostdic.Add(name, flag);
					}
				}
			}
			return boostdic;
		}

		/// <summary>
		/// 保存升压表的配置信息
		/// </summary>
		/// <param name="dicSet"></param>
		public void SaveBoostSetting(Dictionary<string, int> dicSet)
		{
			// Only attributes that already exist are updated. Dictionary keys with no matching
			// attribute are ignored, and no attribute is added. The file is rewritten even if
			// nothing matched.
			XElement xe = XElement.Load(boostpath);
			var xelements = xe.Elements();
			foreach (var item in xelements)
			{
				if (item.Name == "BoostLine")
				{
					var xatts = item.Attributes();
					foreach (var att in xatts)
					{
						foreach (var set in dicSet)
						{
							if (att.Name.ToString() == set.Key)
							{
								// XAttribute.SetValue stores the integer's string form, which
								// GetBoostSetting parses back.
								att.SetValue(set.Value);
							}
						}
					}
				}
			}
			xe.Save(boostpath);
		}
		#endregion

		

		#region 喷头布置
		/// <summary>
		/// 按指定的半径画圆形范围线
		/// 用元素Id进行数据保存
		/// </summary>
		/// <param name="fi"></param>
		/// <param name="radius"></param>
		public void DrawRangLine(FamilyInstance fi, double radius, string alGuid, int listNum = 1)
		{
			Document document = fi.Document;
			// The instance must have a point location; for any other location the cast gives null
			// and the next line throws.
			LocationPoint lp = fi.Location as LocationPoint;
			XYZ xpt = lp.Point;
			DetailCurve dc = HYRevitTools.DrawRangLine(document, xpt, radius);
			// An empty tag falls back to PTArrangeCheck, so DeleteRangLine must be given that same
			// value to remove these lines.
			if (string.IsNullOrEmpty(alGuid)) { alGuid = "PTArrangeCheck"; }
			this.SaveElementId(dc.Id, alGuid);
			document.Regenerate();
		}

		/// <summary>
		/// 画填充区域的斜线
		/// </summary>
		/// <param name="document"></param>
		/// <param name="geomArc"></param>
		/// <param name="eSet"></param>
		/// <param name="lineDir"></param>
		private void DiagonalLineFilledRegion(Document document, Autodesk.Revit.DB.Arc geomArc, ref ElementSet eSet, bool lineDir)
		{
			// Tessellate returns points along the arc. Pairs of them are joined by detail lines,
			// stepping two points at a time from both ends of a span toward each other, and each
			// line is added to eSet. For example, with 21 points and lineDir true, the first loop
			// draws 0–5 and 2–3, and the second starts at 6 and 19 and draws 6–19, 8–17, 10–15 and
			// 12–13.
			IList<XYZ> pnts = geomArc.Tessellate();
			int forNum = 0;
			int forI = 0;
			int numCount = 0;
			int numJ = forI + 1;
			DetailCurve dc = null;
			if (lineDir == true)
			{
				forNum = 0;
				numCount = pnts.Count / 4;
				forI = pnts.Count - 2;
				numJ = numCount + 1;
				// A do-while draws at least one line before it tests whether the two indices have
				// met.
				do {
					dc = HYRevitTools.DrawDetailLine(document, pnts[forNum], pnts[numCount]);
					eSet.Insert(dc);
					forNum = forNum + 2;
					numCount = numCount - 2;
				} while (forNum < numCount);

				do {
					dc = HYRevitTools.DrawDetailLine(document, pnts[numJ], pnts[forI]);
					eSet.Insert(dc);
					numJ = numJ + 2;
					forI = forI - 2;
				} while (numJ < forI);
			}
			else
			{
				// The false branch mirrors the true one from the other end: it works from the last
				// point toward the point at three quarters, then from the point before that toward
				// the first point.
				forNum = pnts.Count - 1;
				numCount = pnts.Count * 3 / 4;
				forI = 0;
				numJ = numCount - 1;
				do {
					dc = HYRevitTools.DrawDetailLine(document, pnts[forNum], pnts[numCount]);
					eSet.Insert(dc);
					forNum = forNum - 2;
					numCount = numCount + 2;
				} while (numCount < forNum);

				do {
					dc = HYRevitTools.DrawDetailLine(document, pnts[numJ], pnts[forI]);
					eSet.Insert(dc);
					forI = forI + 2;
					numJ = numJ - 2;
				} while (forI < numJ);
			}
		}

		/// <summary>
		/// 保存元素Id
		/// </summary>
		/// <param name="elemId"></param>
		private void SaveElementId(ElementId elemId, string alGuid)
		{
			try {
				XmlDocument xmlDoc = new XmlDocument();
				// Every call loads the file, appends one DetailLine entry and saves it, so ids
				// under one tag accumulate until DeleteDetailLine clears them. A missing file or
				// root throws, and the catch passes the exception on unchanged.
				xmlDoc.Load(this.pathName);
				XmlNode xmlNodeRoot = xmlDoc.SelectSingleNode("ListDetailLine");
				XmlElement xmlElement = xmlDoc.CreateElement("DetailLine");
				xmlElement.InnerText = elemId.ToString();
				xmlElement.SetAttribute("dlType", alGuid);
				xmlNodeRoot.AppendChild(xmlElement);
				xmlDoc.Save(this.pathName);
			} catch (Exception) {
				throw;
			}
		}
		/// <summary>
		/// 获取元素Id
		/// </summary>
		/// <returns></returns>
		private List<string> GetDetailLineId(string alGuid)
		{
			// Returns the stored id strings whose dlType equals the tag by exact, case-sensitive
			// comparison. A child without a dlType attribute throws, and the catch rethrows it.
			List<string> lstDetID = new List<string>();
			try {
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.Load(this.pathName);
				XmlNode xmlNodeRoot = xmlDoc.SelectSingleNode("ListDetailLine");
				foreach (XmlNode item in xmlNodeRoot.ChildNodes)
				{
					if (item.Attributes["dlType"].Value.ToString() == alGuid) { lstDetID.Add(item.InnerText); }
				}
			} catch (Exception) {
				throw;
			}
			return lstDetID;
		}

		/// <summary>
		/// 删除详图线的ID
		/// </summary>
		private void DeleteDetailLine(string alGuid)
		{
			try {
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.Load(this.pathName);
				XmlNode xmlNodeRoot = xmlDoc.SelectSingleNode("ListDetailLine");
				// Matches are gathered first and removed afterwards, because removing children
				// while enumerating ChildNodes would disturb the enumeration.
				List<XmlNode> lstDelDetail = new List<XmlNode>();
				foreach (XmlNode item in xmlNodeRoot.ChildNodes)
				{
					if (item.Attributes["dlType"].Value.ToString() == alGuid) { lstDelDetail.Add(item); }
				}
				foreach (XmlNode item in lstDelDetail)
				{
					xmlNodeRoot.RemoveChild(item);
				}
				xmlDoc.Save(this.pathName);
			} catch (Exception) {
				throw;
			}
		}

		/// <summary>
		/// 删除范围线,用Id形式删除
		/// </summary>
		/// <param name="document"></param>
		/// <returns></returns>
		public bool DeleteRangLine(Document document, string alGuid, bool returnBool)
		{
			// Returns false without touching the document when no ids are stored for the tag, or
			// when none of them match a line in the document; in that second case the records stay
			// in the file. Otherwise it deletes the matches, clears the tag's records, regenerates
			// and reports the count.
			var flag = false;
			List<string> lstDetID = GetDetailLineId(alGuid);
			if (lstDetID.Count <= 0) {
				flag = false;
				return flag;
			}

			// Ids are compared as strings, so each element in the OST_Lines category is checked
			// against every stored id.
			FilteredElementCollector collector = new FilteredElementCollector(document);
			collector.OfCategory(BuiltInCategory.OST_Lines);
			List<Element> lstDet = new List<Element>();
			foreach (Element e in collector)
			{
				foreach (string id in lstDetID)
				{
					if (e.Id.ToString() == id) { lstDet.Add(e); }
				}
			}
			if (lstDet.Count <= 0) {
				flag = false;
				return flag;
			}
			foreach (Element e in lstDet)
			{
				document.DeleteElement(e);
			}
			// Records are cleared for the whole tag, including ids whose elements were not found.
			this.DeleteDetailLine(alGuid);
			document.Regenerate();
			flag = true;
			HYMessageBox.Show("共删除" + lstDet.Count.ToString() + "范围检查线!");
			return flag;
		}

		///<summary>
		/// 删除范围线,用Id形式删除，没有返回值
		/// </summary>
		/// <param name="document"></param>
		/// <returns></returns>
		public void DeleteRangLine(Document document, string alGuid)
		{
			// Follows the same steps as the bool overload, but it tells the user when nothing is
			// stored and returns silently when the stored ids match no line.
			List<string> lstDetID = GetDetailLineId(alGuid);
			if (lstDetID.Count <= 0) {
				HYMessageBox.Show("该视图没有您所要\n删除的范围检查线！");
				return;
			}

			FilteredElementCollector collector = new FilteredElementCollector(document);
			collector.OfCategory(BuiltInCategory.OST_Lines);
			List<Element> lstDet = new List<Element>();
			foreach (Element e in collector)
			{
				foreach (string id in lstDetID)
				{
					if (e.Id.ToString() == id) { lstDet.Add(e); }
				}
			}
			if (lstDet.Count <= 0) { return; }
			foreach (Element e in lstDet)
			{
				document.DeleteElement(e);
			}
			this.DeleteDetailLine(alGuid);
			document.Regenerate();
		}
		#endregion

		#region 网络管系统
		/// <summary>
		/// 画长方形的网络线
		/// </summary>
		/// <param name="xSide"></param>
		/// <param name="ySide"></param>
		/// <param name="xDis"></param>
		/// <param name="yDis"></param>
		public bool DrawRectangleLine(double xSide, double ySide, double xDis, double yDis)
		{
			var flag = false;
			// The user picks a crossing box, and the helpers turn its corners and side offsets
			// into end-point pairs. An empty result returns false without drawing.
			PickedBox pb = sel.PickBox(PickBoxStyle.Crossing, "选择绘制区域……");
			XYZ minPoint = pb.Min;
			XYZ maxPoint = pb.Max;
			IList<XYZ> lstPoint = HYRevitTools.GetDiagonalPoint(minPoint, maxPoint, xSide, ySide);
			var dic = HYRevitTools.GetDLEndPoint(lstPoint[0], lstPoint[1], xDis, yDis);
			if (dic.Count < 1) {
				flag = false;
				return flag;
			}
			ICollection<ElementId> lstIdDel = new List<ElementId>();
			foreach (var item in dic)
			{
				// Each key-value pair becomes one detail line, and all new ids are collected to be
				// passed together to SetDetailLineView.
				DetailLine dl = HYRevitTools.DrawDetailLine(doc, item.Key, item.Value);
				lstIdDel.Add(dl.Id);
			}
			HYRevitTools.SetDetailLineView(lstIdDel, cmmData);
			flag = true;
			return flag;
		}

		/// <summary>
		/// 长方形的线围成圆形
		/// </summary>
		/// <param name="xSide"></param>
		/// <param name="ySide"></param>
		/// <param name="xDis"></param>
		/// <param name="yDis"></param>
		public bool DrawRectangleArc(double xSide, double ySide, double xDis, double yDis)
		{
			var flag = false;
			PickedBox pb = sel.PickBox(PickBoxStyle.Crossing, "选择绘制区域……");
			XYZ minPoint = pb.Min;
			XYZ maxPoint = pb.Max;
			IList<XYZ> lstPoint = HYRevitTools.GetDiagonalPoint(minPoint, maxPoint, xSide, ySide);
			// Calls this class's four-argument GetDLEndPoint, which returns null when both
			// spacings are zero or less and two dictionaries otherwise.
			var lstDic = GetDLEndPoint(lstPoint[0], lstPoint[1], xDis, yDis);
			if (lstDic == null || lstDic.Count < 1) {
				flag = false;
				return flag;
			}
			ICollection<ElementId> lstIdDel = new List<ElementId>();

			// Index 0 holds the lines stepped along X, drawn here as arcs; index 1 holds the lines
			// stepped along Y, drawn straight.
			foreach (var item in lstDic[0])
			{
				DetailCurve dc = this.DrawCircleLine(item.Key, item.Value, this.GetArcRadius(item.Key, item.Value));
				lstIdDel.Add(dc.Id);
			}
			foreach (var item in lstDic[1])
			{
				DetailLine dc = HYRevitTools.DrawDetailLine(doc, item.Key, item.Value);
				lstIdDel.Add(dc.Id);
			}
			HYRevitTools.SetDetailLineView(lstIdDel, cmmData);
			flag = true;
			return flag;
		}

		/// <summary>
		/// 获取弧线半径
		/// </summary>
		/// <param name="pnt1"></param>
		/// <param name="pnt2"></param>
		/// <returns></returns>
		private double GetArcRadius(XYZ pnt1, XYZ pnt2)
		{
			double radius = 0.0;
			// The radius is twice the chord, so endpoints 10 apart give 20. GetCenterCircle works
			// with half the chord, 5, so the radius always exceeds it and the square root stays
			// real.
			radius = pnt1.DistanceTo(pnt2) * 2;
			return radius;
		}

		/// <summary>
		/// 长方形的线围成菱形
		/// </summary>
		/// <param name="xSide"> x轴起始边</param>
		/// <param name="ySide"> y轴起始边</param>
		/// <param name="xDis"> x轴边距</param>
		/// <param name="yDis"> y轴边距</param>
		public bool DrawDiamondLine(double xSide, double ySide, double xDis, double yDis)
		{
			var flag = false;
			// Three picks are taken: baseline start, baseline end and a boundary point. All three
			// go to the helpers with the side offsets.
			XYZ point1 = sel.PickPoint("请选择基准线起点……");
			XYZ point2 = sel.PickPoint("请选择基准线终点……");
			XYZ point3 = sel.PickPoint("请选择范围框的边界点");
			IList<XYZ> lstPoint = HYRevitTools.GetDiagonalPoint(point1, point2, point3, xSide, ySide);
			var dic = HYRevitTools.GetDLEndPoint(lstPoint[0], lstPoint[1], lstPoint[2], xDis, yDis);
			if (dic.Count < 1) {
				flag = false;
				return flag;
			}
			ICollection<ElementId> lstIdDel = new List<ElementId>();
			foreach (var item in dic)
			{
				DetailLine dl = HYRevitTools.DrawDetailLine(doc, item.Key, item.Value);
				lstIdDel.Add(dl.Id);
			}
			HYRevitTools.SetDetailLineView(lstIdDel, cmmData);
			flag = true;
			return flag;
		}

		/// <summary>
		/// 长方形的线围成菱形(圆弧造型)
		/// </summary>
		/// <param name="xSide"></param>
		/// <param name="ySide"></param>
		/// <param name="xDis"></param>
		/// <param name="yDis"></param>
		/// <returns></returns>
		public bool DrawDiamondArc(double xSide, double ySide, double xDis, double yDis)
		{
			var flag = false;
			XYZ point1 = sel.PickPoint("请选择基准线起点……");
			XYZ point2 = sel.PickPoint("请选择基准线终点……");
			XYZ point3 = sel.PickPoint("请选择范围框的边界点");
			IList<XYZ> lstPoint = HYRevitTools.GetDiagonalPoint(point1, point2, point3, xSide, ySide);
			// Uses this class's five-argument GetDLEndPoint, which never returns null. With both
			// spacings zero or less it gives two empty dictionaries and nothing is drawn.
			var lstDic = GetDLEndPoint(lstPoint[0], lstPoint[1], lstPoint[2], xDis, yDis);
			if (lstDic.Count < 1) {
				flag = false;
				return flag;
			}
			ICollection<ElementId> lstIdDel = new List<ElementId>();

			// Here index 1, the lines parallel to the baseline, become arcs, and index 0, the
			// lines running toward the boundary point, stay straight.
			foreach (var item in lstDic[1])
			{
				DetailCurve dc = this.DrawCircleLine(item.Key, item.Value, this.GetArcRadius(item.Key, item.Value));
				lstIdDel.Add(dc.Id);
			}
			foreach (var item in lstDic[0])
			{
				DetailLine dl = HYRevitTools.DrawDetailLine(doc, item.Key, item.Value);
				lstIdDel.Add(dl.Id);
			}
			HYRevitTools.SetDetailLineView(lstIdDel, cmmData);
			flag = true;
			return flag;
		}

		/// <summary>
		/// 获取圆弧的圆心点
		/// </summary>
		/// <param name="sPnt"></param>
		/// <param name="ePnt"></param>
		/// <param name="radius"></param>
		/// <param name="radDir"> 0为左，1为右</param>
		/// <returns></returns>
		public XYZ GetCenterCircle(XYZ sPnt, XYZ ePnt, double radius, int radDir = 0)
		{
			// The returned point lies on the arc, midway between the ends, and DrawCircleLine
			// passes it to NewArc as the point on the arc. It starts at the chord midpoint with
			// the start point's Z and moves along the plan normal by the radius minus the distance
			// from midpoint to center. For example, chord 10 and radius 20 give a half chord of 5
			// and a center distance of √375 ≈ 19.365, so the point sits about 0.635 off the chord.
			// radDir 1 puts it on the other side. A radius under half the chord makes the square
			// root NaN.
			XYZ ptCenter = null;
			XYZ pt1 = new XYZ(sPnt.X, sPnt.Y, 0);
			XYZ pt2 = new XYZ(ePnt.X, ePnt.Y, 0);
			XYZ pt3 = (pt1 - pt2).Normalize();
			XYZ pt4 = new XYZ(0, 0, 1);
			double dis = sPnt.DistanceTo(ePnt) / 2;
			double valueLen = Math.Sqrt(radius * radius - dis * dis);
			// pt3 runs from end to start in plan, and crossing it with the Z axis gives the unit
			// normal in the XY plane that picks the side.
			XYZ ptNormal = pt3.CrossProduct(pt4);
			XYZ ptMid = (sPnt + ePnt) / 2;
			ptMid = new XYZ(ptMid.X, ptMid.Y, sPnt.Z);
			if (radDir == 0) {
				ptCenter = ptMid - valueLen * ptNormal + radius * ptNormal;
			} else {
				ptCenter = ptMid + valueLen * ptNormal - radius * ptNormal;
			}
			return ptCenter;
		}

		/// <summary>
		/// 获取直线起点和终点的点位(可双向操作)
		/// </summary>
		/// <param name="minPoint"></param>
		/// <param name="maxPoint"></param>
		/// <param name="xDis"></param>
		/// <param name="yDis"></param>
		/// <returns></returns>
		public IList<Dictionary<XYZ, XYZ>> GetDLEndPoint(XYZ minPoint, XYZ maxPoint, double xDis, double yDis)
		{
			IList<Dictionary<XYZ, XYZ>> lstPoint = new List<Dictionary<XYZ, XYZ>>();
			Dictionary<XYZ, XYZ> dicXDirection = new Dictionary<XYZ, XYZ>();
			Dictionary<XYZ, XYZ> dicYDirection = new Dictionary<XYZ, XYZ>();
			double xD = minPoint.X;
			double yD = maxPoint.Y;
			// A spacing of zero or less leaves its set empty; when both are, the result is null.
			if (xDis <= 0 && yDis <= 0) {
				return null;
			}
			// All lines lie at Z 0. Each X line maps its top point at max Y to its bottom point.
			// There is always at least one line, and the loop stops once the next step would reach
			// max X: min X 0, max X 10 and step 3 give lines at 0, 3 and 6.
			if (xDis > 0) {
				do {
					XYZ pnt1 = new XYZ(xD, minPoint.Y, 0);
					XYZ pnt2 = new XYZ(xD, maxPoint.Y, 0);
					dicXDirection.Add(pnt2, pnt1);
					xD = xD + xDis;
				}
				while (xD + xDis < maxPoint.X);
			}
			// Y lines run from max Y downward while above min Y: max Y 8, min Y 0 and step 3 give
			// 8, 5 and 2.
			if (yDis > 0) {
				do {
					XYZ pnt1 = new XYZ(minPoint.X, yD, 0);
					XYZ pnt2 = new XYZ(maxPoint.X, yD, 0);
					dicYDirection.Add(pnt1, pnt2);
					yD = yD - yDis;
				} while (yD > minPoint.Y);
			}
			lstPoint.Insert(0, dicXDirection);
			lstPoint.Insert(1, dicYDirection);
			return lstPoint;
		}

		/// <summary>
		/// 获取直线起点和终点的点位(可双向操作)
		/// </summary>
		/// <param name="xOnePoint"></param>
		/// <param name="xTwoPoint"></param>
		/// <param name="yPoint"></param>
		/// <param name="xDis"></param>
		/// <param name="yDis"></param>
		/// <returns></returns>
		public IList<Dictionary<XYZ, XYZ>> GetDLEndPoint(XYZ xOnePoint, XYZ xTwoPoint, XYZ yPoint, double xDis, double yDis)
		{
			IList<Dictionary<XYZ, XYZ>> lstPoint = new List<Dictionary<XYZ, XYZ>>();
			Dictionary<XYZ, XYZ> dicXDirection = new Dictionary<XYZ, XYZ>();
			Dictionary<XYZ, XYZ> dicYDirection = new Dictionary<XYZ, XYZ>();
			// Works in the frame of the three points. X steps move along the baseline from
			// xOnePoint, each line running distanceY toward the boundary direction. Y steps shift
			// the baseline along the boundary direction. The picked Z values are kept.
			double distanceX = xOnePoint.DistanceTo(xTwoPoint);
			double distanceY = yPoint.DistanceTo(xTwoPoint);
			XYZ xDirection = (xTwoPoint - xOnePoint).Normalize();
			XYZ yDirection = (yPoint - xTwoPoint).Normalize();
			XYZ pnt1 = new XYZ(0, 0, 0);
			XYZ pnt2 = new XYZ(0, 0, 0);
			double xD = 0;
			double yD = 0;
			// This loop stops once the next step would reach the baseline end: length 10 and step
			// 3 give offsets 0, 3 and 6.
			if (xDis > 0) {
				do {
					pnt1 = xOnePoint + xD * xDirection;
					pnt2 = xOnePoint + xD * xDirection + distanceY * yDirection;
					dicXDirection.Add(pnt2, pnt1);
					xD = xD + xDis;
				}
				while (xD + xDis < distanceX);
			}
			// This loop continues while the offset is below distanceY: length 7 and step 3 give 0,
			// 3 and 6.
			if (yDis > 0) {
				do {
					pnt1 = xOnePoint + yD * yDirection;
					pnt2 = xTwoPoint + yD * yDirection;
					dicYDirection.Add(pnt1, pnt2);
					yD = yD + yDis;
				} while (yD < distanceY);
			}
			lstPoint.Insert(0, dicXDirection);
			lstPoint.Insert(1, dicYDirection);
			return lstPoint;
		}

		/// <summary>
		/// 画弧线段
		/// </summary>
		/// <param name="sPnt"></param>
		/// <param name="ePnt"></param>
		/// <param name="radius"></param>
		public DetailCurve DrawCircleLine(XYZ sPnt, XYZ ePnt, double radius)
		{
			DetailCurve dc = null;
			// The arc passes through both ends and the side-0 point from GetCenterCircle, and it
			// becomes a detail curve in the view captured at construction. Like any Revit model
			// change, this needs an open transaction.
			XYZ pnt3 = this.GetCenterCircle(sPnt, ePnt, radius, 0);
			Autodesk.Revit.DB.Arc arc = doc.Application.Create.NewArc(sPnt, ePnt, pnt3);
			Autodesk.Revit.DB.Curve curve = arc;
			dc = doc.Create.NewDetailCurve(this.view, curve);
			return dc;
		}

		#endregion
	}
}
