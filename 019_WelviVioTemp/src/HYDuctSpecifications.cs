/*
 * A sorted set of duct sections, ordered by the sections' own comparison, that rejects invalid
 * sections on Add. Its filters build new sets by shape factor, width range or height range.
 * SelectSectionByVelocity scans for the section whose velocity at a given flow is nearest a design
 * velocity. The set reads and writes itself as Specification child elements.
 */
namespace WelviVio.Temp {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    public class HYDuctSpecifications : SortedSet<HYDuctSpecification>, IHYXmlSerial {
        /// <summary>
        /// This hides SortedSet.Add rather than overriding it, so the IsValid check applies only to
        /// calls made through the HYDuctSpecifications type. UnionWith and calls through a base
        /// reference skip it. A section the comparer judges a duplicate is refused and returns
        /// false.
        /// </summary>
        public new bool Add(HYDuctSpecification item) {
            return item.IsValid && base.Add(item);
        }

        /// <summary>
        /// Distinct widths come out ascending because they are collected in a SortedSet&lt;int&gt;.
        /// </summary>
        public void GetAllWidth(out SortedSet<int> widths) {
            widths = new SortedSet<int>();

            foreach(HYDuctSpecification sec in this)
                widths.Add(sec.Width);
        }

        public void GetAllHeight(out SortedSet<int> heights) {
            heights = new SortedSet<int>();

            foreach(HYDuctSpecification sec in this)
                heights.Add(sec.Height);
        }

        public HYDuctSpecifications GetMatchSpecificationsByFactor(double rectFactor = 4.0, double rectFactorDeviation = 1.0) {
            // A section passes when its Factor lies strictly within 0.5 + rectFactorDeviation of
            // rectFactor. With the defaults 4.0 and 1.0, factors between 2.5 and 5.5 (exclusive)
            // are kept.
            var ductSpecifications = from sec in this
                                     where Math.Abs(sec.Factor - rectFactor) < 0.5 + rectFactorDeviation
                                     orderby sec descending
                                     select sec;

            if(ductSpecifications == null)
                return null;

            HYDuctSpecifications specifitions = new HYDuctSpecifications();
            specifitions.UnionWith(ductSpecifications);
            return specifitions;
        }

        /// <summary>
        /// Bounds follow Range.Contains, where a bound near zero is open. For example, Range(0,
        /// 1000) keeps every width up to 1000.
        /// </summary>
        public HYDuctSpecifications GetMatchSpecificationsByWidth(Range widthRange) {
            HYDuctSpecifications specifitions = new HYDuctSpecifications();
            specifitions.UnionWith(
                from sec in this
                where widthRange.Contains(sec.Width)
                select sec);
            return specifitions;
        }

        public HYDuctSpecifications GetMatchSpecificationsByHeight(Range heightRange) {
            HYDuctSpecifications specifitions = new HYDuctSpecifications();
            specifitions.UnionWith(
                from sec in this
                where heightRange.Contains(sec.Height)
                select sec);
            return specifitions;
        }
        /// <summary>
        /// Linear scan that returns null on an empty set. Only a strictly smaller deviation
        /// replaces the match, so on a tie the earlier section wins. Example: with a design
        /// velocity of 5, sections giving 4.2 and 5.6 choose the 5.6 one, because its deviation is
        /// 0.6 against 0.8.
        /// </summary>
        public HYDuctSpecification SelectSectionByVelocity(double flow, double designVelocity) {
            double deviation = double.MaxValue;
            HYDuctSpecification match = null;
            foreach(HYDuctSpecification sec in this) {
                double secVelocity = sec.GetVelocity( flow );
                double deviation2 = Math.Abs( secVelocity - designVelocity );
                if(deviation > deviation2) {
                    deviation = deviation2;
                    match = sec;
                }
            }
            return match;
        }

        public void WriteXml(XElement xe) {
            XElement xeSec;
            foreach(HYDuctSpecification sec in this) {
                xeSec = new XElement( "Specification" );
                sec.WriteXml( xeSec );
                xe.Add( xeSec );
            }
        }

        public void ReadXml(XElement xe) {
            // Clearing first makes a read replace the contents rather than merge into them.
            Clear();
            HYDuctSpecification sec;


            foreach(XElement xe1 in xe.Elements( "Specification" )) {
                // Sections go through the hiding Add, so invalid entries, or ones the comparer
                // treats as duplicates, are dropped without notice.
                sec = new HYDuctSpecification( HYShapeProfile.Rectangular,800,320 );
                sec.ReadXml( xe1 );
                Add( sec );
            }
        }
    }
}
