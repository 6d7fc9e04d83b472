/*
 * Models a straight pipe segment whose section spec supplies DN and Diameter. CalRm calls
 * CalLambda, which turns diameter, m_Velocity and the option's viscosity into Re, KD and a
 * friction factor. CalRm then turns that factor into specific friction loss, and Cal grades the
 * result against the spec's range for the chosen design method. HYPipeSystem calls CalVelocity
 * before CalRm, so velocity is set first.
 */
using System;
using WelviVio.LIB;

namespace WelviVio.Temp
{
	/// <summary>
	/// 管道直管段
	/// </summary>
	public class HYPipeStraight : HYPipeline
	{
		/// <summary>
		/// 负荷
		/// </summary>
		public double Load { get; set; }

		/// <summary>
		/// DN
		/// </summary>
		public int DN { get; set; }

		/// <summary>
		/// 直径
		/// </summary>
		public double Diameter { get; set; }

		/// <summary>
		/// 管壁粗糙度
		/// </summary>
		public double Roughness { get; set; }

		/// <summary>
		/// 相对粗糙度
		/// </summary>
		public double KD { get; protected set; }

		/// <summary>
		/// 管段状态
		/// </summary>
		public PipeSizeStatus Status { get; set; }

		/// <summary>
		/// 规格(截面)
		/// </summary>
		public HYPipeSpecification Section
		{
			get
			{
				return m_Section as HYPipeSpecification;
			}
			set
			{
				// The value must be an HYPipeSpecification; DN and Diameter are copied from it
				// here, so later edits to that spec do not reach them.
				m_Section = value;
				DN = (m_Section as HYPipeSpecification).DN;
				Diameter = (m_Section as HYPipeSpecification).Diameter;
			}
		}

		/// <summary>
		/// A new segment starts as Unknown with an empty spec, so Section is non-null before any
		/// design.
		/// </summary>
		public HYPipeStraight()
		{
			Status = PipeSizeStatus.Unknown;
			Name = "水管";
			m_Section = new HYPipeSpecification();
		}

		public override void RebuildIndex(ref int index)
		{
			base.RebuildIndex(ref index);
		}

		/// <summary>
		/// 计算水力摩阻系数
		/// </summary>
		/// <param name="option"></param>
		/// <returns></returns>
		public override double CalLambda(HYSystemOption option)
		{
			// 暂时考虑内径为0
			if (WelviVio.MEP.HYMathUtility.IsZero(this.Diameter, 0.00001))
			{
				// A diameter within 1e-5 of zero returns 0 before any division, so no infinite Re
				// or KD is produced.
				m_Rm = 0.0;
				return m_Rm;
			}

			// 圆管的雷诺数
			double diameter = this.Diameter / 1000;
			// Diameter is held in mm; for example 50 mm becomes 0.05 m here, and that metre value
			// also divides Roughness to give KD.
			this.Re = Hydrokinetics.Re(diameter, m_Velocity, option.Viscosity);

			// 相对粗糙度
			KD = this.Roughness / diameter;

			m_Lambda = Hydrokinetics.Lambda(this.Re, KD);

			return m_Lambda;
		}

		/// <summary>
		/// 管道比摩阻
		/// </summary>
		/// <param name="option"></param>
		/// <returns></returns>
		public override double CalRm(HYSystemOption option)
		{
			// 暂时考虑内径为0
			if (WelviVio.MEP.HYMathUtility.IsZero(this.Diameter, 0.00001))
			{
				m_Rm = 0.0;
				return m_Rm;
			}

			// 是1/4  除法是运算等级较高
			double diameter = this.Diameter / 4000; // mm 横截面积要用m计算

			// 计算水力摩阻系数
			m_Lambda = CalLambda(option);

			// 已知水力摩阻系数计算比摩阻
			m_Rm = Hydrokinetics.Rm(m_Lambda, diameter, m_Velocity, option.Density);

			// Rm receives Diameter/4000, a quarter of the diameter in metres (50 mm gives 0.0125),
			// not the /1000 metre value used inside CalLambda.
			return m_Rm;
		}

		/// <summary>
		/// 水管段计算
		/// </summary>
		/// <param name="option">系统设计选项</param>
		public override void Cal(HYSystemOption option)
		{
			// The ranges read below come from this spec.
			HYPipeSpecification spec = m_Section as HYPipeSpecification;

			// 计算流速和比摩阻
			base.Cal(option);

			// 根据流速检查
			HYPipeSystemOption sysOption = option as HYPipeSystemOption;

			// Only the range for the selected method sets Status; any other Method value leaves
			// Status as it was.
			switch (sysOption.Method)
			{
				case HYPipeSystemOption.CalMethod.ByRm:
					this.Status = spec.RmRange.Contains(this.Rm) ? PipeSizeStatus.Suitable : PipeSizeStatus.Unsuitable;
					break;

				case HYPipeSystemOption.CalMethod.ByVelocity:
					this.Status = spec.VelocityRange.Contains(this.Velocity) ? PipeSizeStatus.Suitable : PipeSizeStatus.Unsuitable;
					break;

				case HYPipeSystemOption.CalMethod.ByLoad:
					// ByLoad grades the stored Load rather than anything computed in this call.
					this.Status = spec.LoadRange.Contains(Load) ? PipeSizeStatus.Suitable : PipeSizeStatus.Unsuitable;
					break;
			}
		}
	}
}
