/*
 * Models a pipe elbow whose angle defaults to a right angle and whose curvature defaults to 1. Its
 * local loss coefficient comes from the turn angle and curvature, and its display label is built
 * from the angle in degrees.
 */
using System;
using WelviVio.LIB;

namespace WelviVio.Temp
{
    public class HYPipeElbow : HYPipeFitting
    {
        private string m_ShowString = string.Empty;

        public HYPipeElbow():base()
        {
            Name = "弯头";
            Angle = Math.PI / 2;
            m_ShowString = string.Empty;
            Curvature = 1;
        }

        public override string ShowString
        {
            get
            {
                // The label is built on the first read and then cached, so a later change to Angle
                // does not rebuild it.
                if (string.IsNullOrEmpty(m_ShowString))
                {
                    m_ShowString = string.Format("{0:F0}°弯头", GeUtils.RToD(Angle));
                }
                return m_ShowString;
            }
        }
        public double Angle
        { set; get; }
        public double Curvature
        { set; get; }
        public override void CalCoefficient()
        {
            // Passes π minus Angle, so the default π/2 gives π/2, and an Angle of π would give 0.
            Coefficient = Hydrokinetics.SyphonDragLocalIndexRound(Math.PI - Angle, Curvature);
            CoefficientShowString = Name;
        }
        public override void Cal(HYSystemOption option)
        {
            base.Cal(option);
        }
    }
}
