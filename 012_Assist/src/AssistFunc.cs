/*
 * Helpers for a Revit add-in that read wall geometry and type data, find doors or windows hosted
 * on a wall, compute the edge points of those openings, and work with grid (axis) lines and their
 * labels. Wall and opening code converts between Revit's internal feet and millimetres through
 * AssistFunc, so widths returned here are in mm while points stay in feet. Axis code gathers Grid
 * and MultiSegmentGrid elements, tests which of them pass through a point via
 * CurveAssistFunc.GetClosestPointTo, and chains segment curves end to end, reversing lines or arcs
 * so each starts where the previous one ended. Label helpers split a label into a prefix ending at
 * '-' or '_' and a numeric or letter part, then step it to the next value using the letter
 * sequence held in canLable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
namespace Assist
{
    /// <summary>
    /// Static wall queries; the location-based methods read the wall's LocationCurve and its Curve,
    /// whose endpoints are in Revit internal feet.
    /// </summary>
    public class WallAssistFunc
    {
        private const double precision = 1e-5;

        /// <summary>
        /// Gathers type, baseline kind, base and top level, width and endpoints into one WallDatum.
        /// The type is found through the instance's ELEM_TYPE_PARAM, and the top level is kept only
        /// as an ElementId, not resolved to a Level.
        /// </summary>
        public static WallDatum GetWallDatum(Document doc, Wall wall)
        {
            WallDatum walldatum = new WallDatum();
            Parameter parawall = wall.get_Parameter(BuiltInParameter.ELEM_TYPE_PARAM);
            WallType walltype = RevitVersionFuncs.GetElement(doc, parawall.AsElementId()) as WallType;
            walldatum.wallType = walltype;//墙类型
            walldatum.curveType = GetWallCurveType(wall);//墙图元类型
            walldatum.level = GetWallBottomAssoLevel(doc, wall);//墙底部关联的标高
            walldatum.idTopLevel = wall.get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE).AsElementId();//墙顶部关联的标高
            parawall = walltype.get_Parameter(BuiltInParameter.WALL_ATTR_WIDTH_PARAM);
            // Width is read from the type in feet and stored in mm; a type without
            // WALL_ATTR_WIDTH_PARAM gives 0, and 0.656 ft gives about 200 mm.
            double widthfoot = parawall == null ? 0 : parawall.AsDouble();
            walldatum.width = AssistFunc.feetToMM(widthfoot);
            walldatum.ptStart = GetStartPt(wall);
            walldatum.ptEnd = GetEndPt(wall);

            return walldatum;
        }

        /// <summary>
        /// 获取墙底部关联的标高
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="wall"></param>
        /// <returns></returns>
        public static Level GetWallBottomAssoLevel(Document doc, Wall wall)
        {
            Level level = null;
            // WALL_BASE_CONSTRAINT holds the base level's id; the as-cast below yields null if
            // that element is not a Level.
            ElementId idlevel = wall.get_Parameter(BuiltInParameter.WALL_BASE_CONSTRAINT).AsElementId();
            level = RevitVersionFuncs.GetElement(doc,idlevel) as Level;
            return level;
        }

        /// <summary>
        /// 获取墙所关联的门窗
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="wall"></param>
        /// <param name="category"></param>
        /// <returns></returns>
        public static IList<FamilyInstance> GetWallAssoDoorWins(Document doc, Wall wall, BuiltInCategory category)
        {
            // A null level switches off the level test in the overload below, so every instance
            // hosted by the wall is kept.
            Level level = null;
            return GetWallAssoDoorWins(doc, wall, category, level);
        }
        /// <summary>
        /// Scans every FamilyInstance of the category in the document, keeps those whose Host has
        /// the wall's Id, and optionally narrows them to one level. The list is created on the
        /// first hosted match, so the result is null when nothing is hosted by the wall and an
        /// empty list when instances are hosted but none sits on the given level.
        /// </summary>
        public static IList<FamilyInstance> GetWallAssoDoorWins(Document doc, Wall wall, BuiltInCategory category, Level level)
        {
            IList<FamilyInstance> lists = null;
            ElementCategoryFilter categoryfilter = new ElementCategoryFilter(category);
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            // OfClass narrows to FamilyInstance first, and the category filter then keeps, for
            // example, only doors or only windows.
            IList<Element> eles = collector.OfClass(typeof(FamilyInstance)).WherePasses(categoryfilter).ToElements();
            foreach(Element ele in eles)
            {
                FamilyInstance insta = ele as FamilyInstance;
                Element host = insta.Host;
                // The hosting wall is matched by comparing ElementIds. An instance with no host
                // is skipped.
                ElementId idhost = host == null ? ElementId.InvalidElementId : host.Id;
                ElementId idwall = wall.Id;
                if(idwall.Equals(idhost))
                {
                    if(lists==null)
                    {
                        lists = new List<FamilyInstance>();
                    }
                    // A null level keeps every hosted instance. Otherwise the instance's
                    // FAMILY_LEVEL_PARAM must equal the level's ElementId.
                    if(level == null)
                    {
                        lists.Add(insta);
                    }
                    else
                    {
                        ElementId idLevel = insta.get_Parameter(BuiltInParameter.FAMILY_LEVEL_PARAM).AsElementId();
                        ElementId idLevel2 = level.Id;
                        if(idLevel.Equals(idLevel2))
                        {
                            lists.Add(insta);
                        }
                    }
                }
            }
            return lists;
        }

        /// <summary>
        /// 求墙的边线/中线起点
        /// </summary>
        /// <param name="wall"></param>
        /// <returns></returns>
        public static XYZ GetStartPt(Wall wall)
        {
            // Endpoint 0 of the location curve; for an arc wall this is the arc's start, not its
            // midpoint.
            LocationCurve lc = wall.Location as LocationCurve;
            return lc.Curve.get_EndPoint(0);
        }

        public static bool SetStartPt(Wall wall, XYZ pt)
        {
            Location loc = wall.Location;

            return true;
        }

        /// <summary>
        /// 求墙的边线/中线终点
        /// </summary>
        /// <param name="wall"></param>
        /// <returns></returns>
        public static XYZ GetEndPt(Wall wall)
        {
            LocationCurve lc = wall.Location as LocationCurve;
            return lc.Curve.get_EndPoint(1);
        }

        /// <summary>
        /// 求墙的基线的类型
        /// </summary>
        /// <param name="wall"></param>
        /// <returns></returns>
        public static WallCurveType GetWallCurveType(Wall wall)
        {
            // Starts as eError, so a baseline that is neither a Line nor an Arc reports eError
            // (-1).
            WallCurveType curvetype = WallCurveType.eError;//墙类型错误
            LocationCurve lc = wall.Location as LocationCurve;
            Line line = lc.Curve as Line;
            if(line!=null)
            {
                curvetype = WallCurveType.eLineWall;//直线墙
            }
            Arc arc = lc.Curve as Arc;
            if(arc!=null)
            {
                curvetype = WallCurveType.eArcWall;//弧线墙
            }
            return curvetype;
        }

        /// <summary>
        /// 获取墙的边线/中线
        /// </summary>
        /// <param name="wall"></param>
        /// <returns></returns>
        public static Curve GetWallCurve(Wall wall)
        {
            LocationCurve lc = wall.Location as LocationCurve;
            return lc.Curve;
        }

        /// <summary>
        /// 获取墙厚(单位MM)
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="wall"></param>
        /// <returns></returns>
        public static double GetWallThick(Document doc, Wall wall)
        {
            // Same lookup as in GetWallDatum: the instance's type via ELEM_TYPE_PARAM, then the
            // type's width in feet.
            Parameter parawall = wall.get_Parameter(BuiltInParameter.ELEM_TYPE_PARAM);
            WallType walltype = RevitVersionFuncs.GetElement(doc, parawall.AsElementId()) as WallType;

            parawall = walltype.get_Parameter(BuiltInParameter.WALL_ATTR_WIDTH_PARAM);
            // A type without the width parameter is reported as 0 mm.
            if (parawall == null)
            {
                return 0;
            }
            double widthfoot = parawall.AsDouble();
            return AssistFunc.feetToMM(widthfoot);
        }

        /// <summary>
        /// Replaces the wall's location curve with a bound line from ptStart to ptEnd, so the wall
        /// is moved and resized in place while keeping its type and levels. Setting
        /// LocationCurve.Curve changes the model, which Revit only allows inside an open
        /// Transaction. Every path that does not throw returns true.
        /// </summary>
        public static bool ResetLineWall(Autodesk.Revit.ApplicationServices.Application app, Document doc, Wall wall, XYZ ptStart, XYZ ptEnd)
        {
            Autodesk.Revit.DB.Line newline = app.Create.NewLineBound(ptStart,ptEnd);
            LocationCurve loca = wall.Location as LocationCurve;
            loca.Curve = newline;
            return true;
        }
    }

    /// <summary>
    /// Helpers for point-based family instances such as doors and windows; insert points are in
    /// feet and widths in mm.
    /// </summary>
    public class DoorWinAssistFunc
    {
        public static XYZ GetInsertPt(FamilyInstance instance)
        {
            LocationPoint lp = instance.Location as LocationPoint;
            return lp.Point;
        }

        public static double GetDoorWinWidth(FamilyInstance instance)
        {
            double width = 0;
            FamilySymbol symbol = instance.Symbol;
            // GENERIC_WIDTH is read from the family type, not the instance, and converted to mm; 3
            // ft gives 914.4 mm.
            width = AssistFunc.feetToMM(symbol.get_Parameter(BuiltInParameter.GENERIC_WIDTH).AsDouble());
            return width;
        }

        /// <summary>
        /// Returns one edge point of an opening on its host wall, at the height of the wall's start
        /// point: index 0 and index 1 select the two ends, each half the opening width from the
        /// insert point along the wall. A wall that is neither straight nor arc gives null, and so
        /// does any index other than 0 or 1 on a straight wall.
        /// </summary>
        public static XYZ GetBoundPt(FamilyInstance instance,Wall host,int index)
        {
            LocationPoint lp = instance.Location as LocationPoint;
            XYZ ptloc = lp.Point;//门窗的插入位置
            XYZ ptBound = null;
            if (WallAssistFunc.GetWallCurveType(host) == WallCurveType.eLineWall)
            {
                XYZ ptstart = WallAssistFunc.GetStartPt(host);
                XYZ ptlocz = new XYZ(ptloc.X, ptloc.Y, ptstart.Z);
                // Both points share the wall start's Z, so the direction has no vertical part; it
                // points from the wall start toward the opening, so index 0 moves away from the
                // start and index 1 back toward it.
                XYZ ptdir = (ptlocz-ptstart).Normalize();
                if(index==0)
                {
                    ptBound = ptlocz + ptdir * AssistFunc.mmToFeet(GetDoorWinWidth(instance) / 2);
                }
                else if(index==1)
                {
                    ptBound = ptlocz - ptdir * AssistFunc.mmToFeet(GetDoorWinWidth(instance) / 2);
                }
            }
            else if (WallAssistFunc.GetWallCurveType(host) == WallCurveType.eArcWall)
            {
                LocationCurve lc = host.Location as LocationCurve;
                Arc arc = lc.Curve as Arc;
                // Half the width divided by the radius is the angle that sweeps that arc length: a
                // 900 mm opening on a 10 ft radius gives 450 mm = 1.476 ft and 0.1476 rad. Index 0
                // rotates by +angle about the arc normal, any other index by -angle.
                double angle = AssistFunc.mmToFeet(GetDoorWinWidth(instance) / 2) / arc.Radius;
                angle = index == 0 ? angle : -angle;
                Transform transform = Transform.get_Rotation(arc.Center, arc.Normal, angle);
                XYZ ptz = new XYZ(ptloc.X, ptloc.Y, WallAssistFunc.GetStartPt(host).Z);
                ptBound = transform.OfPoint(ptz);
            }
            return ptBound;
        }
    }

    public class AxisAssistFunc
    {
        /// <summary>
        /// Gathers single grids and multi-segment grids of the active document into one list,
        /// single grids first. A new collector is made for the second class because OfClass narrows
        /// the collector it is called on, and reusing it would combine both class filters.
        /// </summary>
        public static List<Element> GetAllAxis(UIApplication uiApp)
        {
            List < Element > results = new List<Element>();
            FilteredElementCollector collector = new FilteredElementCollector(uiApp.ActiveUIDocument.Document);
            var eles1 = collector.OfClass(typeof(Grid)).ToElements();
            foreach(Element ele in eles1)
            {
                Grid grid = ele as Grid;
                if(grid!=null)
                {
                    results.Add(grid);
                }
            }

            collector = new FilteredElementCollector(uiApp.ActiveUIDocument.Document);
            var eles2 = collector.OfClass(typeof(MultiSegmentGrid)).ToElements();
            foreach(Element ele in eles2)
            {
                MultiSegmentGrid grid = ele as MultiSegmentGrid;
                if(grid!=null)
                {
                    results.Add(grid);
                }
            }

            return results;
        }

        /// <summary>
        /// Lists the grids whose curve passes within 1e-6 ft of ptLoc. Curves are tested without
        /// extension, so a point on a grid line's extension beyond its end does not match. A
        /// multi-segment grid is tested segment by segment and is added once for each segment that
        /// meets the point, so it can appear more than once when ptLoc lies on a joint.
        /// </summary>
        public static List<Element> GetAxisByPoint(UIApplication uiApp, XYZ ptLoc)
        {
            List<Element> axisByPoint = new List<Element>();
            List<Element> allAxis = GetAllAxis(uiApp);
            foreach (Element ele in allAxis)
            {
                Grid grid = ele as Grid;
                if (grid != null)
                {
                    Curve curve = grid.Curve;
                    XYZ ptmatch = CurveAssistFunc.GetClosestPointTo(uiApp, curve, ptLoc, false);
                    // Null means the foot of the perpendicular fell outside the bounded grid
                    // curve.
                    if(ptmatch==null)
                    {
                        continue;
                    }
                    if(ptmatch.DistanceTo(ptLoc)<1e-6)
                    {
                        axisByPoint.Add(grid);
                    }
                }

                MultiSegmentGrid mgrid = ele as MultiSegmentGrid;
                if(mgrid!=null)
                {
                    // Segments come in chained order from GetLocationCurves.
                    List<Curve> curves = GetLocationCurves(uiApp, uiApp.ActiveUIDocument.Document, mgrid);
                    foreach(Curve curv in curves)
                    {
                        XYZ ptmatch = CurveAssistFunc.GetClosestPointTo(uiApp, curv, ptLoc, false);
                        if (ptmatch != null && ptmatch.DistanceTo(ptLoc) < 1e-6)
                        {
                            axisByPoint.Add(mgrid);
                        }
                    }
                    
                }
            }
            return axisByPoint;
        }

        /// <summary>
        /// 获取当前文档下的轴线的所有的轴号
        /// </summary>
        /// <returns></returns>
        public static List<string> GetAllAxisLables(Autodesk.Revit.DB.Document doc)
        {
            // Only Grid elements are read here; each DATUM_TEXT value is added as read, so
            // repeated labels stay repeated.
            List < string > allAxis = new List<string>();

            FilteredElementCollector collector = new FilteredElementCollector(doc);
            var eles = collector.OfClass(typeof(Grid)).ToElements();
            foreach (Element ele in eles)
            {
                string name = ele.get_Parameter(BuiltInParameter.DATUM_TEXT).AsString();
                allAxis.Add(name);
            }

            return allAxis;
        }

        /// <summary>
        /// Separate running maxima are kept for one-character labels (marAlpha) and for the last
        /// character of longer labels (mulAlpha). A longer label with a letter last outranks every
        /// one-character label, in whatever order they come, so "AA" and "B" give "AB". With an
        /// empty list the result is "A".
        /// </summary>
        public static string GetLargestAlpha(List<string> arLables)
        {
            string alpha = "A";
            int marAlpha = -1;
            int mulAlpha = -1;
            foreach(string lable in arLables)
            {
                if(lable.Length>1)
                {
                    string a = lable.Substring(0,lable.Length-1);
                    string b = lable.Substring(lable.Length-1);
                    int r = canLable.IndexOf(b);
                    if(r>mulAlpha)
                    {
                        mulAlpha = r;
                        // Length - 3 is the index of Y, the last letter before the '-' and '_'
                        // entries, so a label ending in Y steps to AA on its prefix: "AY" gives
                        // "AAA".
                        if (r == canLable.Length - 3)
                        {
                            alpha = "AA";
                        }
                        else
                        {
                            // Otherwise the next letter follows, "AB" giving "AC"; a last
                            // character not in canLable has index -1 and never beats the starting
                            // maximum.
                            alpha = canLable.Substring(mulAlpha + 1, 1);
                        }
                        alpha = a + alpha;
                    }
                }
                else
                {
                    int r = canLable.IndexOf(lable);
                    // One-character labels count only while no longer label has been accepted;
                    // ["C", "D"] gives "E".
                    if (r > marAlpha && mulAlpha < 0)
                    {
                        marAlpha = r;
                        if (r == canLable.Length - 3)
                        {
                            alpha = "AA";
                        }
                        else
                        {
                            alpha = canLable.Substring(marAlpha + 1, 1);
                        }
                    }
                }
            }
            return alpha;
        }

        /// <summary>
        /// Returns one past the largest positive integer label; labels that do not parse, and zero
        /// or negative numbers, are ignored, so ["3", "A", "12"] gives 13 and an empty list gives
        /// 1.
        /// </summary>
        public static int GetLargestNumber(List<string> arLables)
        {
            int bigNum = 0;
            foreach(string lable in arLables)
            {
                int n = 0;
                bool t = int.TryParse(lable, out n);
                if (t && n > bigNum)
                {
                    bigNum = n;
                }
            }
            return bigNum + 1;
        }

        public static int GetAlphaIndex(string alpha)
        {
            // Text not found in canLable gives -1.
            return canLable.IndexOf(alpha);
        }

        /// <summary>
        /// The prefix runs through the first '-' or '_'; when both occur, the '_' result replaces
        /// the '-' one. "1-A" gives "1-", and "B" gives an empty prefix.
        /// </summary>
        public static string GetPreLable(string srcLable)
        {
            string prelable = "";
            if (srcLable.Contains("-"))
            {
                int n=srcLable.IndexOf('-');
                prelable = srcLable.Substring(0, n + 1);
            }
            if (srcLable.Contains("_"))
            {
                int n = srcLable.IndexOf('_');
                prelable = srcLable.Substring(0,n+1);
            }
            return prelable;
        }

        /// <summary>
        /// Mirrors GetPreLable: the text after the first '-' or, when present, the first '_'; "1-A"
        /// gives "A", and a label with neither is returned whole.
        /// </summary>
        public static string GetRealLable(string srcLable)
        {
            string realLable = srcLable;
            if(srcLable.Contains("-"))
            {
                int n = srcLable.IndexOf('-');
                realLable = srcLable.Substring(n+1);
            }
            if(srcLable.Contains("_"))
            {
                int n = srcLable.IndexOf('_');
                realLable = srcLable.Substring(n + 1);
            }
            return realLable;
        }

        /// <summary>
        /// Keeps the prefix and steps the rest as a number when it parses as an int, otherwise as
        /// letters: "1-9" gives "1-10" and "A-Y" gives "A-AA". When the letter part has no
        /// successor, str is null and the concatenation leaves just the prefix.
        /// </summary>
        public static string GetNextLable(string lable)
        {
            string pre = GetPreLable(lable);
            string str2 = GetRealLable(lable);
            string str = null;
            int num = 0;
            bool flag = int.TryParse(str2, out num);
            if (flag)
            {
                str = GetNextNumberLable(str2);
            }
            else
            {
                str = GetNextAlphaLable(str2);
            }
            str = pre + str;
            return str;
        }

        /// <summary>
        /// 获取下一个数字轴号
        /// </summary>
        /// <param name="lable"></param>
        /// <returns></returns>
        public static string GetNextNumberLable(string lable)
        {
            string str = null;
            int num = 0;
            // Unparsable text leaves num at 0, so the result is "1"; int.MaxValue wraps to
            // int.MinValue under C#'s default unchecked arithmetic.
            int.TryParse(lable, out num);
            num++;
            str = num.ToString();
            return str;
        }

        /// <summary>
        /// 获取下一个字母轴号
        /// </summary>
        /// <param name="lable"></param>
        /// <returns></returns>
        public static string GetNextAlphaLable(string lable)
        {
            string str = null;
            // A single letter steps to the next one in canLable and Y steps to "AA"; in longer
            // labels only the last character steps. An empty label, '-', '_' or any character not
            // in canLable returns null.
            if (lable.Length == 1)
            {
                int p = GetAlphaIndex(lable);
                if (p >= 0 && p < canLable.Length - 3)
                {
                    str = canLable.Substring(p + 1, 1);
                }
                else if (p == canLable.Length - 3)
                {
                    str = "AA";
                }
            }
            else if (lable.Length > 1)
            {
                string str3 = lable.Substring(0, lable.Length - 1);
                string str4 = lable.Substring(lable.Length - 1, 1);
                int m = GetAlphaIndex(str4);
                if (m >= 0 && m < canLable.Length - 3)
                {
                    str = str3 + canLable.Substring(m + 1, 1);
                }
                else if (m == canLable.Length - 3)
                {
                    str = str3 + "AA";
                }
            }
            return str;
        }

        /// <summary>
        /// Builds a CurveLoop from curves listed in order, flipping any curve whose end, rather
        /// than its start, meets the chain. The first curve keeps its direction only if its end
        /// touches the second curve; otherwise it is reversed so that its old start becomes the
        /// joint. A later curve touching the current joint at neither end is skipped and the joint
        /// stays put. Fewer than two curves give an empty loop.
        /// </summary>
        public static CurveLoop GetConCurvesLoop(UIApplication uiApp, List<Curve> arCurves)
        {
            CurveLoop loop = new CurveLoop();
            XYZ ptConnect = null;
            for (int i = 1; i < arCurves.Count; i++)
            {
                Curve curve = arCurves.ElementAt(i-1);
                XYZ ptStart0 = curve.get_EndPoint(0);
                XYZ ptEnd0 = curve.get_EndPoint(1);
                Curve curve1 = arCurves.ElementAt(i);
                XYZ ptStart1 = curve1.get_EndPoint(0);
                XYZ ptEnd1 = curve1.get_EndPoint(1);
                if (i == 1)
                {
                    if (GeoUtil.IsPointEqual(ptEnd0, ptStart1) || GeoUtil.IsPointEqual(ptEnd0, ptEnd1))
                    {
                        loop.Append(curve);
                        ptConnect = ptEnd0;
                    }
                    else
                    {
                        Curve curvereverse = CalculateReverseCurve(uiApp, curve);
                        loop.Append(curvereverse);
                        ptConnect = ptStart0;
                    }
                    
                }
                // Trace: (0,0)-(1,0) then (1,1)-(1,0): the first curve is kept with the joint at
                // (1,0); the second ends there, so it is reversed to (1,0)-(1,1) and the joint
                // moves to (1,1).
                if (GeoUtil.IsPointEqual(ptConnect,ptStart1))
                {
                    loop.Append(curve1);
                    ptConnect = ptEnd1;
                }
                else if (GeoUtil.IsPointEqual(ptConnect, ptEnd1))
                {
                    Curve curvereverse = CalculateReverseCurve(uiApp, curve1);
                    loop.Append(curvereverse);
                    ptConnect = ptStart1;
                }
            }
            return loop;
        }

        /// <summary>
        /// 通过多段轴网获取位置轴网，并且按照顺序排序
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        public static List<Curve> GetLocationCurves(UIApplication uiApp, Autodesk.Revit.DB.Document doc, MultiSegmentGrid grid)
        {
            // Same chaining as GetConCurvesLoop, applied to the segment grids in the order
            // GetGridIds returns them and collected into a list. A grid with a single segment
            // yields an empty list, because the loop starts at index 1.
            List < Curve > arCurve = new List<Curve>();
            ICollection<ElementId> eleids = grid.GetGridIds();
            XYZ ptConnect = null;
            for (int i = 1; i < eleids.Count; i++)
            {
                Element ele = RevitVersionFuncs.GetElement(doc, eleids.ElementAt(i - 1));
                Grid eachgrid = ele as Grid;
                Curve curvegrid = eachgrid.Curve;
                XYZ ptStart0 = curvegrid.get_EndPoint(0);
                XYZ ptEnd0 = curvegrid.get_EndPoint(1);
                Element ele1 = RevitVersionFuncs.GetElement(doc, eleids.ElementAt(i));
                Grid eachgrid1 = ele1 as Grid;
                Curve curvegrid1 = eachgrid1.Curve;
                XYZ ptStart1 = curvegrid1.get_EndPoint(0);
                XYZ ptEnd1 = curvegrid1.get_EndPoint(1);
                if (i == 1)
                {
                    if(GeoUtil.IsPointEqual(ptEnd0, ptStart1)||GeoUtil.IsPointEqual(ptEnd0, ptEnd1))
                    {
                        arCurve.Add(curvegrid);
                        ptConnect = ptEnd0;
                    }
                    else
                    {
                        Curve curvereverse = CalculateReverseCurve(uiApp, curvegrid);
                        arCurve.Add(curvereverse);
                        ptConnect = ptStart0;
                    }
                    
                }
                if (GeoUtil.IsPointEqual(ptConnect, ptStart1))
                {
                    arCurve.Add(curvegrid1);
                    ptConnect = ptEnd1;

                }
                else if (GeoUtil.IsPointEqual(ptConnect, ptEnd1))
                {
                    Curve curvereverse = CalculateReverseCurve(uiApp, curvegrid1);
                    arCurve.Add(curvereverse);
                    ptConnect = ptStart1;
                }
            }
            return arCurve;
        }

        /// <summary>
        /// 获取反向曲线
        /// </summary>
        /// <param name="curve"></param>
        /// <returns></returns>
        public static Curve CalculateReverseCurve(UIApplication uiApp, Curve curve)
        {
            Curve curveResult = null;
            // Exact type checks: a Line becomes a bound line with swapped endpoints and an Arc
            // becomes a three-point arc from its end to its start; any other curve type gives
            // null.
            if (curve.GetType() == typeof(Line))
            {
                Line line = curve as Line;
                curveResult = Line.get_Bound(line.get_EndPoint(1), line.get_EndPoint(0));
            }
            else if (curve.GetType() == typeof(Arc))
            {
                Arc arc = curve as Arc;
                XYZ ptCenter = arc.Center;
                XYZ ptStart = arc.get_EndPoint(0);
                XYZ ptEnd = arc.get_EndPoint(1);
                XYZ arcNormal = arc.Normal;
                // The midpoint fixes which side of the circle the new arc takes, since two
                // endpoints alone fit both the short and the long arc.
                XYZ ptMid = CalculatMidPoint(ptStart, ptEnd, ptCenter, arcNormal);
                curveResult = uiApp.Application.Create.NewArc(ptEnd, ptStart, ptMid);
            }
            return curveResult;
        }

        /// <summary>
        /// 计算弧线中点的坐标
        /// </summary>
        /// <param name="ptStart"></param>
        /// <param name="ptEnd"></param>
        /// <param name="ptCenter"></param>
        /// <param name="normal"></param>
        /// <returns></returns>
        public static XYZ CalculatMidPoint(XYZ ptStart, XYZ ptEnd, XYZ ptCenter, XYZ normal)
        {
            XYZ ptStartTemp;
            // Swapping the endpoints when the normal points down makes the sweep from ptStart to
            // ptEnd counterclockwise around +Z, which the angle arithmetic below relies on; all
            // angles are taken in the XY plane.
            if (normal.Z < 0)
            {
                ptStartTemp = ptStart;
                ptStart = ptEnd;
                ptEnd = ptStartTemp;
            }

            XYZ dir = ptStart - ptCenter;
            double radius = dir.GetLength();
            dir = dir.Normalize();
            // AngleOnPlaneTo returns angles in [0, 2π), counterclockwise about Z from +X.
            double startAngle = XYZ.BasisX.AngleOnPlaneTo(ptStart - ptCenter, XYZ.BasisZ);
            double endAngle = XYZ.BasisX.AngleOnPlaneTo(ptEnd - ptCenter, XYZ.BasisZ);
            // Subtracting 2π keeps the sweep positive across +X: a start of 270° and an end of 90°
            // become -90° and 90°, a 180° sweep.
            if (startAngle > endAngle)
            {
                startAngle = startAngle - Math.PI * 2;
            }
            // Half the sweep is applied as a rotation of the start direction: start 0° and end 90°
            // give 45°, so a unit-radius arc centred at the origin yields (0.707, 0.707, 0).
            double midAngle = (endAngle - startAngle) / 2;
            XYZ dirmid = RotateTo(dir, midAngle, XYZ.BasisZ).Normalize();
            return ptCenter + dirmid * radius;
        }

        /// <summary>
        /// 根据旋转矩阵转换点,根据矩阵乘法公式
        /// </summary>
        /// <param name="point">要变换的点</param>
        /// <param name="transform">变换矩阵</param>
        /// <returns></returns>
        public static XYZ TransformPoint(XYZ point, Transform transform)
        {
            // Applies the full affine transform: each basis column is scaled by the matching
            // coordinate of the point, then the origin is added. With the zero-origin rotations
            // from RotateTo, this turns a vector without shifting it.
            double a = point.X;
            double b = point.Y;
            double c = point.Z;
            XYZ basisX = transform.get_Basis(0);
            XYZ basisY = transform.get_Basis(1);
            XYZ basisZ = transform.get_Basis(2);
            XYZ origion = transform.Origin;
            double d = a * basisX.X + b * basisY.X + c * basisZ.X + origion.X;
            double e = a * basisX.Y + b * basisY.Y + c * basisZ.Y + origion.Y;
            double f = a * basisX.Z + b * basisY.Z + c * basisZ.Z + origion.Z;
            return new XYZ(d, e, f);
        }

        public static XYZ RotateTo(XYZ vector, double angle, XYZ axis)
        { //计算旋转矩阵

            // Rotation about an axis through the origin, turning by the right-hand rule about
            // axis.
            Transform rotation = Transform.get_Rotation(new XYZ(0, 0, 0), axis, angle);
            //点集合矩阵变换
            return TransformPoint(vector, rotation);
        }

        /// <summary>
        /// Ordered axis letters without I, O and Z; '-' and '_' sit after Y, so Length - 3 is Y's
        /// index, and stepping never produces them.
        /// </summary>
        private static string canLable = "ABCDEFGHJKLMNPQRSTUVWXY-_";
    }

    #region 枚举
    /// <summary>
    /// eError is -1, so eLineWall is 0 and eArcWall is 1.
    /// </summary>
    public enum WallCurveType
    {
        eError = -1,
        eLineWall,
        eArcWall
    }

    /// <summary>
    /// Here eError is 0, giving eLine 1 and eArc 2.
    /// </summary>
    public enum CurveType
    {
        eError = 0,
        eLine,
        eArc
    }

    /// <summary>
    /// Values run from 1 for eNotOverlap to 8 for OT_Intercross; None is an alias of OT_Independent
    /// (6), so the two compare equal.
    /// </summary>
    public enum OverlapType
    {
        eNotOverlap = 1,
        ePartOverlap,
        e1Cover2,
        e2Cover1,
        eOverlap,
        OT_Independent,
        OT_Contain,
        OT_Intercross,
        None = OT_Independent
    }
    #endregion
}

namespace Assist
{
    /// <summary>
    /// 通用辅助函数: unit and angle conversions, the install folder and the current view's level.
    /// </summary>
    public partial class AssistFunc
    {
        /// <summary>
        /// 毫米转英尺 (Revit internal units are feet).
        /// </summary>
        public static double mmToFeet(double value)
        {
            // 304.8 mm make one foot, so 1000 mm gives about 3.281 ft.
            return value / 304.8;
        }

        /// <summary>
        /// 英尺转毫米
        /// </summary>
        public static double feetToMM(double value)
        {
            return value * 304.8;
        }

        /// <summary>
        /// 把图片缩放到指定的宽高（预览框大小）
        /// </summary>
        public static System.Drawing.Bitmap ResizeImage(System.Drawing.Bitmap bmp, int newW, int newH)
        {
            // Stretches the whole source to exactly newW by newH, so the aspect ratio changes
            // unless the proportions match; the caller owns the returned bitmap and must dispose
            // it, and bmp is left as it was.
            System.Drawing.Bitmap result = new System.Drawing.Bitmap(newW, newH);
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(result))
            {
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.DrawImage(bmp, new System.Drawing.Rectangle(0, 0, newW, newH), new System.Drawing.Rectangle(0, 0, bmp.Width, bmp.Height), System.Drawing.GraphicsUnit.Pixel);
            }
            return result;
        }

        /// <summary>
        /// 角度转弧度
        /// </summary>
        public static double AngleToRadian(double angle)
        {
            // 90 gives π/2.
            return angle * Math.PI / 180.0;
        }

        /// <summary>
        /// 弧度转角度
        /// </summary>
        public static double RadianToAngle(double radian)
        {
            return radian * 180.0 / Math.PI;
        }

        public static bool IsOdd(int value)
        {
            // C#'s % keeps the dividend's sign, so -3 % 2 is -1 and negative odd values still
            // count as odd.
            return value % 2 != 0;
        }

        /// <summary>
        /// 程序安装目录: the parent of the binaries' folder, which holds Data\ and UserWork\.
        /// </summary>
        public static string GetAppRootPath()
        {
            return WelviVio.LIB.Product.InstallLocation;
        }

        /// <summary>
        /// 当前视图的标高
        /// </summary>
        public static Level GetCurrentViewLevel(Document doc)
        {
            return doc.ActiveView.GenLevel;
        }
    }

    public partial class CurveAssistFunc
    {
        /// <summary>
        /// 曲线上距离点最近的点. With extend the curve is taken as unbound; without it, a point whose
        /// foot falls outside the curve has no closest point and null is returned.
        /// </summary>
        public static XYZ GetClosestPointTo(UIApplication uiApp, Curve curve, XYZ pt, bool extend)
        {
            // The clone keeps the caller's curve bound; only the copy is made unbound for the
            // projection.
            Curve unbound = curve.Clone();
            unbound.MakeUnbound();
            IntersectionResult result = unbound.Project(pt);
            if (result == null)
            {
                return null;
            }
            // A bound curve accepts only a projection parameter inside its own range, so a point
            // beyond a grid line's end gives null unless extend is true; a curve that is already
            // unbound skips this check.
            if (!extend && curve.IsBound && !curve.IsInside(result.Parameter))
            {
                return null;
            }
            return result.XYZPoint;
        }
    }

    public partial class ArcAssistFunc
    {
        /// <summary>
        /// 圆弧是否为顺时针 (seen from above).
        /// </summary>
        public static bool IsClockwise(Arc arc)
        {
            // A normal with Z of 0, as on an arc in a vertical plane, counts as not clockwise.
            return arc.Normal.Z < 0;
        }
    }
}
