/*
 * Object model for the resource types definition XML, read and written with XmlSerializer. The
 * root holds one RS_DefinitonElement per resource type, and each of these carries its help items,
 * a delete item and a list of property definitions. Every value is kept as a string exactly as it
 * appears in the XML. The two lookups on the root and the one on each element scan their list with
 * LINQ and return the first entry whose ID matches, or null when none does.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace TorriMex.iBolt.RcToolWindow
{
    /// <summary>
    /// This class represents the Resources Types Definition file that is downloaded from the repository (server)
    /// </summary>
    [XmlRoot("Resource_Settings_D")]
    public class ResourcesTypesDefinition
    {
        /// <summary>
        /// No constructor creates this list; it holds whatever the serializer or a caller assigns.
        /// </summary>
        private List<RS_DefinitonElement> resourcesDefinitions; //Resource  Definition
       

        /// <summary>
        /// XmlElement with no wrapper means each definition is a repeated
        /// Resource_Settings_D_Element directly under the root.
        /// </summary>
        [XmlElement("Resource_Settings_D_Element")]
        public List<RS_DefinitonElement> ResourcesDefinitions
        {
            get { return resourcesDefinitions; }
            set { resourcesDefinitions = value; }
        }

        /// <summary>
        /// Returns the resource defintion Name according a specific resource id
        /// </summary>
        /// <param name="rsID">The specified resource id</param>
        public string GetRSTypeNameByID(string rsID)
        {
            // IDs compare as ordinal, case-sensitive strings, so "7" and "07" differ; when IDs are
            // duplicated, the first in document order wins.
            var result = ResourcesDefinitions.Where(rst => rst.RS_Type_ID == rsID).Select(rst => rst.RS_Type_Name);
            if(result.Count() > 0)
            {
                // First cannot fail here because Count() > 0 was checked; the query is run again
                // for First, so the list is scanned twice.
                return result.First();
            }

            return null;
        }

        /// <summary>
        /// Returns the resource definition element according to a spesified resource id
        /// </summary>
        /// <param name="rsID">The specified resource id</param>
        public RS_DefinitonElement GetRSDefElementById(string rsID)
        {
            // Same match as GetRSTypeNameByID, but it returns the whole element, which gives
            // access to its help, delete and property data.
            var result = ResourcesDefinitions.Where(rst => rst.RS_Type_ID == rsID);
            if (result.Count() > 0)
            {
                return result.First();
            }

            return null;
        }
    }

    /// <summary>
    /// This class is a sub class that represents the definition item of a resource
    /// </summary>
    [XmlRoot("Resource_Settings_D_Element")]
    public class RS_DefinitonElement
    {

        /// <summary>
        /// Properties without an XmlElement attribute serialize under their own names, e.g.
        /// RS_Type_ID as an &lt;RS_Type_ID&gt; child element.
        /// </summary>
        string m_RS_Type_ID;
        string m_RS_Type_Name;
        string m_RS_Type_Description;
        List<RS_Help> m_HelpersCollection;
        RS_Delete m_Delete;
        List<RS_Property_Definition> propertiesDef;

        public string RS_Type_ID
        {
            get { return m_RS_Type_ID; }
            set { m_RS_Type_ID = value; }
        }

        public string RS_Type_Name
        {
            get { return m_RS_Type_Name; }
            set { m_RS_Type_Name = value; }
        }

        public string RS_Type_Description
        {
            get { return m_RS_Type_Description; }
            set { m_RS_Type_Description = value; }
        }

        /// <summary>
        /// Repeated RS_HELP children map into this list; the XmlRoot on RS_Help applies only when
        /// that class is serialized as a root, so this attribute sets the element name here.
        /// </summary>
        [XmlElement("RS_HELP")]
        public List<RS_Help> HelpersCollection
        {
            get { return m_HelpersCollection; }
            set { m_HelpersCollection = value; }
        }

        /// <summary>
        /// A single RS_Delete child maps to this property.
        /// </summary>
        [XmlElement("RS_Delete")]
        public RS_Delete Delete
        {
            get { return m_Delete; }
            set { m_Delete = value; }
        }

        /// <summary>
        /// Each repeated Property child becomes one RS_Property_Definition, which
        /// GetProprtyDefinition looks up.
        /// </summary>
        [XmlElement("Property")]
        public List<RS_Property_Definition> PropertiesDefinitionCollection
        {
            get { return propertiesDef; }
            set { propertiesDef = value; }
        }

        /// <summary>
        /// Returns the property of this resource element definiton according to a spsefified id
        /// </summary>
        /// <param name="propId">The property identifier</param>
        public RS_Property_Definition GetProprtyDefinition(string propId)
        {
            // Matches on ID with ordinal string equality and returns the first hit, or null; the
            // collection must be set, since Where is called on it directly.
            var properties = PropertiesDefinitionCollection.Where(p => p.ID == propId);
            if (properties != null && properties.Count() > 0)
            {
                return properties.First();
            }
            return null;
        }
    }

    /// <summary>
    /// This class represents a RS help item element.
    /// </summary>
    [XmlRoot("RS_HELP")]
    public class RS_Help
    {
        /// <summary>
        /// Each field is exposed through a public read-write property, the only kind of member
        /// XmlSerializer fills.
        /// </summary>
        string m_HelpID;
        string m_HelpName;
        string m_CompName;
        string m_PublicName;
        string m_TypeComp;
        /// <summary>
        /// The BLOB content is held as text, and nothing here converts it.
        /// </summary>
        string m_BLOB;

        public string HelpID
        {
            get { return m_HelpID; }
            set { m_HelpID = value ; }

        }

        public string HelpName
        {
            get { return m_HelpName; }
            set { m_HelpName = value; }
        }

        public string CompName
        {
            get { return m_CompName; }
            set { m_CompName = value; }
        }

        public string PublicName
        {
            get { return m_PublicName; }
            set { m_PublicName = value; }
        }

        public string TypeComp
        {
            get { return m_TypeComp; }
            set { m_TypeComp = value; }
        }

        public string BLOB
        {
            get { return m_BLOB; }
            set { m_BLOB = value; }
        }        
    }

    /// <summary>
    /// This class represents a RS delete item element.
    /// </summary>
    [XmlRoot("RS_Delete")]
    public class RS_Delete
    {
        string m_DeleteID;
        string m_CompName;
        string m_PublicName;
        string m_TypeComp;

        /// <summary>
        /// This property reads and writes m_DeleteID but serializes under the element name HelpID.
        /// </summary>
        public string HelpID
        {
            get { return m_DeleteID; }
            set { m_DeleteID = value; }

        }

        public string CompName
        {
            get { return m_CompName; }
            set { m_CompName = value; }
        }

        public string PublicName
        {
            get { return m_PublicName; }
            set { m_PublicName = value; }
        }

        public string TypeComp
        {
            get { return m_TypeComp; }
            set { m_TypeComp = value; }
        }
    }

    /// <summary>
    /// This class represents a RS property item element.
    /// </summary>
    [XmlRoot("Property")]
    public class RS_Property_Definition
    {
        /// <summary>
        /// All property metadata is kept as raw strings, so flags such as ReadOnly, Mandatory and
        /// encrypted reach callers as text they must interpret.
        /// </summary>
        string m_ID;
        string m_Name;
        string m_Type;
        string m_Picture;
        string m_ReadOnly;
        string m_Mandatory;
        string m_TooltipDescription;
        string m_ValueSelectionType;
        string m_LogicalNameSupport;
        string m_ItemList;
        string m_DisplayList;
        string m_LinkedParameterID;
        string m_encrypted;
        string m_DefaultValue;
        string m_Visibility;
        string m_DependentParameterID;
        string m_DependentParameterValues;
        string m_FromResourceID;

        public string ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        public string Picture
        {
            get { return m_Picture; }
            set { m_Picture = value; }
        }

        public string ReadOnly
        {
            get { return m_ReadOnly; }
            set { m_ReadOnly = value; }
        }

        public string Mandatory
        {
            get { return m_Mandatory; }
            set { m_Mandatory = value; }
        }

        public string TooltipDescription
        {
            get { return m_TooltipDescription; }
            set { m_TooltipDescription = value; }
        }

        public string ValueSelectionType
        {
            get { return m_ValueSelectionType; }
            set { m_ValueSelectionType = value; }
        }

        public string LogicalNameSupport
        {
            get { return m_LogicalNameSupport; }
            set { m_LogicalNameSupport = value; }
        }

        public string ItemList
        {
            get { return m_ItemList; }
            set { m_ItemList = value; }
        }

        public string DisplayList
        {
            get { return m_DisplayList; }
            set { m_DisplayList = value; }
        }

        public string LinkedParameterID
        {
            get { return m_LinkedParameterID; }
            set { m_LinkedParameterID = value; }
        }

        /// <summary>
        /// The lowercase property name is also the XML element name, so the child element must be
        /// spelled encrypted.
        /// </summary>
        public string encrypted
        {
            get { return m_encrypted; }
            set { m_encrypted = value; }
        }

        public string DefaultValue
        {
            get { return m_DefaultValue; }
            set { m_DefaultValue = value; }
        }
        
        public string Visibility
        {
            get { return m_Visibility; }
            set { m_Visibility = value; }
        }        
        
        public string DependentParameterID
        {
            get { return m_DependentParameterID; }
            set { m_DependentParameterID = value; }
        }        
        
        public string DependentParameterValues
        {
            get { return m_DependentParameterValues; }
            set { m_DependentParameterValues = value; }
        }        
        
        public string FromResourceID
        {
            get { return m_FromResourceID; }
            set { m_FromResourceID = value; }
        }
    }
}
