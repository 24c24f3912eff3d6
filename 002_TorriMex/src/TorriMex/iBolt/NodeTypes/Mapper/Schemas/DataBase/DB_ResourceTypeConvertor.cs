/*
 * Supplies the dropdown of resource type names for a schema property. The list is rebuilt on every
 * request by reading the project's resource settings XML and taking each definition under resource
 * ID "10000". Both overrides return true, so only values from this list can be chosen.
 */
using TorriMex.iBolt.MapperNS.Schemas;
using TorriMex.iBolt.MapperNS.Schemas.FieldNS;
using TorriMex.iBolt.MapperNS;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Resources;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Data.SqlTypes;
using TorriMex.iBolt.MapperNS.Schemas.DataBaseNS;
using TorriMex.iBolt.RcToolWindow;
using TorriMex.iBolt.Utility;

namespace TorriMex.iBolt.NodeTypes.Mapper.Schemas.DataBase
{
    public class DB_ResourceTypeConvertor : StringConverter
    {
        private string[] _comboboxValue;

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // context.Instance must be a Schema that has a mapper parent; otherwise the cast or
            // the member chain throws.
            Schema schema = ((Schema)context.Instance);
            CommonDataProvider data = schema.MapperParent.MapperData.CommonData;
            _comboboxValue = CreateResourcesList(data);
            return new TypeConverter.StandardValuesCollection(_comboboxValue);
        }
        private string[] CreateResourcesList(object obj)
        {
            CommonDataProvider provider = (CommonDataProvider)obj;
            List<string> theCollection = new List<string>();
            if (provider != null)
            {
                // The resource file is read again on each call, so edits to it show up the next
                // time the list opens.
                iBResourceSettings resSettings = iBUtility.FromXml<iBResourceSettings>(provider.ProjectNode.ResourceFilePath, false);
                ResourceElement resConnectionXMLElenment = resSettings.GetResourceByID("10000");

                if (resConnectionXMLElenment != null)
                {
                    // The empty first entry lets the user clear the choice. When resource "10000"
                    // is missing, the list is returned completely empty, without that entry.
                    theCollection.Add("");
                    foreach (iBResourceMainDef resConnectionMainElenment in resConnectionXMLElenment.ResourceDefinitionList)
                    {
                        theCollection.Add(resConnectionMainElenment.Resource_Type_Name);
                    }
                }
            }


            return theCollection.ToArray();
        }
    }
}
