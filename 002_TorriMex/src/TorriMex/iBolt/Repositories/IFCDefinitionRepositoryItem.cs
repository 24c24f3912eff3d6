/*
 * Describes one component definition as a serializable repository item whose kind is always
 * Component. Its fields hold display settings, processing and interface settings, namespace
 * strings, a list of groups and a nested iBComponentConfigInfo object. XML attributes fix how some
 * members are written: IsVisible as the lowercase element isVisible, Groups as a Groups element
 * with one row per group, and Type left out of the XML. Only some setters call the inherited
 * OnPropertyChanged, so bindings refresh only for those properties.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml.Serialization;
using TorriMex.iBolt.Classes;

namespace TorriMex.iBolt.Repositories
{
	/// <summary>
	/// Besides the attribute, XmlSerializer needs the implicit public parameterless constructor
	/// this class keeps, because it declares no other constructor.
	/// </summary>
	[Serializable]
	public class IFCDefinitionRepositoryItem : RepositoryBaseItem
	{
        private bool isVisible;
        private string iconFile;
		private int processingMode;
        private bool twoPhase;
        private List<iBComponentGroup> groups;
        private string supportedInterface;
        private string defInterface;
        private int defResSerType;
        private string stpTrg_Both;
        private string fullStudioKey;
        /// <summary>
        /// Stays null until the ConfigInfo setter or deserialization assigns it, so readers must
        /// handle a missing configuration.
        /// </summary>
        private iBComponentConfigInfo configInfo;
        private string nameSpace;
        private string dataNameSpace;
        private string triggerDataNameSpace;
        private string triggerNameSpace;

		// Override
		[XmlIgnore]
        public override RepositoryType Type
        {
            // The value comes from the class itself and not from stored data, so it is ignored for
            // XML and is correct again after loading without being read back.
            get
            {
                return RepositoryType.Component;
            }
        }

        /// <summary>
        /// The element name is pinned to isVisible, so renaming the property keeps existing XML
        /// readable, while changing this string would make older files load as false.
        /// </summary>
        [XmlElement("isVisible")]
        public bool IsVisible
        {
            get { return this.isVisible; }
            // Raises no change notification, so a bound view is not refreshed when code sets this
            // value.
            set { this.isVisible = value; }
        }

		public string IconFile
	    {
	        get { return this.iconFile; }
            set { this.iconFile = value; OnPropertyChanged("IconFile"); }
	    }

		/// <summary>
		/// This setter notifies even when the same value is assigned again, because it does not
		/// compare old and new values.
		/// </summary>
		public int ProcessingMode
		{
			get { return this.processingMode; }
			set
			{
				this.processingMode = value;
				this.OnPropertyChanged("ProcessingMode");
			}
		}

        /// <summary>
        /// TwoPhase, SupportedInterface, FullStudioKey and the four namespace properties only store
        /// the value and raise no change notification.
        /// </summary>
        public bool TwoPhase
        {
            get { return this.twoPhase; }
            set { this.twoPhase = value; }
        }

        public string SupportedInterface
        {
            get { return this.supportedInterface; }
            set { this.supportedInterface = value; }
        }

        public string DefInterface
        {
            get { return this.defInterface; }
            set
            {
                this.defInterface = value;
                this.OnPropertyChanged("DefInterface");
            }
        }

        public int DefResSerType
        {
            get { return this.defResSerType; }
            set
            {
                this.defResSerType = value;
                this.OnPropertyChanged("DefResSerType");
            }
        }

        public string StpTrg_Both
        {
            get { return this.stpTrg_Both; }
            set 
            { 
                this.stpTrg_Both = value;
                this.OnPropertyChanged("StpTrg_Both");
            }
        }

        public string FullStudioKey
        {
            get { return this.fullStudioKey; }
            set { this.fullStudioKey = value; }
        }

        public string NameSpace
        {
            get { return this.nameSpace; }
            set { this.nameSpace = value; }
        }

        public string DataNameSpace
        {
            get { return this.dataNameSpace; }    
            set { this.dataNameSpace = value; }
        }

        public string TriggerDataNameSpace
        {
            get { return this.triggerDataNameSpace; }
            set { this.triggerDataNameSpace = value; }
        }

        public string TriggerNameSpace
        {
            get { return this.triggerNameSpace; }
            set { this.triggerNameSpace = value; }
        }

        /// <summary>
        /// This is written as &lt;Groups&gt;&lt;row&gt;…&lt;/row&gt;&lt;/Groups&gt;, one row per
        /// iBComponentGroup, and a notification fires only when the whole list is replaced, not
        /// when items are added or removed.
        /// </summary>
        [XmlArray("Groups")]
        [XmlArrayItem("row")]
        public List<iBComponentGroup> Groups
        {
            get { return this.groups; }
            set
            {
                this.groups = value;
                OnPropertyChanged("Groups");
            }
        }
        
        /// <summary>
        /// Replacing the whole object raises ConfigInfo here, and changes to its own properties are
        /// reported by the setters of iBComponentConfigInfo.
        /// </summary>
        public iBComponentConfigInfo ConfigInfo
        {
            set 
            { 
                this.configInfo = value; 
                OnPropertyChanged("ConfigInfo");
            }
            get { return this.configInfo; }
        }
	}
}
