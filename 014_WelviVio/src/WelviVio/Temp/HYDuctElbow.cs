/*
 * Models a duct elbow fitting. It stores the bend angle in radians, a curvature and whether the
 * bend is horizontal. It builds a cached display label from the inlet section's shape and the
 * angle in degrees. It computes a local loss coefficient with a round or a rectangular formula,
 * chosen by IsRound.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
namespace WelviVio.Temp
{
    /// <summary>
    /// 风管弯头
    /// </summary>
    public class HYDuctElbow : HYDuctFitting
    {
        /// <summary>
        /// 是否水平，平弯或竖弯
        /// </summary>
        public bool IsHorizontal { get; set; }
        public HYDuctElbow()
            : base()
        {
            Name = "弯头";
            Angle = 0.0;
            m_ShowString = String.Empty;
            Curvature = 1.0;
            IsHorizontal = true;
        }
        string m_ShowString = String.Empty;
        public override string ShowString
        {
            get
            {
                if (String.IsNullOrEmpty(m_ShowString))
                {

                    // The label is built on first read and then cached, so later changes to Angle
                    // or the inlet section do not refresh it; the cast throws if InPort is not an
                    // HYDuctSpecification.
                    m_ShowString = ((HYDuctSpecification)InPort).ShapeString + String.Format("{0:F0}°弯头", GeUtils.RToD(Angle));
                }
                return m_ShowString;
            }
        }
        /// <summary>
        /// 弯头角度
        /// </summary>
        public Double Angle { get; set; }
        /// <summary>
        /// 曲率
        /// </summary>
        public Double Curvature { get; set; }
        public override void CalCoefficient()
        {
            Coefficient = 0.0;
            if (IsRound)
            {
                // Both formulas receive the supplement of Angle: an Angle of π/2 passes π/2, and
                // an Angle of π/3 passes 2π/3.
                Coefficient = Hydrokinetics.SyphonDragLocalIndexRound(Math.PI - Angle, Curvature);
            }
            else
            {
                Double factor = InPort.Factor;
                // The rectangular formula takes the reciprocal of the inlet's Factor, computed in
                // double arithmetic, so a zero Factor yields infinity.
                Coefficient = Hydrokinetics.SyphonCLR_Rectangle(Math.PI - Angle, 1 / factor, Curvature);
            }
            CoefficientShowString = Name;
        }

        public override void Cal(HYSystemOption option)
        {
            base.Cal(option);
        }
    }
}
