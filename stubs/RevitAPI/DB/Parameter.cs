// Stand-in for the CAD program's API: parameters, typed by their storage type.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public enum StorageType { None, Integer, Double, String, ElementId }

    public partial class Definition
    {
        public Definition(string name, ParameterType type) { Name = name; ParameterType = type; }
        public string Name { get; }
        public ParameterType ParameterType { get; internal set; }
    }

    public class InternalDefinition : Definition
    {
        public InternalDefinition(string name, ParameterType type, BuiltInParameter builtIn) : base(name, type) { BuiltInParameter = builtIn; }
        public BuiltInParameter BuiltInParameter { get; }
    }

    public partial class Parameter
    {
        private object m_value;

        /// <summary>Stand-in only: a parameter of an element, by built-in id or by name.</summary>
        public Parameter(Element element, string name, StorageType storageType, BuiltInParameter builtIn = BuiltInParameter.INVALID)
        {
            Element = element;
            StorageType = storageType;
            Definition = new InternalDefinition(name, TypeOf(storageType), builtIn);
            m_value = Default(storageType);
        }

        /// <summary>Stand-in only: what a value of the storage type means when nothing else says.</summary>
        internal static ParameterType TypeOf(StorageType storageType)
        {
            return storageType == StorageType.Double ? ParameterType.Number
                : storageType == StorageType.Integer ? ParameterType.Integer
                : storageType == StorageType.String ? ParameterType.Text : ParameterType.Invalid;
        }

        private static object Default(StorageType storageType)
        {
            switch (storageType)
            {
                case StorageType.Double: return 0.0;
                case StorageType.Integer: return 0;
                case StorageType.ElementId: return ElementId.InvalidElementId;
                case StorageType.String: return null;
                default: return null;
            }
        }

        public Element Element { get; internal set; }
        public Definition Definition { get; }
        public StorageType StorageType { get; }
        public bool IsReadOnly { get; set; }
        public bool HasValue { get; private set; }
        public bool IsShared { get; set; }
        /// <summary>
        /// A parameter with no built-in id gives the id of BuiltInParameter.INVALID in this stub,
        /// whereas Revit gives the id of the parameter's element for shared and project parameters.
        /// </summary>
        public ElementId Id { get { return new ElementId((int)((InternalDefinition)Definition).BuiltInParameter); } }

        public double AsDouble() { return m_value is double d ? d : 0.0; }
        public int AsInteger() { return m_value is int i ? i : 0; }
        public string AsString() { return m_value as string; }
        public ElementId AsElementId() { return m_value as ElementId ?? ElementId.InvalidElementId; }

        /// <summary>The value as the program's interface would show it: a length, load or temperature in the document's units, to their accuracy.</summary>
        public string AsValueString()
        {
            switch (StorageType)
            {
                case StorageType.Double:
                    if (UnitType == UnitType.UT_Undefined) return AsDouble().ToString();
                    FormatOptions f = Format;
                    double shown = System.Math.Round(UnitUtils.ConvertFromInternalUnits(AsDouble(), f.DisplayUnits) / f.Accuracy) * f.Accuracy + 0.0;
                    return shown.ToString("F" + System.Math.Max(0, (int)System.Math.Ceiling(-System.Math.Log10(f.Accuracy) - 1e-9)));
                case StorageType.Integer: return AsInteger().ToString();
                case StorageType.ElementId:
                    Element e = Element?.Document?.GetElement(AsElementId());
                    return e != null ? e.Name : AsElementId().ToString();
                default: return AsString();
            }
        }

        public bool Set(double value) { return Store(StorageType.Double, value); }
        public bool Set(int value) { return Store(StorageType.Integer, value); }
        public bool Set(string value) { return Store(StorageType.String, value); }
        public bool Set(ElementId value) { return Store(StorageType.ElementId, value); }

        public bool SetValueString(string text)
        {
            switch (StorageType)
            {
                case StorageType.Double:
                    double d;
                    if (!double.TryParse(text, out d)) return false;
                    return Set(UnitType == UnitType.UT_Undefined ? d : UnitUtils.ConvertToInternalUnits(d, Format.DisplayUnits));
                case StorageType.Integer:
                    int i;
                    return int.TryParse(text, out i) && Set(i);
                case StorageType.String: return Set(text);
                default: return false;
            }
        }

        private bool Store(StorageType type, object value)
        {
            if (type != StorageType || IsReadOnly) return false;
            Element?.Document?.CheckModifiable();
            m_value = value;
            HasValue = true;
            Element?.ParameterChanged(this);
            return true;
        }

        internal void Init(object value)
        {
            if (value != null) { m_value = value; HasValue = true; }
        }

        internal Parameter Copy() { return (Parameter)MemberwiseClone(); }

        internal object Value { get { return m_value; } }
    }

    public class ParameterSet : IEnumerable
    {
        private readonly List<Parameter> m_items;
        public ParameterSet(IEnumerable<Parameter> items) { m_items = new List<Parameter>(items); }
        public int Size { get { return m_items.Count; } }
        public bool IsEmpty { get { return m_items.Count == 0; } }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
        public ParameterSetIterator ForwardIterator() { return new ParameterSetIterator(m_items); }
    }

    public class ParameterSetIterator
    {
        private readonly List<Parameter> m_items;
        private int m_index = -1;
        internal ParameterSetIterator(List<Parameter> items) { m_items = items; }
        public bool MoveNext() { return ++m_index < m_items.Count; }
        public void Reset() { m_index = -1; }
        public object Current { get { return m_items[m_index]; } }
    }
}
