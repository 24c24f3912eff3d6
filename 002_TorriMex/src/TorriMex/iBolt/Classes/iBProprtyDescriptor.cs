using System;
using System.ComponentModel;
using System.Reflection;

namespace TorriMex.iBolt.Classes
{
  /// <summary>
  /// This class extends the PropertyDescriptor class for the ibolt needs
  /// </summary>
  internal class iBProprtyDescriptor : PropertyDescriptor
  {
    PropertyInfo propInfo;
    /// <summary>
    /// Mintains the orginal component
    /// </summary>
    CustomPropertyCollection parentComponent;

    /// <summary>
    /// ctor
    /// </summary>
    /// <param name="prop"> Property Instance </param>
    /// <param name="parentComponent"> Original Component </param>
    /// <param name="attribs"> Descriptor Attributes value </param>
    public iBProprtyDescriptor (PropertyInfo prop,CustomPropertyCollection parentComponent, Attribute[] attribs) : base (prop.Name, attribs)
    {
      this.propInfo = prop;
      this.parentComponent = parentComponent;
    }


   private object DefaultValue
    {
      get
      {
        // Only a DefaultValueAttribute declared directly on the property counts; inherited ones
        // are ignored.
        if (propInfo.IsDefined(typeof(DefaultValueAttribute), false))
        {
          return (((DefaultValueAttribute)propInfo.GetCustomAttributes(typeof(DefaultValueAttribute), false)[0]).Value);
        }
        return null;
      }
    }

    public override bool IsReadOnly
    {
      /// <summary>
      /// return whther the currect property is read only or not
      /// </summary>
      get
      {
        // Depends on ReadOnlyAttribute equality, so only an explicit ReadOnly(true) among the
        // descriptor attributes makes it read-only.
        return this.Attributes.Contains(new ReadOnlyAttribute(true));
      }
    }

    /// <summary>
    /// Get The value of the property
    /// </summary>
    /// <param name="component"></param>
    /// <returns></returns>
    public override object GetValue (object component)
    {
      // The component argument is ignored; the value always comes from parentComponent.
      return propInfo.GetValue(parentComponent, null);
    }

    public override bool CanResetValue(object component)
    {
      // Reset is offered only for writable properties whose declared default is non-null and
      // differs from the current value.
      return (!this.IsReadOnly & (DefaultValue != null && !DefaultValue.Equals(this.GetValue(component))));
    }

    public override void ResetValue(object component)
    {
    this.SetValue(component, this.DefaultValue);
    }

    /// <summary>
    /// Int properties accept an int or a numeric string, and an empty string is stored as 0, e.g.
    /// "" gives 0 and "42" gives 42; a null value throws at ToString, and a non-numeric string
    /// makes int.Parse throw.
    /// </summary>
    public override void SetValue (object component, object value)
    {
        if (this.propInfo.PropertyType == typeof(int))
        {
            if(value.ToString()=="")
            {
                value = 0;
                propInfo.SetValue(component, value, null);

            }
           else if (value.GetType().Equals(typeof(int)))
              propInfo.SetValue(component, value, null);
            else
            {
                value = int.Parse((string)value);
                propInfo.SetValue(component, value, null);
            }
        }
        else
        {
        propInfo.SetValue(component, value, null);
      }
    }
    public override bool ShouldSerializeValue(object component)
    {
      // Same rule as CanResetValue: only writable values differing from a non-null default are
      // serialized.
      return (!this.IsReadOnly & ((DefaultValue != null) && !DefaultValue.Equals(this.GetValue(component))));
    }
    public override Type ComponentType
    {
        /// <summary>
        /// returns the component type
        /// </summary>
      get
      {
        return propInfo.DeclaringType;
      }
    }

    public override Type PropertyType
    {
        /// <summary>
        /// returns the property type
        /// </summary>
      get
      {
        return propInfo.PropertyType;
      }
    }
  }
}
