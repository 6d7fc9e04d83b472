// Stand-in for the CAD program's API: the element classes that the project reads and makes.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>
    /// The members are numbered from zero in order here, but the program numbers many of them
    /// otherwise, so casts to int do not match it.
    /// </summary>
    public enum ViewType { Undefined, FloorPlan, CeilingPlan, Elevation, ThreeD, Schedule, DrawingSheet, Report, DraftingView, Legend, EngineeringPlan, AreaPlan, Section, Detail, CostReport, LoadsReport, PresureLossReport, ColumnSchedule, PanelSchedule, Walkthrough, Rendering, SystemBrowser, ProjectBrowser, Internal }

    public partial class Level : Element
    {
        public double Elevation { get; set; }
        /// <summary>
        /// This always equals Elevation here; in the program it is measured from the project
        /// origin, so it differs when the elevation base is another point.
        /// </summary>
        public double ProjectElevation { get { return Elevation; } }
    }

    public partial class View : Element
    {
        public ViewType ViewType { get; set; } = ViewType.FloorPlan;
        public Level GenLevel { get; set; }
        public int Scale { get; set; } = 100;
        public bool IsTemplate { get; set; }
        public XYZ ViewDirection { get; set; } = XYZ.BasisZ;
        public XYZ UpDirection { get; set; } = XYZ.BasisY;
        public XYZ RightDirection { get; set; } = XYZ.BasisX;
        public XYZ Origin { get; set; } = XYZ.Zero;
        public SketchPlane SketchPlane { get; set; }
        public ViewDetailLevel DetailLevel { get; set; } = ViewDetailLevel.Medium;

        private readonly Dictionary<int, OverrideGraphicSettings> m_overrides = new Dictionary<int, OverrideGraphicSettings>();
        public void SetElementOverrides(ElementId elementId, OverrideGraphicSettings overrideGraphicSettings)
        {
            Document?.CheckModifiable();
            m_overrides[elementId.IntegerValue] = overrideGraphicSettings;
        }
        public OverrideGraphicSettings GetElementOverrides(ElementId elementId)
        {
            OverrideGraphicSettings o;
            return m_overrides.TryGetValue(elementId.IntegerValue, out o) ? o : new OverrideGraphicSettings();
        }
    }

    public class ViewPlan : View { }

    public class SketchPlane : Element
    {
        public Plane GetPlane() { return Plane; }
        public Plane Plane { get; set; }
    }

    public class HostObject : Element { }

    public class HostObjAttributes : ElementType { }

    public enum WallKind { Unknown, Basic, Curtain, Stacked }

    public partial class WallType : HostObjAttributes
    {
        public double Width
        {
            get { return get_Parameter(BuiltInParameter.WALL_ATTR_WIDTH_PARAM)?.AsDouble() ?? 0; }
            set { (get_Parameter(BuiltInParameter.WALL_ATTR_WIDTH_PARAM) ?? AddParameter("Width", StorageType.Double, 0.0, BuiltInParameter.WALL_ATTR_WIDTH_PARAM)).Set(value); }
        }
        public WallKind Kind { get; set; } = WallKind.Basic;
    }

    public partial class Wall : HostObject
    {
        public WallType WallType
        {
            get { return Document?.GetElement(TypeId) as WallType; }
            set { ChangeTypeId(value.Id); }
        }
        public double Width { get { return WallType?.Width ?? 0; } }
        public bool Flipped { get; private set; }
        public XYZ Orientation
        {
            get
            {
                Curve c = (Location as LocationCurve)?.Curve;
                if (!(c is Line line)) return XYZ.BasisY;
                XYZ o = line.Direction.CrossProduct(XYZ.BasisZ).Negate();
                return Flipped ? o.Negate() : o;
            }
        }
        public void Flip() { Document?.CheckModifiable(); Flipped = !Flipped; }

        public static Wall Create(Document document, Curve curve, ElementId wallTypeId, ElementId levelId, double height, double offset, bool flip, bool structural)
        {
            Wall wall = document.Add(new Wall { TypeId = wallTypeId, LevelId = levelId, Location = new LocationCurve(curve), Category = document.Settings.Categories.get_Item(BuiltInCategory.OST_Walls) });
            // Height and base offset get no built-in parameter here; in the program they are
            // WALL_USER_HEIGHT_PARAM and WALL_BASE_OFFSET.
            wall.AddParameter("Unconnected Height", StorageType.Double, height);
            wall.AddParameter("Base Offset", StorageType.Double, offset);
            wall.AddParameter("Base Constraint", StorageType.ElementId, levelId, BuiltInParameter.WALL_BASE_CONSTRAINT);
            wall.AddParameter("Structural", StorageType.Integer, structural ? 1 : 0, BuiltInParameter.WALL_STRUCTURAL_SIGNIFICANT);
            if (flip) wall.Flipped = true;
            return wall;
        }
    }

    public partial class Family : FamilyBase
    {
        public bool IsInPlace { get; set; }
        public IEnumerable<ElementId> GetFamilySymbolIds()
        {
            return Document.Elements.OfType<FamilySymbol>().Where(s => s.Family == this).Select(s => s.Id).ToList();
        }
        public FamilySymbolSet Symbols
        {
            get
            {
                FamilySymbolSet set = new FamilySymbolSet();
                foreach (ElementId id in GetFamilySymbolIds()) set.Insert((FamilySymbol)Document.GetElement(id));
                return set;
            }
        }
    }

    public partial class FamilySymbolSet : System.Collections.IEnumerable
    {
        private readonly List<FamilySymbol> m_items = new List<FamilySymbol>();
        public int Size { get { return m_items.Count; } }
        public bool IsEmpty { get { return m_items.Count == 0; } }
        public void Insert(FamilySymbol symbol) { m_items.Add(symbol); }
        public System.Collections.IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }

    public partial class FamilySymbol : ElementType
    {
        private Family m_family;
        public Family Family { get { return m_family; } set { m_family = value; FamilyName = value?.Name ?? ""; } }
        /// <summary>
        /// Every symbol starts active, so Activate changes nothing; in the program a symbol not yet
        /// placed can be inactive until it is activated.
        /// </summary>
        public bool IsActive { get; private set; } = true;
        public void Activate() { IsActive = true; }
    }

    public partial class Instance : Element
    {
        public Transform GetTransform()
        {
            Transform t = Transform.Identity;
            if (Location is LocationPoint lp)
            {
                // Only the rotation about Z and the point are used, with flips and mirroring
                // ignored, while the program's transform of a mirrored instance is reflected.
                t = Transform.CreateRotation(XYZ.BasisZ, lp.Rotation);
                t.Origin = lp.Point;
            }
            return t;
        }
    }

    public partial class FamilyInstance : Instance
    {
        public FamilySymbol Symbol
        {
            get { return Document?.GetElement(TypeId) as FamilySymbol; }
            set { ChangeTypeId(value.Id); }
        }
        /// <summary>Stand-in only: the id of the host.</summary>
        public ElementId HostId { get; set; } = ElementId.InvalidElementId;
        public Element Host { get { return Document?.GetElement(HostId); } }
        public Level Level { get { return Document?.GetElement(LevelId) as Level; } }
        public bool FacingFlipped { get; private set; }
        public bool HandFlipped { get; private set; }
        public bool Mirrored { get; set; }
        /// <summary>
        /// These are always true here; in the program they depend on the family having flip
        /// controls.
        /// </summary>
        public bool CanFlipFacing { get { return true; } }
        public bool CanFlipHand { get { return true; } }
        public FamilyInstance SuperComponent { get; set; }
        public MEPModel MEPModel { get; set; }

        public XYZ FacingOrientation
        {
            get { XYZ v = GetTransform().BasisY; return FacingFlipped ? v.Negate() : v; }
        }

        public XYZ HandOrientation
        {
            get { XYZ v = GetTransform().BasisX; return HandFlipped ? v.Negate() : v; }
        }

        public bool flipFacing() { Document?.CheckModifiable(); FacingFlipped = !FacingFlipped; return true; }
        public bool flipHand() { Document?.CheckModifiable(); HandFlipped = !HandFlipped; return true; }
    }

    public partial class Group : Element
    {
        private readonly List<ElementId> m_members = new List<ElementId>();
        public IList<ElementId> GetMemberIds() { return m_members; }
        public ICollection<ElementId> UngroupMembers()
        {
            foreach (ElementId id in m_members) Document.GetElement(id).GroupId = ElementId.InvalidElementId;
            Document.Delete(Id);
            return m_members;
        }
    }

    public class CeilingAndFloor : HostObject { }

    public partial class Floor : CeilingAndFloor
    {
        public FloorType FloorType { get { return Document?.GetElement(TypeId) as FloorType; } }
    }

    public partial class FloorType : HostObjAttributes { }

    public partial class SpatialElement : Element
    {
        /// <summary>
        /// The area can be set here; in the program it is read-only and computed by the program.
        /// </summary>
        public double Area { get; set; }
        public string Number { get; set; } = "";
        public Level Level { get { return Document?.GetElement(LevelId) as Level; } }
    }
}
