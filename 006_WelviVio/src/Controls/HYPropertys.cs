/*
 * Lets a PropertyGrid show a list of HYProperty rows as if they were properties of one object. The
 * list answers the grid's type-description queries and hands out one descriptor per row, taking
 * its name, category and description from that row. Other queries fall back to the default
 * descriptions of the list itself. Each descriptor reads and writes its row's Value, and reports
 * every entry as read-only.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace WelviVio.Controls
{
    /// <summary>
    /// One row of a property grid: its name, description, category and (read-only) value.
    /// </summary>
    public class HYProperty
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string Category { get; set; }

        public object Value { get; set; }
    }

    /// <summary>
    /// A set of HYProperty rows that a PropertyGrid shows as the properties of one object.
    /// </summary>
    public class HYPropertys : List<HYProperty>, ICustomTypeDescriptor
    {
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // Descriptors are built fresh on each call, in list order. The attributes filter is
            // not applied, so every row is returned.
            PropertyDescriptor[] descriptors = new PropertyDescriptor[Count];
            for (int i = 0; i < Count; i++)
            {
                descriptors[i] = new HYPropertyDescriptor(this[i]);
            }
            return new PropertyDescriptorCollection(descriptors);
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(new Attribute[0]);
        }

        public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
        public string GetClassName() { return TypeDescriptor.GetClassName(this, true); }
        public string GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
        public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }
        public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
        public PropertyDescriptor GetDefaultProperty() { return null; }
        public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
        public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
        public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(this, true); }
        /// <summary>
        /// The list is the owner handed to the descriptors as their component; they ignore it and
        /// use the row they were built on.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd) { return this; }

        private class HYPropertyDescriptor : PropertyDescriptor
        {
            private readonly HYProperty property;

            /// <summary>
            /// Category and description are fixed into the attributes when the descriptor is built,
            /// so later changes to the row show only after GetProperties runs again.
            /// </summary>
            public HYPropertyDescriptor(HYProperty property)
                : base(property.Name, new Attribute[] { new CategoryAttribute(property.Category), new DescriptionAttribute(property.Description) })
            {
                this.property = property;
            }

            public override Type ComponentType { get { return typeof(HYPropertys); } }
            public override bool IsReadOnly { get { return true; } }
            /// <summary>
            /// A null value is typed as string; otherwise the grid picks its editor and converter
            /// by the value's runtime type, e.g. 2.5 as Double.
            /// </summary>
            public override Type PropertyType { get { return property.Value == null ? typeof(string) : property.Value.GetType(); } }
            public override bool CanResetValue(object component) { return false; }
            public override object GetValue(object component) { return property.Value; }
            public override void ResetValue(object component) { }
            public override void SetValue(object component, object value) { property.Value = value; }
            public override bool ShouldSerializeValue(object component) { return false; }
        }
    }
}
