// Stand-in for the Managed Package Framework for Projects (namespace Microsoft.VisualStudio.Project),
// which is not a served package; written from its callers in this tree.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Microsoft.VisualStudio.Project
{
    /// <summary>
    /// Names the TypeConverter the Properties window uses for a property of a NodeProperties
    /// object (set on the property or on its type).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Enum | AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
    public sealed class PropertyPageTypeConverterAttribute : Attribute
    {
        public PropertyPageTypeConverterAttribute(Type converterType)
        {
            ConverterType = converterType;
        }

        public Type ConverterType { get; private set; }
    }

    /// <summary>
    /// What the Properties window shows for a node (its browse object): the public properties of
    /// the subclass, titled by GetClassName and GetComponentName, with the converters named by
    /// PropertyPageTypeConverterAttribute.
    /// </summary>
    [ComVisible(true)]
    [CLSCompliant(false)]
    public class NodeProperties : ICustomTypeDescriptor
    {
        private readonly HierarchyNode node;

        public NodeProperties(HierarchyNode node)
        {
            if (node == null)
                throw new ArgumentNullException("node");
            this.node = node;
        }

        [Browsable(false)]
        public HierarchyNode Node
        {
            get { return node; }
        }

        [Browsable(false)]
        public virtual string Name
        {
            get { return node.Caption; }
        }

        public virtual string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public virtual string GetComponentName()
        {
            return Name;
        }

        public virtual PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            List<PropertyDescriptor> properties = new List<PropertyDescriptor>();
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(this, attributes, true))
            {
                PropertyPageTypeConverterAttribute converter = (property.Attributes[typeof(PropertyPageTypeConverterAttribute)]
                    ?? TypeDescriptor.GetAttributes(property.PropertyType)[typeof(PropertyPageTypeConverterAttribute)]) as PropertyPageTypeConverterAttribute;
                properties.Add(converter == null ? property
                    : TypeDescriptor.CreateProperty(GetType(), property, new TypeConverterAttribute(converter.ConverterType)));
            }
            return new PropertyDescriptorCollection(properties.ToArray(), true);
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(null);
        }

        public AttributeCollection GetAttributes() { return TypeDescriptor.GetAttributes(this, true); }
        public TypeConverter GetConverter() { return TypeDescriptor.GetConverter(this, true); }
        public EventDescriptor GetDefaultEvent() { return TypeDescriptor.GetDefaultEvent(this, true); }
        public PropertyDescriptor GetDefaultProperty() { return TypeDescriptor.GetDefaultProperty(this, true); }
        public object GetEditor(Type editorBaseType) { return TypeDescriptor.GetEditor(this, editorBaseType, true); }
        public EventDescriptorCollection GetEvents() { return TypeDescriptor.GetEvents(this, true); }
        public EventDescriptorCollection GetEvents(Attribute[] attributes) { return TypeDescriptor.GetEvents(this, attributes, true); }
        public object GetPropertyOwner(PropertyDescriptor pd) { return this; }
    }
}
