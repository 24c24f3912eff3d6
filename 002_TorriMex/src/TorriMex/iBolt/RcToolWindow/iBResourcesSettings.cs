using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;

namespace TorriMex.iBolt.RcToolWindow
{
    /// <summary>
    /// This class represents the Resource_Settings.xml file and it's data definition represents the data definition 
    /// of this file.
    /// </summary>
    [Serializable]
    [XmlRoot("Resource_Settings")]
    public class iBResourceSettings : INotifyPropertyChanged
    {
        #region members
        /// <summary>
        /// Static, so every instance shares it, and each init call replaces it.
        /// </summary>
        public static int LastID;
        List<string> resourcesNamesList;
        private ObservableCollection<ResourceElement> elements; 
        #endregion  

        #region Properties
        [XmlElement("Resource_Element")]
        public ObservableCollection<ResourceElement> ResourceElements
        {
            get { return elements; }
            set { elements = value; }
        }
        
        /// <summary>
        /// Not serialized. It is filled only by init.
        /// </summary>
        [XmlIgnore]
        public List<string> ResourcesNamesList
        {
            get { return resourcesNamesList; }
        }
        #endregion

        #region constructor
        public iBResourceSettings()
        {
            resourcesNamesList = new List<string>();
        } 
        #endregion  

        #region public methods
        //used to init the iBResourceSettings - will be called after creation
        public void init()
        {
            List<int> idList = new List<int>();
            // ResourceElements must be set before init runs, or the loop throws.
            foreach (ResourceElement element in ResourceElements)
            {
                // why is it necessary to init element again?
                // the bug: opening an env that has no resource_settings.xml file
                // the serializer deserialized MainRE. since the ResourceDefinitionList is a collection
                // all the res from the previous serializations  of MainRE we're in, and NOT INITED
                if (element.ResourceDefinitionList != null)
                {
                    element.Init();

                    foreach (iBResourceMainDef resource in element.ResourceDefinitionList)
                    {
                        // Every type ID must be a whole number, or Int32.Parse throws
                        // FormatException. Each init call appends to the names list again, so
                        // calling it twice duplicates the names.
                        idList.Add(Int32.Parse(resource.Resource_Type_ID));
                        resourcesNamesList.Add(resource.Resource_Type_Name);
                    }
                }
            }

            idList.Sort();
            if (idList.Count > 0)
            {
                LastID = idList.Max();
            }
            else
            {
                // With no definitions at all, LastID is 0.
                LastID = 0;
            }
        }

        /// <summary>
        /// Adds new resource element to the data definition
        /// </summary>
        /// <param name="mainRSID">The metadata GUI (ex. Remote Communication, Text Box.. etc)</param>        
        /// <param name="resourceName">The resource name</param>
        /// <param name="definition">The user definition that has been opened in the toolbar window</param>        
        public void AddNewResourceElement(string mainRSID, string resourceName, RS_DefinitonElement definition)
        {
            ResourceElement mainResourceElement = GetResourceByID(mainRSID);

            //If it first create main definiton of resource element
            if (mainResourceElement == null)
            {
                // The new main element takes its ID from definition.RS_Type_ID, not from mainRSID.
                // Later lookups find it only if the two match.
                mainResourceElement = new ResourceElement();

                mainResourceElement.Main_Resource_ID = definition.RS_Type_ID;
                mainResourceElement.Main_Resource_Name = definition.RS_Type_Name;

                mainResourceElement.ResourceDefinitionList = new ObservableCollection<iBResourceMainDef>();
                mainResourceElement.ResourceDefinitionList.Add(iBResourceMainDef.CreateNewResourceDef(definition, resourceName));

                this.ResourceElements.Add(mainResourceElement);
            }
            else
            {
                iBResourceMainDef newElement = iBResourceMainDef.CreateNewResourceDef(definition, resourceName);
                // An existing main element must already have a non-null definition list.
                mainResourceElement.ResourceDefinitionList.Add(newElement);

                if (mainResourceElement.DefaultResource == null)
                {
                    // The first definition added becomes the default. Assigning it through the
                    // setter also updates the IsDefault flags.
                    mainResourceElement.DefaultResource = newElement.Resource_Type_Name;
                }
            }
        }

        /// <summary>
        /// Add new resource element
        /// </summary>
        /// <param name="rsElement">Resource element</param>
        public void AddNewResourceElement(ResourceElement rsElement)
        {            
            ResourceElements.Add(rsElement);
        }
        #endregion

        #region public methods
        /// <summary>
        /// Returns the resource element with the given main definition id
        /// </summary>
        /// <param name="elementID">The main definition id</param>
        /// <returns></returns>        
        public ResourceElement GetResourceByID(string elementID)
        {
            // First match by exact ID, or null. A null ResourceElements throws.
            var resources = ResourceElements.Where(e => e.Main_Resource_ID == elementID);
            if (resources.Count() > 0)
            {
                return resources.First();
            }
            return null;
        }

        /// <summary>
        /// Returns the resource element with the given main definition name
        /// </summary>
        /// <param name="elementName">The main definition name</param>
        /// <returns></returns>        
        public ResourceElement GetResourceByName(string elementName)
        {
            var resources = ResourceElements.Where(e => e.Main_Resource_Name == elementName);
            if (resources.Count() > 0)
            {
                return resources.First();
            }
            return null;
        } 
        #endregion

        #region INotifyPropertyChanged Implementation
        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged()
        {
            if (PropertyChanged != null)
            {
                // The event is raised with null arguments, so handlers get no property name.
                PropertyChanged(this, null);
            }
        } 
        #endregion
    }

    /// <summary>
    /// This class represents resource tree
    /// </summary>
    /// If another main definition element will be added it should be added in here
    [Serializable]
    public class ResourceElement : INotifyPropertyChanged
    {
        #region members
        private string main_Resource_ID;
        private string main_Resource_Name;
        private string defaultResource;
        iBResourceSettings parentElement;        
        bool isChecked;
        #endregion

        #region properties
        [XmlIgnore]
        public bool IsChecked
        {
            get { return this.isChecked; } 
            // Raised even when the value is unchanged, and the value is pushed down to every
            // definition in the list.
            set
            {
                this.isChecked = value;
                RaisePropertyChanged("IsChecked");
            }
        }            

        public string Main_Resource_ID
        {
            get { return main_Resource_ID; }
            set { main_Resource_ID = value; }
        }

        public string Main_Resource_Name
        {
            get { return main_Resource_Name; }
            set { main_Resource_Name = value; }
        }

        public string DefaultResource
        {
            get { return defaultResource; }
            set 
            {
                // UpdateDefaultMainDef walks ResourceDefinitionList, so the list must be set
                // before DefaultResource is assigned.
                defaultResource = value;
                UpdateDefaultMainDef(defaultResource);
                //parent element null only if the deserialized resource_settigs.xml file, which rock
                if (parentElement != null)
                {
                    // The DefaultResource notification calls parentElement, so it is raised only
                    // while a parent is set.
                    RaisePropertyChanged("DefaultResource");
                }
            }
        }

        [XmlElement("Main_Resource_Defintion")]
        public ObservableCollection<iBResourceMainDef> ResourceDefinitionList
        {
            get { return m_resourceDef; }
            set { m_resourceDef = value; }
        }

        [XmlIgnore]
        public iBResourceSettings ParentElement
        {
            get { return parentElement; }
            set { parentElement = value; }
        }
        #endregion

        #region constructors
        public ResourceElement()
        {
            isChecked = false;
        }
        #endregion

        #region public methods
        public void Init()
        {
            // If no default is set, the first definition in list order becomes the default. Every
            // definition is then given this element as its owner.
            foreach (iBResourceMainDef rsElement in ResourceDefinitionList)
            {
                if (DefaultResource == null)
                {
                    DefaultResource = rsElement.Resource_Type_Name;
                }

                rsElement.Init(this);
            }
        }

        public iBResourceMainDef this[string rsTypeID]
        {
            get
            {
                // First definition with an exactly matching type ID, or null.
                var rs_elements = ResourceDefinitionList.Where(q => q.Resource_Type_ID == rsTypeID);
                if (rs_elements.Count() > 0)
                {
                    return rs_elements.First();
                }
                return null;
            }
        }

        public iBResourceMainDef GetMainDefElementByRsName(string resourceName)
        {
            var rs_elements = ResourceDefinitionList.Where(q => q.Resource_Type_Name == resourceName);
            if (rs_elements.Count() > 0)
            {
                return rs_elements.First();
            }
            return null;
        }

        public bool RemoveMainDefElement(string resourceName)
        {
            iBResourceMainDef rsElement = GetMainDefElementByRsName(resourceName);
            // With no name match this removes null and normally returns false.
            return ResourceDefinitionList.Remove(rsElement);
        }

        private void UpdateDefaultMainDef(string defaultResource)
        {
            // Exactly one name match gets IsDefault true, and all the others get false. A name
            // that matches nothing clears every flag.
            foreach (iBResourceMainDef q in ResourceDefinitionList)
            {
                if (q.Resource_Type_Name == defaultResource)
                {
                    q.IsDefault = true;
                }
                else
                {
                    q.IsDefault = false;
                }
            }
        }

        public int GetLastID()
        {
            if (m_resourceDef.Count > 0)
            {
                // One above the largest ID, so the next entry's ID is not in use. A non-numeric
                // ID throws FormatException, and an empty list gives 1.
                return m_resourceDef.Max(q => Int32.Parse(q.Resource_Type_ID)) + 1;
            }
            return 1;
        }
        #endregion

        #region INotifyPropertyChanged Implementation
        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            //if pressed IsChecked send to all elements resource
            if (propertyName == "IsChecked")
            {
                // Child check states follow the parent on every IsChecked change.
                foreach (iBResourceMainDef rs in ResourceDefinitionList)
                {
                    rs.IsChecked = IsChecked;
                }
            }

            if (propertyName == "DefaultResource")
            {
                parentElement.RaisePropertyChanged();
            }
        } 
        #endregion

        #region Utils
        public string GetDescription(RS_DefinitonElement defElement)
        {
            return defElement.RS_Type_Description;
        }
        #endregion  

        private ObservableCollection<iBResourceMainDef> m_resourceDef;        
    }    
}
