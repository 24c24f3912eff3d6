using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using TorriMex.iBolt.Resources;

namespace TorriMex.iBolt
{
    /// <summary>
    /// Property-grid category whose text is the iBResource entry named by the key. Leading tabs of
    /// the key are kept in front of the text: the grid sorts categories by their text, so tabs
    /// move a category up.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class iBLocCategoryAttribute : CategoryAttribute
    {
        public iBLocCategoryAttribute(string key)
            : base(key)
        {
        }

        protected override string GetLocalizedString(string value)
        {
            string name = value.TrimStart('\t');
            return value.Substring(0, value.Length - name.Length) + iBResourceConstants.GetString(name);
        }
    }

    /// <summary>
    /// Property-grid name whose text is the iBResource entry named by the key. With an order the
    /// text gets leading tabs, fewer for a higher order, so that the grid's alphabetical sort
    /// shows the properties of a category in that order.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class iBLocDisplayNameAttribute : DisplayNameAttribute
    {
        private const int MaxOrder = 32;
        private readonly int order;
        private bool localized;

        public iBLocDisplayNameAttribute(string key)
            : this(key, MaxOrder)
        {
        }

        public iBLocDisplayNameAttribute(string key, int order)
            : base(key)
        {
            this.order = Math.Min(Math.Max(order, 0), MaxOrder);
        }

        public override string DisplayName
        {
            get
            {
                if (!localized)
                {
                    DisplayNameValue = new string('\t', MaxOrder - order) + iBResourceConstants.GetString(DisplayNameValue);
                    localized = true;
                }
                return DisplayNameValue;
            }
        }
    }

    /// <summary>
    /// Property-grid description whose text is the iBResource entry named by the key.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public class iBLocDescriptionAttribute : DescriptionAttribute
    {
        private bool localized;

        public iBLocDescriptionAttribute(string key)
            : base(key)
        {
        }

        public override string Description
        {
            get
            {
                if (!localized)
                {
                    DescriptionValue = iBResourceConstants.GetString(DescriptionValue);
                    localized = true;
                }
                return DescriptionValue;
            }
        }
    }

    /// <summary>
    /// A property attribute whose effect depends on the value of another property of the same
    /// object. Evaluate reads that property (the item at index when an index is given and the
    /// value is a list) and lets the subclass turn the value into the attribute to apply; a
    /// missing property gives null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public abstract class iBStepDependsOnPropertyAttribute : Attribute
    {
        private readonly string propertyName;
        private readonly int index;

        protected iBStepDependsOnPropertyAttribute(string propertyName)
            : this(propertyName, -1)
        {
        }

        protected iBStepDependsOnPropertyAttribute(string propertyName, int index)
        {
            this.propertyName = propertyName;
            this.index = index;
        }

        public Attribute Evaluate(object component)
        {
            object value = null;
            PropertyInfo property = component == null ? null
                : component.GetType().GetProperty(propertyName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (property != null)
            {
                value = property.GetValue(component, null);
                IList list = value as IList;
                if (index >= 0 && list != null)
                    value = index < list.Count ? list[index] : null;
            }
            return OnEvaluateCoplete(value);
        }

        protected abstract Attribute OnEvaluateCoplete(object value);
    }
}
