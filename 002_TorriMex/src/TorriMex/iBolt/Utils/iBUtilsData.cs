/*
 * Describes one node of the search result tree: where a match was found, its property path,
 * control, label and value. Nodes nest through TextSearchList, so leaves are matched properties
 * and inner nodes are list entries that contained matches.
 */
using System;
using System.Collections.Generic;
namespace TorriMex.iBolt.Utils
{

    /// <summary>
    /// To hold the property details of the object
    /// </summary>
    public class iBUtilsData
    {
        string controlName;
        string dataPropertyName;
        string labelName;
        object dataValue;
        Type guiClassType;
        int rowID;

        /// <summary>
        /// Child nodes; stays null on a leaf, which iBUtilsView uses to offer the Move To menu only
        /// on leaves.
        /// </summary>
        public List<iBUtilsData> TextSearchList
        {
            get { return textSearchList; }
            set { textSearchList = value; }
            
        }
        List<iBUtilsData> textSearchList;
        
       

        /// <summary>
        /// Position in the enclosing list, passed down to nested matches; 0 when not inside any
        /// list.
        /// </summary>
        public int RowID
        {
          get { return rowID; }
          set { rowID = value; }
        }
        public object DataValue 
        {
            get { return dataValue; }
            set { dataValue = value; }
        }
        public string DataPropertyName 
        {
            get { return dataPropertyName; }
            set { dataPropertyName = value; }
           }
        public string LabelName    
        {
            get { return labelName; }
            set { labelName = value; }
        }
        public Type GUIClassType 
        {
            get { return guiClassType; }
            set { guiClassType = value; }
        }
        public string ControlName 
        {
            get { return controlName; }
             set { controlName = value; }
        }
      
    }
}
