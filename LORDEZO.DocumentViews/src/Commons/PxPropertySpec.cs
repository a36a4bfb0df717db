using System;
using System.Collections.Generic;

namespace LORDEZO.DocumentViews.Commons
{
    /// <summary>
    /// Describes one property shown by a <see cref="PxPropertyBag"/>: name, type, category,
    /// description, default value, editor and converter type names, and a free Tag.
    /// </summary>
    public class PxPropertySpec
    {
        public PxPropertySpec(string name, Type type, string category, string description, object defaultValue,
            string editorTypeName, string typeConverterTypeName, object tag)
        {
            Name = name;
            TypeName = type.AssemblyQualifiedName;
            Category = category;
            Description = description;
            DefaultValue = defaultValue;
            EditorTypeName = editorTypeName;
            ConverterTypeName = typeConverterTypeName;
            Tag = tag;
        }

        public PxPropertySpec(string name, Type type, string category, string description, object defaultValue,
            Type editorType, Type typeConverterType, object tag)
            : this(name, type, category, description, defaultValue,
                editorType == null ? string.Empty : editorType.AssemblyQualifiedName,
                typeConverterType == null ? string.Empty : typeConverterType.AssemblyQualifiedName, tag)
        {
        }

        public string Name { get; set; }
        public string TypeName { get; set; }
        public string Category { get; set; }
        public string Description { get; set; }
        public object DefaultValue { get; set; }
        public string EditorTypeName { get; set; }
        public string ConverterTypeName { get; set; }
        public object Tag { get; set; }
        public bool ReadOnly { get; set; }
    }

    /// <summary>
    /// The properties of a bag, looked up by position or by name.
    /// </summary>
    public class PxPropertySpecCollection : List<PxPropertySpec>
    {
        public int IndexOf(string name)
        {
            return FindIndex(p => p.Name == name);
        }
    }
}
