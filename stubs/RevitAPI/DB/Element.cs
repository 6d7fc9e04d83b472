// Stand-in for the CAD program's API: an element of the in-memory document, with its class,
// category, type, level, location and parameters (by built-in id and by name).
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Autodesk.Revit.DB
{
    public partial class Element
    {
        private Dictionary<BuiltInParameter, Parameter> m_builtIn = new Dictionary<BuiltInParameter, Parameter>();
        private Dictionary<string, Parameter> m_named = new Dictionary<string, Parameter>();
        private string m_name = "";

        /// <summary>Stand-in only: an element is made, then given to <see cref="Document.AddElement"/>.</summary>
        public Element() { }

        public Document Document { get; internal set; }
        public ElementId Id { get; internal set; } = ElementId.InvalidElementId;
        /// <summary>
        /// Built from the integer id in this stub, so it changes with the id and can repeat across
        /// documents; in the Revit API it is a persistent, GUID-based string that stays with the
        /// element.
        /// </summary>
        public string UniqueId { get { return "stub-" + Id.IntegerValue; } }
        public bool IsValidObject { get { return Document != null && Document.Contains(this); } }

        public virtual string Name
        {
            get { return m_name; }
            set { Document?.CheckModifiable(); m_name = value; }
        }

        public Category Category { get; set; }
        public Location Location { get; set; }
        public ElementId LevelId { get; set; } = ElementId.InvalidElementId;
        public ElementId OwnerViewId { get; set; } = ElementId.InvalidElementId;
        public ElementId GroupId { get; set; } = ElementId.InvalidElementId;
        public bool Pinned { get; set; }

        /// <summary>Stand-in only: the element's type, as the type parameter holds it.</summary>
        public ElementId TypeId { get; set; } = ElementId.InvalidElementId;

        public ElementId GetTypeId() { return TypeId; }

        /// <summary>A tag is of its tag family's category (a wire tagged by a circuit tag's type is a circuit tag).</summary>
        public void ChangeTypeId(ElementId typeId)
        {
            Document?.CheckModifiable();
            TypeId = typeId;
            Element type = Document?.GetElement(typeId);
            if (this is IndependentTag && type?.Category != null) Category = type.Category;
        }

        public ParameterSet Parameters
        {
            get { return new ParameterSet(m_builtIn.Values.Concat(m_named.Values.Where(p => !m_builtIn.ContainsValue(p)))); }
        }

        public virtual Parameter get_Parameter(BuiltInParameter parameterId)
        {
            Parameter p;
            if (m_builtIn.TryGetValue(parameterId, out p) || (p = Synonym(parameterId)) != null) return p;
            switch (parameterId)
            {
                case BuiltInParameter.ELEM_TYPE_PARAM:
                case BuiltInParameter.ALL_MODEL_FAMILY_AND_TYPE:
                    return Derived(parameterId, StorageType.ElementId, TypeId);
                case BuiltInParameter.ALL_MODEL_TYPE_NAME:
                case BuiltInParameter.SYMBOL_NAME_PARAM:
                    return this is ElementType ? Derived(parameterId, StorageType.String, Name) : Document?.GetElement(TypeId) is ElementType type ? Derived(parameterId, StorageType.String, type.Name) : null;
                case BuiltInParameter.SYMBOL_FAMILY_NAME_PARAM:
                    return this is ElementType familyType ? Derived(parameterId, StorageType.String, familyType.FamilyName) : null;
                case BuiltInParameter.CURVE_ELEM_LENGTH:
                    return Location is LocationCurve lc ? new Parameter(this, parameterId, ParameterType.Length, lc.Curve.Length) : null;
            }
            return null;
        }

        public Parameter get_Parameter(string name)
        {
            Parameter p;
            return m_named.TryGetValue(name, out p) ? p : null;
        }

        public Parameter get_Parameter(Definition definition)
        {
            return definition is InternalDefinition d && d.BuiltInParameter != BuiltInParameter.INVALID
                ? get_Parameter(d.BuiltInParameter) : get_Parameter(definition.Name);
        }

        private Parameter Derived(BuiltInParameter id, StorageType type, object value)
        {
            Parameter p = new Parameter(this, id.ToString(), type, id);
            p.Init(value);
            p.IsReadOnly = true;
            return p;
        }

        /// <summary>Stand-in only: gives the element a parameter (built-in when <paramref name="builtIn"/> is set).</summary>
        public Parameter AddParameter(string name, StorageType type, object value, BuiltInParameter builtIn = BuiltInParameter.INVALID)
        {
            Parameter p = new Parameter(this, name, type, builtIn);
            p.Init(value);
            if (builtIn != BuiltInParameter.INVALID) m_builtIn[builtIn] = p;
            m_named[name] = p;
            return p;
        }

        /// <summary>
        /// In this stub only the location counts: a point gives a box of zero size at that point, a
        /// curve gives the box of its two end points (an arc's bulge is left out), and anything
        /// else gives null; the Revit API boxes the element's whole geometry.
        /// </summary>
        public virtual BoundingBoxXYZ get_BoundingBox(View view)
        {
            if (Location is LocationPoint lp)
            {
                XYZ p = lp.Point;
                return new BoundingBoxXYZ { Min = p, Max = p };
            }
            if (Location is LocationCurve lc)
            {
                XYZ a = lc.Curve.get_EndPoint(0), b = lc.Curve.get_EndPoint(1);
                return new BoundingBoxXYZ
                {
                    Min = new XYZ(System.Math.Min(a.X, b.X), System.Math.Min(a.Y, b.Y), System.Math.Min(a.Z, b.Z)),
                    Max = new XYZ(System.Math.Max(a.X, b.X), System.Math.Max(a.Y, b.Y), System.Math.Max(a.Z, b.Z))
                };
            }
            return null;
        }

        /// <summary>Solids are not rebuilt: the geometry holds the location's curve, if any.</summary>
        public virtual GeometryElement get_Geometry(Options options)
        {
            GeometryElement g = new GeometryElement();
            if (Location is LocationCurve lc) g.Add(lc.Curve);
            return g;
        }

        internal Element Snapshot()
        {
            Element copy = (Element)MemberwiseClone();
            copy.m_builtIn = new Dictionary<BuiltInParameter, Parameter>();
            copy.m_named = new Dictionary<string, Parameter>();
            Dictionary<Parameter, Parameter> map = new Dictionary<Parameter, Parameter>();
            foreach (KeyValuePair<BuiltInParameter, Parameter> kv in m_builtIn)
                copy.m_builtIn[kv.Key] = Clone(kv.Value, map);
            foreach (KeyValuePair<string, Parameter> kv in m_named)
                copy.m_named[kv.Key] = Clone(kv.Value, map);
            copy.Location = Location?.Copy();
            return copy;
        }

        /// <summary>A copy of the element, not yet in a document: what copy calls add.</summary>
        internal Element Duplicate()
        {
            Element copy = Snapshot();
            copy.Id = ElementId.InvalidElementId;
            copy.Document = null;
            copy.GroupId = ElementId.InvalidElementId;
            foreach (Parameter p in copy.m_builtIn.Values.Concat(copy.m_named.Values)) p.Element = copy;
            copy.AfterDuplicate();
            return copy;
        }

        internal virtual void AfterDuplicate() { }

        private static Parameter Clone(Parameter p, Dictionary<Parameter, Parameter> map)
        {
            Parameter c;
            if (!map.TryGetValue(p, out c)) map[p] = c = p.Copy();
            return c;
        }

        /// <summary>Puts back every field of the element as <paramref name="snapshot"/> holds it.</summary>
        internal void Restore(Element snapshot)
        {
            for (System.Type t = GetType(); t != null; t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(this, f.GetValue(snapshot));
        }
    }

    public partial class ElementType : Element
    {
        public string FamilyName { get; set; } = "";
    }

    public class Category
    {
        /// <summary>Stand-in only: the category of a built-in id.</summary>
        public Category(BuiltInCategory builtIn, string name = null)
        {
            Id = new ElementId(builtIn);
            // The name is the enum name without its prefix, so OST_CableTray gives CableTray,
            // where the Revit API gives the category's display name.
            Name = name ?? builtIn.ToString().Replace("OST_", "");
        }

        public ElementId Id { get; }
        public string Name { get; set; }
        public Category Parent { get; set; }

        /// <summary>As in the program, a category's hash is its id's number.</summary>
        public override int GetHashCode() { return Id.IntegerValue; }
        /// <summary>
        /// Always true in this stub; in the Revit API many categories do not allow bound parameters
        /// and report false.
        /// </summary>
        public bool AllowsBoundParameters { get { return true; } }
        public CategoryNameMap SubCategories { get; } = new CategoryNameMap();

        public static Category GetCategory(Document document, BuiltInCategory categoryId)
        {
            return document.Settings.Categories.get_Item(categoryId);
        }
    }

    public class CategoryNameMap : System.Collections.IEnumerable
    {
        private readonly Dictionary<string, Category> m_items = new Dictionary<string, Category>();
        public int Size { get { return m_items.Count; } }
        public bool Contains(string name) { return m_items.ContainsKey(name); }
        public Category get_Item(string name) { Category c; return m_items.TryGetValue(name, out c) ? c : null; }
        public void Insert(string name, Category category) { m_items[name] = category; }
        public System.Collections.IEnumerator GetEnumerator() { return m_items.Values.GetEnumerator(); }
    }

    public partial class Categories : CategoryNameMap
    {
        private readonly Dictionary<BuiltInCategory, Category> m_byId = new Dictionary<BuiltInCategory, Category>();

        public Category get_Item(BuiltInCategory id)
        {
            Category c;
            if (!m_byId.TryGetValue(id, out c))
            {
                m_byId[id] = c = new Category(id);
                Insert(c.Name, c);
            }
            return c;
        }
    }

    public partial class Settings
    {
        public Categories Categories { get; } = new Categories();
    }
}
