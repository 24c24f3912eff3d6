/*
 * Exposes one step property to the property grid, reading and writing it through reflection.
 * Read-only state and default values come from the attribute array given to the constructor, so
 * the step decides them per property. Reset, serialization and change notification all build on
 * those attributes and on SetValue.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace TorriMex.iBolt.Classes
{
    /// <summary>
    /// A step property as the property grid shows it: the property read and written through
    /// reflection, with the attributes the step computed for it (read-only by dependency etc.).
    /// </summary>
    public class iBStepPropertyInfoDescriptor : PropertyDescriptor
    {
        private readonly PropertyInfo propInfo;

        public iBStepPropertyInfoDescriptor(PropertyInfo propInfo, Attribute[] attributes)
            : base(propInfo.Name, attributes)
        {
            this.propInfo = propInfo;
        }

        public override Type ComponentType
        {
            get { return propInfo.DeclaringType; }
        }

        public override bool IsReadOnly
        {
            get
            {
                ReadOnlyAttribute readOnly = (ReadOnlyAttribute)Attributes[typeof(ReadOnlyAttribute)];
                // A property without a setter is read-only whatever the attributes say; otherwise
                // a ReadOnly(true) attribute in the given set makes it read-only.
                return !propInfo.CanWrite || (readOnly != null && readOnly.IsReadOnly);
            }
        }

        public override Type PropertyType
        {
            get { return propInfo.PropertyType; }
        }

        public override bool CanResetValue(object component)
        {
            DefaultValueAttribute defaultValue = (DefaultValueAttribute)Attributes[typeof(DefaultValueAttribute)];
            // Compared with object.Equals: with default 0, a value of 5 gives true and a value of
            // 0 gives false; without a DefaultValue attribute, reset is never offered.
            return defaultValue != null && !Equals(GetValue(component), defaultValue.Value);
        }

        public override object GetValue(object component)
        {
            return propInfo.GetValue(component, null);
        }

        public override void ResetValue(object component)
        {
            DefaultValueAttribute defaultValue = (DefaultValueAttribute)Attributes[typeof(DefaultValueAttribute)];
            if (defaultValue != null)
            {
                SetValue(component, defaultValue.Value);
            }
        }

        public override void SetValue(object component, object value)
        {
            propInfo.SetValue(component, value, null);
            // Raising ValueChanged after the write lets listeners refresh; ResetValue goes through
            // here, so a reset also notifies.
            OnValueChanged(component, EventArgs.Empty);
        }

        public override bool ShouldSerializeValue(object component)
        {
            // A value is marked for saving only when it differs from its declared default.
            return CanResetValue(component);
        }
    }
}
