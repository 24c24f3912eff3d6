/*
 * Holds the settings of an SNMP step and serializes them as SNMP: an Alpha message expression, a
 * priority string and a numeric return code expression. The expression getters create missing
 * expressions on first read with a fixed direction and type, and turn a null value into an empty
 * string. Build resolves the message and the return code against a data provider, and
 * iBPriorityComboList supplies the priority choices.
 */
using System.Xml;
using System.Xml.Serialization;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Utils;
using TorriMex.iBolt.ScreenBuilder;
using TorriMex.iBolt.Picklist;
using TorriMex.iBolt.Utility;
using TorriMex.iBolt.Interfaces;
using TorriMex.iBolt.DataProviders;
using System;

namespace TorriMex.iBolt.Services
{
    [iBScreenTitle("SNMPConfiguration")]
    [XmlRoot("SNMP")]
    public class iBSNMPService : iBBaseData, IBuildable
    {
        private iBExpression msgExp;

        private string priority;

		private iBExpression returnCodeExp;

        private string variableName;

        public iBSNMPService()
        {
        }

        /// <summary>
        /// Screen position 1; the message is an Alpha input expression entered through the
        /// expression assistor.
        /// </summary>
        [iBScreenBuilderExpression(MagicType.Alpha, Direction.Input)]
        [iBScreenBuilder(1, ControlType.ExpressionAssistor)]
        [XmlElement("MSGExp")]
        public iBExpression Message
        {
            get
            {
                if (this.msgExp == null)
                {
                    msgExp = new iBExpression();
                    msgExp.Direction = "I";
                    msgExp.ExpectedType = MagicType.Alpha;
                }

                if (this.msgExp.ExpressionVal == null)
                    msgExp.ExpressionVal = string.Empty;

                return this.msgExp;
            }
            set
            {
                this.msgExp = value;
                OnPropertyChanged("Message");
            }
        }
        
        /// <summary>
        /// Holds the SelectedValue of the chosen combo entry, so High is stored as "1", Medium as
        /// "2" and Low as "3".
        /// </summary>
        [iBScreenBuilderCombo(typeof(iBPriorityComboList))]
        [iBScreenBuilder(2, ControlType.ComboBox)]
        public string Priority
        {
            get
            {
                return this.priority;
            }
            set
            {
                this.priority = value;
                OnPropertyChanged("Priority");
            }
        }

        /// <summary>
        /// Not serialized and has no screen builder attribute, so it lives only in memory.
        /// </summary>
        [XmlIgnore()]
        public string VariableName
        {
            get
            {return variableName;}
            set
            {   variableName=value;}
        }        

        /// <summary>
        /// Picked from all Numeric variables; since no XmlElement name is given, XmlSerializer
        /// writes it under the property name ReturnCodeExp.
        /// </summary>
        [iBScreenBuilderPickList(typeof(iBPicklistGeneric), typeof(VariableListDataProvider), PickListFilter.ALLVariables, MagicType.Numeric)]
        [iBScreenBuilder(3, ControlType.PickList)]
        public iBExpression ReturnCodeExp
        {
            get
            {
                if (this.returnCodeExp == null)
                {
                    returnCodeExp = new iBExpression();
                    // Direction "O" marks this as an output, where the step's return code is
                    // written, unlike the input message.
                    returnCodeExp.Direction = "O";
                    returnCodeExp.ExpectedType = MagicType.Numeric;
                }

                if (this.returnCodeExp.ExpressionVal == null)
                    returnCodeExp.ExpressionVal = string.Empty;

                return this.returnCodeExp;
            }
            set
            {
                this.returnCodeExp = value;
                OnPropertyChanged("ReturnCode");
            }
        }
       
        #region IBuildable Members

        public override bool BuildObj(CommonDataProvider dataProvider)
        {
            return this.Build(dataProvider);
        }

        /// <summary>
        /// Message is resolved before ReturnCodeExp; an exception in either one stops Build and
        /// returns false.
        /// </summary>
        public bool Build(CommonDataProvider dataProvider)
        {
            bool rVal = true;

            try
            {                
                Message.setRuntimeExpression(dataProvider);

                ReturnCodeExp.setRuntimeExpression(dataProvider);
            }
            catch (Exception)
            {
                return false;
            }

            return rVal;
        }

        #endregion       
    }

    /// <summary>
    /// Fixed priority choices, each shown by name and stored by its numeric string.
    /// </summary>
    class iBPriorityComboList : System.Collections.Generic.List<Utility.iBCombo>, IiBListCombo
    {
        public iBPriorityComboList()
        {
            this.Add(new Utility.iBCombo { DisplayValue = "High", SelectedValue = "1" });
            this.Add(new Utility.iBCombo { DisplayValue = "Medium", SelectedValue = "2" });
            this.Add(new Utility.iBCombo { DisplayValue = "Low", SelectedValue = "3" });
        }
        #region IiBListCombo Members

        public object getComboList()
        {
            // Returns a new list on each call, so a caller that changes it does not affect other
            // screens.
            iBPriorityComboList comboList = new iBPriorityComboList();
            return comboList;
        }

        #endregion
    }
}
