/*
 * A Visual Studio tool window that shows the resources from a resource settings XML file as a tree
 * of categories and instances, each instance with an editable property collection. Init loads the
 * settings and the resource type definitions, builds the tree, and wires the tree manager's add,
 * delete, rename, change and save events. Most structural changes write the settings back with
 * ToXml and then call Init again, which rebuilds the whole tree from the file. Property and name
 * edits in the grid are written to the in-memory settings and saved without a rebuild. Helper
 * entries run a method from an assembly loaded beside the calling assembly.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Windows;
using TorriMex.Common.VisualStudio.Tree;
using TorriMex.iBolt.Utility;
using Microsoft.VisualStudio.Shell;
using System.Xml.Serialization;
using System.Xml.Schema;

using System.Windows.Forms.Design;
using System.Drawing.Design;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using System.Linq;
using System.Reflection;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.RcToolWindow.CustomUIEditors;

namespace TorriMex.iBolt.RcToolWindow
{
    [Guid("9C748523-EC24-478C-8F1B-DB7442BD45F8")]
    public class ResourceToolWindow : VsHierarchyWindowPane, IOleCommandTarget
    {

        private const int UPPERBOUND_RC_ID=100;// when add new activity auto increment it starts from this constant  

        private string resourceXMLFilePath;

        /// <summary>
        /// This maps each category name to the property collections of its instances. It is cleared
        /// and refilled on every tree load.
        /// </summary>
        private Dictionary<string, CustomPropertyCollectionSet> resourcesTreeData;

        /// <summary>
        /// Each instance's Resource_Type_ID is appended here during every tree load.
        /// </summary>
        private List<string> resourcesIDsList;
        private VisualTreeManager myTreeManager;
        private ResourceNode root;


        iBResourceSettings resourcesSettingsData;
        public iBResourceSettings ResourcesSettingsData
        {
            get { return resourcesSettingsData; }
            set { resourcesSettingsData = value; }
        }


        ResourcesTypesDefinition resourcesDefinitionData;
        public ResourcesTypesDefinition ResourcesDefinitionData
        {
            get { return resourcesDefinitionData; }
            set { resourcesDefinitionData = value; }
        }


        public ResourceToolWindow()
        {

            this.Caption = "Resources Settings"; 
            // Define a toolbar, its resources and toolbar buttons
            this.ToolBar = new System.ComponentModel.Design.CommandID(iBGuids.guidiBoltPackageCmdSet, (int)iBPkgCmdIDList.RcToolbar);
            this.ToolBarLocation = (int)VSTWT_LOCATION.VSTWT_TOP;

            resourcesTreeData = new Dictionary<string, CustomPropertyCollectionSet>();
            resourcesIDsList = new List<string>();
        }

       

        /// <summary>
        /// Init can be called repeatedly. Each call deserializes new settings objects, subscribes
        /// to the new settings object, builds a new tree manager with fresh event handlers, and
        /// replaces the displayed hierarchy.
        /// </summary>
        public void Init(string resourceXMLPath)
        {
              

            resourceXMLFilePath = resourceXMLPath;
            resourcesSettingsData = iBUtility.FromXml<iBResourceSettings>(resourceXMLPath,true);

            // The init call on the deserialized settings runs before PropertyChanged is wired.
            resourcesSettingsData.init();

            resourcesSettingsData.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(resourcesSettingsData_PropertyChanged);

            // The type definitions supply the property schema for every resource type, and later
            // lookups by Main_Resource_ID depend on them.
            resourcesDefinitionData = iBUtility.FromXml<ResourcesTypesDefinition>(iBConstants.iBoltRootPath+"resource_types.xml", true);

            root = LoadTreeFromXMLNew();


            if (root != null)
            {
                ((ITreeNodeData)root).IsExpanded = true;
                myTreeManager = new VisualTreeManager(root, resourceXMLPath, (iBProjectPackage)this.Package);
                myTreeManager.SaveTreeData+=new EventHandler(MyTreeManager_SaveTreeData);
                myTreeManager.OnAddNode+=new EventHandler(MyTreeManager_OnAddNodeNew);
                myTreeManager.TreeChanged+=new EventHandler(myTreeManager_TreeChanged);

                myTreeManager.OnNodeDelete += new EventHandler(myTreeManager_OnNodeDelete);
                myTreeManager.OnNodeReName += new EventHandler(myTreeManager_OnNodeReName);

                iBVsHierarchy vsh = new iBVsHierarchy(this.HierarchyWindow, root, myTreeManager);
                this.ReplaceHierarchy(vsh);
            }
            else
            {
                iBMessageBox.ErrorMessage("Failed to initialize hierarchy object, hierarchy root node can't be null");
            }
            
        }

        /// <summary>
        /// The event's ParentName is the category node's caption, which is the resource element's
        /// Main_Resource_Name. If the renamed instance was the category's default, the default
        /// follows it to the new caption. An unknown category throws InvalidOperationException.
        /// </summary>
        void myTreeManager_OnNodeReName(object sender, EventArgs e)
        {
            NodeChangeArgs eventArgs = (TorriMex.iBolt.Classes.NodeChangeArgs)e;

            ResourceElement res = resourcesSettingsData.GetResourceByName(eventArgs.ParentName);

            if (res != null)
            {
                try
                {
                    if (res.DefaultResource.Equals(eventArgs.NodeName))
                    {
                        res.DefaultResource = eventArgs.NewCaption;
                    }
                    res.GetMainDefElementByRsName(eventArgs.NodeName).Resource_Type_Name = eventArgs.NewCaption;

                    iBUtility.ToXml(resourcesSettingsData, resourceXMLFilePath, false);

                  
                    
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
        /// Deleting an instance removes its definition from the category. The XML is saved and the
        /// tree rebuilt only when the removal succeeded. An unknown category or instance name
        /// throws InvalidOperationException.
        /// </summary>
        void myTreeManager_OnNodeDelete(object sender, EventArgs e)
        {

            NodeChangeArgs eventArgs = (TorriMex.iBolt.Classes.NodeChangeArgs)e;

            ResourceElement res = resourcesSettingsData.GetResourceByName(eventArgs.ParentName);

            if (res != null)
            {


                iBResourceMainDef resToDelete = res.GetMainDefElementByRsName(eventArgs.NodeName);

                if (resToDelete != null)
                {

                    if (res.ResourceDefinitionList.Remove(resToDelete))
                    {
                        //Save
                        iBUtility.ToXml(resourcesSettingsData, resourceXMLFilePath, false);
                        this.Init(resourceXMLFilePath);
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
        /// Any property change reported by the settings object is persisted and the tree is
        /// rebuilt. The new settings object created by Init gets its own subscription.
        /// </summary>
        void resourcesSettingsData_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            iBUtility.ToXml(ResourcesSettingsData, resourceXMLFilePath, false);
            this.Init(resourceXMLFilePath);
        }

        // Loads an XML file and creates the tree based on its content
        private ResourceNode LoadTreeFromXMLNew()
        {


            // Clearing the dictionary first keeps the Add below from colliding with entries from a
            // previous load. Two resource elements with the same Main_Resource_Name in one file
            // still make Add throw.
            resourcesTreeData.Clear();
            
            //Create the tree's root node
            ResourceNode Root = new ResourceNode("Resources", null, CommonTypes.RcNodeType.Root);

            CustomPropertyCollectionSet treeCollSet;
            ResourceNode rcTypeNode, rcInstanceNode;
            CustomPropertyCollection cpc;

            foreach (ResourceElement res in resourcesSettingsData.ResourceElements)
            {
                treeCollSet = null;
                rcTypeNode = null;
                // A resource element with no definitions gets no category node and no entry in the
                // dictionary.
                if (res.ResourceDefinitionList != null && res.ResourceDefinitionList.Count > 0)
                {
                   
                    treeCollSet = new CustomPropertyCollectionSet(res.Main_Resource_Name, res.Main_Resource_ID);   
                    rcTypeNode = new ResourceNode(res.Main_Resource_Name, Root, CommonTypes.RcNodeType.Category);

                    foreach (iBResourceMainDef rsMainDef in res.ResourceDefinitionList)
                    {
                        if (rsMainDef == null)
                            continue;

                        rcInstanceNode = new ResourceNode(rsMainDef.Resource_Type_Name, rcTypeNode, CommonTypes.RcNodeType.Instance);


                        // The instance node carries both its source definition and its property
                        // collection, so tree operations can reach the underlying data.
                        rcInstanceNode.DataContext = rsMainDef;
                        cpc = (CustomPropertyCollection)(CreateResourcePropertiesNew(rsMainDef));

                        if (cpc != null)
                        {
                            treeCollSet.Add(cpc);   
                            rcInstanceNode.NodeProperties = cpc;
                        }

                        resourcesIDsList.Add(rsMainDef.Resource_Type_ID);
                    }

                    resourcesTreeData.Add(res.Main_Resource_Name, treeCollSet);
                }

               
             

            }// end for
            
            return Root;
        }


        public override void OnToolWindowCreated()
        {
            base.OnToolWindowCreated();
           
        }

        public override void OnToolBarAdded()
        {
            base.OnToolBarAdded();
        }

        /// <summary>
        /// This handler adds a new resource element for the chosen type and typed name, passing the
        /// type's definition element. It then saves the XML and rebuilds the tree so the new node
        /// appears.
        /// </summary>
        private void MyTreeManager_OnAddNodeNew(object sender, EventArgs e)
        {

            AddNodeEventArgs eventArgs = e as AddNodeEventArgs;
              
            string rcTypeName=iBResourcePropertiesComboList.getResourceNameByID(eventArgs.Main_Resource_ID);
           
            RS_DefinitonElement elem = this.ResourcesDefinitionData.GetRSDefElementById(eventArgs.Main_Resource_ID);

            ResourcesSettingsData.AddNewResourceElement(eventArgs.Main_Resource_ID, eventArgs.ResouceTypeName, elem );
            iBUtility.ToXml(ResourcesSettingsData, resourceXMLFilePath, false);



                this.Init(resourceXMLFilePath);

           
        }


        // Works every time when node's data are changed
        private void MyTreeManager_SaveTreeData(object sender, EventArgs e)
        {
            // Save XML file
            SaveDataEventArgs e2 = (SaveDataEventArgs)e;


            iBUtility.ToXml(ResourcesSettingsData , e2.FilePath, false);

        }

        // Works every time then items are added to the tree
        private void myTreeManager_TreeChanged(object sender, EventArgs e)
        {
            this.Init(resourceXMLFilePath);

        }


        /// <summary>
        /// Create custom property collection from given resource main definition instatnce
        /// the rsMainDef argument represent specfic section of single resource declared in the resources.xml file
        /// this function translate the data structure to property collection that shows in the resource settings window        
        /// </summary>
        /// <param name="rsMainDef"></param>
        /// <returns></returns>
        private object CreateResourcePropertiesNew(iBResourceMainDef rsMainDef)
        {
           
            //Create a property collection for the primary resource details (name, description, etc...)
            CustomPropertyCollection collectionProperty = new CustomPropertyCollection(rsMainDef.ParentElement.Main_Resource_ID,
                rsMainDef.ParentElement.Main_Resource_Name, rsMainDef.Resource_Type_ID, rsMainDef.Resource_Type_Name,
                rsMainDef.Resource_Type_Description, rsMainDef.Resource_Type_Blob);

            //Get definitions for selected resource type
            RS_DefinitonElement elem = this.ResourcesDefinitionData.GetRSDefElementById(rsMainDef.ParentElement.Main_Resource_ID);

            //Iterate definitions for given specfic resource type and create appropriate property UI
            iBResourceProperty currentRsProp;

            // Properties are created in the order of the type definition, not in the order stored
            // in the instance. Each definition ID is looked up in the instance, and the result
            // goes to CreatePropertyNew.
            foreach (RS_Property_Definition prpDefElement in elem.PropertiesDefinitionCollection)
            {
               currentRsProp=rsMainDef.GetPropertyByID(prpDefElement.ID);

                collectionProperty.Add(CreatePropertyNew(currentRsProp, prpDefElement,collectionProperty ));

            }
            

            //Create helper properties 

            iBCustomProperty helper;
            foreach (RS_Help rsHelp in elem.HelpersCollection)
            {
                // Helpers with an empty name are skipped. Each remaining one becomes a property
                // named "H_" plus its HelpID in the Helpers category. Its Tag holds the component
                // and public method names joined by '%', which CustomEventItem_OnClick splits
                // again.
                if (rsHelp.HelpName != "")
                {                     
                        helper = new iBCustomProperty("H_" + rsHelp.HelpID, rsHelp.HelpName, typeof(string), false, "Helpers", "", true, collectionProperty);
                        helper.Tag = rsHelp.CompName + "%" + rsHelp.PublicName;
                        helper.Value = "";
                        helper.IsHelper = true;
                        helper.OnClick += new iBolt.RcToolWindow.CustomUIEditors.UICustomEventEditor.OnClick(CustomEventItem_OnClick);
                        collectionProperty.Add(helper);                   

                }
            }
           

     
            // This collection-level handler deals with edits to the instance's own name and
            // description. The handlers attached in CreatePropertyNew deal with the individual
            // property values.
            collectionProperty.PropertyChanged += new PropertyChangedEventHandlerExt(CustomPropertyCollection_PropertyChanged);

            return collectionProperty;
        }


        void CustomPropertyCollection_PropertyChanged(object sender, MyPropertyChangedEventArgs e)
        {
            CustomPropertyCollection cpc=(CustomPropertyCollection)sender;

            string MainResourceID= cpc.Main_RC_ID;
            string RcTypeID = cpc.Resource_Type_ID;

        
             SaveResourceNameOrDescription(MainResourceID, RcTypeID, e.PropertyName, e.NewValue);

        }

        /// <summary>
        /// The sender is the descriptor that UICustomEventEditor passes in. When all mandatory
        /// values are filled, the Tag "Comp%Check" is split into a type name "Comp" and a method
        /// name "Check". An instance of "Comp" is created from the assembly next to the calling
        /// assembly, and "Check" is invoked with the collection's name/value dictionary. The
        /// method's result becomes the helper's displayed value. A missing mandatory value or an
        /// unknown type gives "Failed".
        /// </summary>
        object CustomEventItem_OnClick(object sender, EventArgs e)
        {
            iBCustomProperty prp = (iBCustomProperty)((iBCustomProperty.CustomPropertyDescriptor)sender).CustomProperty;

            if (CheckMandatoryProperties(prp.ParentCollection))
            {
                string dllpath = System.Reflection.Assembly.GetCallingAssembly().Location;
                // This keeps only the folder part of the assembly path, cutting at the last
                // backslash.
                dllpath = dllpath.Substring(0, dllpath.LastIndexOf("\\"));
                string[] TagData = (prp.Tag as string).Split('%');
                Assembly a = iBUtility.LoadAssembly(dllpath + "\\JCValidation.dll");
                object ConnectionProps = a.CreateInstance(TagData[0]);
                if (ConnectionProps != null)
                {
                    var parameters = prp.ParentCollection.GetNameValueDictionary();
                    object o = ConnectionProps.GetType().GetMethod(TagData[1]).Invoke(ConnectionProps, new object[] { parameters });
                    return o;
                }
                else
                {
                    return "Failed";
                }
            }
            else
            {
                iBMessageBox.ErrorMessage("One of the requered connection details is missing" + "\r\n" + "Can't validate connection to the reqested component");
                return "Failed";
            }
        }

        /// <summary>
        /// The scan returns false at the first mandatory property whose value is empty or null. An
        /// empty collection, or one with no mandatory properties, returns true.
        /// </summary>
        bool CheckMandatoryProperties(CustomPropertyCollection cpc)
        {
            IEnumerator propertyEnumerator = cpc.GetEnumerator();
            while (propertyEnumerator.MoveNext())
            {
                iBCustomProperty prp = propertyEnumerator.Current as iBCustomProperty;
                if (prp.IsMandatory)
                {
                    if (prp.Value == "" || prp.Value == null)
                        return false;
                }

            }
            return true;

        }
        /// <summary>
        /// Create special UI property from RS_Property_Definition
        /// </summary>
        /// <param name="rsProperty"></param>
        /// <param name="prpDefElement"></param>
        /// <returns></returns>
        public iBCustomProperty CreatePropertyNew(iBResourceProperty rsProperty, RS_Property_Definition prpDefElement, CustomPropertyCollection cpc)
        {
            //get values from prpDefElement (RS_Property_Definition) to create specific UI item
            string pid = prpDefElement.ID, mTitle, mToolTip, mPropType, mSelectionType, mEncrypted, mLogicalNameSupport, isMandatory;
            object mDefaultValue;
            bool mIsReadOnly;
          

            Type mType = null;

            string dependentParameterID;
            object dependentParameterValue;
          
            pid = prpDefElement.ID;
            mPropType = prpDefElement.Type;
            mTitle = prpDefElement.Name;
            mToolTip = prpDefElement.TooltipDescription;
            mSelectionType = prpDefElement.ValueSelectionType;
            // Null definition fields fall back to "0", or to "" for the dependent values, so the
            // comparisons below treat a missing attribute as off.
            mEncrypted = (prpDefElement.encrypted == null ? "0" : prpDefElement.encrypted);
            mDefaultValue = prpDefElement.DefaultValue;
            dependentParameterID = (prpDefElement.DependentParameterID == null) ? "0" : prpDefElement.DependentParameterID;
            dependentParameterValue = (prpDefElement.DependentParameterValues == null) ? "" : prpDefElement.DependentParameterValues;
            isMandatory = (prpDefElement.Mandatory == null) ? "0" : prpDefElement.Mandatory;
            // Any ReadOnly value other than "0", including null, makes the property read-only.
            mIsReadOnly = (prpDefElement.ReadOnly == "0" ? false : true);
            mLogicalNameSupport = (prpDefElement.LogicalNameSupport == null) ? "0" : prpDefElement.LogicalNameSupport;
            // The type codes map N to int, A to string, L to bool and B to byte. Any other code
            // leaves mType null.
            switch (mPropType)
            {
                case "N": mType = typeof(int); break;
                case "A": mType = typeof(string); break;
                case "L": mType = typeof(bool); break;
                case "B": mType = typeof(byte); break;
            }
           
            object currRsProp = null;
             // An empty stored value is treated the same as a missing one, so currRsProp is null
             // unless there is real text.
             if (rsProperty.ExpressionValue != null && rsProperty.ExpressionValue != string.Empty)
             {
                 currRsProp = rsProperty.ExpressionValue;
             }

            //Create UI item
            iBCustomProperty currentUIItem = new iBCustomProperty(pid, mTitle, mType, false, "General", mToolTip,true, cpc);

            // Only int and string properties get a default when nothing is stored: "0" for int and
            // an empty string for string. Bool and byte properties are left without a value.
            if (currRsProp == null)
            {
                if (currentUIItem.Type.Equals(typeof(int)))
                {
                    currentUIItem.Value = "0";
                }
                else if (currentUIItem.Type.Equals(typeof(string)))
                {
                    currentUIItem.Value = String.Empty;
                }
            }
            else
            {
                if (((string)currRsProp) == string.Empty)
                {
                         if (currentUIItem.Type.Equals(typeof(int)))
                        {
                            currentUIItem.Value = "0";
                        }
                        else if (currentUIItem.Type.Equals(typeof(string)))
                        {
                            currentUIItem.Value = String.Empty;
                        }
                                                
                }
                else
                {     
                    currentUIItem.Value = currRsProp;
                }
        
            }

            // A combo property lists CustomListItem entries pairing display text with item code.
            // Its value is the display text of the stored code. ItemList and DisplayList are
            // paired by position. For example, ItemList "T,F" with DisplayList "True,False" and a
            // stored "F" gives Value "False". A stored code not in ItemList, or a repeated code,
            // throws.
            if (mSelectionType == "Combo")
            {
                string[] arrItems = prpDefElement.ItemList.Split(',');
                string[] arrList = prpDefElement.DisplayList.Split(',');
                Dictionary<string, string> combotXT = new Dictionary<string, string>();
                List<CustomListItem> listItems = new List<CustomListItem>();

                //For every possible value for active element, create combobox items
                for (int i = 0; i < arrItems.Length; i++)
                {
                    listItems.Add(new CustomListItem(arrList[i], arrItems[i]));
                    combotXT.Add(arrItems[i], arrList[i]);
                }

                currentUIItem.DisplayMember = "Text";
                currentUIItem.ValueMember = "Value";
                currentUIItem.Datasource = listItems;

                //If resource instances valued already exist - read data from config and set value accordingly
                if (currRsProp != null && ((string)currRsProp) != String.Empty)
                {
                    currentUIItem.Value = combotXT[currRsProp.ToString()];
                }

                //If no value is defined for current resource type instance property and up to the defautl value does not exist - 
                // set the combo box value to the defaulteValue
                if (currRsProp == null && mDefaultValue != null && (string)mDefaultValue != String.Empty)
                {
                    currentUIItem.Value = combotXT[mDefaultValue.ToString()];
                    currentUIItem.SelectedValue = mDefaultValue;
                }
                 

            }
            else if (mSelectionType == "FD")
            {
                currentUIItem.UseFileNameEditor = true;
            }

            if (mEncrypted == "1")
            {
                currentUIItem.IsPassword = true;
            }

            // A logical-name property uses the INI file's logical names as its list.
            // UIListboxEditor then returns the selected value instead of the text.
            if (mLogicalNameSupport == "1")
            {
                currentUIItem.IsLogical = true;
                currentUIItem.DisplayMember = "Text";
                currentUIItem.ValueMember="Value";
                currentUIItem.Datasource=iBUtility.GetLogNamesFromINI(iBConstants.iBoltMagicINI);
            }

            //If this property should be set according to other defined property - 
            //create UI elements that would contain in-thye-future needed dependent property and dependent property value
            if (dependentParameterID != "0")
            {
                currentUIItem.IsDependent = true;
                currentUIItem.DependentParameterID = dependentParameterID;
                currentUIItem.DependentParameterValue = dependentParameterValue;
            }

            currentUIItem.IsReadOnly = mIsReadOnly;
            currentUIItem.IsMandatory = (isMandatory == "0" ? false : true);

           
            // Each value edit is written straight to the settings XML through
            // SaveResourcePropertyValue.
            currentUIItem.PropertyChanged += new PropertyChangedEventHandlerExt(nodeProperties_PropertyChanged);
          

            return currentUIItem;
        }

        private void nodeProperties_PropertyChanged(object sender, MyPropertyChangedEventArgs e)
        {

            // Update Resource XML with the new data
            // Need to trigger that to update the appropriate node inside the tree node
            // Need to pass RCID, RCTypeID, PropertyName and new value
          
            iBCustomProperty prop = (iBCustomProperty)sender;
           
            string MainRcTypeID = prop.ParentCollection.Main_RC_ID;
            string RcTypeID = prop.ParentCollection.Resource_Type_ID;

            SaveResourcePropertyValue(MainRcTypeID, RcTypeID, e.PropertyName, e.NewValue);
           
            
        }

       

        /// <summary>
        /// The value is located by walking from the category (by main resource ID) to the instance
        /// (by type ID) to the property (by the name from the change event). Its ExpressionValue is
        /// overwritten and the whole settings file is saved.
        /// </summary>
        private void SaveResourcePropertyValue(string main_rcTypeId, string rcId, string propName, string NewValue)
        {

            //need to save the change into this file
            this.ResourcesSettingsData.GetResourceByID(main_rcTypeId)[rcId][propName].ExpressionValue = NewValue;

            iBUtility.ToXml(ResourcesSettingsData , resourceXMLFilePath, false);
        }

        private void SaveResourceNameOrDescription(string main_rcTypeId, string rcId, string propName, string NewValue)
        {

            


            // When an instance is renamed and it was the category's default resource, the default
            // is moved to the new name first. This keeps the default pointing at an existing
            // instance.
            if (propName == "Resource_Type_Name")
            {
                var res = ResourcesSettingsData.GetResourceByID(main_rcTypeId);
                if (Equals(res.DefaultResource, res[rcId].Resource_Type_Name))
                {
                    res.DefaultResource = NewValue;
                }
                res[rcId].Resource_Type_Name=NewValue;
            }
            else if (propName == "Resource_Type_Description")
            {
                ResourcesSettingsData.GetResourceByID(main_rcTypeId)[rcId].Resource_Type_Description = NewValue;
            }




            //need to save the change into this file
            iBUtility.ToXml(ResourcesSettingsData, resourceXMLFilePath, false);



        }




        #region IOleCommandTarget Members

        /// <summary>
        /// Every command is reported as unsupported, so this window handles none of them itself.
        /// </summary>
        int IOleCommandTarget.Exec(ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
        }

        int IOleCommandTarget.QueryStatus(ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
        {
            return (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
        }

        #endregion
    }
}
