/*
 * Counts door and window family instances in a Revit document, either across every level or for
 * one level, and stores one DoorWinStatisticsResult per group in arResults. Each count collects
 * instances of one category on a level and groups them by a text key made of family name, symbol
 * height and width, and mark. It then splits that key apart again to fill each result. The public
 * entry points clear arResults first, and within a run doors are added before windows.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace CydaRio.DoorWinModule
{
    /// <summary>
    /// 门窗统计
    /// </summary>
    public class DoorWinStatistics
    {
        /// <summary>
        /// Filled by StatisticsByDoc or StatisticsByLevel and emptied at the start of either; door
        /// rows come before window rows.
        /// </summary>
        public List<DoorWinStatisticsResult> arResults = new List<DoorWinStatisticsResult>();

        #region constructor

        public DoorWinStatistics()
        {
           
        }

        #endregion

        #region methods

        /// <summary>
        /// 全楼统计
        /// </summary>
        /// <param name="doc"></param>
        public void StatisticsByDoc(Document doc)
        {
            // The per-level loops below append level by level in the order GetAllLevel returns, so
            // every door row comes before any window row.
            arResults.Clear();
            DoorStatistics(doc);
            WinStatistics(doc);
        }

      

        /// <summary>
        /// 按楼层统计
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="level"></param>
        public void StatisticsByLevel(Document doc, Level level)
        {
            arResults.Clear();
            DoorStatistics(doc, level);
            WinStatistics(doc, level);
        }
        /// <summary>
        /// 门按楼层统计
        /// </summary>
        /// <param name="doc"></param>
        private void DoorStatistics(Document doc)
        {
            // Reuses the single-level overload once per level, appending that level's door rows in
            // turn.
            List<Level> listLevel = global::Assist.AssistFunc.GetAllLevel(doc);
            foreach (Level level in listLevel)
            {
                DoorStatistics(doc, level);
            }
        }

        /// <summary>
        /// 窗按楼层统计
        /// </summary>
        /// <param name="doc"></param>
        private void WinStatistics(Document doc)
        {
            List<Level> listLevel = global::Assist.AssistFunc.GetAllLevel(doc);
            foreach (Level level in listLevel)
            {
                WinStatistics(doc, level);
            }
        }

        /// <summary>
        /// 根据标高统计门
        /// </summary>
        /// <param name="doc">文档</param>
        /// <param name="level">标高</param>
        /// <returns></returns>
        private void DoorStatistics(Document doc, Level level)
        {
            //按照族类型进行分组
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            //过滤器
            collector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_Doors);
            //按标高进行过滤
            ParameterValueProvider pvp = new ParameterValueProvider(new ElementId(BuiltInParameter.FAMILY_LEVEL_PARAM));
            // Keeps only instances whose family level parameter holds this level's id, so each
            // instance is counted under the level stored there.
            FilterElementIdRule rule = new FilterElementIdRule(pvp, new FilterNumericEquals(), level.Id);
            collector.WherePasses(new ElementParameterFilter(rule));
            var filteredDoors = collector;
            // Instances with equal keys share family, symbol size and mark; the size of each group
            // becomes its quantity.
            var groups = from door in filteredDoors
                         group door by GetGroupKey(door) into grp
                         select grp;
            foreach (var group in groups)
            {
                if (group != null)
                {
                    // The key is family|heightXwidth|mark. For "A|2100X900|M1" the name is "A",
                    // 900 (after 'X') is passed as width, 2100 (before 'X') as height, and "M1" as
                    // the number; the unit is a fixed string.
                    arResults.Add(new DoorWinStatisticsResult(group.Key.Split('|')[0], level.Name, Convert.ToDouble(group.Key.Split('|')[1].Split('X')[1]), Convert.ToDouble(group.Key.Split('|')[1].Split('X')[0]), group.Count(), "樘", group.Key.Split('|')[2]));
                }
            }


        }


        /// <summary>
        /// 根据标高统计窗
        /// </summary>
        /// <param name="doc">文档</param>
        /// <param name="level">标高</param>
        /// <returns></returns>
        private void WinStatistics(Document doc, Level level)
        {
            //按照族类型进行分组
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            //过滤器
            collector.OfClass(typeof(FamilyInstance)).OfCategory(BuiltInCategory.OST_Windows); ;
            //按标高进行过滤
            ParameterValueProvider pvp = new ParameterValueProvider(new ElementId(BuiltInParameter.FAMILY_LEVEL_PARAM));
            FilterElementIdRule rule = new FilterElementIdRule(pvp, new FilterNumericEquals(), level.Id);
            collector.WherePasses(new ElementParameterFilter(rule));
            var filteredWindows = collector;
            var groups = from door in filteredWindows
                         group door by GetGroupKey(door) into grp
                         select grp;
            foreach (var group in groups)
            {
                if (group != null)
                {
                    // Same key splitting as the door count, with the same fixed unit.
                    arResults.Add(new DoorWinStatisticsResult(group.Key.Split('|')[0],level.Name, Convert.ToDouble(group.Key.Split('|')[1].Split('X')[1]), Convert.ToDouble(group.Key.Split('|')[1].Split('X')[0]), group.Count(), "樘", group.Key.Split('|')[2]));
                }
            }

        }


        /// <summary>
        /// Builds the grouping key from family name, the symbol's DOOR_HEIGHT and DOOR_WIDTH
        /// values, and the instance mark; returns null when the instance has no mark parameter.
        /// </summary>
        private static string GetGroupKey(Element e)
        {
            Parameter p = (e as FamilyInstance).get_Parameter(BuiltInParameter.ALL_MODEL_MARK);
            if (p != null)
            {
                return (e as FamilyInstance).Symbol.Family.Name + "|" + Convert.ToDouble((e as FamilyInstance).Symbol.get_Parameter(BuiltInParameter.DOOR_HEIGHT).AsValueString()) + "X" + Convert.ToDouble((e as FamilyInstance).Symbol.get_Parameter(BuiltInParameter.DOOR_WIDTH).AsValueString()) + "|" + p.AsString();
            }
            else
            {
                return null;
            }
        }

        #endregion
    }

    /// <summary>
    /// One door or window statistics row, set only through the constructor, with sizes kept as
    /// doubles but exposed as text.
    /// </summary>
    public class DoorWinStatisticsResult
    {

        /// <summary>
        /// Maps each of nine labels to the name of a property of this class; filled once by the
        /// static constructor.
        /// </summary>
        public static Dictionary<string, string> dict = new Dictionary<string, string>();

        static DoorWinStatisticsResult()
        {
            dict.Add("族名", "Name");
            dict.Add("规格", "Type");
            dict.Add("宽度", "Width");
            dict.Add("高度", "Height");
            dict.Add("楼层", "Level");
            dict.Add("数量", "Quantity");
            dict.Add("单位", "Unit");
            dict.Add("备注", "Commit");
            dict.Add("编号", "Num");
         
        }

        #region properties

        private string mName;
        /// <summary>
        /// 名称：某某门、窗
        /// </summary>
        public string Name
        {
            get { return mName; }

        }

        /// <summary>
        /// 规格 widthXheight
        /// </summary>
        public string Type
        {
            get
            {
                // Width comes first here, so width 900 and height 2100 give "900X2100", the
                // reverse of the height-first grouping key.
                return this.mWidth.ToString() + "X" + this.mHeight.ToString();
            }
        }

        private double mHeight;
        /// <summary>
        /// 高度
        /// </summary>
        public string Height
        {
            get { return mHeight.ToString(); }
        }

        private double mWidth;
        /// <summary>
        /// 宽度
        /// </summary>
        public string Width
        {
            get { return mWidth.ToString(); }
        }

        private double mQuantity;
        /// <summary>
        /// 数量
        /// </summary>
        public double Quantity
        {
            get { return mQuantity; }

        }

        private string mUnit;
        /// <summary>
        /// 单位
        /// </summary>
        public string Unit
        {
            get { return mUnit; }

        }
        private string sCommit;

        public string Commit
        {
            get { return sCommit; }
        }

        private string mLevel;

        public string Level
        {
            get { return mLevel; }
        }

        private string mNum;

        public string Num
        {
            get { return mNum; }
        }


        #endregion

        #region constructor

        /// <summary>
        /// Width is taken before height; the count methods pass the part after 'X' as w and the
        /// part before as h.
        /// </summary>
        public DoorWinStatisticsResult(string name,string level,double w, double h, double quantity, string unit,string num)
        {
            mLevel = level;
            mName = name;
            mHeight = h;
            mWidth = w;
            mQuantity = quantity;
            mUnit = unit;
            mNum = num;
         
        }
        #endregion

        public override string ToString()
        {
            // Joins name, width-by-height size, quantity and unit with commas, e.g.
            // "A,900X2100,3," followed by the unit.
            return string.Format("{0},{1},{2},{3}", mName, this.Type, mQuantity, mUnit);
        }
    }



}
