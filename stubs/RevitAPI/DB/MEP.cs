// Stand-in for the CAD program's API: connectors and MEP curves. A curve's end connectors stand
// at its location curve's ends, point outwards and have its size; a family's connectors, on an
// instance of it, and an instance's from the model file stand in the instance's coordinates and
// follow it.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum Domain { Undefined, DomainHvac, DomainElectrical, DomainPiping, DomainCableTrayConduit }
    public enum ConnectorType { Invalid = 0, End = 1, Curve = 2, Physical = 3, Logical = 4, Reference = 5, NonEnd = 6, AnyEnd = 7, BlankEnd = 8, MasterSurface = 9, EndSurface = 10 }
    public enum ConnectorProfileType { Invalid = -1, Round = 0, Rectangular = 1, Oval = 2 }
    public enum FlowDirectionType { Bidirectional, In, Out }

    public partial class Connector
    {
        internal List<Connector> m_refs = new List<Connector>();
        private XYZ m_origin;
        private XYZ m_direction;
        private Instance m_instance;

        /// <summary>Stand-in only: a fixed connector of a family instance.</summary>
        public Connector(Element owner, int id, XYZ origin, XYZ direction, Domain domain)
        {
            Owner = owner; Id = id; m_origin = origin; m_direction = direction; Domain = domain;
        }

        /// <summary>Where the connector is followed from: the instance's transform (none: fixed where given).</summary>
        private Transform Placement { get { return m_instance?.GetTransform() ?? Transform.Identity; } }

        /// <summary>Henceforth the connector follows the instance, standing where it stands now.</summary>
        internal void Follow(Instance instance)
        {
            Transform inverse = instance.GetTransform().Inverse;
            m_origin = inverse.OfPoint(m_origin);
            m_direction = inverse.OfVector(m_direction);
            m_instance = instance;
        }

        /// <summary>A family's connector (in the family's coordinates) on an instance of the family, joined to nothing.</summary>
        internal Connector PlaceOn(FamilyInstance instance)
        {
            Connector c = (Connector)MemberwiseClone();
            c.Owner = c.m_instance = instance;
            c.m_refs = new List<Connector>();
            return c;
        }

        internal MEPCurve Curve { get; set; }

        public Element Owner { get; private set; }
        public int Id { get; }
        public Domain Domain { get; }
        public ConnectorType ConnectorType { get; set; } = ConnectorType.End;
        public ConnectorProfileType Shape { get; set; } = ConnectorProfileType.Round;
        // A curve's end connector has the curve's size.
        private double m_radius, m_width, m_height;
        /// <summary>
        /// Every shape gives a radius, width and height here; Revit throws for a radius on a
        /// non-round connector, and for width or height on a round one.
        /// </summary>
        public double Radius { get { return Curve != null ? Curve.Diameter / 2 : m_radius; } set { m_radius = value; } }
        public double Width { get { return Curve != null ? Curve.Width : m_width; } set { m_width = value; } }
        public double Height { get { return Curve != null ? Curve.Height : m_height; } set { m_height = value; } }
        public double Flow { get; set; }
        public string Description { get; set; } = "";
        public FlowDirectionType Direction { get; set; }
        public ConnectorManager ConnectorManager { get; internal set; }
        public MEPSystem MEPSystem { get; set; }

        public XYZ Origin
        {
            get { return Curve != null ? Curve.EndOf(Id) : Placement.OfPoint(m_origin); }
            set
            {
                if (Curve != null) Curve.MoveEnd(Id, value); else m_origin = Placement.Inverse.OfPoint(value);
            }
        }

        public Transform CoordinateSystem
        {
            get
            {
                XYZ z = Curve != null ? Curve.OutwardOf(Id) : Placement.OfVector(m_direction);
                XYZ x = System.Math.Abs(z.Z) < 0.9 ? XYZ.BasisZ.CrossProduct(z).Normalize() : XYZ.BasisX;
                Transform t = Transform.Identity;
                t.BasisZ = z; t.BasisX = x; t.BasisY = z.CrossProduct(x); t.Origin = Origin;
                return t;
            }
        }

        public bool IsConnected { get { return m_refs.Count > 0; } }
        public ConnectorSet AllRefs { get { return new ConnectorSet(m_refs); } }
        public bool IsConnectedTo(Connector other) { return m_refs.Contains(other); }

        public void ConnectTo(Connector other)
        {
            Owner.Document?.CheckModifiable();
            if (!m_refs.Contains(other)) m_refs.Add(other);
            if (!other.m_refs.Contains(this)) other.m_refs.Add(this);
        }

        public void DisconnectFrom(Connector other)
        {
            Owner.Document?.CheckModifiable();
            m_refs.Remove(other);
            other.m_refs.Remove(this);
        }
    }

    public class ConnectorSet : IEnumerable
    {
        private readonly List<Connector> m_items;
        public ConnectorSet() { m_items = new List<Connector>(); }
        internal ConnectorSet(IEnumerable<Connector> items) { m_items = new List<Connector>(items); }
        public int Size { get { return m_items.Count; } }
        public bool IsEmpty { get { return m_items.Count == 0; } }
        public void Insert(Connector connector) { if (!m_items.Contains(connector)) m_items.Add(connector); }
        public bool Contains(Connector connector) { return m_items.Contains(connector); }
        public IEnumerator GetEnumerator() { return m_items.ToList().GetEnumerator(); }
        public ConnectorSetIterator ForwardIterator() { return new ConnectorSetIterator(m_items); }
    }

    public class ConnectorSetIterator
    {
        private readonly List<Connector> m_items;
        private int m_index = -1;
        internal ConnectorSetIterator(List<Connector> items) { m_items = items; }
        public bool MoveNext() { return ++m_index < m_items.Count; }
        public void Reset() { m_index = -1; }
        public object Current { get { return m_items[m_index]; } }
    }

    public class ConnectorManager
    {
        internal readonly List<Connector> m_items = new List<Connector>();
        public ConnectorManager(Element owner) { Owner = owner; }

        /// <summary>What puts back the connectors of the elements, and their links, as they are now.</summary>
        internal static System.Action Snapshot(IEnumerable<Element> elements)
        {
            List<System.Action> restore = new List<System.Action>();
            foreach (Element e in elements)
            {
                ConnectorManager m = (e as MEPCurve)?.ConnectorManager ?? (e as FamilyInstance)?.MEPModel?.ConnectorManager;
                if (m == null) continue;
                List<Connector> items = m.m_items.ToList();
                restore.Add(() => { m.m_items.Clear(); m.m_items.AddRange(items); });
                foreach (Connector c in items)
                {
                    List<Connector> refs = c.m_refs.ToList();
                    restore.Add(() => { c.m_refs.Clear(); c.m_refs.AddRange(refs); });
                }
            }
            return () => restore.ForEach(r => r());
        }
        public Element Owner { get; }
        public ConnectorSet Connectors { get { return new ConnectorSet(m_items); } }
        public ConnectorSet UnusedConnectors { get { return new ConnectorSet(m_items.Where(c => !c.IsConnected)); } }
        public Connector Lookup(int index) { return m_items.FirstOrDefault(c => c.Id == index); }

        /// <summary>Stand-in only: adds a connector.</summary>
        public Connector Add(Connector connector)
        {
            connector.ConnectorManager = this;
            m_items.Add(connector);
            return connector;
        }
    }

    public partial class MEPModel
    {
        public MEPModel(Element owner) { ConnectorManager = new ConnectorManager(owner); }
        public ConnectorManager ConnectorManager { get; }

        /// <summary>The MEP model that the program gives an instance of the instance's category.</summary>
        internal static MEPModel For(FamilyInstance instance)
        {
            switch ((BuiltInCategory)(instance.Category?.Id.IntegerValue ?? 0))
            {
                case BuiltInCategory.OST_ElectricalEquipment: return new Electrical.ElectricalEquipment(instance);
                case BuiltInCategory.OST_MechanicalEquipment: return new Mechanical.MechanicalEquipment(instance);
                case BuiltInCategory.OST_DuctFitting:
                case BuiltInCategory.OST_PipeFitting:
                case BuiltInCategory.OST_CableTrayFitting:
                case BuiltInCategory.OST_ConduitFitting: return new Mechanical.MechanicalFitting(instance);
                default: return new MEPModel(instance);
            }
        }
    }

    public partial class MEPSystem : Element
    {
        public Element BaseEquipment { get; set; }
        public ElementSet Elements { get; } = new ElementSet();
    }

    public partial class MEPSystemType : ElementType
    {
        public MEPSystemClassification SystemClassification { get; set; }
        public string Abbreviation { get; set; } = "";
    }

    public class MEPCurveType : ElementType
    {
        public double Roughness { get; set; }
    }

    /// <summary>A pipe, duct, cable tray or conduit: two end connectors on its location line.</summary>
    public partial class MEPCurve : HostObject
    {
        private readonly Domain m_domain;

        public MEPCurve(Domain domain)
        {
            m_domain = domain;
            AddEnds();
        }

        private void AddEnds()
        {
            ConnectorManager = new ConnectorManager(this);
            for (int i = 0; i < 2; i++)
                ConnectorManager.Add(new Connector(this, i, null, null, m_domain) { Curve = this });
        }

        internal override void AfterDuplicate() { AddEnds(); }

        public ConnectorManager ConnectorManager { get; private set; }

        /// <summary>The offset of the curve above its reference level.</summary>
        public double LevelOffset
        {
            get { return get_Parameter(BuiltInParameter.RBS_OFFSET_PARAM)?.AsDouble() ?? 0; }
            set { (get_Parameter(BuiltInParameter.RBS_OFFSET_PARAM) ?? AddParameter("Offset", StorageType.Double, 0.0, BuiltInParameter.RBS_OFFSET_PARAM)).Set(value); }
        }
        public MEPSystem MEPSystem { get; set; }
        public Level ReferenceLevel { get { return Document?.GetElement(LevelId) as Level; } set { LevelId = value.Id; } }

        public double Diameter
        {
            // Gives 0 here when the parameter is absent, as on a duct; Revit throws for a curve
            // that is not round.
            get { return get_Parameter(BuiltInParameter.RBS_PIPE_DIAMETER_PARAM)?.AsDouble() ?? 0; }
        }

        public double Width { get; set; }
        public double Height { get; set; }

        private Line Axis { get { return (Location as LocationCurve)?.Curve as Line; } }

        internal XYZ EndOf(int index) { return Axis?.get_EndPoint(index); }

        internal XYZ OutwardOf(int index)
        {
            XYZ d = Axis.Direction;
            return index == 0 ? d.Negate() : d;
        }

        internal void MoveEnd(int index, XYZ point)
        {
            Document?.CheckModifiable();
            XYZ other = Axis.get_EndPoint(1 - index);
            ((LocationCurve)Location).Curve = index == 0 ? Line.CreateBound(point, other) : Line.CreateBound(other, point);
        }
    }
}
