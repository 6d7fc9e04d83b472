/*
 * Models pipe fittings in a hydraulic network: a plain fitting, a tee with one side branch, and a
 * cross with a second side branch. A tee or cross is linked to its branch objects, walks each
 * branch's Next chain to find and cache the first pipeline, and computes local resistance
 * coefficients from the flows, velocities and section areas of the previous, host and branch
 * straight pipes. A nonzero user coefficient replaces the computed one for its part. Cal attaches
 * each coefficient to its pipeline under a part index: 0 for the run, 1 for the first branch and 2
 * for the second. SetCoeffient uses the same indices to store user overrides. Branch ids,
 * coefficients and port sections are written to and read from XML attributes and child elements.
 */
using System;
using System.Xml.Linq;

namespace WelviVio.Temp
{
	/// <summary>
	/// 管件
	/// </summary>
	public class HYPipeFitting : HYFitting,IHYXmlSerial
	{
		/// <summary>
		/// Both ports start as new specification objects, so they are not null after construction.
		/// </summary>
		public HYPipeFitting()
		{
			Name = "管件";
			m_InPort = new HYPipeSpecification();
			m_OutPort = new HYPipeSpecification();
		}
		public override void SetNext(HYMEPObject nextObj)
		{
			base.SetNext(nextObj);
		}
		
		public override void CalCoefficient()
		{
			
		}
		
	}
	
	
	
	
	
	/// <summary>
	/// 三通
	/// </summary>
	public class HYPipeTee:HYPipeFitting
	{
		protected HYPipeSpecification m_SidePort;//三通旁通管截面
		protected HYMEPObject m_SideObject;//三通旁通管
		protected HYPipeline m_SideHostPipeline;//三通旁通管所在管路
		/// <summary>
		/// Kept apart from m_SideObject so that an id read from XML survives until a branch object
		/// is linked; SideObjectId refreshes it from the object once one is set.
		/// </summary>
		protected int m_SideObjectId;//三通旁通管
		protected double m_SideCoefficient; //旁通阻力系数
		/// <summary>
		/// Zero means no override, and SideCofficient then returns the computed m_SideCoefficient.
		/// </summary>
		protected double m_UserSideCoefficient; //用户自定义旁通阻力系数
		#region 属性
		public HYPipeSpecification SidePort
		{
			get { return m_SidePort; }
			set { m_SidePort = value; }
		}
		
		public double OutFlow{get;set;}

		public double SideFlow{get;set;}

		public HYMEPObject Side
		{
			get { return m_SideObject; }
		}
		
		public int SideObjectId
		{
			get 
			{
				if (m_SideObject != null)
				{
					m_SideObjectId = m_SideObject.Id;
				}
				return m_SideObjectId;
			}
		}

		/// <summary>
		/// 旁通管阻力系数
		/// </summary>
		public double SideCofficient
		{
			get
			{
				// An override within 1e-05 of zero counts as unset. For example, a user value of
				// 0.5 is returned, while 0.000001 falls back to the computed value.
				if (WelviVio.MEP.HYMathUtility.IsZero(m_UserSideCoefficient,1e-05))
				{
					return m_SideCoefficient;
				}
				return m_UserSideCoefficient;
			}
			// The setter writes the computed field, not the user override. ReadXml therefore loads
			// the saved value as a computed coefficient, and the override from its own attribute.
			set { m_SideCoefficient = value; }
		}
		

		/// <summary>
		/// 夹角
		/// </summary>
		public double Angle{get;set;}

		/// <summary>
		/// 旁通管夹角
		/// </summary>
		public double SideAngle {get;set;}

		/// <summary>
		/// 是否汇流
		/// </summary>
		public bool IsConfluence {get;set;}
		
		
		/// <summary>
		/// 旁通管附加阻力系数
		/// </summary>
		public string SideCoefficientShowString{get;set;}
		#endregion

		/// <summary>
		/// SideAngle defaults to a right angle in radians (PI/2) and Angle to 0. Both overrides
		/// start at zero, so computed coefficients are used until the user sets one.
		/// </summary>
		public HYPipeTee()
		{
			Name = "水管三通";
			m_SidePort = new HYPipeSpecification();
			m_SideCoefficient = 0.0;
			m_UserSideCoefficient = 0.0;
			Angle = 0.0;
			SideAngle = Math.PI/2;
			IsConfluence = false;
			CoefficientShowString = "三通直通管";
			SideCoefficientShowString = "三通旁通管";
		}
		
		/// <summary>
		/// 设置管件旁通管件
		/// </summary>
		/// <param name="sideObj"></param>
		public virtual void SetSideObject(HYMEPObject sideObj)
		{
			// A null branch is ignored, and any earlier link stays in place.
			if (sideObj == null)
			{
				return;
			}
			m_SideObject = sideObj;
			m_SideObjectId = sideObj.Id;
			// The branch gets this fitting as its Previous and the place Down returns for this
			// fitting's Place, so it hangs below the tee.
			m_SideObject.Previous = this;
			m_SideObject.Place = Down(this.Place);
            // A branch that is itself a pipeline is cached directly, so GetSideHostPipeline has
            // nothing to walk.
            if (m_SideObject is HYPipeline)
            {
                this.m_SideHostPipeline = m_SideObject as HYPipeline;
            }
		}

		/// <summary>
		/// 获得旁通管路
		/// </summary>
		/// <returns></returns>
		public virtual HYPipeline GetSideHostPipeline()
		{
			// Once a pipeline is cached it is returned as is, so later changes to the branch chain
			// are not seen here.
			if (m_SideHostPipeline != null)
			{
				return m_SideHostPipeline;
			}
			HYMEPObject obj = this.Side;
			// Follows Next from the branch to the first pipeline, e.g. elbow then pipe returns the
			// pipe. It yields null when no branch is set or the chain ends before a pipeline.
			while(obj != null && !(obj is HYPipeline))
			{
				obj = obj.Next;
			}
			if (obj == null)
			{
				return null;
			}
			m_SideHostPipeline = obj as HYPipeline;
			return m_SideHostPipeline;
		}
		
		/// <summary>
		/// 重写 设置阻力系数　PartIndex = 0 底层 1 第二段　2 第三段
		/// </summary>
		/// <param name="coef"></param>
		/// <param name="PartIndex"></param>
		public override void SetCoeffient(double coef,int PartIndex = 0)
		{
			// Index 1 stores the first branch override. Index 0 and other indices go to the base,
			// and HYPipeCross takes index 2 before it reaches here.
			if (1 == PartIndex)
			{
				m_UserSideCoefficient = coef;
			}
			else
			{
				base.SetCoeffient(coef,PartIndex);
			}
		}
		
		/// <summary>
		/// 计算直通管阻力系数
		/// </summary>
		/// <returns></returns>
		protected virtual double CalDirectCoefficient()
		{
			HYPipeStraight plHost = this.GetHostPipeline() as HYPipeStraight;
			HYPipeStraight plSide = this.GetSideHostPipeline() as HYPipeStraight;
			HYPipeStraight plPre = this.GetPreviousPipeline() as HYPipeStraight;
			HYPipeSpecification sec = plHost.Section;
			HYPipeSpecification secPre = plPre.Section;
			// For merging flow, the previous pipe, host outlet and side values feed the merging
			// formula with the flag true. For dividing flow, equal angles within 1e-05 give 1.0;
			// otherwise the run formula uses the upstream and host flows and areas.
			if (IsConfluence)
			{
				return Hydrokinetics.HeLiuSanTongDragLocalIndex(plPre.Velocity, plPre.Flow, plHost.Velocity, plHost.Flow, plSide.Velocity, plSide.Flow, Angle, SideAngle, true);
			}
			else
			{
				if (WelviVio.MEP.HYMathUtility.IsEqual(Angle, SideAngle, 1e-05))
				{
					return 1.0;
				}
				else
				{
					return Hydrokinetics.DistributaryCLR_90Circle_S(plPre.Flow, secPre.Area, plHost.Flow, sec.Area);
				}
			}
		}
		
		/// <summary>
		/// 计算旁通管阻力系数
		/// </summary>
		/// <param name="plSide"></param>
		/// <returns></returns>
		protected virtual double CalSideCoefficient(HYPipeStraight plSide)
		{
			HYPipeStraight plPre = this.GetPreviousPipeline() as HYPipeStraight;
			HYPipeStraight plHost = this.GetHostPipeline() as HYPipeStraight;
			if (IsConfluence)
			{
				// This is the same merging formula as for the run, with host and side arguments
				// swapped and the flag false, so one routine gives both coefficients.
				return Hydrokinetics.HeLiuSanTongDragLocalIndex(plPre.Velocity, plPre.Flow, plSide.Velocity, plSide.Flow, plHost.Velocity, plHost.Flow, Angle, SideAngle, false);
			}
			else
			{
				// Here the angles count as equal within 0.01. For example, Angle 1.565 against
				// SideAngle PI/2 (about 1.5708) differs by about 0.006, which gives 1.0 for the
				// branch but not for the run.
				if (WelviVio.MEP.HYMathUtility.IsEqual(Angle, SideAngle, 0.01))
				{
					return 1.0;
				}
				else
				{
					return Hydrokinetics.DistributaryCLR_90Circle_B(plPre.Flow, plPre.Section.Area, plSide.Flow, plSide.Section.Area);
				}
			}
		}
		public override void CalCoefficient()
		{
			// Both computed values are reset first, so a part that has a user override keeps zero
			// here and its getter returns the override.
			this.m_Coefficient = 0.0;
			this.m_SideCoefficient = 0.0;
			// The side pipe is looked up once and passed in, which lets HYPipeCross reuse
			// CalSideCoefficient for its second branch.
			HYPipeStraight plSide = this.GetSideHostPipeline() as HYPipeStraight;
			if (WelviVio.MEP.HYMathUtility.IsZero(this.m_UserCoefficient,1e-05))
			{
				this.m_Coefficient = CalDirectCoefficient();
			}
			if (WelviVio.MEP.HYMathUtility.IsZero(this.m_UserSideCoefficient,1e-05))
			{
				m_SideCoefficient = CalSideCoefficient(plSide);
			}
		}
		
		/// <summary>
		/// 计算本元素局部阻力系数　以及　Prev Next的出入口流量
		/// </summary>
		public override void Cal(HYSystemOption option)
		{
			HYPipeline plHost = this.GetHostPipeline();
			HYPipeStraight plSide = this.GetSideHostPipeline() as HYPipeStraight;
			// Without both a host and a side pipeline nothing is computed or attached, and earlier
			// coefficients keep their values.
			if(plHost == null || plSide == null)
			{
				return;
			}
			CalCoefficient();
			CoefficientShowString = "【"+Name+"】直通管";
			SideCoefficientShowString = "【"+Name+"】旁通管";
			
			// The run coefficient goes to the host pipeline with index 0, and the branch
			// coefficient (override or computed) goes to the side pipeline with index 1, matching
			// SetCoeffient.
			plHost.AddAttachedObject(this,CoefficientShowString,Coefficient,false,0);
			
			plSide.AddAttachedObject(this,SideCoefficientShowString,SideCofficient,false,1);
			
		}
		
		//重新索引
		public override void RebuildIndex(ref int index)
		{
			
			// After the base call, the side branch is renumbered with the same running index, so
			// its numbers follow on from the ones the base call assigned.
			base.RebuildIndex(ref index);
			if (this.m_SideObject != null)
			{
				m_SideObject.RebuildIndex(ref index);
			}
		}
		
		//读取元素
		public override void ReadXml(XElement xe)
		{
			base.ReadXml(xe);
			SideCofficient = XElementExterns.GetDoubleAttribute(xe,"SideCofficient",0);
			m_UserSideCoefficient = XElementExterns.GetDoubleAttribute(xe,"UserSideCoefficient",0);
			// Only the id is restored. The branch object must be relinked through SetSideObject,
			// and until then SideObjectId returns this stored id.
			m_SideObjectId = XElementExterns.GetIntAttribute(xe,"SideObjectId",0);
			// The side port is read from a child element named Side, the same one WriteXml writes.
			XElement xeSide = XElementExterns.ChildElement(xe,"Side");
			SidePort.ReadXml(xeSide);
		}

		//元素
		public override void WriteXml(XElement xe)
		{
			base.WriteXml(xe);
			// This saves the getter's result, which is the override when one is set.
			xe.SetAttributeValue("SideCofficient",SideCofficient);
			xe.SetAttributeValue("UserSideCoefficient",m_UserSideCoefficient);
			xe.SetAttributeValue("SideObjectId",SideObjectId);
			XElement xeSide = XElementExterns.ChildElement(xe,"Side");
			SidePort.WriteXml(xeSide);
		}
		
	}
	
	/// <summary>
	/// 四通
	/// </summary>
	public class HYPipeCross:HYPipeTee
	{
		protected HYPipeSpecification m_Side2Section;//四通旁通管截面2
		/// <summary>
		/// Uses the same id-caching scheme as the tee's side id.
		/// </summary>
		protected int m_Side2ObjectId;//四通旁通管2
		protected HYMEPObject m_Side2Object;//四通旁通管2
		protected HYPipeline m_Side2HostPipeline;//四通旁通管2所在管路
		protected double m_Side2Coefficient; //旁通阻力系数
		protected double m_UserSide2Coefficient; //用户自定义旁通阻力系数
		
		#region 属性
		public double Side2Flow{get;set;}
		
		public HYMEPObject Side2
		{
			get { return m_Side2Object; }
		}
		
		public int Side2ObjectId
		{
			get 
			{
				if (m_Side2Object != null)
				{
					m_Side2ObjectId = m_Side2Object.Id;
				}
				return m_Side2ObjectId;
			}
		}
		
		public double Side2Cofficient
		{
			get
			{
				if (WelviVio.MEP.HYMathUtility.IsZero(m_UserSide2Coefficient,1e-05))
				{
					return m_Side2Coefficient;
				}
				return m_UserSide2Coefficient;
			}
			set { m_Side2Coefficient = value; }
		}
		
		public HYPipeSpecification Side2Port
		{
			get { return m_Side2Section; }
			set { m_Side2Section = value; }
		}
		
		public double Side2Angle{get;set;}
		
		public string Side2CoefficientShowString{get;set;}

		#endregion

		/// <summary>
		/// The tee constructor runs first and sets the first branch defaults. The second branch
		/// coefficients start at zero, so computed values are used.
		/// </summary>
		public HYPipeCross()
		{
			Name = "水管四通";
			m_Side2Section = new HYPipeSpecification();
			Side2Angle = Math.PI/2;
		}
		
		/// <summary>
		/// 设置管件第二旁通管件
		/// </summary>
		/// <param name="mepObj"></param>
		public void SetSide2Object(HYMEPObject mepObj)
		{
			if (mepObj == null)
			{
				return;
			}
			// Mirrors SetSideObject for the second branch: null is ignored, the branch is linked
			// back to this fitting, and a pipeline branch is cached.
			m_Side2Object = mepObj;
			m_Side2ObjectId = mepObj.Id;
			m_Side2Object.Previous = this;
			m_Side2Object.Place = Down(this.Place);
            if (m_Side2Object is HYPipeline)
            {
                this.m_Side2HostPipeline = (m_Side2Object as HYPipeline);
            }
		}
		/// <summary>
		/// 获得第二旁通管路
		/// </summary>
		/// <returns></returns>
		public virtual HYPipeline GetSide2HostPipeline()
		{
			// Same walk and cache as GetSideHostPipeline, starting from the second branch.
			if (m_Side2HostPipeline != null)
			{
				return m_Side2HostPipeline;
			}
			HYMEPObject obj = this.Side2;
			while(obj != null && !(obj is HYPipeline))
			{
				obj = obj.Next;
			}
			if (obj == null)
			{
				return null;
			}
			m_Side2HostPipeline = obj as HYPipeline;
			return m_Side2HostPipeline;
		}
		
		/// <summary>
		/// 重写 设置阻力系数　PartIndex = 0 底层 1 第二段　2 第三段
		/// </summary>
		/// <param name="coef"></param>
		/// <param name="PartIndex"></param>
		public override void SetCoeffient(double coef,int PartIndex = 0)
		{
			// Index 2 stores the second branch override, and anything else goes to the tee, which
			// handles index 1.
			if (2 == PartIndex)
			{
				m_UserSide2Coefficient = coef;
			}
			else
			{
				base.SetCoeffient(coef,PartIndex);
			}
		}
		
		/// <summary>
		/// 计算直通管阻力系数
		/// </summary>
		/// <returns></returns>
		protected override double CalDirectCoefficient()
		{
			// A cross always uses the dividing-flow run formula from upstream and host flows and
			// areas, with no merging case or angle check.
			HYPipeStraight plHost = this.GetHostPipeline() as HYPipeStraight;
			// These two calls only fill the branch pipeline caches; their results are not used
			// here.
			this.GetSideHostPipeline();
			this.GetSide2HostPipeline();
			HYPipeStraight plPre = this.GetPreviousPipeline() as HYPipeStraight;
			HYPipeSpecification secPre = plPre.Section;
			return Hydrokinetics.DistributaryCLR_90Circle_S(plPre.Flow, secPre.Area, plHost.Flow, plHost.Section.Area);
			
		}
		
		
		public override void CalCoefficient()
		{
			// The tee part computes the run and first branch, then the second branch goes through
			// the same CalSideCoefficient with its own pipe.
			base.CalCoefficient();
			HYPipeStraight plSide2 = this.GetSide2HostPipeline() as HYPipeStraight;
			if (WelviVio.MEP.HYMathUtility.IsZero(this.m_UserSide2Coefficient,1e-05))
			{
				this.m_Side2Coefficient = CalSideCoefficient(plSide2);
			}
		}
		
		/// <summary>
		/// 计算本元素局部阻力系数　以及　Prev Next的出入口流量
		/// </summary>
		public override void Cal(HYSystemOption option)
		{
			HYPipeline plSide2 = this.GetSide2HostPipeline();
			// With no second branch pipeline the whole calculation is skipped, including the tee
			// part, so nothing is attached to any pipeline.
			if(plSide2 == null)
			{
				return;
			}
			base.Cal(option);
			Side2CoefficientShowString = "【"+Name+"】旁通管2";
			// Attached under part index 2, matching SetCoeffient.
			plSide2.AddAttachedObject(this,Side2CoefficientShowString,Side2Cofficient,false,2);
		}

		//重新索引
		public override void RebuildIndex(ref int index)
		{
			
			// The tee numbers the run and first branch, then the second branch continues from the
			// same index.
			base.RebuildIndex(ref index);
			if (this.m_Side2Object != null)
			{
				m_Side2Object.RebuildIndex(ref index);
			}
		}
		
		//读取元素
		public override void ReadXml(XElement xe)
		{
			base.ReadXml(xe);
			// As in the tee, the saved value fills the computed field, and the override is read
			// from its own attribute.
			Side2Cofficient = XElementExterns.GetDoubleAttribute(xe,"Side2Cofficient",0);
			m_UserSide2Coefficient = XElementExterns.GetDoubleAttribute(xe,"UserSide2Coefficient",0);
			m_Side2ObjectId = XElementExterns.GetIntAttribute(xe,"Side2ObjectId",0);
			XElement xeSide2 = XElementExterns.ChildElement(xe,"Side2");
			Side2Port.ReadXml(xeSide2);
		}

		//元素
		public override void WriteXml(XElement xe)
		{
			base.WriteXml(xe);
			xe.SetAttributeValue("Side2Cofficient",Side2Cofficient);
			xe.SetAttributeValue("UserSide2Coefficient",m_UserSide2Coefficient);
			xe.SetAttributeValue("Side2ObjectId",Side2ObjectId);
			// The second port goes to a child element named Side2, which ReadXml reads back.
			XElement xeSide2 = XElementExterns.ChildElement(xe,"Side2");
			Side2Port.WriteXml(xeSide2);
		}
	}
}
