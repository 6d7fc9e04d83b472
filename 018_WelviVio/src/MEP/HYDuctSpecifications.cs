/*
 * A sorted set of duct specifications, ordered ascending by size, that can be filled from a data
 * reader or XML and queried for fitting sizes. The GetMatch methods copy matching entries into a
 * new set. SelectSectionByVelocity picks the size whose velocity is nearest a target.
 * FilterRectangularSpecs chains shape, aspect-ratio and height filters into main and branch
 * candidate lists, throwing as soon as a step leaves nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Xml.Linq;

namespace WelviVio.MEP
{
    /// <summary>
    /// 矩形风管断面的集合
    /// 该拓展类用以对HYDuctSpecification的集合进行管理与查询
    /// </summary>
    public class HYDuctSpecifications : SortedSet<HYDuctSpecification>
    {
        #region constractors
        public HYDuctSpecifications() : base() { }

        /// <summary>
        /// Entries of equal size collapse to one, because the set compares by size alone.
        /// </summary>
        public HYDuctSpecifications(IEnumerable<HYDuctSpecification> source)
            : base(source) { }
        #endregion
        #region function
        /// <summary>
        /// 获取断面组的所有宽度
        /// </summary>
        /// <param name="widths">返回的宽度</param>
        public void GetAllWidth(out SortedSet<int> widths)
        {
            widths = new SortedSet<int>();
            foreach (var spec in this)
            {
                // Widths are cast to int before being added, so 800.0 and 800.4 both yield a
                // single 800.
                widths.Add((int)spec.Size.Width);
            }
        }

        /// <summary>
        /// 获取断面组的所有高度
        /// </summary>
        /// <param name="heights"> 返回的高度</param>
        public void GetAllHeight(out SortedSet<int> heights)
        {
            heights = new SortedSet<int>();
            foreach (var spec in this)
            {
                heights.Add((int)spec.Size.Height);
            }
        }

        /// <summary>
        /// 根据深宽比获取条件匹配的管径列表
        /// </summary>
        /// <param name="rectFactor">深宽比</param>
        /// <param name="rectFactorDeviation">深宽比偏差</param>
        /// <returns></returns>
        public HYDuctSpecifications GetMatchSpecificationsByFactor(double rectFactor = 4.0, double rectFactorDeviation = 1.0)
        {
            // The tolerance is 0.5 plus the deviation, so with the defaults 4.0 and 1.0 a Factor
            // strictly between 2.5 and 5.5 passes.
            var specs = from sec in this
                        where Math.Abs(sec.Size.Factor - rectFactor) < 0.5 + rectFactorDeviation
                        orderby sec descending
                        select sec;

            if (specs == null) return null;

            return new HYDuctSpecifications(specs);
        }

        /// <summary>
        /// 根据宽度获取条件匹配的管径列表
        /// </summary>
        /// <param name="widthRange">宽度的条件</param>
        /// <returns></returns>
        public HYDuctSpecifications GetMatchSpecificationsByWidth(HYRange widthRange)
        {
            // Keeps specs whose width makes widthRange.Test return 0.
            return new HYDuctSpecifications(from sec in this
                                            where widthRange.Test(sec.Size.Width) == 0
                                            select sec);

        }

        /// <summary>
        /// 根据高度获取符合条件的管径
        /// </summary>
        /// <param name="heightRange">断面的高度</param>
        /// <returns></returns>
        public HYDuctSpecifications GetMatchSpecificationsByHeight(HYRange heightRange)
        {
            return new HYDuctSpecifications(from sec in this
                                            where heightRange.Test(sec.Size.Height) == 0
                                            select sec);
        }

        /// <summary>
        /// 根据流速选择最匹配的尺寸, 如果管径流速大于期望流速则取更大的尺寸，如果管径流速小于期望流速则取较小尺寸
        /// </summary>
        /// <param name="flow"></param>
        /// <param name="designVelocity"></param>
        /// <returns></returns>
        public HYDuctSpecification SelectSectionByVelocity(double flow, double designVelocity)
        {
            // Keeps the spec whose velocity lies nearest designVelocity, e.g. velocities 6.2, 4.9
            // and 3.8 against 5.0 give the 4.9 one. On ties the earlier, smaller size wins because
            // the test is strict. An empty set returns Max, which is then the default value.
            var dif = double.MaxValue;
            var sec = Max;
            foreach (var ks in this)
            {
                var v = ks.Size.GetVelocity(flow);
                var d = Math.Abs(v - designVelocity);
                if (dif > d)
                {
                    dif = d;
                    sec = ks;
                }
            }
            return sec;
        }

        public void Load(IDataReader reader)
        {
            // Replaces the whole contents. Rows whose size is not IsValid are skipped, and rows
            // equal in size to one already loaded are dropped.
            this.Clear();
            while (reader.Read())
            {
                var sec = HYDuctSpecification.FromDataReader(reader);
                if (sec.Size.IsValid)
                    Add(sec);
            }
        }

        public void WriteXml(XElement xe)
        {
            XElement xeSpec;
            foreach (var spec in this)
            {
                // One Specification child per entry, in ascending size order.
                xeSpec = new XElement("Specification");
                spec.WriteXml(xeSpec);
                xe.Add(xeSpec);
            }
        }

        public void ReadXml(XElement xe)
        {
            // Existing entries are cleared before the elements are read.
            Clear();
            foreach (var xeSpec in xe.Elements("Specification"))
            {
                HYDuctSpecification spec = new HYDuctSpecification();
                spec.ReadXml(xeSpec);
                this.Add(spec);
            }
        }


        /// <summary>
        /// Returns true or throws; it never returns false. Main and side candidates are filtered
        /// separately from the same shape and factor result. The queries are deferred, so each
        /// Count() re-runs them, and the outputs still reflect later changes to this set when
        /// enumerated.
        /// </summary>
        public bool FilterRectangularSpecs(HYDuctSystemOption Option, out IEnumerable<HYDuctSpecification> mainSize, out IEnumerable<HYDuctSpecification> sideSize)
        {
            //获取矩形风管管径的集合
            var specGroup = from sec in this
                            where sec.Size.Shape == HYTubeShape.Rectangular
                            select sec;

            if (specGroup == null || specGroup.Count() == 0)
                throw new Exception("没有矩形风管数据，请首先设置风管管径！");

            IEnumerable<HYDuctSpecification> spec;
            //根据深宽比对管径进行过滤
            if (Option.RectRactorEnable)
            {
                //取得深宽比符合要求的管径
                spec = GetMatchByFactor(specGroup, Option.RectFactor, Option.RectFactorDeviation);
            }
            else spec = specGroup;

            // Reached with the unfiltered rectangular group when the factor filter is off.
            if (spec == null || spec.Count() == 0)
                throw new Exception("宽高比设置不合理，过滤不到管径。请重新设置。");

            mainSize = spec;
            //计算主管管径
            if (Option.MainRangeEnable)
            {
                //根据高度范围过滤
                mainSize = GetMatchByHeight(spec, Option.MainRange);
            }
            if (mainSize == null || mainSize.Count() == 0)
                throw new Exception("主管高度范围设置不合理，过滤不到管径，请重新设置。");

            sideSize = spec;
            if (Option.SideRangeEnable)
            {
                //根据高度范围过滤
                sideSize = GetMatchByHeight(spec, Option.SideRange);
            }
            if (sideSize == null || sideSize.Count() == 0)
                throw new Exception("支管高度范围设置不合理，过滤不到管径，请重新设置。");
            return true;
        }

        private IEnumerable<HYDuctSpecification> GetMatchByFactor(IEnumerable<HYDuctSpecification> source, double factor, double factorDeviation)
        {
            // The descending orderby is kept here, so results come largest size first.
            return from sz in source
                   where Math.Abs(sz.Size.Factor - factor) < factorDeviation + 0.5
                   orderby sz.Size descending
                   select sz;
        }

        private IEnumerable<HYDuctSpecification> GetMatchByHeight(IEnumerable<HYDuctSpecification> source, HYRange range)
        {
            // Test returning 0 marks a height inside the range; results come largest size first.
            return from sz in source
                   where range.Test(sz.Size.Height) == 0
                   orderby sz.Size descending
                   select sz;
        }
        #endregion
    }
}
