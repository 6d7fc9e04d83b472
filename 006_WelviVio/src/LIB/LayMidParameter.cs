/*
 * Holds a grid layout as row and column counts, distances to the left, right, top and bottom
 * edges, and spacing between rows and between columns. Every property stores its value with no
 * checks, and all start at zero.
 */
using System;

namespace WelviVio.LIB
{
    public class LayMidParameter
    {
        private int rowCount;
        private int colCount;
        private double leftDistance;
        private double rightDistance;
        private double topDistance;
        private double bottomDistance;
        private double rowDistance;
        private double colDistance;
        /// <summary>
        /// An int code whose values are not interpreted anywhere in this class; it starts at 0 like
        /// every other field.
        /// </summary>
        private int type;

        public int Type
        {
            get { return type; }
            set { type = value; }
        }
        /// <summary>
        /// Counts are int while distances are double, so fractional counts cannot be stored.
        /// </summary>
        public int RowCount
        {
            get { return rowCount; }
            set { rowCount=value; }
        }

        public int ColCount
        {
            get { return colCount; }
            set { colCount=value; }
        }
        public double LeftDistance
        {
            get { return leftDistance; }
            set { leftDistance=value; }
        }

        public double RightDistance
        {
            get { return rightDistance; }
            set { rightDistance=value; }
        }

        public double TopDistance
        {
            get { return topDistance; }
            set { topDistance=value; }
        }

        public double BottomDistance
        {
            get { return bottomDistance; }
            set { bottomDistance=value; }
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
    }
}
