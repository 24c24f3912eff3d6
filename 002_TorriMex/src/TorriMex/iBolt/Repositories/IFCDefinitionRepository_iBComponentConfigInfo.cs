/*
 * Defines the configuration data kept under a component definition's ConfigInfo.
 * iBComponentConfigInfo inherits from iBBaseData and raises OnPropertyChanged for every setter
 * except InternalGroups. iBComponentGroup, iBInternalGroups, iBClassType and iBDDAMInfo only store
 * values and raise no notifications. All of them are read and written by XmlSerializer through
 * their public properties, and numbers or references that are missing from the XML keep their
 * default values of 0, false or null.
 */
using TorriMex.iBolt.Classes;
using System.Collections.Generic;
using System.Xml.Serialization;
using System;

namespace TorriMex.iBolt.Repositories
{

    /// <summary>
    /// The notifying setters do not compare values, so assigning the same value again still raises
    /// the event.
    /// </summary>
    public class iBComponentConfigInfo : iBBaseData
    {
        private List<iBInternalGroups> internalGroups;
        private string configPath;
        private string configProg;
        private string editor;
        private string _InvokePath;
        private iBClassType classType;
        private iBDDAMInfo dDAMInfo;
        private bool isExtTrigger;

        public string ConfigPath
        {
            get { return configPath; }
            set { configPath = value; OnPropertyChanged("ConfigPath"); }
        }

        public string ConfigProg
        {
            get { return configProg; }
            set { configProg = value; OnPropertyChanged("ConfigProg"); }
        }

        public string Editor
        {
            get { return editor; }
            set { editor = value; OnPropertyChanged("Editor"); }
        }

        public string InvokePath
        {
            get { return _InvokePath; }
            set { _InvokePath = value; OnPropertyChanged("InvokePath"); }
        }

        /// <summary>
        /// Pinning the element name keeps the XML the same if the property is renamed, and
        /// assigning a new iBClassType object is the only change to it that raises a notification.
        /// </summary>
        [XmlElement("ClassType")]
        public iBClassType ClassType
        {
            get { return classType; }
            set { classType = value; OnPropertyChanged("ClassType"); }
        }
		/// <summary>
		/// Changes made inside an existing iBDDAMInfo are not reported, so code that needs a
		/// refresh must assign a new or the same object through this setter.
		/// </summary>
		[XmlElement("DDAMInfo")]
		public iBDDAMInfo DDAMInfo
        {
            get { return dDAMInfo; }
            set { dDAMInfo = value; OnPropertyChanged("DDAMInfo"); }
        }

        public bool IsExtTrigger
        {
            get { return this.isExtTrigger; }
            set { this.isExtTrigger = value;
                OnPropertyChanged("IsExtTrigger");
            }
        }

        /// <summary>
        /// This is written as
        /// &lt;InternalGroups&gt;&lt;row&gt;…&lt;/row&gt;&lt;/InternalGroups&gt;, and unlike the
        /// other members here its setter raises no notification.
        /// </summary>
        [XmlArray("InternalGroups")]
        [XmlArrayItem("row")]
        public List<iBInternalGroups> InternalGroups
        {
            get { return this.internalGroups; }
            set { this.internalGroups = value; }
        }
    }

    /// <summary>
    /// This is the row type of the Groups list on IFCDefinitionRepositoryItem, and each row carries
    /// only a Name.
    /// </summary>
    public class iBComponentGroup
    {
        private string name;

        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }
    }

    /// <summary>
    /// Each row of InternalGroups holds one integer ID, which is 0 when the row has no ID element.
    /// </summary>
    public class iBInternalGroups
    {
        private int id;

        public int ID
        {
            get { return this.id; }
            set { this.id = value; }
        }
    }

    /// <summary>
    /// These three integers are separate, so an object with only Type set keeps ID and
    /// GeneratorType at 0.
    /// </summary>
    public class iBClassType
    {
        private int id;
        private int type;
        private int generatorType;

        public int ID
        {
            get { return this.id; }
            set { this.id = value; }
        }

        public int Type
        {
            get { return this.type; }
            set { this.type = value; }
        }

        public int GeneratorType
        {
            get { return this.generatorType; }
            set { this.generatorType = value; }
        }

    }

    /// <summary>
    /// Its ConfigPath is independent of iBComponentConfigInfo.ConfigPath, and setting one does not
    /// change the other.
    /// </summary>
    public class iBDDAMInfo
    {
        private bool multiXSD;
        private string configPath;
        private string dDAMProg;
        private string dXMLProg;
        private string dDAM_NameSpace;

        public bool MultiXSD
        {
            get { return this.multiXSD; }
            set { this.multiXSD = value; }
        }

        public string ConfigPath
        {
            get { return this.configPath; }
            set { this.configPath = value; }
        }

        public string DDAMProg
        {
            get { return this.dDAMProg; }
            set { this.dDAMProg = value; }
        }

        public string DXMLProg
        {
            get { return this.dXMLProg; }
            set { this.dXMLProg = value; }
        }

        public string DDAM_NameSpace
        {
            get { return this.dDAM_NameSpace; }
            set { this.dDAM_NameSpace = value; }
        }
    }
}
