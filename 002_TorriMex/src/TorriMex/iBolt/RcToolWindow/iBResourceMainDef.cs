/*
 * Holds one resource definition that can be written to XML: an ID, name, description, blob text
 * and a list of named property values. Parent links and the UI check state are kept out of the
 * XML. CreateNewResourceDef builds a fresh definition from a property-definition element and takes
 * the next number from the shared iBResourceSettings.LastID counter. Lookups find properties by
 * name or ID, and PropertiesListString turns the values into display text, translating combo
 * choices and masking encrypted ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.ComponentModel;
using TorriMex.iBolt.Classes;


namespace TorriMex.iBolt.RcToolWindow
{
    [Serializable()]
    public class iBResourceMainDef : INotifyPropertyChanged
	{
        private string m_Resource_Type_ID;
        private string m_Resource_Type_Name;
        private string m_Resource_Type_Description;
        private string m_Resource_Type_Blob;
        private List<iBResourceProperty> m_resourcePoperties;
        private ResourceElement parentElement;


        /// <summary>
        /// Excluded from XML, so after loading it stays null until Init or this setter assigns it.
        /// </summary>
        [XmlIgnore()]
        public ResourceElement ParentElement
        {
            get { return parentElement; }
            set { parentElement = (ResourceElement)value; }
        }

        [XmlIgnore()]
        public bool Override { get; set; }

        [XmlIgnore()]
        public bool IsDefault { get; set; }


		public string Resource_Type_ID
		{
			get { return m_Resource_Type_ID; }
			set { m_Resource_Type_ID = value; ; }
 		}

		public string Resource_Type_Name
		{
			get { return m_Resource_Type_Name; }
			set { m_Resource_Type_Name = value; ; }
 		}

		public string Resource_Type_Description
		{
			get { return m_Resource_Type_Description; }
			set { m_Resource_Type_Description = value; ; }
 		}

		public string Resource_Type_Blob
		{
			get { return m_Resource_Type_Blob; }
			set { m_Resource_Type_Blob = value; ; }
 		}


        /// <summary>
        /// Serialized as repeated Resource_Properties elements, one per property, with no wrapping
        /// list element.
        /// </summary>
        [XmlElement("Resource_Properties")]
        public List<iBResourceProperty> ResourcePropertiesList
        {
            get { return m_resourcePoperties; }
            set { m_resourcePoperties = (List<iBResourceProperty>)value; }
        }

        bool isChecked;
        [XmlIgnore()]
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;

                // Raised on every set, even when the value does not change, so bindings refresh
                // each time.
                RaisePropertyChanged("IsChecked");
            }
        }

        public iBResourceMainDef()
        {
            isChecked = false;
        }

        public void Init(ResourceElement parent)
        {
            parentElement = parent;
        }

        /// <summary>
        /// Returns the first property whose Name matches exactly. Unlike GetPropertyValueByName, it
        /// throws ArgumentOutOfRangeException when nothing matches.
        /// </summary>
        public iBResourceProperty this[string propName]
        {
            get
            {
                IEnumerable<iBResourceProperty> q = from que in ResourcePropertiesList where que.Name == propName select que;
                if (q.Count() > 0)
                {
                    return q.First();
                }
                else
                {
                    throw new ArgumentOutOfRangeException();
                }
            }
        }

        public static iBResourceMainDef CreateNewResourceDef(RS_DefinitonElement definitions, string resourceName)
        {
            iBResourceMainDef newDef = new iBResourceMainDef();
            // The shared counter is incremented before it is read, so if LastID is 4 the new
            // definition gets ID "5" and LastID stays at 5.
            newDef.Resource_Type_ID = (++iBResourceSettings.LastID).ToString();
            newDef.Resource_Type_Name = resourceName;
            newDef.Resource_Type_Description = "";
            newDef.Resource_Type_Blob = "";
            newDef.ResourcePropertiesList =new List<iBResourceProperty>();
           
            // Each property copies the ID and Name of one entry and starts with empty values, in
            // the collection's order.
            foreach (RS_Property_Definition item in definitions.PropertiesDefinitionCollection)
            {
                iBResourceProperty prop = new iBResourceProperty();
                prop.ID = item.ID;
                prop.Name = item.Name;
                prop.ExpressionValue = "";
                prop.ExpressionValueBlob = "";
                newDef.ResourcePropertiesList.Add(prop);
            }
            return newDef;

        }

        /// <summary>
        /// Returns null when no property has that Name, and also when the match's value is null, so
        /// a caller cannot tell these two cases apart.
        /// </summary>
        public string GetPropertyValueByName(string propertyName)
        {
            IEnumerable<string> q = from prop in ResourcePropertiesList where prop.Name == propertyName select prop.ExpressionValue;

            if (q.Count() > 0)
            {
                return q.First();
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// Uses the same first-match rule, matching on ID, and returns null instead of throwing
        /// when nothing matches.
        /// </summary>
        public iBResourceProperty GetPropertyByID(string rsID)
        {
            IEnumerable<iBResourceProperty> q = from prop in ResourcePropertiesList where prop.ID == rsID select prop;

            if (q.Count() > 0)
            {
                return q.First();
            }
            else
            {
                return null;
            }
        }
#region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
        /// <summary>
        /// Writes one "Name: value" line per property, each ending in \n, in list order. The shown
        /// value depends on the definition found by the property's ID.
        /// </summary>
        public string PropertiesListString(RS_DefinitonElement definition)
        {
            System.Text.StringBuilder strlist=new System.Text.StringBuilder();

            foreach (iBResourceProperty item in ResourcePropertiesList)
            {
                RS_Property_Definition defitem=definition.GetProprtyDefinition(item.ID);
                // Combo values are stored as items and shown as display text. With ItemList "a,b"
                // and DisplayList "Alpha,Beta", a stored "b" prints as "Beta". An empty combo
                // value skips translation and falls through to the later branches.
                if (defitem.ValueSelectionType == "Combo" && item.ExpressionValue !="" )
                {
                    string[] values=defitem.ItemList.Split(',');
                    string[] dismess=defitem.DisplayList.Split(',');
                    Dictionary<string, string> translate = new Dictionary<string, string>();
                    // Items and display entries are paired by position, so DisplayList needs at
                    // least as many entries as ItemList, and a repeated item makes Add throw.
                    for (int i = 0; i < values.Length; i++)
                    {
                        translate.Add(values[i],dismess[i]);   
                    }
                    strlist.AppendFormat("{0}: {1}\n" , item.Name,translate[item.ExpressionValue]);
                }
                else if (defitem.encrypted=="1")
                {
                   // The mask is a fixed ten-asterisk string, so the output shows neither the
                   // value nor its length.
                   strlist.AppendFormat("{0}: {1}\n" , item.Name,"**********");  
                }
                else
                {
                strlist.AppendFormat("{0}: {1}\n" , item.Name,item.ExpressionValue);
                }

               
               
            }
            return strlist.ToString();

        }

    }

    /// <summary>
    /// One named value of a resource definition. Its ID links it to an RS_Property_Definition for
    /// lookup and display.
    /// </summary>
    [Serializable()]
    public class iBResourceProperty 
    {
        private string m_Id;
        private string m_Name;
        private string m_ExpressionValue;
        private string m_ExpressionValueBlob;
        iBResourceMainDef parentElement;

         /// <summary>
         /// Back-link to the owning definition, kept out of the XML in the same way as
         /// iBResourceMainDef.ParentElement.
         /// </summary>
         [XmlIgnore()]
        public iBResourceMainDef ParentElement
        {
            get { return parentElement; }
            set { parentElement = (iBResourceMainDef)value; }
        }

		public string ID
		{
			get { return m_Id; }
			set { m_Id = value; ; }
 		}

		public string Name
		{
			get { return m_Name; }
			set { m_Name = value; ; }
 		}

		public string ExpressionValue
		{
			get { return m_ExpressionValue; }
			set { m_ExpressionValue = value; ; }
 		}

		public string ExpressionValueBlob
		{
			get { return m_ExpressionValueBlob; }
			set { m_ExpressionValueBlob = value; ; }
 		}

        public iBResourceProperty()
        {

        }

        public void Init(iBResourceMainDef parent)
        {
            parentElement = parent;
        }

    }

  
   
}
