/*
 * Abstract tube segment that turns its Flow and Size into velocity, friction and local resistance.
 * Fittings and terminals register attachments on it during their own Cal, keyed by component Id.
 * The tube's Cal then sums them, so attachments must be registered before the tube is calculated
 * in order to be counted. They stay until ClearAttachments is called. Cal runs velocity, friction
 * per metre, dynamic pressure, correction factors and coefficient in a fixed order, each step
 * feeding the next.
 */
using WelviVio.Temp;
using System;
using System.Collections.Generic;

namespace WelviVio.MEP
{
    public abstract class HYTube : HYComponent
    {
        /// <summary>
        /// 管段的长度
        /// </summary>
        public double Length { get; set; }
        /// <summary>
        /// 总阻力系数
        /// </summary>
        protected double m_Coefficient;
        /// <summary>
        /// 总阻力系数
        /// </summary>
        public double Coefficient { get { return m_Coefficient; } }

        /// <summary>
        /// 雷诺系数
        /// </summary>
        public double Re { get; set; }

        /// <summary>
        /// 管内 1m 长度空气的沿程阻力
        /// </summary>
        public double Rm { get; set; }

        /// <summary>
        /// 管段内平均流速
        /// </summary>
        protected double m_Velocity;
        /// <summary>
        /// 管段内平均流速
        /// </summary>
        public double Velocity
        {
            get { return m_Velocity; }
            set { m_Velocity = value; }
        }
        /// <summary>
        /// 动压
        /// </summary>
        public double DynamicPressure { get; set; }

        /// <summary>
        /// 沿程阻力（管道阻力）
        /// </summary>
        public double FrictionalResistance { get; set; }

        /// <summary>
        /// 局部阻力(矫正后)
        /// </summary>
        public double ShockResistance { get; set; }
        /// <summary>
        /// 总阻力
        /// </summary>
        public double Resistance
        {
            get
            {
                // E.g. frictional 12 plus shock 51.4 gives 63.4.
                return FrictionalResistance + ShockResistance;
            }
        }
        /// <summary>
        /// 显示的字符
        /// </summary>
        public string ShowString
        {
            // Uses a fixed prefix rather than Name.
            get { return "管段" + this.Index.ToString(); }
        }
        /// <summary>
        /// 末端设备是接在管道下游后直接连接的入字
        /// </summary>
        public bool IsLinkTerminal
        {
            get
            {
                return (Next != null) && (Next is HYTerminal);
            }
        }

        /// <summary>
        /// 附件集合，以构件标识为键
        /// </summary>
        Dictionary<int, HYTubeAttachment> m_Attachments;

        /// <summary>
        /// 管段携带的附件集合
        /// </summary>
        public IEnumerable<HYTubeAttachment> Attachments
        {
            get
            {
                // Null, not an empty sequence, before the first attachment is added.
                if (m_Attachments == null) return null;
                return m_Attachments.Values;
            }
        }

        public override void RebuildIndex(ref int index)
        {
            // Numbers this tube before its descendants, e.g. starting from 1 it takes 1 and its
            // Next tube takes 2.
            Index = index++;

            base.RebuildIndex(ref index);
        }

        public void ClearAttachments()
        {
            if (m_Attachments == null || m_Attachments.Count == 0)
                return;
            m_Attachments.Clear();
        }

        public void AddAttachment(HYComponent comp, string name, double val, int partIndex = 0)
        {
            if (m_Attachments == null) m_Attachments = new Dictionary<int, HYTubeAttachment>();
            HYTubeAttachment atta;
            // An existing entry for the same Id is updated in place. Separate components sharing
            // an Id, such as several left at the default 0, overwrite one another.
            if (m_Attachments.ContainsKey(comp.Id))
            {
                atta = m_Attachments[comp.Id];
                atta.ShowName = name;
                atta.Value = val;
                atta.IsTerminal = (comp is HYTerminal);
                atta.PartIndex = partIndex;
            }
            else
            {
                var attachment = new HYTubeAttachment
                {
                    Object = comp,
                    ShowName = name,
                    Value = val,
                    PartIndex = partIndex,
                    IsTerminal = (comp is HYTerminal)
                };

                m_Attachments.Add(comp.Id, attachment);
            }
        }
        /// <summary>
        /// 计算附件总阻力或总阻力系数。
        /// </summary>
        /// <param name="coefficient">输出总阻力系数。</param>
        /// <param name="equipmentResistance">输出总附件阻力。</param>
        protected void CalAttachObjectInfo(out double coefficient, out double equipmentResistance)
        {
            // Terminal values add up as pressure and all others as coefficients, e.g. fitting
            // values 0.3 and 0.5 with a terminal at 25 give coefficient 0.8 and equipment
            // resistance 25.
            coefficient = equipmentResistance = 0;

            if (m_Attachments == null || m_Attachments.Count == 0)
                return;

            foreach (var atta in m_Attachments.Values)
            {
                if (atta.IsTerminal)
                    equipmentResistance += atta.Value;
                else
                    coefficient += atta.Value;
            }
        }


        /// <summary>
        /// 根据断面积与流量计算断面流速.
        /// </summary>
        public virtual void CalVelocity()
        {
            m_Velocity = Hydrokinetics.Velocity(this.Flow, this.Size.Area);
        }

        /// <summary> 
        /// 根据雷诺数计算沿程摩擦阻力.
        /// </summary>
        /// <param name="roughness">管壁粗糙度</param>
        /// <param name="density">气体密度</param>
        /// <param name="viscosity">运动粘度</param>
        public virtual void CalRm(double roughness, double density, double viscosity)
        {
            double d, ratio, re;

            // Uses the D and Rs of Size together with the velocity from CalVelocity, which must
            // run first.
            d = Size.D;
            ratio = Size.Rs;
            // The Reynolds number is kept on the tube, while the local re holds the x_TF_CW result
            // that feeds Rm.
            Re = Hydrokinetics.Re(d, this.m_Velocity, viscosity);
            //以下为CW公式。依据照明通风动力设计规范GBJ 19-87的规定，采用铝合金板的粗糙度为0.15mm，镀锌钢板的粗糙度为0.15mm，吊顶板的粗糙度为0.1mm。
            re = Hydrokinetics.x_TF_CW(Re, roughness);
            this.Rm = Hydrokinetics.Rm(re, ratio, m_Velocity, density);
        }
        /// <summary>
        /// 根据附件计算阻力系数。
        /// </summary>
        protected virtual void CalCoefficient()
        {
            double coefficient, equipmentResistance;
            CalAttachObjectInfo(out coefficient, out equipmentResistance);//计算附件
            this.TerminalResistance = equipmentResistance;
            m_Coefficient = coefficient;
        }

        /// <summary>
        /// Filled by the base CalCoefficient. Overrides that skip it, as in HYDuct and HYPipe,
        /// leave the 0 that Cal sets.
        /// </summary>
        protected double TerminalResistance;
        public override void Cal(HYSystemOption option)
        {
            base.Cal(option);
            // Velocity comes first because CalRm and the dynamic pressure both read it.
            this.CalVelocity();
            this.CalRm(option.Roughness, option.Density, option.Viscosity);
            this.DynamicPressure = Hydrokinetics.DynamicPressure(this.m_Velocity, option.Density);

            //调整值维持原来的乘积因子
            this.Rm *= option.RoughnessFix;
            // Both correction factors multiply Rm before it is used for friction.
            this.Rm *= option.FrictionFix;

            // E.g. Rm 1.2 over a Length of 10 gives 12.
            this.FrictionalResistance = this.Rm * this.Length;

            // Reset so that a CalCoefficient override that does not set it adds nothing from an
            // earlier run.
            this.TerminalResistance = 0;

            this.CalCoefficient();//计算总阻力系数

            //局部阻力
            this.ShockResistance = this.m_Coefficient * this.DynamicPressure;
            // ShockFix scales only the coefficient part, e.g. 0.8 × 30 × 1.1 = 26.4. The terminal
            // pressure of 25 is then added unscaled for 51.4.
            this.ShockResistance *= option.ShockFix;

            this.ShockResistance += this.TerminalResistance;
        }
    }
}
