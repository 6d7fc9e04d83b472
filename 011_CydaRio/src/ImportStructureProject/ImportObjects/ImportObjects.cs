/*
 * Holds the parsed geometry and section data for structural columns, beams and wall openings, plus
 * edge records with a bulge value and a bundle of import defaults, as plain read-only carriers.
 * Column, beam and wall-opening records derive from ObjectInfos, which keeps an ElementId that may
 * be null, and each of them assigns that protected field directly in its own constructors. All
 * values are fixed at construction and exposed only through getters, and each struct and derived
 * class has a copy constructor that copies every field. BeamInfos keeps its start, end and bulge
 * in an EdgeInfos and forwards them, so a beam and a slab edge share the same arc test.
 */
using CydaRio.AxisModule;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Structure;

namespace CydaRio.ImportStructureProject.ImportObjects
{
	/// <summary>
	/// Base for the imported element records; the id field is protected so subclasses can set it
	/// without going through a base constructor.
	/// </summary>
	public class ObjectInfos
	{
		protected ElementId m_OldElementId;

		public ElementId OldElementId
		{
			get { return m_OldElementId; }
		}
		
		/// <summary>
		/// Leaves m_OldElementId null; derived constructors run this one implicitly and then assign
		/// the field themselves, so the id-taking overload below is never what sets it for them.
		/// </summary>
		public ObjectInfos()
		{

		}

		public ObjectInfos(ElementId id)
		{
			m_OldElementId = id;
		}
	}

	/// <summary>
	/// Six defaults fixed at construction with getter-only access; a default(ImportOptions) has
	/// null ids and the zero value of ImportComponentStyleOption.
	/// </summary>
	public struct ImportOptions
	{
		private ImportComponentStyleOption m_ImportComponentStyle;
		private ElementId m_DefaultRectangeBeamFamilyId;
		private ElementId m_DefaultRectangeColumnFamilyId;
		private ElementId m_DefaultCircleColumnFamilyId;
		private ElementId m_DefaultWallTypeId;
		private ElementId m_DefaultFloorTypeId;

		public ImportComponentStyleOption ImportComponentStyle
		{
			get { return m_ImportComponentStyle; }
		}

		public ElementId DefaultRectangeBeamFamilyId
		{
			get { return m_DefaultRectangeBeamFamilyId; }
		}

		public ElementId DefaultRectangeColumnFamilyId
		{
			get { return m_DefaultRectangeColumnFamilyId; }
		}

		public ElementId DefaultCircleColumnFamilyId
		{
			get { return m_DefaultCircleColumnFamilyId; }
		}

		public ElementId DefaultWallTypeId
		{
			get { return m_DefaultWallTypeId; }
		}

		public ElementId DefaultFloorTypeId
		{
			get { return m_DefaultFloorTypeId; }
		}

		/// <summary>
		/// Field-by-field copy; the ElementId fields end up referring to the same objects as in
		/// rhs.
		/// </summary>
		public ImportOptions(ImportOptions rhs)
		{
			m_ImportComponentStyle = rhs.m_ImportComponentStyle;
			m_DefaultRectangeBeamFamilyId = rhs.m_DefaultRectangeBeamFamilyId;
			m_DefaultRectangeColumnFamilyId = rhs.m_DefaultRectangeColumnFamilyId;
			m_DefaultCircleColumnFamilyId = rhs.m_DefaultCircleColumnFamilyId;
			m_DefaultWallTypeId = rhs.m_DefaultWallTypeId;
			m_DefaultFloorTypeId = rhs.m_DefaultFloorTypeId;
		}

		public ImportOptions(ImportComponentStyleOption importComponentStyle,
							 ElementId defaultRectangeBeamFamilyId,
							 ElementId defaultRectangeColumnFamilyId,
							 ElementId defaultCircleColumnFamilyId,
							 ElementId defaultWallTypeId,
							 ElementId defaultFloorTypeId)
		{
			m_ImportComponentStyle = importComponentStyle;
			m_DefaultRectangeBeamFamilyId = defaultRectangeBeamFamilyId;
			m_DefaultRectangeColumnFamilyId = defaultRectangeColumnFamilyId;
			m_DefaultCircleColumnFamilyId = defaultCircleColumnFamilyId;
			m_DefaultWallTypeId = defaultWallTypeId;
			m_DefaultFloorTypeId = defaultFloorTypeId;
		}
	}

	//-----帮助结构几何化操作的结构--------------------------------------------------
	//结构体--------带有凸度的边
	public struct EdgeInfos
	{
		private XYZ m_StartPoint;
		private XYZ m_EndPoint;
		private double m_Bulge;

		public XYZ StartPoint
		{
			get { return m_StartPoint; }
		}

		public XYZ EndPoint
		{
			get { return m_EndPoint; }
		}

		public double Bulge
		{
			get { return m_Bulge; }
		}

		/// <summary>
		/// Treats any bulge that Geometry.IsEqual does not consider equal to 0 as an arc; a bulge
		/// of exactly 0 gives a straight edge and IsArc is false.
		/// </summary>
		public bool IsArc
		{
			get
			{
				return !Geometry.IsEqual(m_Bulge, 0);
			}
		}

		/// <summary>
		/// Copies all three fields; the XYZ points are shared with rhs, not duplicated.
		/// </summary>
		public EdgeInfos(EdgeInfos rhs)
		{
			m_StartPoint = rhs.m_StartPoint;
			m_EndPoint = rhs.m_EndPoint;
			m_Bulge = rhs.m_Bulge;
		}

		public EdgeInfos(XYZ startPoint, XYZ endPoint, double bulge)
		{
			m_StartPoint = startPoint;
			m_EndPoint = endPoint;
			m_Bulge = bulge;
		}
	}

	//-----结构柱信息-----
	public class ColumnInfos : ObjectInfos
	{
		private XYZ m_LocationPoint;
		private double m_Rotation;
		private double m_Height;

		//截面形状
		private PoleSectionStyle m_SectionStyle;

		//截面信息  B*H(矩形)或者D(圆柱)
		private double m_B;
		private double m_H;

		public XYZ LocationPoint
		{
			get { return m_LocationPoint; }
		}

		public double Rotation
		{
			get { return m_Rotation; }
		}

		public double Height
		{
			get { return m_Height; }
		}

		public PoleSectionStyle SectionStyle
		{
			get { return m_SectionStyle; }
		}

		public double B
		{
			get { return m_B; }
		}

		public double H
		{
			get { return m_H; }
		}

		/// <summary>
		/// Derived from LocationPoint.Z instead of being stored, so it can never disagree with the
		/// location point.
		/// </summary>
		public double BottomElevation
		{
			get { return m_LocationPoint.Z; }
		}

		/// <summary>
		/// Copies every field, including the base id, directly because ObjectInfos has no copy
		/// constructor.
		/// </summary>
		public ColumnInfos(ColumnInfos rhs)
		{
			m_OldElementId = rhs.m_OldElementId;
			m_LocationPoint = rhs.m_LocationPoint;
			m_Rotation = rhs.m_Rotation;
			m_Height = rhs.m_Height;
			m_SectionStyle = rhs.m_SectionStyle;
			m_B = rhs.m_B;
			m_H = rhs.m_H;
		}

		public ColumnInfos(ElementId oldElementId,
						   XYZ locationPoint,
						   double rotation,
						   double height,
						   PoleSectionStyle sectionStyle,
						   double b,
						   double h)
		{
			m_OldElementId = oldElementId;
			m_LocationPoint = locationPoint;
			m_Rotation = rotation;
			m_Height = height;
			m_SectionStyle = sectionStyle;
			m_B = b;
			m_H = h;
		}
	}

	//-----梁信息-----
	public class BeamInfos : ObjectInfos
	{
		//边界线
		private EdgeInfos m_EdgeInfos;

		//截面形状
		private PoleSectionStyle m_SectionStyle;

		//截面信息  B*H(矩形)或者D(圆柱)
		private double m_Width;
		private double m_Height;

		/// <summary>
		/// These geometry getters and IsArc below forward to m_EdgeInfos, which holds the only copy
		/// of the beam's axis data.
		/// </summary>
		public XYZ StartPoint
		{
			get { return m_EdgeInfos.StartPoint; }
		}

		public XYZ EndPoint
		{
			get { return m_EdgeInfos.EndPoint; }
		}

		public double Bulge
		{
			get { return m_EdgeInfos.Bulge; }
		}

		public bool IsArc
		{
			get { return m_EdgeInfos.IsArc; }
		}

		public PoleSectionStyle SectionStyle
		{
			get { return m_SectionStyle; }
		}

		public double Width
		{
			get { return m_Width; }
		}

		public double Height
		{
			get { return m_Height; }
		}

		/// <summary>
		/// Assigning m_EdgeInfos copies the struct value, so the new beam holds its own EdgeInfos
		/// while sharing the XYZ point objects.
		/// </summary>
		public BeamInfos(BeamInfos rhs)
		{
			m_OldElementId = rhs.m_OldElementId;
			m_EdgeInfos = rhs.m_EdgeInfos;
			m_SectionStyle = rhs.m_SectionStyle;
			m_Width = rhs.m_Width;
			m_Height = rhs.m_Height;
		}

		public BeamInfos(ElementId oldElementId,
						 XYZ startPoint,
						 XYZ endPoint,
						 double bulge,
						 PoleSectionStyle sectionStyle,
						 double width,
						 double height)
		{
			m_OldElementId = oldElementId;
			// Wraps the axis in an EdgeInfos, so a beam whose bulge is 0 is treated as straight by
			// IsArc.
			m_EdgeInfos = new EdgeInfos(startPoint, endPoint, bulge);
			m_SectionStyle = sectionStyle;
			m_Width = width;
			m_Height = height;
		}
	}

	//----剪力墙门洞----
	public class WallHoleInfos : ObjectInfos
	{
		private XYZ m_Point1; //第一个点是门洞左下角
		private XYZ m_Point2; //第二个点是门洞右上角

		public XYZ Point1
		{
			get { return m_Point1; }
		}

		public XYZ Point2
		{
			get { return m_Point2; }
		}

		/// <summary>
		/// Copies the id and both corner points; the XYZ objects are shared with rhs.
		/// </summary>
		public WallHoleInfos(WallHoleInfos rhs)
		{
			m_OldElementId = rhs.m_OldElementId;
			m_Point1 = rhs.m_Point1;
			m_Point2 = rhs.m_Point2;
		}

		public WallHoleInfos(ElementId oldElementId,
							 XYZ pt1,
							 XYZ pt2)
		{
			m_OldElementId = oldElementId;
			m_Point1 = pt1;
			m_Point2 = pt2;
		}
	}
}
