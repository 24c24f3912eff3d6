/*
 * A drop-down list editor for the property grid, working in two modes. When the edited object is a
 * CustomPropertyCollection, the list is filled from attributes on the property, or from logical
 * names read from an INI file. The chosen value is written back to the iBCustomProperty and
 * returned. For any other object, the object is treated as an iBStep, and the list holds resource
 * names for that step's definition ID. Picking one returns a new CustomPropertyCollection
 * describing that resource's properties. The ListBox and the last selected value live in fields
 * shared by EditValue and the SelectedIndexChanged handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using TorriMex.iBolt.Utility;

using TorriMex.iBolt.Classes;

namespace TorriMex.iBolt.RcToolWindow.CustomUIEditors
{
    public class UIListboxEditor : System.Drawing.Design.UITypeEditor
    {

        
        /// <summary>
        /// One ListBox belongs to each editor instance and is refilled on every edit instead of
        /// being recreated.
        /// </summary>
        private ListBox oList = new ListBox();

        private bool bIsDropDownResizable = false;      
        /// <summary>
        /// This holds the value picked in the drop-down. SelectedItem updates it, and EditValue
        /// reads it after the drop-down closes.
        /// </summary>
        private object oSelectedValue;        
        private IWindowsFormsEditorService oEditorService;

        [AttributeUsage(AttributeTargets.Property)]
        public class UIListboxDatasource : System.Attribute
        {
            private object oDataSource;

            /// <summary>
            /// The datasource is passed by ref, but only its current value is stored. Reassigning
            /// the caller's variable afterwards does not change what the attribute returns.
            /// </summary>
            public UIListboxDatasource(ref object Datasource)
            {
                oDataSource = Datasource;
            }

            public object Value
            {
                get { return oDataSource; }
            }
        }

        [AttributeUsage(AttributeTargets.Property)]
        public class UIListboxValueMember : System.Attribute
        {
            private string sValueMember;

            public UIListboxValueMember(string ValueMember)
            {
                sValueMember = ValueMember;
            }
            public string Value
            {
                get
                {
                    return sValueMember;
                }
                set
                {
                    sValueMember = value;
                }
            }

        }

        [AttributeUsage(AttributeTargets.Property)]
        public class UIListboxDisplayMember : System.Attribute
        {
            private string sDisplayMember;

            public UIListboxDisplayMember(string DisplayMember)
            {
                sDisplayMember = DisplayMember;
            }
            public string Value
            {
                get
                {
                    return sDisplayMember;
                }
                set
                {
                    sDisplayMember = value;
                }
            }
        }

        /// <summary>
        /// A marker attribute with no data. Its mere presence on a property makes the drop-down
        /// resizable.
        /// </summary>
        [AttributeUsage(AttributeTargets.Property)]
        public class UIListboxIsDropDownResizable : System.Attribute
        {
            public UIListboxIsDropDownResizable()
            {
            }
        }

        // UITypeEditor overrides

        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
        {
            if ((context != null) && (context.Instance != null))
            {
                // The selection list is resizable if the UIListBoxIsDropDownResizable
                // attribute is present for this property.
                UIListboxIsDropDownResizable ListIsResizable = (UIListboxIsDropDownResizable)context.PropertyDescriptor.Attributes[typeof(UIListboxIsDropDownResizable)];
                // Once set to true, the flag is never reset by this method. A later property
                // without the attribute, edited through the same instance, still reports a
                // resizable drop-down.
                if (ListIsResizable != null)
                {
                    bIsDropDownResizable = true;
                }

                return System.Drawing.Design.UITypeEditorEditStyle.DropDown;
            }
            else
            {
                return System.Drawing.Design.UITypeEditorEditStyle.None;
            }
        }

        public override Boolean IsDropDownResizable
        {
            get { return bIsDropDownResizable; }
        }

        [RefreshProperties(RefreshProperties.All)]
        public override System.Object EditValue(System.ComponentModel.ITypeDescriptorContext context, IServiceProvider provider, System.Object value)
        {

            if ((context == null) || (provider == null) || (context.Instance == null))
            {
                return base.EditValue(provider, value);
            }

            // The editor service is kept in a field so the SelectedItem handler can close the
            // drop-down when the user picks an entry.
            oEditorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            // The ListBox displaying a list user can choose from.
           
            if (context.Instance is CustomPropertyCollection)
            {
                iBCustomProperty.CustomPropertyDescriptor dsc = (iBCustomProperty.CustomPropertyDescriptor)context.PropertyDescriptor;
                iBCustomProperty obj = (iBCustomProperty)dsc.CustomProperty;
                if (oEditorService != null)
                {

                    UIListboxDatasource dsDatasource = (UIListboxDatasource)context.PropertyDescriptor.Attributes[typeof(UIListboxDatasource)];
                    UIListboxValueMember dsValue = (UIListboxValueMember)context.PropertyDescriptor.Attributes[typeof(UIListboxValueMember)];
                    UIListboxDisplayMember dsDisplay = (UIListboxDisplayMember)context.PropertyDescriptor.Attributes[typeof(UIListboxDisplayMember)];

                    oList.BorderStyle = BorderStyle.None;
                    oList.IntegralHeight = true;
                    // Logical properties ignore any datasource attribute and list the names read
                    // from the INI file. The incoming value is seeded as the selected value, so
                    // closing without a pick returns the original value.
                    if (obj.IsLogical)
                    {
                        oList.DataSource = iBUtility.GetLogNamesFromINI(iBConstants.iBoltMagicINI);
                        if (dsDisplay != null)
                        {
                            oList.DisplayMember = dsDisplay.Value;
                        }

                        if (dsValue != null)
                        {
                            oList.ValueMember = dsValue.Value;
                        }
                        oSelectedValue = value;
                    }
                    else
                    {
                        if (dsDatasource != null)
                        {
                            oList.DataSource = dsDatasource.Value;
                        }
                        if (dsDisplay != null)
                        {
                            oList.DisplayMember = dsDisplay.Value;
                        }

                        if (dsValue != null)
                        {
                            oList.ValueMember = dsValue.Value;
                        }
                    }

                    


                    if (value != null)
                    {
                        // A string value is matched through Text, which selects the item whose
                        // displayed text equals it. Any other value is matched by SelectedItem,
                        // which needs the same object to be in the list.
                        if (value.GetType().Name == "String")
                        {
                            oList.Text = value as string;
                        }
                        else
                        {
                            oList.SelectedItem = value;
                        }
                    }
                    oList.SelectedIndexChanged += new EventHandler(SelectedItem);
                    // DropDownControl blocks until the drop-down closes, either when SelectedItem
                    // closes it on a pick or when the user dismisses it. The code below therefore
                    // runs after the choice is made.
                    oEditorService.DropDownControl(oList);


                    // A write-back happens only when exactly one row is selected. Then the
                    // property records both the item and the value, and the displayed text becomes
                    // the return value for non-logical properties.
                    if (oList.SelectedIndices.Count == 1)
                    {
                        obj.SelectedItem = oList.SelectedItem;
                        obj.SelectedValue = oSelectedValue;
                        value = oList.Text;
                    }
                    oEditorService.CloseDropDown();
                }
                else
                {
                    return base.EditValue(provider, value);
                }
                
                // Logical properties return the selected value, meaning the ValueMember of the
                // chosen row. All other properties return the displayed text.
                if(obj.IsLogical)
                return oSelectedValue; 
                else
                return value;
            }
            else
            {

                oList.BorderStyle = BorderStyle.None;

                oList.SelectedIndexChanged += new EventHandler(SelectedItem);

                CreateResourcesList(context.Instance);
                oEditorService.DropDownControl(oList);                
                // The text of the chosen item is the resource name. An empty choice keeps the
                // current value.
                if (oList.SelectedIndex <= 0)
                {
                    return value;
                }
                value = GenerateResourcePropertiesList(context.Instance, oList.Text);

                return value;
               
            }
           


           
        }

        // Builds a dynamic list from a string array in the parent window
        private void CreateResourcesList(object obj)
        {

            // This cast throws if the instance is not an iBStep, so the null check below only
            // covers a null instance.
            iBStep dat = (iBStep)obj;



            if (dat != null)
            {


                // The resource settings are read fresh from the step's project resource file on
                // every edit.
                iBResourceSettings resourceTool = iBUtility.FromXml<iBResourceSettings>(dat.ProjectNode.ResourceFilePath, true);

                ResourceElement resElement =  resourceTool.GetResourceByID(dat.IFCDefinitionID.ToString());

                if (resElement != null)
                {
                    List<string> allResources = new List<string>();
                    // The leading empty entry gives the user a "no resource" choice, which
                    // EditValue treats as keeping the current value.
                    allResources.Add("");
                    CustomPropertyCollection cc = new CustomPropertyCollection();
                    foreach (iBResourceMainDef rcINfo in resElement.ResourceDefinitionList)
                    {
                        allResources.Add(rcINfo.Resource_Type_Name);
                    }

                    // If no resource element matches the step's definition ID, the list keeps
                    // whatever datasource it had before.
                    oList.DataSource = allResources;
                }
                
            }
            
        }

        /// <summary>
        /// This method builds a read-only-style view of one named resource. It returns null when
        /// the step's definition ID has no resource element or when no resource under it has the
        /// given name.
        /// </summary>
        object GenerateResourcePropertiesList(object obj, string resourceName)
        {
            iBStep dat = (iBStep)obj;
            iBResourceSettings resourceTool = iBUtility.FromXml<iBResourceSettings>(dat.ProjectNode.ResourceFilePath, true);
            ResourcesTypesDefinition definitionTool = iBUtility.FromXml<ResourcesTypesDefinition>(iBConstants.iBoltRootPath + "\\resource_types.xml", true);

         


            ResourceElement resElement =  resourceTool.GetResourceByID(dat.IFCDefinitionID.ToString());
            iBResourceMainDef rcInfo = resElement == null ? null : resElement.GetMainDefElementByRsName(resourceName);
            if (rcInfo == null)
            {
                return null;
            }

            // The property definitions come from the resource types file and are looked up by the
            // same definition ID. Each resource property ID must have a definition there.
            RS_DefinitonElement definitonInfo = definitionTool.GetRSDefElementById(dat.IFCDefinitionID.ToString());                  
                            

            CustomPropertyCollection rcCollection = new CustomPropertyCollection();

            rcCollection.Main_RC_ID = resElement.Main_Resource_ID;              
            rcCollection.Main_Resource_Name = rcInfo.Resource_Type_Name;
            RS_Property_Definition originalProp;

            foreach (iBResourceProperty currentRsProperty in rcInfo.ResourcePropertiesList)
            {
                originalProp = definitonInfo.GetProprtyDefinition(currentRsProperty.ID);
                // For combo properties, the stored value is an item code that is shown as its
                // display text. ItemList and DisplayList are paired by position, so DisplayList
                // needs at least as many comma-separated entries as ItemList. A repeated item
                // code, or a stored code missing from ItemList, makes the dictionary throw. For
                // example, ItemList "1,2" with DisplayList "Yes,No" and a stored value of "2"
                // shows "No".
                if (originalProp.ValueSelectionType == "Combo" && currentRsProperty.ExpressionValue != "")
                {
                    string[] ItemList = originalProp.ItemList.Split(',');
                    string[] DisplayList = originalProp.DisplayList.Split(',');
                    Dictionary<string, string> ListValues = new Dictionary<string, string>();
                    for (int i = 0; i < ItemList.Length; i++)
                    {
                        ListValues.Add(ItemList[i], DisplayList[i]);
                    }

                    rcCollection.Add( new iBCustomProperty(currentRsProperty.ID, currentRsProperty.Name, ListValues[currentRsProperty.ExpressionValue], true));
                }
                else if (originalProp.encrypted == "1")
                {
                    // Encrypted properties show a fixed mask instead of their stored value.
                    rcCollection.Add(new iBCustomProperty(currentRsProperty.ID, currentRsProperty.Name, "**********", true));                   
                }
                else
                {
                    rcCollection.Add(new iBCustomProperty(currentRsProperty.ID, currentRsProperty.Name, currentRsProperty.ExpressionValue, true));
                }               
                
            }
           
            return rcCollection;    
        }

        /// <summary>
        /// This handler runs on every selection change in the list. It records the row's
        /// ValueMember value when there is one, then closes the drop-down, so a single pick ends
        /// the edit.
        /// </summary>
        private void SelectedItem(Object sender, System.EventArgs e)
        {
            if (oEditorService != null)
            {
                if (oList.SelectedValue != null)
                {
                    oSelectedValue = oList.SelectedValue;
                }
                oEditorService.CloseDropDown();
            }
        }
    }

}
