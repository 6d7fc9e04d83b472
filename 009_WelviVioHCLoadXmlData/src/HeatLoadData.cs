/*
 * Holds heating-load results of three kinds: heat consumption broken into components,
 * air-conditioning heating load split into sensible, latent and humidifying parts, and the
 * heating-system load with and without correction. Each class keeps doubles in private fields
 * behind plain get/set properties. Increase and Decrease add or subtract another instance field by
 * field in place and return this, so calls can chain. The + and - operators build a new zeroed
 * instance, run Increase with the left operand, then run Increase or Decrease with the right one.
 */
namespace WelviVio.HCLoad.XmlData
{
	/// <summary>
	/// 耗热量的计算结果
	/// </summary>
	public class ConsumedHeatingResult
	{
		private double m_dBaseHeatLoad=0;			//基础耗热量
		private double m_dAdditionHeatLoad=0;			//围护结构附加耗热量
		private double m_dGapFilterAirLoad=0;//新风耗热量
		private double m_dAirFilterLoad=0;//空气过滤器耗热量
		private double m_dDoorOpenHeatLoad=0;			//外门开启的耗热量
		private double m_dInterRoomHeatLoad=0;		//内扰散热负荷
		private double m_dOtherHeatLoad=0;//其他热负荷
		/// <summary>
		/// The total is stored like any other field and is not recomputed from the components, so
		/// setting BaseHeatLoad alone leaves TotalHeatLoad as it was.
		/// </summary>
		private double m_dTotalHeatLoad=0;

		
		/// <summary>
		/// 基础耗热量
		/// </summary>
		public double BaseHeatLoad 
		{
			get
			{
				return m_dBaseHeatLoad;
			}
			set
			{
				m_dBaseHeatLoad=value;
			}
		}

		/// <summary>
		/// 围护结构附加耗热量
		/// </summary>
		public double AdditionHeatLoad 
		{
			get
			{
				return m_dAdditionHeatLoad;
			}
			set
			{
				m_dAdditionHeatLoad=value;
			}
		}

		public double GapFilterAirLoad
		{
			get
			{
				return m_dGapFilterAirLoad;
			}
			set
			{
				m_dGapFilterAirLoad=value;
			}
		}

		public double AirFilterLoad
		{
			get
			{
				return m_dAirFilterLoad;
			}
			set
			{
				m_dAirFilterLoad=value;
			}
		}

		/// <summary>
		/// 外门开启时引起的耗热量
		/// </summary>
		public double DoorOpenHeatLoad 
		{
			get
			{
				return m_dDoorOpenHeatLoad;
			}
			set
			{
				m_dDoorOpenHeatLoad=value;
			}
		}
		
		/// <summary>
		/// 其他房间的串热负荷
		/// </summary>
		public double InterRoomHeatLoad 
		{
			get
			{
				return m_dInterRoomHeatLoad;
			}
			set
			{
				m_dInterRoomHeatLoad=value;
			}
		}

		/// <summary>
		/// 其他耗热量
		/// </summary>
		public double OtherHeatLoad
		{
			get
			{
				return m_dOtherHeatLoad;
			}
			set
			{
				m_dOtherHeatLoad=value;
			}
		}

		/// <summary>
		/// 总耗热量
		/// </summary>
		public double TotalHeatLoad 
		{
			get
			{
				return m_dTotalHeatLoad;
			}
			set
			{
				m_dTotalHeatLoad=value;
			}
		}

		#region 方法

		/// <summary>
		/// Adds every field of heatload, the total included, into this object and returns this, so
		/// a.Increase(b) changes a; with a.BaseHeatLoad 3 and b.BaseHeatLoad 2, a ends at 5.
		/// heatload must not be null, since its fields are read directly.
		/// </summary>
		public ConsumedHeatingResult Increase(ConsumedHeatingResult heatload)
		{
			m_dBaseHeatLoad+=heatload.m_dBaseHeatLoad;
			m_dAdditionHeatLoad+=heatload.m_dAdditionHeatLoad;
			m_dGapFilterAirLoad+=heatload.m_dGapFilterAirLoad;
			m_dAirFilterLoad+=heatload.m_dAirFilterLoad;
			m_dDoorOpenHeatLoad+=heatload.m_dDoorOpenHeatLoad;
			m_dInterRoomHeatLoad+=heatload.m_dInterRoomHeatLoad;
			m_dOtherHeatLoad+=heatload.m_dOtherHeatLoad;
			m_dTotalHeatLoad+=heatload.m_dTotalHeatLoad;
			return this;
		}

		/// <summary>
		/// Subtracts each field in place with no floor at zero, so a base of 5 minus 8 leaves -3.
		/// </summary>
		public ConsumedHeatingResult Decrease(ConsumedHeatingResult heatload)
		{
			m_dBaseHeatLoad-=heatload.m_dBaseHeatLoad;
			m_dAdditionHeatLoad-=heatload.m_dAdditionHeatLoad;
			m_dGapFilterAirLoad-=heatload.m_dGapFilterAirLoad;
			m_dAirFilterLoad-=heatload.m_dAirFilterLoad;
			m_dDoorOpenHeatLoad-=heatload.m_dDoorOpenHeatLoad;
			m_dInterRoomHeatLoad-=heatload.m_dInterRoomHeatLoad;
			m_dOtherHeatLoad-=heatload.m_dOtherHeatLoad;
			m_dTotalHeatLoad-=heatload.m_dTotalHeatLoad;
			return this;
		}

		#endregion
		
		/// <summary>
		/// Sums both operands into a new instance, so a + b leaves a and b unchanged.
		/// </summary>
		public static ConsumedHeatingResult operator +(ConsumedHeatingResult heatload1,ConsumedHeatingResult heatload2)
		{
			// Both operands go through Increase, so a null operand throws a NullReferenceException
			// here.
			ConsumedHeatingResult temp=new ConsumedHeatingResult(); 
			temp.Increase(heatload1);
			temp.Increase(heatload2);
			return temp;
		}

		/// <summary>
		/// As with +, a - b is computed in a new instance and leaves a unchanged.
		/// </summary>
		public static ConsumedHeatingResult operator -(ConsumedHeatingResult heatload1,ConsumedHeatingResult heatload2)
		{
			ConsumedHeatingResult temp=new ConsumedHeatingResult(); 
			temp.Increase(heatload1);
			temp.Decrease(heatload2);
			return temp;
		}

	}


	/// <summary>
	/// 空气调节进行加热时的热负荷
	/// </summary>
	public class AirConditioningHeatingResult
	{
		/// <summary>
		/// Nothing ties these four values together: Increase and Decrease treat each one on its
		/// own, and the total is not checked against sensible plus latent.
		/// </summary>
		private double m_dDJRFHAll =0;//空气调节进行加热时候的热负荷
		private double m_dDJRFHXr=0;//空气调节进行加热时候显热部分的热负荷
		private double m_dDJRFHQr=0;//空气调节进行加热时候潜热部分的热负荷
		private double m_dDJSFH=0;//空气调节加湿时的加热负荷
		public double HeatingLoad
		{
			get
			{
				return m_dDJRFHAll;
			}
			set
			{
				m_dDJRFHAll=value;
			}
		}
		public double HeatingSensibleLoad
		{
			get
			{
				return m_dDJRFHXr;
			}
			set
			{
				m_dDJRFHXr=value;
			}
		}
		
		public double HeatingLatentLoad
		{
			get
			{
				return m_dDJRFHQr;
			}
			set
			{
				m_dDJRFHQr=value;
			}
		}
		public double HeatingHumidityLoad
		{
			get
			{
				return m_dDJSFH;
			}
			set
			{
				m_dDJSFH=value;
			}
		}


		/// <summary>
		/// A null argument is skipped and this is returned unchanged, so a running sum can be
		/// passed null without failing.
		/// </summary>
		public AirConditioningHeatingResult Increase(AirConditioningHeatingResult ktload)
		{
			if(ktload!=null)
			{
				m_dDJRFHAll+=ktload.HeatingLoad;
				m_dDJRFHXr+=ktload.HeatingSensibleLoad;
				m_dDJRFHQr+=ktload.HeatingLatentLoad;
				m_dDJSFH+=ktload.HeatingHumidityLoad;
			}
			return this;
		}

		/// <summary>
		/// Null is handled as in Increase, and values may go below zero.
		/// </summary>
		public AirConditioningHeatingResult Decrease(AirConditioningHeatingResult ktload)
		{
			if(ktload!=null)
			{
				m_dDJRFHAll-=ktload.HeatingLoad;
				m_dDJRFHXr-=ktload.HeatingSensibleLoad;
				m_dDJRFHQr-=ktload.HeatingLatentLoad;
				m_dDJSFH-= ktload.HeatingHumidityLoad;
			}
			return this;
		}
		
		/// <summary>
		/// The result is a new instance, so neither operand is changed by the expression.
		/// </summary>
		public static AirConditioningHeatingResult operator +(AirConditioningHeatingResult ktload1,AirConditioningHeatingResult ktload2)
		{
			AirConditioningHeatingResult temp=new AirConditioningHeatingResult();
			temp.Increase(ktload1);
			temp.Increase(ktload2);
			return temp;
		}

		/// <summary>
		/// Because of the null checks, a - null gives a copy of a, and null - b gives b negated, so
		/// b.HeatingLoad 3 becomes -3.
		/// </summary>
		public static AirConditioningHeatingResult operator -(AirConditioningHeatingResult ktload1,AirConditioningHeatingResult ktload2)
		{
			AirConditioningHeatingResult temp=new AirConditioningHeatingResult();
			temp.Increase(ktload1);
			temp.Decrease(ktload2);
			return temp;
		}

	}

	/// <summary>
	/// 采暖系统计算热负荷结果
	/// </summary>
	public class HeatingResult
	{
		private double m_dDJHeatload =0;
		/// <summary>
		/// This value is kept beside the corrected load and is summed with it field by field;
		/// neither one is derived from the other in this class.
		/// </summary>
		private double m_dDJHeatLoadButTransfer=0;
		
		/// <summary>
		///采暖设备的负荷
		/// </summary>
		public double HeatingLoad
		{
			get
			{
				return m_dDJHeatload;
			}
			set
			{
				m_dDJHeatload=value;
			}
		}

		/// <summary>
		/// 用于计算的负荷（不计修正）
		/// </summary>
		public double HeatingLoadButTransfer
		{
			get
			{
				return m_dDJHeatLoadButTransfer;
			}
			set
			{
				m_dDJHeatLoadButTransfer=value;
			}
		}

		/// <summary>
		/// Adds both loads into this object and returns this. cnload must not be null, because its
		/// private fields are read directly.
		/// </summary>
		public HeatingResult Increase(HeatingResult cnload)
		{

			this.m_dDJHeatload+=cnload.m_dDJHeatload;
			this.m_dDJHeatLoadButTransfer+=cnload.m_dDJHeatLoadButTransfer;

			return this;
		}

		/// <summary>
		/// Subtracts both loads in place, and the results can go negative.
		/// </summary>
		public HeatingResult Decrease(HeatingResult cnload)
		{
			this.m_dDJHeatload-=cnload.m_dDJHeatload;
			this.m_dDJHeatLoadButTransfer-=cnload.m_dDJHeatLoadButTransfer;

			return this;
		}

		/// <summary>
		/// A new instance is returned; for example with a.HeatingLoad 10 and b.HeatingLoad 4,
		/// a + b has HeatingLoad 14 and a keeps 10.
		/// </summary>
		public static HeatingResult operator +(HeatingResult cnload1,HeatingResult cnload2)
		{
		
			HeatingResult temp=new HeatingResult(); 
			// Starting from a fresh instance is what keeps cnload1 unchanged, and a null operand
			// throws inside Increase.
			temp.Increase(cnload1);
			temp.Increase(cnload2);
			return temp;
		}

		/// <summary>
		/// A new instance is returned; with the same values, a - b has HeatingLoad 6.
		/// </summary>
		public static HeatingResult operator -(HeatingResult cnload1,HeatingResult cnload2)
		{
		
			HeatingResult temp=new HeatingResult();
			temp.Increase(cnload1);
			temp.Decrease(cnload2);
			return temp;
		}

	}
}
