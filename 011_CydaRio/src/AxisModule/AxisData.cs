/*
 * Holds the values a grid dialog collects, with one class for a rectangular grid and one for an
 * arc grid. Each class is a set of get/set properties over private fields, and its constructor
 * sets their defaults. Axis positions are passed as lists of AxisListItem, where each item pairs a
 * label number with a distance; there is one list per side of a rectangular grid and one per
 * direction of an arc grid. No property checks its input, so ranges, units and agreement between
 * the lists are left to the code that fills and reads these objects.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;

namespace CydaRio.AxisModule
{
    /// <summary>
    /// Settings for a rectangular grid: four side lists plus rotation, label numbering, dimension
    /// and extension options. The class never compares or syncs the four lists with each other.
    /// </summary>
    public class RectAxisDataFromDlg
    {
        private List<AxisListItem> m_arLeftData;  // 左侧轴号及轴线距离
        private List<AxisListItem> m_arRightData; // 右侧轴号及轴线距离
        private List<AxisListItem> m_arTopData;   // 上侧轴号及轴线距离
        private List<AxisListItem> m_arDownData;  // 下侧轴号及轴线距离

        private double m_dAngle;                  // 角度  单位度
        private string m_sGridType;               // 绘制轴网类型

        private Boolean m_bWithDim;               // 是否带有尺寸标记
        private string m_sDimType;                // 尺寸类型
        private int m_nXStyle;                    // 横轴号类型
        private string m_sXStart;                 // 横轴号起始值
        private Boolean m_bXReverse;              // 横轴号是否反向
        private int m_nYStyle;                    // 纵轴号类型
        private string m_sYStart;                 // 纵轴号起始值
        private Boolean m_bYReverse;               // 纵轴号是否反向
        private double m_dExtendX;                // 水平延长长度
        private double m_dExtendY;                // 垂直延长长度
        /// <summary>
        /// Horizontal labels default to style 0 starting at "A" and vertical labels to style 1
        /// starting at "1", with neither reversed. There are no dimensions, no rotation, and both
        /// extensions are 1000.0. The four lists start empty rather than null, so readers can
        /// iterate them before the dialog fills anything.
        /// </summary>
        public RectAxisDataFromDlg()
        {
            m_arLeftData = new List<AxisListItem>();
            m_arRightData = new List<AxisListItem>();
            m_arTopData = new List<AxisListItem>();
            m_arDownData = new List<AxisListItem>();
            m_dAngle = 0.0;
            m_sGridType = "";
            m_bWithDim = false;
            m_sDimType = "";
            m_nXStyle = 0;
            m_sXStart = "A";
            m_bXReverse = false;
            m_nYStyle = 1;
            m_sYStart = "1";
            m_bYReverse = false;
            m_dExtendX = 1000.0;
            m_dExtendY = 1000.0;
        }
        /// <summary>
        /// The setter keeps the given list reference without copying it, so later changes by the
        /// caller show up here. Assigning null makes LeftData null for every reader, and the same
        /// holds for the other three side lists.
        /// </summary>
        public List<AxisListItem> LeftData
        {
            get { return m_arLeftData; }
            set { m_arLeftData = value; }
        }
        public List<AxisListItem> RightData
        {
            get { return m_arRightData; }
            set { m_arRightData = value; }
        }
        public List<AxisListItem> TopData
        {
            get { return m_arTopData; }
            set { m_arTopData = value; }
        }
        public List<AxisListItem> DownData
        {
            get { return m_arDownData; }
            set { m_arDownData = value; }
        }
        /// <summary>
        /// No conversion happens here, so code that builds geometry from this value has to convert
        /// from degrees itself.
        /// </summary>
        public double Angle
        {
            get { return m_dAngle; }
            set { m_dAngle = value; }
        }
        public string GridType
        {
            get { return m_sGridType; }
            set { m_sGridType = value; }
        }
        public bool WithDim
        {
            get { return m_bWithDim; }
            set { m_bWithDim = value; }
        }
        public string DimType
        {
            get { return m_sDimType; }
            set { m_sDimType = value; }
        }
        /// <summary>
        /// XStyle and YStyle are plain ints whose meaning is set by the code that reads them. Their
        /// defaults, 0 for X and 1 for Y, are set alongside the start labels "A" and "1".
        /// </summary>
        public int XStyle
        {
            get { return m_nXStyle; }
            set { m_nXStyle = value; }
        }
        public string XStart
        {
            get { return m_sXStart; }
            set { m_sXStart = value; }
        }
        public bool XReverse
        {
            get { return m_bXReverse; }
            set { m_bXReverse = value; }
        }
        public int YStyle
        {
            get { return m_nYStyle; }
            set { m_nYStyle = value; }
        }
        public string YStart
        {
            get { return m_sYStart; }
            set { m_sYStart = value; }
        }
        public bool YReverse
        {
            get { return m_bYReverse; }
            set { m_bYReverse = value; }
        }
        public double ExtendX
        {
            get { return m_dExtendX; }
            set { m_dExtendX = value; }
        }
        public double ExtendY
        {
            get { return m_dExtendY; }
            set { m_dExtendY = value; }
        }

        /// <summary>
        /// These side flags are auto-properties that the constructor never assigns, so each starts
        /// false until the dialog sets it.
        /// </summary>
        public bool Up { get; set; }
        public bool Down { get; set; }
        public bool Left { get; set; }
        public bool Right { get; set; }
    }
    /// <summary>
    /// Settings for an arc grid: radial and angular label lists, inner radius, start angle and
    /// direction, label numbering, separate line and arc dimension types, and two extension
    /// lengths.
    /// </summary>
    public class ArcAxisDataFromDlg
    {
        private List<AxisListItem> m_arDistData;  // 径向轴号及轴线距离
        private List<AxisListItem> m_arAngleData; // 角度轴号及轴线角度
        private bool m_bSameAxis;                 // 是否绘制同轴弧线
        private bool m_bClockwise;                // 角度标注是否顺时针
        private double m_dStartAngle;             // 起始轴线标注角度
        private double m_dInnerRadius;            // 内环半径
        private string m_sGridType;               // 绘制轴网类型

        private Boolean m_bWithDim;               // 是否带有尺寸标记
        private string m_sLineDimType;            // 径向尺寸类型
        private string m_sArcDimType;             // 弧线尺寸类型
        private int m_nXStyle;                    // 径向轴号类型
        private string m_sXStart;                 // 径向轴号起始值
        private Boolean m_bXReverse;              // 径向轴号是否反向
        private int m_nYStyle;                    // 角度轴号类型
        private string m_sYStart;                 // 角度轴号起始值
        private Boolean m_bYReverse;              // 角度轴号是否反向
        private double m_dExtendL;                // 径向延长长度
        private double m_dExtendA;                // 角度延长长度

        /// <summary>
        /// Label defaults match the rectangular form. Inner radius starts at 3300.0, both
        /// extensions at 1000.0, and start angle at 0.0, with Clockwise false; both lists start
        /// empty.
        /// </summary>
        public ArcAxisDataFromDlg()
        {
            m_arDistData = new List<AxisListItem>();
            m_arAngleData = new List<AxisListItem>();
            m_bSameAxis = false;
            m_bClockwise = false;
            m_dStartAngle = 0.0;
            m_dInnerRadius = 3300.0;
            m_sGridType = "";

            m_bWithDim = false;
            m_sLineDimType = "";
            m_sArcDimType = "";
            m_nXStyle = 0;
            m_sXStart = "A";
            m_bXReverse = false;
            m_nYStyle = 1;
            m_sYStart = "1";
            m_bYReverse = false;
            m_dExtendL = 1000.0;
            m_dExtendA = 1000.0;
        }
        /// <summary>
        /// As with the rectangular lists, both setters keep the caller's reference, not a copy.
        /// </summary>
        public List<AxisListItem> DistData
        {
            get { return m_arDistData; }
            set { m_arDistData = value; }
        }
        public List<AxisListItem> AngleData
        {
            get { return m_arAngleData; }
            set { m_arAngleData = value; }
        }
        public bool SameAxis
        {
            get { return m_bSameAxis; }
            set { m_bSameAxis = value; }
        }
        public bool Clockwise
        {
            get { return m_bClockwise; }
            set { m_bClockwise = value; }
        }
        /// <summary>
        /// StartAngle and InnerRadius are stored unchecked, so negative or zero values pass
        /// straight through to whatever builds the arcs.
        /// </summary>
        public double StartAngle
        {
            get { return m_dStartAngle; }
            set { m_dStartAngle = value; }
        }
        public double InnerRadius
        {
            get { return m_dInnerRadius; }
            set { m_dInnerRadius = value; }
        }
        public string GridType
        {
            get { return m_sGridType; }
            set { m_sGridType = value; }
        }
        public bool WithDim
        {
            get { return m_bWithDim; }
            set { m_bWithDim = value; }
        }
        public string LineDimType
        {
            get { return m_sLineDimType; }
            set { m_sLineDimType = value; }
        }
        public string ArcDimType
        {
            get { return m_sArcDimType; }
            set { m_sArcDimType = value; }
        }
        public int XStyle
        {
            get { return m_nXStyle; }
            set { m_nXStyle = value; }
        }
        public string XStart
        {
            get { return m_sXStart; }
            set { m_sXStart = value; }
        }
        public bool XReverse
        {
            get { return m_bXReverse; }
            set { m_bXReverse = value; }
        }
        public int YStyle
        {
            get { return m_nYStyle; }
            set { m_nYStyle = value; }
        }
        public string YStart
        {
            get { return m_sYStart; }
            set { m_sYStart = value; }
        }
        public bool YReverse
        {
            get { return m_bYReverse; }
            set { m_bYReverse = value; }
        }
        public double ExtendL
        {
            get { return m_dExtendL; }
            set { m_dExtendL = value; }
        }
        public double ExtendA
        {
            get { return m_dExtendA; }
            set { m_dExtendA = value; }
        }

        /// <summary>
        /// As in the rectangular class, these four flags start false.
        /// </summary>
        public bool Up { get; set; }
        public bool Down { get; set; }
        public bool Left { get; set; }
        public bool Right { get; set; }
    }
    /// <summary>
    /// One entry of a grid list, where Number is the label index and Dist is the spacing value. The
    /// parameterless constructor gives 0 and 0.0, and the two-argument constructor stores both
    /// values as given, without validation.
    /// </summary>
    public class AxisListItem
    {
        private int m_nNumber;     // 轴号编号
        private double m_dDist;    // 轴间距离

        public AxisListItem()
        {
            m_nNumber = 0;
            m_dDist = 0.0;
        }
        public AxisListItem(int number, double dist)
        {
            m_nNumber = number;
            m_dDist = dist;
        }
        public int Number
        {
            get { return m_nNumber; }
            set { m_nNumber = value; }
        }
        public double Dist
        {
            get { return m_dDist; }
            set { m_dDist = value; }
        }
    }
}
