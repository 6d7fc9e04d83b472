/*
 * Holds sprinkler placement settings: offset, radius, row and column spacing, two flags and a
 * Danger string. Properties store whatever they are given, with no validation.
 */
using System;

namespace WelviVio.LIB
{
    /// <summary>
    /// 消防喷淋风口参数
    /// </summary>
    public class SprinklersParam
    {
        private double offSet;
        /// <summary>
        /// Starts at 0 here, while LayAreaParameter.Radius starts at 2, so the two do not share a
        /// default.
        /// </summary>
        private double radius;
        private bool tag;
        private bool range;
        private double rowDistance;
        private double colDistance;
        /// <summary>
        /// Starts empty rather than null, as in LayAreaParameter.
        /// </summary>
        private string danger = "";

        public string Danger
        {
            get { return danger; }
            set { danger=value; }
        }
        public double RowDistance
        {
            get { return rowDistance; }
            set { rowDistance=value; }
        }

        public double ColDistance
        {
            get { return colDistance; }
            set { colDistance=value; }
        }
        public double OffSet
        {
            get { return offSet; }
            set { offSet = value; }
        }
        public double Radius
        {
            get { return radius; }
            set { radius = value; }
        }
        public bool Tag
        {
            get { return tag; }
            set { tag = value; }
        }
        public bool Range
        {
            get { return range; }
            set { range = value; }
        }
    }
}
