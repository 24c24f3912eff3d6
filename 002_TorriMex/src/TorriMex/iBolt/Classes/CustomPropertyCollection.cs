using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.Reflection;
using System.Collections.Generic;
using System.Xml.Linq;
using TorriMex.iBolt.RcToolWindow;
using TorriMex.iBolt.RcToolWindow.CustomUIEditors;

namespace TorriMex.iBolt.Classes
{
    /// <summary>
    /// Property grid view of one resource type: each iBCustomProperty in the list becomes a grid
    /// row, and the declared public properties are appended after them.
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class CustomPropertyCollection : CollectionBase, System.ComponentModel.ICustomTypeDescriptor
    {
        #region Member Variables

        /// <summary>
        /// <para>Dictionaries of all properties when dictionary search Key = [Property ID] Value = [PropertyObject]</para>
        /// </summary>
        Dictionary<string, iBCustomProperty> propByid;
        
        /// <summary>
        /// <para>Dictionary of all properties when dictionary search Key = [Property Name] Value = [PropertyObject]</para>
        /// </summary>
        Dictionary<string, iBCustomProperty> propByName;

        /// <summary>
        /// <para>Dictionary of all properties sets when dictionary search Key = [Property Name] Value = [Property Value]</para>
        /// </summary>
        Dictionary<string, string> propNameValue;
        #endregion //Member_Variables
        #region Properties

        /// <summary>
        /// <para>Main Resource Identification</para>
        /// </summary>
        private string _Main_RC_ID;
        
        /// <summary>
        /// <para>Main Resource Name</para>
        /// </summary>
        private string _Main_Resource_Name;

        /// <summary>
        /// <para>The Resource Type Identification</para>
        /// </summary>
        private string _Resource_Type_ID;

        /// <summary>
        /// <para>The Resource Type Name</para>
        /// </summary>
        private string _Resource_Type_Name;

        /// <summary>
        /// <para>The Resource Type Description</para>
        /// </summary>
        private string _Resource_Type_Description;

        /// <summary>
        /// <para>The Resource Type BLOB</para>
        /// </summary>
        private string _Resource_Type_Blob;

        /// <summary>
        /// <para>Get/Set the Main Resource ID</para>
        /// </summary>
        [Browsable(false)]
        public string Main_RC_ID
        {
            get { return _Main_RC_ID; }
            set { this._Main_RC_ID = value; }
        }

        /// <summary>
        /// <para>Get/Set the Main Resource Name</para>
        /// </summary>
        [Browsable(false)]
        public string Main_Resource_Name
        {
            get { return _Main_Resource_Name; }
            set { this._Main_Resource_Name = value; }
        }

        /// <summary>
        /// <para>Gets/Sets the Resource TYpe ID</para>
        /// </summary>
        [Browsable(false)]
        public string Resource_Type_ID
        {
            get { return _Resource_Type_ID; }
            set { this._Resource_Type_ID = value; }
        }

        /// <summary>
        /// <para>Gets/Sets the Resource Type Name</para>
        /// </summary>
        [DisplayName("Resource Name")]
        public string Resource_Type_Name
        {
            get { return _Resource_Type_Name; }
            set {
                // The old value is captured before assignment so handlers get both values; the
                // event fires even when the new value equals the old one.
                string oldVal = this._Resource_Type_Name;
                this._Resource_Type_Name = value;
                OnPropertyChanged("Resource_Type_Name", oldVal, value);
            }
        }

        /// <summary>
        /// <para>Gets/Sets the Resource Type Descreption</para>
        /// </summary>
        [DisplayName("Resource Descreption")]
        public string Resource_Type_Description
        {
            get { return _Resource_Type_Description; }
            set {
                // Same pattern as Resource_Type_Name: old value first, then assign, then raise the
                // event with both.
                string oldVal = this._Resource_Type_Description;
                this._Resource_Type_Description = value;
                OnPropertyChanged("Resource_Type_Description", oldVal, value);
            }
        }

        /// <summary>
        /// <para>Gets/Sets the Resource Type Blob</para>
        /// </summary>
        [Browsable(false)]
        public string Resource_Type_Blob
        {
            get { return _Resource_Type_Blob; }
            set { this._Resource_Type_Blob = value; }
        }

        /// <summary>
        /// <para>Gets/Sets the Property by Name</para>
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, iBCustomProperty> PropByName
        {
            get { return this.propByName; }
            set { this.propByName = value; }
        }

        /// <summary>
        /// <para>Gets/Sets the Property by ID</para>
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, iBCustomProperty> PropByid
        {
            get { return this.propByid; }
            set { this.propByid = value; }
        }

        /// <summary>
        /// <para>Gets/Sets the Property by Name Value Dictionary</para>
        /// </summary>
        [Browsable(false)]
        public Dictionary<string, string> PropNameValue
        {
            get { return this.propNameValue; }
            set { this.propNameValue = value; }
        }

        #endregion //Properties

        #region Events

        #region PropertyChanged

        /// <summary>
        /// <para>OnPropertyChanged event, triggered when a resource type property is changed.</para>
        /// </summary>
        [field:NonSerialized()]
        public event PropertyChangedEventHandlerExt PropertyChanged;

        /// <summary>
        /// <para>OnPropertyChanged</para>
        /// </summary>
        /// <param name="name">string - Property's name</param>
        public void OnPropertyChanged(string name, string oldVal,string value)
        {
            // With no subscribers the change is silent; the null check avoids a
            // NullReferenceException.
            if (PropertyChanged != null)
                PropertyChanged(this, new MyPropertyChangedEventArgs(name, oldVal, value));
        }
        #endregion
        #endregion //Events
        #region Constructors

        /// <summary>
        /// <para>CustomPropertyCollection's Default Constructor.</para>
        /// </summary>
        public CustomPropertyCollection()
        {
            this.propByid = new Dictionary<string, iBCustomProperty>();
            this.propByName = new Dictionary<string, iBCustomProperty>();
            this.propNameValue = new Dictionary<string, string>();
        }
        
        /// <summary>
        /// <para>CustomPropertyCollection's Constructor.</para>
        /// </summary>
        /// <param name="mainRcID">string - Main resource ID</param>
        /// <param name="mainRcName">string - Main resource's name</param>
        /// <param name="rcTypeID">string - Resource Type ID</param>
        /// <param name="rcTypeName">string - Resource Type Name</param>
        /// <param name="rcTypeDesc">string - Resource Type's Description</param>
        /// <param name="rcTypeBlob">>string - Resource Type's Blob</param>
        public CustomPropertyCollection(string mainRcID, string mainRcName, string rcTypeID,
            string rcTypeName, string rcTypeDesc, string rcTypeBlob)
        {
            this.propByid = new Dictionary<string, iBCustomProperty>();
            this.propByName = new Dictionary<string, iBCustomProperty>();
            this.propNameValue = new Dictionary<string, string>();
            this._Main_RC_ID = mainRcID;
            this._Main_Resource_Name = mainRcName;
            this._Resource_Type_ID = rcTypeID;
            this._Resource_Type_Name = rcTypeName;
            this._Resource_Type_Description = rcTypeDesc;
            this._Resource_Type_Blob = rcTypeBlob;
        }

        /// <summary>
        /// <para>CustomPropertyCollection's Constructor.</para>
        /// </summary>
        /// <param name="rcTypeID">string - Resource Type ID</param>
        /// <param name="rcTypeName">string - Resource Type Name</param>
        /// <param name="rcTypeDesc">string - Resource Type's Descrirption</param>
        /// <param name="rcTypeBlob">string - Resource Type's Bloby</param>
        public CustomPropertyCollection(string rcTypeID, string rcTypeName,
            string rcTypeDesc, string rcTypeBlob)
        {
            this.propByid = new Dictionary<string, iBCustomProperty>();
            this.propByName = new Dictionary<string, iBCustomProperty>();
            this.propNameValue = new Dictionary<string, string>();
            this._Resource_Type_ID = rcTypeID;
            this._Resource_Type_Name = rcTypeName;
            this._Resource_Type_Description = rcTypeDesc;
            this._Resource_Type_Blob = rcTypeBlob;
        }
        #endregion //Constructors
        #region Set\Get of Dictionaries

        /// <summary>
        /// <para>Add new property to the collection</para>
        /// </summary>
        /// <param name="value">iBCustomProperty - Property to be added</param>
        /// <returns>int - Index of the key</returns>
        public virtual int Add(iBCustomProperty value)
        {
            // Both branches add by PropID, so every property is keyed by ID whatever its
            // Datasource.
            if (value.Datasource != null)
                this.propByid.Add(value.PropID, value);
            else
                this.propByid.Add(value.PropID, value);
            // Dictionary.Add throws on a duplicate PropID or Name; the ID dictionary has already
            // been updated at that point, so a duplicate name leaves propByid and propByName out
            // of step and the item is not added to List.
            this.propByName.Add(value.Name, value);
            return List.Add(value);
        }

        /// <summary>
        /// <para>Remove Property from the colleciton</para>
        /// </summary>
        /// <param name="Name">string - Property's Name</param>
        public virtual void Remove(string Name)
        {
            // Only the first property with a matching name is removed, from List and from
            // propByid and propByName.
            foreach (iBCustomProperty property in List)
            {
                if (property.Name == Name)
                {
                    List.Remove(property);
                    this.propByid.Remove(property.PropID);
                    this.propByName.Remove(property.Name);
                    // Breaking out right after Remove is required, because continuing to enumerate
                    // a modified list would throw.
                    break;
                }
            }
        }
       
        /// <summary>
        /// <para>Return Dictionary of All Properties &lt;Name&gt;&lt;Value&gt;</para>
        /// </summary>
        /// <returns>Dictionary&lt;string,string&gt; - Name To Value</returns>
        [Browsable(false)]
        public Dictionary<string, string> GetNameValueDictionary()
        {
            Dictionary<string, string> converDic = new Dictionary<string, string>();
            foreach (iBCustomProperty prop in List)
            {
                // List-backed properties report the chosen SelectedValue; if nothing is chosen yet
                // they fall back to Value. Both casts throw if the value is not a string.
                if (prop.Datasource != null && prop.SelectedValue != null)
                    converDic.Add(prop.Name, (string)prop.SelectedValue);
                else
                    converDic.Add(prop.Name, (string)prop.Value);
            }
            return converDic;
        }

        /// <summary>
        /// <para>Print the Main_Resource_Name</para>
        /// </summary>
        /// <returns>string</returns>
        public override string ToString()
        {
            // Returns null for collections built with the four-argument constructor, which never
            // sets the main resource name.
            return Main_Resource_Name;
        }
        #endregion //Set\Get_Dictionaries
        #region Implement ICustomTypeDescriptor
        #region Nothing_To_Do

        /// <summary>
        /// <para>Returns a collection containing the attributes for this object.</para>
        /// </summary>
        /// <returns><see cref="T:System.ComponentModel.AttributeCollection"/> containing the attributes for this object.</returns>
        public AttributeCollection GetAttributes()
        {
            // The true argument bypasses this type's own descriptor, so these calls don't recurse
            // back into this class.
            return TypeDescriptor.GetAttributes(this, true);
        }

        /// <summary>
        /// <para>Returns the resource type name</para>
        /// </summary>
        /// <returns>A string containing the resource type name.</returns>
        public string GetClassName()
        {
            return _Resource_Type_Name;
        }

        /// <summary>
        /// <para>Return the main resource name</para>
        /// </summary>
        /// <returns>A string containing the main resource name.</returns>
        public string GetComponentName()
        {
            return _Main_Resource_Name;
        }

        /// <summary>
        /// <para>Returns a type converter for this object.</para>
        /// </summary>
        /// <returns><see cref="T:System.ComponentModel.TypeConverter"/> containing the converter used to convert an object to another type and this instance.</returns>
        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }
        /// <summary>
        /// <para>Returns the default event for this object.</para>
        /// </summary>
        /// <returns><see cref="T:System.ComponentModel.EventDescriptor"/> containing the default event for this instance.</returns>
        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        /// <summary>
        /// <para>Returns the default property for this object.</para>
        /// </summary>
        /// <returns><see cref="T:System.ComponentModel.PropertyDescriptor"/> containing the default property for this instance.</returns>
        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        /// <summary>
        /// <para>Returns an editor of the specified type for this object.</para>
        /// </summary>
        /// <param name="editorBaseType">A <see cref="T:System.Type"/> that represents the editor for this object.</param>
        /// <returns>An <see cref="T:System.Object"/> of the specified type that is the editor for this object, or null if the editor cannot be found.</returns>
        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        /// <summary>
        /// <para>Returns the events for this instance of a component.</para>
        /// </summary>
        /// <returns><see cref="T:System.ComponentModel.EventDescriptorCollection"/> containing the events for this instance.</returns>
        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// <para>Returns the events for this instance of a component using the attribute array as a filter.</para>
        /// </summary>
        /// <param name="attributes">An array of type <see cref="T:System.Attribute"/> that is used as a filter.</param>
        /// <returns><see cref="T:System.ComponentModel.EventDescriptorCollection"/> containing the events that match the specified attributes for this instance.</returns>
        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        /// <summary>
        /// <para>Returns the properties for this instance of a component.</para>
        /// </summary>
        /// <returns><see cref="T:System.ComponentModel.PropertyDescriptorCollection"/> containing the properties for this instance.</returns>
        public PropertyDescriptorCollection GetProperties()
        {
            return TypeDescriptor.GetProperties(this, true);
        }
        #endregion //Nothing_To_Do
        #region Implement_Properties
        /// <summary>
        /// <para>GetProperties</para>
        /// <para>Returns the properties for this instance of a component using the attribute array as a filter.</para>
        /// </summary>
        /// <param name="attributes">An array of type <see cref="T:System.Attribute"/> that is used as a filter.</param>
        /// <returns><see cref="T:System.ComponentModel.PropertyDescriptorCollection"/> containing the properties that match the specified attributes for this instance.</returns>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // Builds the grid's property list: dynamic rows first, filtered by visibility and
            // dependency rules, then the class's own public properties.
            PropertyDescriptorCollection props = new PropertyDescriptorCollection(null);
            iBCustomProperty prop2 = null;
            bool visible = true;
            List<string> dependentProps = new List<string>();
            // First pass collects every PropID that some other property depends on, so those rows
            // can force a grid refresh when changed.
            foreach (iBCustomProperty p in List)
            {
                if (p.DependentParameterID!=null && !dependentProps.Contains(p.DependentParameterID))
                    dependentProps.Add(p.DependentParameterID);
            }


            foreach (iBCustomProperty prop in List)
            {
                // Reset for each property; only a failed dependency check below turns it off.
                visible = true;
                prop2=(iBCustomProperty)prop;
                if (prop2.Visible)
                {

                    ArrayList attrs = new ArrayList();

                    // Attributes are applied in order. Where several editors or converters apply,
                    // the attribute added later is the one that ends up in effect.
                    if (prop2.IsBrowsable)
                        attrs.Add(new TypeConverterAttribute(typeof(BrowsableTypeConverter)));

                    if (prop2.UseFileNameEditor)
                        attrs.Add(new EditorAttribute(typeof(UIFilenameEditor), typeof(System.Drawing.Design.UITypeEditor)));

                    if (prop2.Choices != null)
                        attrs.Add(new TypeConverterAttribute(typeof(CustomChoices.CustomChoicesTypeConverter)));

                    if (prop2.IsReadOnly)
                        attrs.Add(new ReadOnlyAttribute(true));

                    if (prop2.IsPassword)
                        attrs.Add(new PasswordPropertyTextAttribute(true));

                    if (prop2.Datasource != null)
                        attrs.Add(new EditorAttribute(typeof(UIListboxEditor), typeof(System.Drawing.Design.UITypeEditor)));

                    if (prop2.CustomEditor != null)
                        attrs.Add(new EditorAttribute(prop2.CustomEditor.GetType(), typeof(System.Drawing.Design.UITypeEditor)));

                    if (prop2.CustomTypeConverter != null)
                        attrs.Add(new TypeConverterAttribute(prop2.CustomTypeConverter.GetType()));

                    if (prop2.OnClick != null)
                        attrs.Add(new EditorAttribute(typeof(UICustomEventEditor), typeof(System.Drawing.Design.UITypeEditor)));


                    // Passes DefaultValue, as a string, to the attribute.
                    if (prop2.DefaultValue != null)
                        attrs.Add(new DefaultValueAttribute(prop2.Type, prop2.DefaultValue.ToString()));
                    else if (prop2.DefaultType != null)
                        attrs.Add(new DefaultValueAttribute(prop2.DefaultType, null));


                    // Changing a property that others depend on re-queries all properties, so
                    // dependent rows appear or disappear at once.
                    if (dependentProps.Contains(prop2.PropID))
                        attrs.Add(new RefreshPropertiesAttribute(System.ComponentModel.RefreshProperties.All));

                    if (prop2.UseFileNameEditor)
                        attrs.Add(new EditorAttribute(typeof(UIFilenameEditor), typeof(System.Drawing.Design.UITypeEditor)));

                    if (prop2.Attributes!=null)
                        attrs.AddRange(prop2.Attributes);

                    if(prop2.IsDependent)
                    {
                        // Throws KeyNotFoundException if DependentParameterID is not a registered
                        // PropID.
                        iBCustomProperty dpProp= propByid[prop2.DependentParameterID];

                        // Hidden only when the controlling list has a selection; with no selection
                        // the dependent row stays visible.
                        if(dpProp.Datasource!=null && dpProp.SelectedValue!=null)
                        {
                            // DependentParameterValue is a comma-separated list of allowed values,
                            // matched exactly with no trimming. For example, "A,B" shows the row
                            // when the selection is "A" or "B", but " B" would not match.
                            string[]values=(prop2.DependentParameterValue as string).Split(',');
                            List<string> valuesL=new List<string>(values);
                            if(!valuesL.Contains((string)dpProp.SelectedValue))
                                visible=false;
                        }

                    }
                    if(visible)
                    {
                        Attribute[] attributes2 = (Attribute[])attrs.ToArray(typeof(Attribute));
                        props.Add(new iBCustomProperty.CustomPropertyDescriptor(prop2, attributes2));
                    }
                }
            }

            // DeclaredOnly limits this to properties declared on this class, excluding
            // CollectionBase's Count and Capacity. Browsable(false) attributes are copied over so
            // the grid can honour them.
            PropertyInfo[] properties = (this.GetType()).GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);

            foreach (PropertyInfo property in properties)
            {
                ArrayList attrs = new ArrayList();
                foreach (Attribute attr in property.GetCustomAttributes(true))
                    attrs.Add(attr);

                Attribute[] propAttributes = (Attribute[])attrs.ToArray(typeof(Attribute));
                props.Add(new iBProprtyDescriptor(property, this, propAttributes));
            }

            return props;
        }

        /// <summary>
        /// <para>GetPropertyOwner</para>
        /// <para>Returns an object that contains the property described by the specified property descriptor.</para>
        /// </summary>
        /// <param name="pd">A <see cref="T:System.ComponentModel.PropertyDescriptor"/> that represents the property.</param>
        /// <returns>An <see cref="T:System.Object"/> that represents the owner of the specified property.</returns>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // Every descriptor, dynamic or reflected, resolves against this collection as its
            // owner.
            return this;
        }
        #endregion //Implement_Properties
        #endregion //Implement_ICustomTypeDescriptor

    }
}
