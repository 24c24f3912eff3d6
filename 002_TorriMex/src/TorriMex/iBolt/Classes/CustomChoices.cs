using System.ComponentModel;

namespace TorriMex.iBolt.Classes
{
    /// <summary>
    /// The fixed values a custom property may take. Put on the property's descriptor as an
    /// attribute, where CustomChoicesTypeConverter finds it and offers the values as a closed list.
    /// </summary>
    public class CustomChoices : System.Attribute
    {
        private readonly string[] choices;

        public CustomChoices(string[] choices)
        {
            this.choices = choices;
        }

        public string[] Values
        {
            get { return choices; }
        }

        public class CustomChoicesTypeConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return Choices(context) != null;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                CustomChoices choices = Choices(context);
                return new StandardValuesCollection(choices == null ? new string[0] : choices.Values);
            }

            private static CustomChoices Choices(ITypeDescriptorContext context)
            {
                if (context == null || context.PropertyDescriptor == null)
                {
                    return null;
                }
                return (CustomChoices)context.PropertyDescriptor.Attributes[typeof(CustomChoices)];
            }
        }
    }
}
