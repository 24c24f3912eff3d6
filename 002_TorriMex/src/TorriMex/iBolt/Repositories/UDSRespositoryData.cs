/*
 * Holds the UDS repository, serialized as repeated UDS elements under UDSRepository, and creates
 * new structures and their fields. CreateDefaultField derives the next name, ID and order from the
 * fields already in the given item. Build builds every structure and stops at the first one that
 * fails.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;

using TorriMex.iBolt.Interfaces;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Utility;
using TorriMex.iBolt.Resources;
using System.Text.RegularExpressions;

namespace TorriMex.iBolt.Repositories
{
    [Serializable]
    [XmlRoot("UDSRepository")]
    public class UDSRespositoryData: RepositoryData, IBuildable
    {
        /// <summary>
        /// Prefix for generated field names; CreateDefaultField matches existing names against it
        /// and builds new names from it.
        /// </summary>
        string defaultFieldName = "Field";

        [XmlIgnore] public override RepositoryType RepositoryType { get { return RepositoryType.UDS; } }
     
        [XmlElement("UDS")]
        public List<RepositoryBaseItem> RepositoryList { get { return this.BaseRepositoryList; } set { this.BaseRepositoryList = value; } }

        [XmlIgnore]
        public override string DefaultItemName { get { return "U." + iBResource.UDSItemDefaultName; } }

        public override RepositoryBaseItem CreateNewItem()
        {
            UDSRepositoryItem newOne = new UDSRepositoryItem();
            newOne = (UDSRepositoryItem) UpdateDefaultProperties(newOne);
            return newOne;
        }

        public UDSRepositoryField CreateDefaultField(UDSRepositoryItem item) 
        {
            int max = 0, maxOrder = 0, maxFieldName = 0;

            UDSRepositoryField newField = new UDSRepositoryField();

            if (item.UDSFieldList != null && item.UDSFieldList.Count > 0)                     
            {
                //The search expression is "Field" and then followed by digits only.
                string searchExpression = string.Format("^{0}[0-9]+$", this.defaultFieldName);
                Regex regex = new Regex(searchExpression);
                // Sorting by length before text puts numeric suffixes in numeric order, Field2
                // before Field10 rather than after it, so Last() yields the highest number.
                IEnumerable<string> result = from field in item.UDSFieldList
                                             where regex.IsMatch(field.Name)
                                             orderby field.Name.Length, field.Name
                                             select field.Name;

                // When fields exist but none is named "Field" plus digits, the new field is
                // named "Field1".
                if (result != null && result.Count() > 0)
                {
                    string lastNumFieldName = result.Last();

                    //Trim the word "Field"
                    string strResult = lastNumFieldName.Substring(defaultFieldName.Length, lastNumFieldName.Length - defaultFieldName.Length);

                    // Example: Field10 minus the five-letter prefix leaves 10.
                    maxFieldName = int.Parse(strResult);
                }
                    
                // ID and Order come from the maxima over all fields, not only the numbered ones.
                // Example: Field2 (ID 3, Order 1), Field10 (ID 5, Order 2) and Name (ID 1, Order
                // 3) yield Field11 with ID 6 and Order 4.
                max = Convert.ToInt16(item.UDSFieldList.Max(a => a.ID));
                maxOrder = Convert.ToInt16(item.UDSFieldList.Max(a => a.Order));

                newField.Name = this.defaultFieldName + Convert.ToString(maxFieldName + 1);
                    
                newField.ID = max + 1;
                newField.Order = maxOrder + 1;
                newField.IsKey = false;
                newField.iBUDSType = CreateNewVariableDataType();
            }
            else
            {
                // An item with a null or empty field list gets Field1 with ID 1 and Order 1.
                newField.Name = this.defaultFieldName + "1";
                newField.ID = 1;
                newField.Order = 1;
                newField.IsKey = false;
                newField.iBUDSType = CreateNewVariableDataType();
            }                       

            return newField;
        }

        public bool Build(CommonDataProvider dataProvider)
        {
            try
            {
                foreach (RepositoryBaseItem udsBaseItem in this.RepositoryList)
                {
                    // Stops at the first structure whose Build returns false; a non-UDS entry
                    // becomes null through the as cast, and the resulting exception is shown
                    // before false is returned.
                    if (!(udsBaseItem as UDSRepositoryItem).Build(dataProvider))
                        return false;
                }
            }
            catch (Exception ex)
            {
                iBMessageBox.ErrorMessage(ex.Message);
                return false;
            }

            return true;
        }
    }
}
