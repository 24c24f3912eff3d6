using System;
using System.Collections.Generic;
using System.Xml.Linq;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.ScreenBuilder;
using TorriMex.iBolt.Utility;

namespace TorriMex.iBolt.RcToolWindow
{
    /// <summary>
    /// Data for the new-resource dialog: the ordering numbers give the type combo first and the
    /// name text box second.
    /// </summary>
    [iBScreenTitle("NewResource")]
    internal class iBNewResourceData : iBBaseData
    {
        /// <summary>
        /// <para>Selected Resource's Type ID</para>
        /// </summary>
        private string resourceTypeID;

        /// <summary>
        /// <para>Selected Resource's Name</para>
        /// </summary>
        private string resourceName;

        /// <summary>
        /// <para>the Last Index in Use</para>
        /// </summary>
        private string nextIndex;

        /// <summary>
        /// <para>Select Resource's Type ID</para>
        /// </summary>
        [iBScreenBuilderCombo(typeof(iBResourcePropertiesComboList))]
        [iBScreenBuilder(1, ControlType.ComboBox)]
        public string ResourceTypeID
        {
            get { return resourceTypeID; }
            set { resourceTypeID = value; }
        }

        /// <summary>
        /// <para>Selected Resource's Name</para>
        /// </summary>
        [iBScreenBuilder(2, ControlType.TextBox)]
        public string ResourceName
        {
            get { return resourceName; }
            set { resourceName = value; }
        }

        /// <summary>
        /// <para>The Constructor when Parsing the File</para>
        /// </summary>
        public iBNewResourceData(string rsIndex)
        {
            // Stored only; nothing in this class reads it.
            nextIndex = rsIndex;
        }
    }

    /// <summary>
    /// <para>iBResourcePropertiesComboList class has implement IiBListCombo to get the SubResource IDs and Names and fill the 
    /// appropriate combo and dialog</para>
    /// </summary>
    internal class iBResourcePropertiesComboList : List<iBCombo>, IiBListCombo
    {
        /// <summary>
        /// <para>Static _resourceIDNameObject to cache resource_types.xml</para>
        /// </summary>
        private static iBResourcePropertiesComboList _resourceIDNameObject;

        /// <summary>
        /// <para>Get the Resource TYpe Name baseded by ID</para>
        /// </summary>
        public static string getResourceNameByID(string resTypeID)
        {
            // Throws NullReferenceException if getComboList has not yet run successfully, because
            // the static cache is only filled there.
            foreach (iBCombo combo in _resourceIDNameObject)
            {
                if ((string)combo.SelectedValue == resTypeID)
                {
                    return combo.DisplayValue;
                }
            }
            // Null means the ID is not listed in resource_types.xml.
            return null;
        }
        /// <summary>
        /// <para>return list of resource IDs and Names</para>
        /// </summary>
        public object getComboList()
        {
            iBResourcePropertiesComboList tmpList = new iBResourcePropertiesComboList();

            XElement xmlDoc;
            try
            {
                // The file is reloaded on every call, and the last successful load replaces the
                // static cache.
                xmlDoc = XElement.Load(iBConstants.iBoltRootPath + "\\resource_types.xml");
            }
            catch (Exception ex)
            {
                Utility.iBMessageBox.ErrorMessage("Failed to find\\load resource_types.xml\r\n" + ex.Message);
                // On failure, the previous cache, if any, is left in place.
                return null;
            }

            foreach (XElement el in xmlDoc.Descendants("Resource_Settings_D_Element"))
            {
                // Element(...).Value throws if an entry lacks RS_Type_Name or RS_Type_ID.
                string type = el.Element("RS_Type_Name").Value;
                string id = el.Element("RS_Type_ID").Value;
                tmpList.Add(new Utility.iBCombo { DisplayValue = type, SelectedValue = id });
            }
            _resourceIDNameObject = tmpList;
            return tmpList;
        }
    }
}
