/*
 * Records, for one wall, its Id, its centerline and two boundary lines on the positive and
 * negative sides. It also keeps flags telling on which side an enclosing boundary was found;
 * outside code sets these flags, and they can only change from false to true. IsOutWall turns the
 * flags into an OutWallOrientations value, and GetOrientation uses that value and the boundary
 * lines to build the unit vector pointing to the outer side. Linked tells whether two walls share
 * a centerline endpoint. OutWallControler relies on GetOrientation for flip and offset directions
 * and on Linked to pair walls at corners.
 */
using System;
using Autodesk.Revit.DB;
using CydaRio.WallModule.Utils;

namespace CydaRio.WallModule.EditOutWall
{
    public class WallData
    {
        /// <summary>
        /// 正向边界线
        /// </summary>
        private EdgeInfo m_PositiveLine;

        /// <summary>
        /// 反向边界线
        /// </summary>
        private EdgeInfo m_NegativeLine;

        /// <summary>
        /// 中线
        /// </summary>
        private EdgeInfo m_CenterLine;

        /// <summary>
        /// 墙体Id
        /// </summary>
        private ElementId m_Id;

        /// <summary>
        /// 是否找到正向边界线
        /// </summary>
        private bool m_FindedPositive;

        /// <summary>
        /// 是否找到反向边界线
        /// </summary>
        private bool m_FindedNegative;

        /// <summary>
        /// 获取正向边界线
        /// </summary>
        public EdgeInfo PositiveLine
        {
            get
            {
                return m_PositiveLine;
            }
        }

        /// <summary>
        /// 获取反向边界线
        /// </summary>
        public EdgeInfo NegativeLine
        {
            get
            {
                return m_NegativeLine;
            }
        }

        /// <summary>
        /// 获取墙体中线
        /// </summary>
        public EdgeInfo CenterLine
        {
            get
            {
                return m_CenterLine;
            }
        }

        /// <summary>
        /// 获取墙体Id
        /// </summary>
        public ElementId Id
        {
            get
            {
                return m_Id;
            }
        }

        /// <summary>
        /// 是否找到正向边界线
        /// </summary>
        public bool FindedPositive
        {
            get
            {
                return m_FindedPositive;
            }
            set
            {
                // Assigning false is ignored, so once a side is marked as found it stays found for
                // the life of the object.
                if (value == true)
                {
                    this.m_FindedPositive = value;
                }
            }
        }

        /// <summary>
        /// 是否找到反向边界线
        /// </summary>
        public bool FindedNegative
        {
            get
            {
                return m_FindedNegative;
            }
            set
            {
                if (value == true)
                {
                    this.m_FindedNegative = value;
                }
            }
        }

        /// <summary>
        /// 拷贝构造函数
        /// </summary>
        /// <param name="rhs">用于复制的对象</param>
        public WallData(WallData rhs)
        {
            // Copies the lines, the Id and the found flags.
            this.m_PositiveLine = rhs.m_PositiveLine;
            this.m_NegativeLine = rhs.m_NegativeLine;
            this.m_CenterLine = rhs.m_CenterLine;
            this.m_Id = rhs.m_Id;
            this.m_FindedPositive = rhs.m_FindedPositive;
            this.m_FindedNegative = rhs.m_FindedNegative;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="positiveLine">正向边界线</param>
        /// <param name="negativeLine">反向边界线</param>
        /// <param name="centerLine">墙体中线</param>
        /// <param name="id">墙体Id</param>
        public WallData(EdgeInfo positiveLine, EdgeInfo negativeLine, EdgeInfo centerLine, ElementId id)
        {
            // Both found flags start out false, so IsOutWall reports OWO_None until a setter marks
            // a side.
            this.m_PositiveLine = positiveLine;
            this.m_NegativeLine = negativeLine;
            this.m_CenterLine = centerLine;
            this.m_Id = id;
        }

        /// <summary>
        /// 判断墙体是否为外墙
        /// </summary>
        /// <param name="orientations">输出外墙朝向枚举</param>
        /// <returns>是否为外墙</returns>
        public bool IsOutWall(ref OutWallOrientations orientations)
        {
            // The two-sided case is tested first, so a wall with both flags never counts as outer;
            // only a single found side makes this return true.
            if (this.m_FindedNegative == true && this.m_FindedPositive == true)
            {
                // 两侧都有边界线，则不是外墙
                orientations = OutWallOrientations.OWO_Two_Sided;
                return false;
            }

            if (this.m_FindedPositive == true)
            {
                // 仅在正向找到边界线，说明外墙仅可朝向正向
                orientations = OutWallOrientations.OWO_Positive;
                return true;
            }

            if (this.m_FindedNegative == true)
            {
                // 仅在反向找到边界线，说明外墙仅可朝向反向
                orientations = OutWallOrientations.OWO_Negative;
                return true;
            }

            // 没找到任何边界线
            orientations = OutWallOrientations.OWO_None;
            return false;
        }

        /// <summary>
        /// 判断两个外墙是否同属于一个封闭区域
        /// 条件：两墙在一个封闭区域的边界线中的中线点相同
        /// </summary>
        /// <param name="wallData">用于比较的外墙对象</param>
        /// <returns>是否同属于一个封闭区域</returns>
        public bool Linked(WallData wallData)
        {
            // Any of the four endpoint pairings that match within the tolerance of IsAlmostEqualTo
            // counts as linked; the test is symmetric, so a.Linked(b) always equals b.Linked(a).
            if (CenterLine.StartPoint.IsAlmostEqualTo(wallData.CenterLine.StartPoint) == true)
            {
                return true;
            }

            if (CenterLine.StartPoint.IsAlmostEqualTo(wallData.CenterLine.EndPoint) == true)
            {
                return true;
            }

            if (CenterLine.EndPoint.IsAlmostEqualTo(wallData.CenterLine.StartPoint) == true)
            {
                return true;
            }

            if (CenterLine.EndPoint.IsAlmostEqualTo(wallData.CenterLine.EndPoint) == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 获取墙体朝向
        /// </summary>
        /// <param name="orientation">输出的墙体朝向向量</param>
        /// <returns>是否是外墙</returns>
        public bool GetOrientation(ref XYZ orientation)
        {
            OutWallOrientations owo = OutWallOrientations.OWO_None;
            // When the wall is not an outer wall, false is returned and orientation is left as the
            // caller passed it.
            if (IsOutWall(ref owo) == false)
            {
                return false;
            }

            // 是弧墙
            if (m_PositiveLine.IsArc)
            {
                // z轴正方向
                XYZ direction = XYZ.BasisZ;

                // 圆弧凸度小于0，从起点至终点的方向沿顺时针圆弧运动
                if (Geometry.LessThan(m_PositiveLine.Bulge, 0.0))
                {
                    direction = -direction;
                }

                // 计算中心点
                XYZ center = null;
                // The center and direction come from the positive arc alone and are reused for the
                // midpoint of the negative arc.
                Geometry.GetCenterWithBulge(m_PositiveLine.StartPoint, m_PositiveLine.EndPoint, m_PositiveLine.Bulge, ref center);

                // 计算正向圆弧中点坐标
                XYZ pt1 = Geometry.CalculatMidPoint(m_PositiveLine.StartPoint, m_PositiveLine.EndPoint, center, direction);

                // 计算反向圆弧中点坐标
                XYZ pt2 = Geometry.CalculatMidPoint(m_NegativeLine.StartPoint, m_NegativeLine.EndPoint, center, direction);

                // 说明只在正向找到边界
                if (m_FindedPositive)
                {
                    // The vector points from the side where the boundary was found toward the
                    // other side, so the outer side is the one that has no found boundary.
                    orientation = (pt2 - pt1).Normalize();
                }

                // 说明只在反向找到边界
                else if (m_FindedNegative)
                {
                    orientation = (pt1 - pt2).Normalize();
                }
            }

            // 是直线墙
            else
            {
                // 说明只在正向找到边界
                if (m_FindedPositive)
                {
                    // Straight walls use the start points of the two lines; for example, positive
                    // start (0,0,0) and negative start (0,0.3,0) with only the positive side found
                    // give (0,1,0).
                    orientation = (m_NegativeLine.StartPoint - m_PositiveLine.StartPoint).Normalize();
                }

                // 说明只在反向找到边界
                if (m_FindedNegative)
                {
                    // These are two separate ifs, but IsOutWall has already made sure only one
                    // flag is true, so only one of them assigns.
                    orientation = (m_PositiveLine.StartPoint - m_NegativeLine.StartPoint).Normalize();
                }
            }

            return true;
        }

        /// <summary>
        /// 外墙朝向
        /// </summary>
        public enum OutWallOrientations : uint
        {
            /// <summary>
            /// 无朝向
            /// </summary>
            OWO_None = 0,
            /// <summary>
            /// 正向
            /// </summary>
            OWO_Positive = 1,
            /// <summary>
            /// 反向
            /// </summary>
            OWO_Negative = 2,
            /// <summary>
            /// 双向，外墙不可能双向，但若不是外墙则为此
            /// </summary>
            OWO_Two_Sided = 3,
        };
    }
}
