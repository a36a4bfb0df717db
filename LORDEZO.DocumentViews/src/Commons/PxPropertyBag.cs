/*
 * Presents a list of property specs to designers such as PropertyGrid as if they were real
 * properties of the bag. GetProperties wraps each spec in a SpecDescriptor and turns its category,
 * description, editor, converter and read-only flag into attributes. The descriptor holds no value
 * of its own: every read raises GetValue with a fresh event args for a handler to fill, and every
 * write raises SetValue with the new value, so the bag's owner keeps the data. All other
 * descriptor queries fall back to the standard TypeDescriptor lookups.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace LORDEZO.DocumentViews.Commons
{
    /// <summary>
    /// An object whose properties are the specs in <see cref="Properties"/>, as a PropertyGrid sees
    /// them; their values are read and written through OnGetValue and OnSetValue.
    /// </summary>
    public class PxPropertyBag : ICustomTypeDescriptor
    {
        private readonly PxPropertySpecCollection _properties = new PxPropertySpecCollection();

        public PxPropertySpecCollection Properties
        {
            get { return _properties; }
        }

        public event PxPropertySpecEventHandler GetValue;
        public event PxPropertySpecEventHandler SetValue;

        protected virtual void OnGetValue(PxPropertySpecEventArgs e)
        {
            if (GetValue != null)
                GetValue(this, e);
        }

        protected virtual void OnSetValue(PxPropertySpecEventArgs e)
        {
            if (SetValue != null)
                SetValue(this, e);
        }

        private class SpecDescriptor : PropertyDescriptor
        {
            private readonly PxPropertyBag _bag;
            private readonly PxPropertySpec _spec;

            public SpecDescriptor(PxPropertySpec spec, PxPropertyBag bag, Attribute[] attrs)
                : base(spec.Name, attrs)
            {
                _bag = bag;
                _spec = spec;
            }

            public override Type ComponentType { get { return _bag.GetType(); } }
            public override bool IsReadOnly { get { return _spec.ReadOnly; } }
            /// <summary>
            /// A type name that Type.GetType cannot resolve makes the property a string.
            /// </summary>
            public override Type PropertyType { get { return Type.GetType(_spec.TypeName) ?? typeof(string); } }

            public override bool CanResetValue(object component)
            {
                // Reset is offered only when the spec has a default that differs from the current
                // value; with no default it never is.
                return _spec.DefaultValue != null && !_spec.DefaultValue.Equals(GetValue(component));
            }

            public override object GetValue(object component)
            {
                // The value starts as null and holds whatever a GetValue handler puts in it; with
                // no handler the property reads as null.
                PxPropertySpecEventArgs e = new PxPropertySpecEventArgs(_spec, null);
                _bag.OnGetValue(e);
                return e.Value;
            }

            public override void ResetValue(object component)
            {
                // Reset writes the default through SetValue, so it reaches the same handler as an
                // edit.
                SetValue(component, _spec.DefaultValue);
            }

            public override void SetValue(object component, object value)
            {
                _bag.OnSetValue(new PxPropertySpecEventArgs(_spec, value));
            }

            public override bool ShouldSerializeValue(object component)
            {
                object val = GetValue(component);
                // With no default, any non-null value counts as changed; with a default, any value
                // not Equal to it does.
                return _spec.DefaultValue == null ? val != null : !_spec.DefaultValue.Equals(val);
            }
        }

        /// <summary>
        /// Resolves a type name, also a plain full name of a type of the bag's own assembly.
        /// </summary>
        private Type FindType(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;
            // Lookups run in order: Type.GetType, then the assembly of the runtime type, since a
            // derived bag may live elsewhere, then this class's assembly; the first hit wins.
            return Type.GetType(name) ?? GetType().Assembly.GetType(name) ?? typeof(PxPropertyBag).Assembly.GetType(name);
        }

        #region ICustomTypeDescriptor

        /// <summary>
        /// The true argument skips custom type descriptors, so these lookups read the class itself
        /// instead of calling back into this implementation.
        /// </summary>
        AttributeCollection ICustomTypeDescriptor.GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
        string ICustomTypeDescriptor.GetClassName() { return TypeDescriptor.GetClassName(this, true); }
        string ICustomTypeDescriptor.GetComponentName() { return TypeDescriptor.GetComponentName(this, true); }
        TypeConverter ICustomTypeDescriptor.GetConverter() { return TypeDescriptor.GetConverter(this, true); }
        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
        /// <summary>
        /// The first spec is the default property, looked up by name in the built collection; with
        /// no specs there is none.
        /// </summary>
        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() { return Properties.Count > 0 ? ((ICustomTypeDescriptor)this).GetProperties()[Properties[0].Name] : null; }
        object ICustomTypeDescriptor.GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents() { return TypeDescriptor.GetEvents(this, true); }
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
        /// <summary>
        /// Without a filter, an empty attribute array goes to the same builder.
        /// </summary>
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties() { return ((ICustomTypeDescriptor)this).GetProperties(new Attribute[0]); }
        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) { return this; }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            List<PropertyDescriptor> props = new List<PropertyDescriptor>();
            foreach (PxPropertySpec spec in Properties)
            {
                List<Attribute> attrs = new List<Attribute>();
                if (!string.IsNullOrEmpty(spec.Category))
                    attrs.Add(new CategoryAttribute(spec.Category));
                if (!string.IsNullOrEmpty(spec.Description))
                    attrs.Add(new DescriptionAttribute(spec.Description));
                Type editor = FindType(spec.EditorTypeName);
                if (editor != null)
                    attrs.Add(new EditorAttribute(editor, typeof(UITypeEditor)));
                // A converter name that does not resolve is left out, so the type's own converter is used.
                Type converter = FindType(spec.ConverterTypeName);
                if (converter != null)
                    attrs.Add(new TypeConverterAttribute(converter));
                if (spec.ReadOnly)
                    attrs.Add(ReadOnlyAttribute.Yes);
                // The caller's attributes are appended after the spec's own and are not used to
                // filter the specs.
                attrs.AddRange(attributes);
                props.Add(new SpecDescriptor(spec, this, attrs.ToArray()));
            }
            return new PropertyDescriptorCollection(props.ToArray());
        }

        #endregion
    }
}
