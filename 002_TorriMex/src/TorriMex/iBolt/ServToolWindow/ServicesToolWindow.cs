/*
 * Shows the service settings as a tree in a tool window. Init reads the services and resources
 * settings XML and a service type definitions file, then builds a tree. The tree has one category
 * per main resource that has definitions and one instance node per definition, and each instance
 * node carries a property collection built from the type definitions and the stored values. Tree
 * events (add, delete, rename, save) change the in-memory settings and write them to the services
 * XML. Add, delete and tree change then rerun Init so the tree is rebuilt from the file, and each
 * property edit is written to the same file as it happens. Init must run before any handler, since
 * the handlers rely on the paths and settings it sets.
 */
using System.Windows.Controls;
using Microsoft.VisualStudio;
using TorriMex.Common.VisualStudio.Tree;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using TorriMex.iBolt.Classes;
using System;
using System.Collections.Generic;
using TorriMex.iBolt.Utility;
using TorriMex.iBolt.RcToolWindow;
using System.Windows;
using static TorriMex.iBolt.Classes.CommonTypes;
using System.Linq;
using System.Runtime.InteropServices;
using System.ComponentModel.Design;

namespace TorriMex.iBolt.ServToolWindow
{
    [Guid("B72D22D6-C17D-4920-AD1E-7C2204415ADC")]
    public class ServicesToolWindow : VsHierarchyWindowPane
    {
        #region data members
        /// <summary>
        /// Both paths are kept so the event handlers can write back to the same files and rerun
        /// Init with them.
        /// </summary>
        private string resourcesXMLFilePath;
        private string servicesXMLFilePath;
        /// <summary>
        /// Maps each main resource name to the property collections of its instances. It is cleared
        /// and refilled on each tree load, so a duplicate main resource name in the settings makes
        /// Dictionary.Add throw.
        /// </summary>
        Dictionary<string, CustomPropertyCollectionSet> servicesData;
        /// <summary>
        /// A new manager is created on each Init, and the handlers below are attached to that new
        /// instance.
        /// </summary>
        VisualTreeManager myTreeManager;      
        private ResourceNode root;
        
        /// <summary>
        /// These hold null until Init loads them from XML.
        /// </summary>
        private iBResourceSettings servicesSettingsData = null;
        private iBResourceSettings resourcesSettingsData = null;
        private ResourcesTypesDefinition servicesDefinitionData = null;

        public iBResourceSettings ServicesSettingsData
        {
            get { return servicesSettingsData; }
            set { servicesSettingsData = value; }
        }
        
        public iBResourceSettings ResourcesSettingsData
        {
            get { return resourcesSettingsData; }
            set { resourcesSettingsData = value; }
        }
        
        public ResourcesTypesDefinition ServicesDefinitionData
        {
            get { return servicesDefinitionData; }
            set { servicesDefinitionData = value; }
        }
        

        #endregion

        #region Constructor

        /// <summary>
        /// The tool bar is taken from the package command set and placed at the top. servicesData
        /// is created here so the tree loader can clear it on every Init.
        /// </summary>
        public ServicesToolWindow()
        {
            this.Caption = "Services Settings";
            ToolBar = new CommandID(iBGuids.guidiBoltPackageCmdSet, (int)iBPkgCmdIDList.ServToolbar);
            ToolBarLocation = (int)VSTWT_LOCATION.VSTWT_TOP;
            servicesData = new Dictionary<string, CustomPropertyCollectionSet>();
        }
        #endregion

        #region Base Class Overrides

        public override void OnToolWindowCreated()
        {
            base.OnToolWindowCreated();
        }

        public override void OnToolBarAdded()
        {
            base.OnToolBarAdded();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes the Hierarchy tree and Properties.
        /// </summary>
        public void Init(string servicesPath, string resourcesPath)
        {
            // The paths are stored before loading because the handlers reuse them later to save
            // and rebuild.
            resourcesXMLFilePath = resourcesPath;
            servicesXMLFilePath = servicesPath;            
            
            servicesSettingsData = iBUtility.FromXml<iBResourceSettings>(servicesPath, true);
            // Each settings object gets init() after loading and before the tree is built from it.
            servicesSettingsData.init();

            resourcesSettingsData = iBUtility.FromXml<iBResourceSettings>(resourcesPath, true);
            resourcesSettingsData.init();
                        
            // The type definitions come from a fixed file under the iBolt root. They decide which
            // properties each main resource type has and are used when building properties and
            // when adding nodes.
            servicesDefinitionData = iBUtility.FromXml<ResourcesTypesDefinition>(iBConstants.iBoltRootPath + "service_types.xml", true);

            root = LoadTreeFromXMLNew();
            
            
            if (root != null)
            {
                // Each Init builds a fresh manager and hierarchy and swaps them in with
                // ReplaceHierarchy, so a rebuild replaces the whole displayed tree.
                myTreeManager = new VisualTreeManager(root,servicesPath, (iBProjectPackage)Package);
                myTreeManager.SaveTreeData += new EventHandler(MyTreeManager_SaveTreeData);
                myTreeManager.OnAddNode += new EventHandler(MyTreeManager_OnAddNode);
                myTreeManager.TreeChanged += new EventHandler(myTreeManager_TreeChanged);
                myTreeManager.OnNodeDelete += new EventHandler(myTreeManager_OnNodeDelete);
                myTreeManager.OnNodeReName +=new EventHandler(myTreeManager_OnNodeReName);
                VsHierarchy hierarchy = new VsHierarchy(HierarchyWindow, root, myTreeManager);              
                ReplaceHierarchy(hierarchy);
            }
            else
            {
                iBMessageBox.ErrorMessage("Failed to initialzie hierarchy object, hierarchy root node can't be null");
            }         
        }

        /// <summary>
        /// Renames a service instance: if it was the parent's default resource, the default follows
        /// the new name. The matching definition is then renamed and the whole settings file is
        /// saved, but the tree is not rebuilt. A missing parent throws InvalidOperationException,
        /// and any other failure propagates with nothing written, since saving is the last step.
        /// </summary>
        void myTreeManager_OnNodeReName(object sender, EventArgs e)
        {
            NodeChangeArgs nodeChangeEventArgs = (NodeChangeArgs)e;

            ResourceElement parentResource = servicesSettingsData.GetResourceByName(nodeChangeEventArgs.ParentName);
            if (parentResource != null)
            {
                try
                {
                    if (parentResource.DefaultResource.Equals(nodeChangeEventArgs.NodeName))
                    {
                        parentResource.DefaultResource = nodeChangeEventArgs.NewCaption;
                    }

                    parentResource.GetMainDefElementByRsName(nodeChangeEventArgs.NodeName).Resource_Type_Name = nodeChangeEventArgs.NewCaption;
                    iBUtility.ToXml(servicesSettingsData, servicesXMLFilePath, false);
                }
                catch (Exception)
                {
                    throw;
                }
            }
            else
            {
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Removes the instance's definition from its parent, saves and rebuilds the tree through
        /// Init. A missing parent or definition throws InvalidOperationException. If Remove returns
        /// false, nothing is saved or rebuilt.
        /// </summary>
        void myTreeManager_OnNodeDelete(object sender, EventArgs e)
        {
            NodeChangeArgs nodeChangeEventArgs = (NodeChangeArgs)e;
            ResourceElement parentResource = servicesSettingsData.GetResourceByName(nodeChangeEventArgs.ParentName);

            if (parentResource != null)
            {
                iBResourceMainDef resourceToDelete = parentResource.GetMainDefElementByRsName(nodeChangeEventArgs.NodeName);
                if (resourceToDelete != null)
                {
                    if (parentResource.ResourceDefinitionList.Remove(resourceToDelete))
                    {
                        iBUtility.ToXml(servicesSettingsData, servicesXMLFilePath, false);
                        this.Init(servicesXMLFilePath, resourcesXMLFilePath);
                    }
                }
                else
                {
                    throw new InvalidOperationException();
                }
            }
            else
            {
                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Reloads everything from the files, so unsaved in-memory changes are replaced by the file
        /// contents.
        /// </summary>
        void myTreeManager_TreeChanged(object sender, EventArgs e)
        {
            Init(servicesXMLFilePath, resourcesXMLFilePath);
        }
        /// <summary>
        /// Nodes are linked by passing the parent to the ResourceNode constructor. For example,
        /// resources A with two definitions and B with none give root "Services" with one category
        /// A holding two instance nodes. In that case servicesData holds only "A".
        /// </summary>
        private ResourceNode LoadTreeFromXMLNew()
        {
            servicesData.Clear();
            ResourceNode root = new ResourceNode("Services", null, RcNodeType.Root);
            foreach (ResourceElement rsElement in servicesSettingsData.ResourceElements)
            {
                CustomPropertyCollectionSet root2 = null;
                ResourceNode rsTypeFolder = null;

                
                // Main resources with a null or empty definition list get no category node and no
                // servicesData entry.
                if (rsElement.ResourceDefinitionList != null && rsElement.ResourceDefinitionList.Count > 0)
                {
                    root2 = new CustomPropertyCollectionSet(rsElement.Main_Resource_Name, rsElement.Main_Resource_ID);
                    rsTypeFolder = new ResourceNode(rsElement.Main_Resource_Name, root, RcNodeType.Category);
                    
                    foreach (iBResourceMainDef element in rsElement.ResourceDefinitionList)
                    {
                        // Null entries in the definition list are skipped.
                        if (element != null)
                        {
                            ResourceNode rcNode = new ResourceNode(element.Resource_Type_Name, rsTypeFolder, RcNodeType.Instance);
                            CustomPropertyCollection cpc = (CustomPropertyCollection)CreateResourcePropertiesNew(element);
                            if (cpc != null)
                            {
                                root2.Add(cpc);
                                rcNode.NodeProperties = cpc;
                            }
                        }
                    }

                    servicesData.Add(rsElement.Main_Resource_Name, root2);
                }
            }

            return root;
        }
        #endregion

        #region Events

        /// <summary>
        /// Looks up the type definition for the chosen main resource ID and adds a new element with
        /// the requested type name. It then saves the settings and rebuilds the tree from the file.
        /// </summary>
        void MyTreeManager_OnAddNode(object sender, EventArgs e)
        {
            AddNodeEventArgs c = e as AddNodeEventArgs;
            string Main_Resource_Name = iBResourcePropertiesComboList.getResourceNameByID(c.Main_Resource_ID);      
            RS_DefinitonElement rsDefElement = servicesDefinitionData.GetRSDefElementById(c.Main_Resource_ID);
            ServicesSettingsData.AddNewResourceElement(c.Main_Resource_ID,c.ResouceTypeName,rsDefElement);
            iBUtility.ToXml(ServicesSettingsData, servicesXMLFilePath, false);
            Init(servicesXMLFilePath, resourcesXMLFilePath);
            
        }

        /// <summary>
        /// Writes the settings to the path carried by the event, which may differ from
        /// servicesXMLFilePath.
        /// </summary>
        void MyTreeManager_SaveTreeData(object sender, EventArgs e)
        {
            SaveDataEventArgs c = (SaveDataEventArgs)e;
            iBUtility.ToXml(ServicesSettingsData, c.FilePath, false);
        }
       
        #endregion

        #region Create Properties Methods


        /// <summary>
        /// Header values come from the instance and its parent element. Then one property is added
        /// per property definition of the parent's main resource type, in definition order.
        /// </summary>
        private object CreateResourcePropertiesNew(iBResourceMainDef rsMainDef)
        {
            CustomPropertyCollection general =  new CustomPropertyCollection(rsMainDef.ParentElement.Main_Resource_ID, rsMainDef.ParentElement.Main_Resource_Name,
                rsMainDef.Resource_Type_ID,rsMainDef.Resource_Type_Name,rsMainDef.Resource_Type_Description,rsMainDef.Resource_Type_Blob);
            RS_DefinitonElement resourceDefElement = servicesDefinitionData.GetRSDefElementById(rsMainDef.ParentElement.Main_Resource_ID);
            foreach (RS_Property_Definition prpDefElement in resourceDefElement.PropertiesDefinitionCollection)
            {
                // The stored value is matched by property ID and may be absent, in which case
                // CreatePropertyNew leaves the value null.
                iBResourceProperty rsProperty = rsMainDef.GetPropertyByID(prpDefElement.ID);
                general.Add(CreatePropertyNew(rsProperty, prpDefElement,general));
            }

            return general;
        }

        public TorriMex.iBolt.Classes.iBCustomProperty CreatePropertyNew(iBResourceProperty rsProperty, RS_Property_Definition prpDefElement, CustomPropertyCollection cpc)
        {
            string Prp_ID, Prp_Type, Prp_Name, Prp_TooltipDescription,prpValueSelection, isEncrypted, defaultValue, fromList, enableLogical, dependentParameterID;
            object dependentParameterValue;
            Type dataType = null;
            
            Prp_ID = prpDefElement.ID;
            Prp_Type = prpDefElement.Type;
            Prp_Name = prpDefElement.Name;
            Prp_TooltipDescription = prpDefElement.TooltipDescription;
            prpValueSelection = prpDefElement.ValueSelectionType;
            
            // Missing flags become "0" (off), a missing dependent ID becomes "0" (not dependent),
            // and a missing list source becomes "".
            isEncrypted = (prpDefElement.encrypted == null) ? "0" : prpDefElement.encrypted;

            defaultValue = prpDefElement.DefaultValue;
            dependentParameterID = (prpDefElement.DependentParameterID == null) ? "0" : prpDefElement.DependentParameterID;
            dependentParameterValue = (prpDefElement.DependentParameterValues == null) ? "" : prpDefElement.DependentParameterValues;
            fromList = (prpDefElement.FromResourceID == null) ? "" : prpDefElement.FromResourceID;
            enableLogical = (prpDefElement.LogicalNameSupport == null) ? "0" : prpDefElement.LogicalNameSupport;

            // Type codes map N to int, A to string, B to byte and L to bool; any other code leaves
            // dataType null.
            switch (Prp_Type)
            {
                case "N":
                    dataType = typeof(int);
                    break;
                case "A":
                    dataType = typeof(string);
                    break;
                case "B":
                    dataType = typeof(byte);
                    break;
                case "L":
                    dataType = typeof(bool);
                    break;
            }

            // The shown value is the stored expression value, not the definition's default, and it
            // is null when nothing is stored.
            object propertyDefaultValue = null;
            
            if (rsProperty != null)
            {
                propertyDefaultValue = rsProperty.ExpressionValue;
            }
            
            iBCustomProperty property = new iBCustomProperty(Prp_ID,
                                                             Prp_Name,
                                                             dataType,
                                                             false,
                                                             "General",
                                                             Prp_TooltipDescription,
                                                             true, cpc);
            property.Value = propertyDefaultValue;


            // "Combo" fills the choices from the resources settings entry whose ID is
            // FromResourceID, and "FD" turns on the file name editor. Other selection types get
            // neither.
            if (prpValueSelection == "Combo")
            {
                property.Choices = GetFromListResourceFile(fromList);
            }
            else if (prpValueSelection == "FD")
            {
                property.UseFileNameEditor = true;
            }

            // Only the exact string "1" turns the flag on.
            if (isEncrypted == "1")                  
                property.IsPassword = true;

            if (enableLogical == "1")
            {
                property.IsLogical = true;
                property.DisplayMember = "Text";
                property.ValueMember = "Value";
                // Logical names are read from the Magic.ini of the installation root.
                property.Datasource = iBUtility.GetLogNamesFromINI(iBConstants.iBoltMagicINI);
            }

            // Any dependent ID other than "0" marks the property as dependent, and it passes
            // DependentParameterValues through unchanged.
            if (dependentParameterID != "0")
            {
                property.IsDependent = true;
                property.DependentParameterID = dependentParameterID;
                property.DependentParameterValue = dependentParameterValue;
            }

            // Every property subscribes here, so each edit is written to the services file at
            // once.
            property.PropertyChanged += new PropertyChangedEventHandlerExt(nodeProperties_PropertyChangedNew);
            return property;
        }

        void nodeProperties_PropertyChangedNew(object sender, MyPropertyChangedEventArgs e)
        {
            iBCustomProperty propertyChanged = (iBCustomProperty)sender;
            // The edited instance is found through the parent collection's main resource ID and
            // resource type ID.
            string main_rcTypeId = propertyChanged.ParentCollection.Main_RC_ID;
            string rcId = propertyChanged.ParentCollection.Resource_Type_ID;
            SaveResourcePropertyValue(main_rcTypeId, rcId, propertyChanged.PropID, e.PropertyName, e.NewValue);
        }

        private void SaveResourcePropertyValue(string main_rcTypeId, string rcId, string propID, string propName, string NewValue)
        {
            // Throws if the resource or entry is missing from the settings; nothing is written in
            // that case. A defined property with no stored value yet is stored on its first edit.
            iBResourceMainDef entry = ServicesSettingsData.GetResourceByID(main_rcTypeId)[rcId];
            if (entry.GetPropertyByID(propID) == null)
                entry.ResourcePropertiesList.Add(new iBResourceProperty() { ID = propID, Name = propName, ExpressionValueBlob = "" });
            // The lookup above is by ID, but the value is set through the name indexer. For
            // example, property ID 5 named X with no stored value is first added with ID 5 and
            // name X, then entry["X"] receives the new value.
            entry[propName].ExpressionValue = NewValue;
            // Each edit rewrites the whole settings file.
            iBUtility.ToXml(ServicesSettingsData, servicesXMLFilePath, false);
        }


        #endregion

        #region Misc 
        /// <summary>
        /// Returns the instance names of the resource with the given ID from the resources
        /// settings. It returns null when that resource has no instances, so the property gets no
        /// choices.
        /// </summary>
        private CustomChoices GetFromListResourceFile(string mainRCTypeID)
        {
            CustomChoices customChoices = null;

            IEnumerable<string> resourceList = ResourcesSettingsData.GetResourceByID(mainRCTypeID).ResourceDefinitionList.Select(instance => instance.Resource_Type_Name);

            if (resourceList.Count() > 0)
                customChoices = new CustomChoices(resourceList.ToArray());

            return customChoices;

        }
        #endregion

    }
}
