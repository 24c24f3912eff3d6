/*
 * Holds combo-box items and per-action settings for flow-data rows. Each iBCombo pairs an integer
 * value with display text. An iBActionData groups an action id, the list of target-type items
 * offered for that action, and two read-only flags for the update and condition expressions.
 */
using System;
using System.Collections.Generic;

namespace TorriMex.iBolt.Services
{
    public class iBCombo
    {
        private int    itemvalue;
        private String displayvalue;
        
        public int Itemvalue
        {
            get { return itemvalue; }
            set { itemvalue = value; }
        }

        public String Displayvalue
        {
            get { return displayvalue; }
            set { displayvalue = value; }
        }

        public iBCombo(int itemvalue, String displayvalue)
        {
            Itemvalue = itemvalue; 
            Displayvalue = displayvalue;
        }
        
    }

    public class iBActionData
    {
        private int _ActionID;
        /// <summary>
        /// Row cells get this list by looking up the row's Action in
        /// iBFlowDataService.ActionDataDictionary, then show Displayvalue and select by Itemvalue.
        /// </summary>
        private List<iBCombo> _TypeCombo;
        private bool _UpdateExpnReadOnly;
        private bool _ConditionExpnReadOnly;

        public int ActionID{
            get { return _ActionID; }
            set { _ActionID = value; }
        }

        public List<iBCombo> TypeCombo{
            get { return _TypeCombo; }
            set { _TypeCombo = value; }
        }

        public bool UpdateExpnReadOnly
        {
            get { return _UpdateExpnReadOnly; }
            set { _UpdateExpnReadOnly = value; }
        }

        public bool ConditionExpnReadOnly
        {
            get { return _ConditionExpnReadOnly; }
            set { _ConditionExpnReadOnly = value; }
        }
    }
}
