/*
 * Property-grid editor that lets a flow node property be chosen from a pick list. EditValue reads
 * the property's iBScreenBuilderPickListAttribute, creates the list data provider class it names,
 * loads that provider's items, columns and title into a generic picker, preselects the current
 * value and shows the picker. The chosen item's name becomes the new value, and flow lists wrap it
 * in a reference form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.CodeDom;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.DataProviders;
using TorriMex.iBolt.Interfaces;
using TorriMex.iBolt.Repositories;
using TorriMex.iBolt.ScreenBuilder;
using TorriMex.iBolt.NodeTypes.Flow;

namespace TorriMex.iBolt.Picklist
{
    class UIPickListEditor : UITypeEditor
    {
        // Overriding Methods
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the property grid show a button that calls EditValue.
            return UITypeEditorEditStyle.Modal;                
          
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IiBPickListProperties picker = null;
            //Get parameters from iBScreenBuilderPickListAttribute
            iBScreenBuilderPickListAttribute iBpickListAttribute = (iBScreenBuilderPickListAttribute)context.PropertyDescriptor.Attributes[typeof(iBScreenBuilderPickListAttribute)];
            
            //Get Picklist instance from attribute - or create defult
            Type picklistClass = iBpickListAttribute.PickListClass;
            PickListFilter flag = iBpickListAttribute.Filters;
            MagicType returnType = iBpickListAttribute.ReturnDataType;
            // The edited object must be an iBFlowNodeProperties, since its DataProvider feeds the
            // list; any other instance type makes this cast throw.
            iBFlowNodeProperties flowNode = (iBFlowNodeProperties)context.Instance;
                 
            //For Variable list - maybe its boolean
            object typedDP = value;

            // With no pick list class, no list is shown and the value comes back unchanged.
            if (picklistClass != null)
            {                               
                // The class is found by full name in the executing assembly and built with its
                // parameterless constructor.
                ListDataProvider listDP = (ListDataProvider)Assembly.GetExecutingAssembly().CreateInstance(picklistClass.FullName);
                listDP.dataProvider = flowNode.DataProvider;

                // This is an exact type match, so subclasses of VariableListDataProvider do not
                // get the filters and expected type.
                if (listDP.GetType() == typeof(VariableListDataProvider))
                {
                    ((VariableListDataProvider)listDP).Filters = flag;
                    ((VariableListDataProvider)listDP).ExpectedDataType = returnType;
                }
                //Get list, pick list columnss, title
                List<RepositoryBaseItem> pickListParameters = listDP.GetList();
                List<PickListColumnDefinition> pickListColumns = listDP.GetPickListColumns();
                String pickListTitle = listDP.GetPickListTitle();

                //Get var by name
                typedDP = listDP.GetItem((string)value);

                //Get the picker itself
                picker = new iBPicklistGeneric();
                               

                //Set picker attributes
                picker.SetData(pickListParameters, pickListColumns, pickListTitle);
                
                // Preselects only when the current value, taken as a name, matched an item.
                if (typedDP != null)
                {
                    picker.SelectedObject = typedDP;
                }

                //Show PickList
                picker.ShowPickList();
                
                // Cancel or an empty selection leaves value as it came in.
                if (picker.btnPressed == ButtonPressed.Select && picker.SelectedObject != null)
                {
                    string retVal = ((RepositoryBaseItem)picker.SelectedObject).Name;
                    //For flow - set String
                    if (listDP.GetType() == typeof(FlowListDataProvider))
                    {
                        // For example, a selected flow named Main gives "W.?Main?".
                        value = "W.?"+retVal+"?";
                    }
                    else
                    {
                        value = retVal;
                    }
                }
            }            
            return value;
        }
    }
}
