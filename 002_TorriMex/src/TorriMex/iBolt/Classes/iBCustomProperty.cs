/*
 * Holds one dynamic property's value and the settings a property grid and its editors read, and
 * exposes it to the grid through the nested CustomPropertyDescriptor. The descriptor's constructor
 * turns Choices, Datasource with its members, and OnClick into extra attributes. Grid reads,
 * writes and resets all go through Value, so an edit made in the grid raises PropertyChanged the
 * same way as a change made in code. The descriptor ignores the component argument; the value
 * lives only in the iBCustomProperty.
 */
using System;
using System.ComponentModel;
using System.Collections;
using TorriMex.iBolt.RcToolWindow.CustomUIEditors;

namespace TorriMex.iBolt.Classes
{
    /// <summary>
    /// One dynamic property of a CustomPropertyCollection shown in a property grid (a resource or
    /// service setting, a helper button, a step's dynamic resource expression). Setting Value
    /// raises PropertyChanged with the property's Name, the old and the new value (for a list
    /// property the selected value).
    /// </summary>
    public class iBCustomProperty
    {
        private object value;

        public iBCustomProperty(string propID, string name, object value, bool isReadOnly)
        {
            PropID = propID;
            Name = name;
            // A null value gives the property Type string; a later Value of another type does not
            // change Type.
            Type = value == null ? typeof(string) : value.GetType();
            this.value = value;
            IsReadOnly = isReadOnly;
            Visible = true;
        }

        /// <summary>
        /// No value is set here, so Value stays null until it is assigned.
        /// </summary>
        public iBCustomProperty(string propID, string name, Type type, bool isReadOnly, string category, string description, bool visible, CustomPropertyCollection parentCollection)
        {
            PropID = propID;
            Name = name;
            Type = type;
            IsReadOnly = isReadOnly;
            Visible = visible;
            ParentCollection = parentCollection;
            // A PropertyGrid groups properties by CategoryAttribute and shows DescriptionAttribute
            // as help text; the other constructor leaves Attributes null.
            Attributes = new Attribute[] { new CategoryAttribute(category), new DescriptionAttribute(description) };
        }

        public string PropID { get; set; }

        public string Name { get; set; }

        public Type Type { get; set; }

        public object Value
        {
            get { return value; }
            set
            {
                // The previous value is captured before it is overwritten so that the event can
                // report it.
                object oldValue = this.value;
                this.value = value;
                // The value is stored whether or not anyone subscribes; only the notification
                // depends on subscribers.
                if (PropertyChanged != null)
                {
                    // SelectedValue is read as it stands, so it must be set before Value for the
                    // event to report the new selection. With no Datasource, the assigned value is
                    // reported.
                    object newValue = Datasource != null && SelectedValue != null ? SelectedValue : value;
                    // Both values are sent as strings, with null kept as null; changing 5 to 7
                    // sends "5" and "7".
                    PropertyChanged(this, new MyPropertyChangedEventArgs(Name, oldValue == null ? null : oldValue.ToString(), newValue == null ? null : newValue.ToString()));
                }
            }
        }

        public object DefaultValue { get; set; }

        public Type DefaultType { get; set; }

        public bool IsReadOnly { get; set; }

        public bool Visible { get; set; }

        public bool IsBrowsable { get; set; }

        public bool IsPassword { get; set; }

        public bool IsMandatory { get; set; }

        public bool IsLogical { get; set; }

        public bool IsHelper { get; set; }

        public bool UseFileNameEditor { get; set; }

        /// <summary>
        /// A dependent property is shown only while the list property DependentParameterID has one
        /// of the comma-separated DependentParameterValue values selected.
        /// </summary>
        public bool IsDependent { get; set; }

        public string DependentParameterID { get; set; }

        public object DependentParameterValue { get; set; }

        /// <summary>
        /// The list the list box editor offers, with the member names it shows and stores.
        /// </summary>
        public object Datasource { get; set; }

        public string DisplayMember { get; set; }

        public string ValueMember { get; set; }

        public object SelectedItem { get; set; }

        public object SelectedValue { get; set; }

        public CustomChoices Choices { get; set; }

        public object CustomEditor { get; set; }

        public object CustomTypeConverter { get; set; }

        public object DataContext { get; set; }

        public Attribute[] Attributes { get; set; }

        public object Tag { get; set; }

        public CustomPropertyCollection ParentCollection { get; set; }

        /// <summary>
        /// The action of a helper button (edited through UICustomEventEditor).
        /// </summary>
        public UICustomEventEditor.OnClick OnClick;

        public event PropertyChangedEventHandlerExt PropertyChanged;

        /// <summary>
        /// The grid's descriptor of one iBCustomProperty: reads and writes its Value, and adds the
        /// attributes its editors look for (choices, list data source and members, click action).
        /// </summary>
        public class CustomPropertyDescriptor : PropertyDescriptor
        {
            public CustomPropertyDescriptor(iBCustomProperty customProperty, Attribute[] attributes)
                : base(customProperty.Name, EditorAttributes(customProperty, attributes))
            {
                CustomProperty = customProperty;
            }

            private static Attribute[] EditorAttributes(iBCustomProperty property, Attribute[] attributes)
            {
                // A null attribute array is treated as empty, so only the editor attributes are
                // added.
                ArrayList all = new ArrayList(attributes ?? new Attribute[0]);
                if (property.Choices != null)
                {
                    all.Add(property.Choices);
                }
                if (property.Datasource != null)
                {
                    object datasource = property.Datasource;
                    // The Datasource is copied into a local because the attribute takes it by ref;
                    // any reassignment inside that constructor does not reach property.Datasource.
                    all.Add(new UIListboxEditor.UIListboxDatasource(ref datasource));
                    all.Add(new UIListboxEditor.UIListboxDisplayMember(property.DisplayMember));
                    all.Add(new UIListboxEditor.UIListboxValueMember(property.ValueMember));
                }
                if (property.OnClick != null)
                {
                    all.Add(new UICustomEventEditor.DelegateAttribute(property.OnClick));
                }
                // The typed ToArray overload produces an Attribute[] that can be cast; the untyped
                // one would give object[].
                return (Attribute[])all.ToArray(typeof(Attribute));
            }

            public iBCustomProperty CustomProperty { get; private set; }

            public override Type ComponentType
            {
                get { return typeof(CustomPropertyCollection); }
            }

            public override bool IsReadOnly
            {
                get { return CustomProperty.IsReadOnly; }
            }

            public override Type PropertyType
            {
                // The grid always gets a type, because a null Type falls back to string as in the
                // first constructor.
                get { return CustomProperty.Type ?? typeof(string); }
            }

            public override string DisplayName
            {
                get { return CustomProperty.Name; }
            }

            public override bool CanResetValue(object component)
            {
                // Reset is offered only when DefaultValue is set, so ResetValue never writes a
                // null default.
                return CustomProperty.DefaultValue != null;
            }

            public override object GetValue(object component)
            {
                return CustomProperty.Value;
            }

            public override void ResetValue(object component)
            {
                // Resetting goes through the Value setter, so PropertyChanged reports the change
                // back to the default.
                CustomProperty.Value = CustomProperty.DefaultValue;
            }

            public override void SetValue(object component, object value)
            {
                CustomProperty.Value = value;
            }

            public override bool ShouldSerializeValue(object component)
            {
                // This returns false for every value, so the designer never marks a value as
                // changed or to be persisted.
                return false;
            }
        }
    }
}
