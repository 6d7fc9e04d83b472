using System;

namespace WelviVio
{
    /// <summary>
    /// 流体力学计算: velocity, Reynolds number, friction factor, specific friction loss, dynamic
    /// pressure and the local loss coefficients of elbows and tees. SI units throughout: flow in
    /// m³/s, lengths in m, areas in m², velocity in m/s, density in kg/m³, kinematic viscosity in
    /// ㎡/s, pressures in Pa.
    /// </summary>
    public static class Hydrokinetics
    {
        /// <summary>流速 = 流量 / 面积</summary>
        public static double Velocity(double flow, double area)
        {
            return area > 0 ? flow / area : 0.0;
        }

        public static double Velocity_Round(double flow, double diameter)
        {
            return Velocity(flow, Math.PI * diameter * diameter / 4);
        }

        public static double Velocity_Rectangular(double flow, double width, double height)
        {
            return Velocity(flow, width * height);
        }

        /// <summary>雷诺数 Re = v·D/ν</summary>
        public static double Re(double diameter, double velocity, double viscosity)
        {
            return viscosity > 0 ? Math.Abs(velocity) * diameter / viscosity : 0.0;
        }

        /// <summary>水力半径 = 面积 / 湿周</summary>
        public static double Rs(double area, double circumference)
        {
            return circumference > 0 ? area / circumference : 0.0;
        }

        /// <summary>当量直径 = 4·水力半径</summary>
        public static double D(double rs)
        {
            return 4 * rs;
        }

        /// <summary>动压 = ρ·v²/2</summary>
        public static double DynamicPressure(double velocity, double density)
        {
            return density * velocity * velocity / 2;
        }

        /// <summary>
        /// 沿程摩擦系数 by Colebrook-White, 1/√λ = -2·lg(K/(3.71·D) + 2.51/(Re·√λ)), solved by
        /// iteration; laminar flow (Re below 2000) gives 64/Re. relativeRoughness is K/D.
        /// </summary>
        public static double x_TF_CW(double re, double relativeRoughness)
        {
            if (re <= 0)
            {
                return 0.0;
            }
            if (re < 2000)
            {
                return 64 / re;
            }
            double lambda = 0.02;
            for (int i = 0; i < 50; i++)
            {
                double next = Math.Pow(-2 * Math.Log10(relativeRoughness / 3.71 + 2.51 / (re * Math.Sqrt(lambda))), -2);
                if (Math.Abs(next - lambda) < 1e-10)
                {
                    return next;
                }
                lambda = next;
            }
            return lambda;
        }

        public static double Lambda(double re, double relativeRoughness)
        {
            return x_TF_CW(re, relativeRoughness);
        }

        /// <summary>比摩阻 R = λ/(4·Rs) · ρ·v²/2 (Pa/m)</summary>
        public static double Rm(double lambda, double rs, double velocity, double density)
        {
            return rs > 0 ? lambda / (4 * rs) * DynamicPressure(velocity, density) : 0.0;
        }

        /// <summary>
        /// 圆形弯头局部阻力系数 (Weisbach): ζ = (0.131 + 0.163·(D/R)^3.5)·θ/90°, with the turn
        /// θ in radians and curvature = R/D.
        /// </summary>
        public static double SyphonDragLocalIndexRound(double angle, double curvature)
        {
            double dr = curvature > 0 ? 1 / curvature : 1;
            return (0.131 + 0.163 * Math.Pow(dr, 3.5)) * Math.Abs(angle) / (Math.PI / 2);
        }

        /// <summary>
        /// 矩形弯头局部阻力系数: the round elbow's ζ (Weisbach, turn θ in radians, curvature R/W)
        /// times Idelchik's aspect factor C1 of the section's height to width (aspectRatio),
        /// interpolated between the table's points (1.30 at 0.25, 1.0 at 1, 0.85 at 2 and 3, 1.0 at 8).
        /// </summary>
        public static double SyphonCLR_Rectangle(double angle, double aspectRatio, double curvature)
        {
            double[] ratios = { 0.25, 0.5, 0.75, 1.0, 1.5, 2.0, 3.0, 4.0, 5.0, 6.0, 8.0 };
            double[] factors = { 1.30, 1.17, 1.09, 1.00, 0.90, 0.85, 0.85, 0.90, 0.95, 0.98, 1.00 };
            double r = Math.Min(Math.Max(aspectRatio, ratios[0]), ratios[ratios.Length - 1]);
            int i = 1;
            while (i < ratios.Length - 1 && ratios[i] < r)
            {
                i++;
            }
            double factor = factors[i - 1] + (factors[i] - factors[i - 1]) * (r - ratios[i - 1]) / (ratios[i] - ratios[i - 1]);
            return SyphonDragLocalIndexRound(angle, curvature) * factor;
        }

        /// <summary>
        /// 分流三通(矩形)直通管局部阻力系数: the straight run's loss depends only on the velocity
        /// ratio, as for a round tee.
        /// </summary>
        public static double DistributaryCLR_90Rectangle_S(double flowIn, double areaIn, double flowStraight, double areaStraight)
        {
            return DistributaryCLR_90Circle_S(flowIn, areaIn, flowStraight, areaStraight);
        }

        /// <summary>
        /// 分流三通(矩形, 90°)旁通管局部阻力系数 (Idelchik): ζ = (1 + (vb/vc)²) / (vb/vc)², as for a
        /// round tee.
        /// </summary>
        public static double DistributaryCLR_90Rectangle_B(double flowIn, double areaIn, double flowBranch, double areaBranch)
        {
            return DistributaryCLR_90Circle_B(flowIn, areaIn, flowBranch, areaBranch);
        }

        /// <summary>
        /// 分流三通(45°)旁通管局部阻力系数 (Idelchik), referred to the branch velocity:
        /// ζ = (1 + (vb/vc)² - 2·(vb/vc)·cos45°) / (vb/vc)².
        /// </summary>
        public static double DistributaryCLR_45Circle_B(double flowIn, double areaIn, double flowBranch, double areaBranch)
        {
            double r = VelocityRatio(flowIn, areaIn, flowBranch, areaBranch);
            return r > 0 ? (1 + r * r - 2 * r * Math.Cos(Math.PI / 4)) / (r * r) : 0.0;
        }

        /// <summary>
        /// 分流三通直通管局部阻力系数, referred to the straight run's velocity:
        /// ζ = 0.4·(1 - vs/vc)² / (vs/vc)².
        /// </summary>
        public static double DistributaryCLR_90Circle_S(double flowIn, double areaIn, double flowStraight, double areaStraight)
        {
            double r = VelocityRatio(flowIn, areaIn, flowStraight, areaStraight);
            return r > 0 ? 0.4 * (1 - r) * (1 - r) / (r * r) : 0.0;
        }

        /// <summary>
        /// 分流三通(90°)旁通管局部阻力系数, referred to the branch velocity:
        /// ζ = (1 + (vb/vc)²) / (vb/vc)².
        /// </summary>
        public static double DistributaryCLR_90Circle_B(double flowIn, double areaIn, double flowBranch, double areaBranch)
        {
            double r = VelocityRatio(flowIn, areaIn, flowBranch, areaBranch);
            return r > 0 ? (1 + r * r) / (r * r) : 0.0;
        }

        /// <summary>
        /// 合流三通局部阻力系数, referred to the rated run's velocity. vc, qc: the joined run;
        /// the rated run and the other run. Straight run: ζc = 1.55·x - x² with x the other run's
        /// share of the flow; side run: ζc = 1 + (vb/vc)² - 2·(1 - qb/qc)².
        /// </summary>
        public static double HeLiuSanTongDragLocalIndex(double velocityJoined, double flowJoined, double velocityRated, double flowRated,
            double velocityOther, double flowOther, double angle, double sideAngle, bool isStraight)
        {
            if (flowJoined <= 0 || velocityJoined <= 0 || velocityRated <= 0)
            {
                return 0.0;
            }
            double zetaJoined;
            if (isStraight)
            {
                double x = flowOther / flowJoined;
                zetaJoined = 1.55 * x - x * x;
            }
            else
            {
                double share = flowRated / flowJoined;
                double ratio = velocityRated / velocityJoined;
                zetaJoined = 1 + ratio * ratio - 2 * (1 - share) * (1 - share);
            }
            double toRated = velocityJoined / velocityRated;
            return zetaJoined * toRated * toRated;
        }

        private static double VelocityRatio(double flowIn, double areaIn, double flowOut, double areaOut)
        {
            double vIn = Velocity(flowIn, areaIn);
            double vOut = Velocity(flowOut, areaOut);
            return vIn > 0 ? vOut / vIn : 0.0;
        }
    }
}
