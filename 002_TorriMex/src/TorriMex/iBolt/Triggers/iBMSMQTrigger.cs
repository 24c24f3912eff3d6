/*
 * Holds the settings of an MSMQ trigger as XML-serializable properties, and supplies two small
 * lists of choices for its string-valued settings. Each setter writes its backing field and then
 * calls the inherited OnPropertyChanged with the property name, so every assignment raises a
 * notification. TransactionQueueExp and ShareExp are plain strings whose combos are named by type
 * as iBTransactionQueueCombo and iBShareCombo; every other setting is an iBExpression. The three
 * picklist settings ask for BLOB context variables with an Output direction. The last two settings
 * form group 2 under the caption "Reconnection Policy".
 */
using System.Collections.Generic;
using TorriMex.iBolt.Utility;
using TorriMex.iBolt.ScreenBuilder;
using System.Xml.Serialization;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Picklist;
using TorriMex.iBolt.Repositories;

namespace TorriMex.iBolt.Triggers
{
    /// <summary>
    /// MSMQ Trigger Implementation
    /// </summary>
    [XmlRoot("MSMQ")]
    [iBScreenTitle("MSMQConfiguration")]
    public class iBMSMQTrigger : iBBaseData
    {

        #region MSMQ private fields

        private iBExpression _QueueNameExp;
        /// <summary>
        /// The setter takes any string. The combo only offers the codes "N" and "Y" from
        /// iBTransactionQueueCombo, but nothing here checks that the stored value is one of them.
        /// </summary>
        private string _TransactionQueueExp;
       
        /// <summary>
        /// Accepts any string, although iBShareCombo offers just "A" and "W". An unknown code
        /// survives serialization unchanged.
        /// </summary>
        private string _ShareExp;
        private iBExpression _MessageIdentifierExp;
       
        /// <summary>
        /// The field name is lower-case, but XmlSerializer names the element after the public
        /// property, KeepAliveIntervalExp, not after this field.
        /// </summary>
        private iBExpression _keepAliveIntervalExp;
        private iBExpression _MessageTypeExp;
        private iBExpression _MessageContentExp;
        private iBExpression _ResultXMLExp;


        private iBExpression _RetryIntervalExp;
        private iBExpression _NoOfAttemptsExp;

        #endregion


        #region MSMQ properties



        /// <summary>
        /// Get or set QueueNameExp
        /// </summary>
        [XmlElement]
        [iBScreenBuilder(1, ControlType.ExpressionAssistor, 1, "Operation Details")]
        [iBLocCategory("ConfigDetails")]
        [iBScreenBuilderExpression(MagicType.Alpha, Direction.Input)]
        public iBExpression QueueNameExp
        {
            get { return _QueueNameExp; }
            set { _QueueNameExp = value; OnPropertyChanged("QueueNameExp"); }
        }

        /// <summary>
        /// Get or set TransactionQueueExp
        /// </summary>
        [XmlElement]
        [iBScreenBuilderCombo(typeof(iBTransactionQueueCombo))]

        [iBScreenBuilder(2, ControlType.ComboBox, 1, "Operation Details")]
        [iBLocCategory("ConfigDetails")]
        public string TransactionQueueExp
        {
            get { return _TransactionQueueExp; }
            set { _TransactionQueueExp = value; OnPropertyChanged("TransactionQueueExp"); }
        }
       
        /// <summary>
        /// Get or set ShareExp
        /// </summary>
        [XmlElement]
        [iBScreenBuilderCombo(typeof(iBShareCombo))]
        [iBScreenBuilder(3, ControlType.ComboBox, 1, "Operation Details")]
        [iBLocCategory("ConfigDetails")]
        public string ShareExp
        {
            get { return _ShareExp; }
            set { _ShareExp = value; OnPropertyChanged("ShareExp"); }
        }
        /// <summary>
        /// Get or set MessageIdentifierExp
        /// </summary>
        [XmlElement]
        [iBScreenBuilderExpression(MagicType.Numeric, Direction.Input)]
        [iBScreenBuilder(4, ControlType.ExpressionAssistor, 1, "Operation Details")]
        [iBLocCategory("ConfigDetails")]
        public iBExpression MessageIdentifierExp
        {
            // A Numeric input expression, whereas QueueNameExp is Alpha.
            get { return _MessageIdentifierExp; }
            set { _MessageIdentifierExp = value; OnPropertyChanged("MessageIdentifierExp"); }
        }
        /// <summary>
        /// Get or set KeepAliveIntervalExp
        /// </summary>
        [XmlElement]
        [iBScreenBuilderExpression(MagicType.Numeric, Direction.Input)]
        [iBScreenBuilder(5, ControlType.ExpressionAssistor, 1, "Operation Details")]
        [iBLocCategory("ConfigDetails")]
        public iBExpression KeepAliveIntervalExp
        {
            // The XML element and the change notification both use the name KeepAliveIntervalExp,
            // so this matches the other triggers despite the field's spelling.
            get { return _keepAliveIntervalExp; }
            set { _keepAliveIntervalExp = value; OnPropertyChanged("KeepAliveIntervalExp"); }
        }

        /// <summary>
        /// Get or set MessageTypeExp
        /// </summary>
        [XmlElement]
        [iBScreenBuilderPickList(typeof(iBPicklistGeneric), typeof(DataProviders.VariableListDataProvider), Direction.Output, MagicType.BLOB,  PickListFilter.ContextVariables)]
        [iBScreenBuilder(6, ControlType.PickList, 1, "Operation Details")]
        [iBLocCategory("ConfigDetails")]
        public iBExpression MessageTypeExp
        {
            // MessageTypeExp, MessageContentExp and ResultXMLExp use identical picklist settings:
            // the generic picklist, the variable-list provider, Output direction, BLOB type and
            // ContextVariables. The JMS trigger's picklists filter on ALLVariables instead.
            get { return _MessageTypeExp; }
            set { _MessageTypeExp = value; OnPropertyChanged("MessageTypeExp"); }
        }
        /// <summary>
        /// Get or set MessageContentExp
        /// </summary>
        [XmlElement]
        [iBScreenBuilderPickList(typeof(iBPicklistGeneric), typeof(DataProviders.VariableListDataProvider), Direction.Output, MagicType.BLOB, PickListFilter.ContextVariables)]

        [iBScreenBuilder(7, ControlType.PickList, 1, "Operation Details")]
        [iBLocCategory("ConfigDetails")]
        public iBExpression MessageContentExp
        {
            get { return _MessageContentExp; }
            set { _MessageContentExp = value; OnPropertyChanged("MessageContentExp"); }
        }
        /// <summary>
        /// Get or set ResultXMLExp
        /// </summary>
        [XmlElement]
        [iBScreenBuilderPickList(typeof(iBPicklistGeneric), typeof(DataProviders.VariableListDataProvider), Direction.Output, MagicType.BLOB, PickListFilter.ContextVariables)]
        [iBScreenBuilder(8, ControlType.PickList, 1, "Operation Details")]
        [iBLocCategory("ConfigDetails")]
        public iBExpression ResultXMLExp
        {
            get { return _ResultXMLExp; }
            set { _ResultXMLExp = value; OnPropertyChanged("ResultXMLExp"); }
        }




        /// <summary>
        /// Get or set RetryIntervalExp
        /// </summary>
        [XmlElement]
        [iBScreenBuilder(9, ControlType.ExpressionAssistor, 2, "Reconnection Policy")]
        [iBScreenBuilderExpression(MagicType.Numeric, Direction.Input)]
        [iBLocCategory("ConfigDetails")]
        public iBExpression RetryIntervalExp
        {
            // Shares group 2 with NoOfAttemptsExp. Both are Numeric input expressions placed after
            // all eight operation settings.
            get { return _RetryIntervalExp; }
            set { _RetryIntervalExp = value; OnPropertyChanged("RetryIntervalExp"); }
        }

        /// <summary>
        /// Get or set NoOfAttemptsExp
        /// </summary>
        [XmlElement]
        [iBScreenBuilder(10, ControlType.ExpressionAssistor, 2, "Reconnection Policy")]
        [iBScreenBuilderExpression(MagicType.Numeric, Direction.Input)]
        [iBLocCategory("ConfigDetails")]
        public iBExpression NoOfAttemptsExp
        {
            get { return _NoOfAttemptsExp; }
            set { _NoOfAttemptsExp = value; OnPropertyChanged("NoOfAttemptsExp"); }
        }


        #endregion

    }


    /// <summary>
    /// Supplies the two share choices, "Available" with code "A" and "Exclusive" with code "W", in
    /// that fixed order.
    /// </summary>
    internal class iBShareCombo : List<iBCombo>, IiBListCombo
    {
        public iBShareCombo()
        {
            Add(new iBCombo { DisplayValue = "Available", SelectedValue = "A" });
            Add(new iBCombo { DisplayValue = "Exclusive", SelectedValue = "W" });

        }
        #region IiBListCombo Members

        /// <summary>
        /// Returns a freshly built list rather than this instance, so callers cannot alter one
        /// another's entries.
        /// </summary>
        public object getComboList()
        {
            iBShareCombo lsSendType = new iBShareCombo();
            return lsSendType;
        }
        #endregion
    }

    /// <summary>
    /// Supplies "No" with code "N" and then "Yes" with code "Y". The order added is the order the
    /// list holds.
    /// </summary>
    internal class iBTransactionQueueCombo : List<iBCombo>, IiBListCombo
    {
        public iBTransactionQueueCombo()
        {
            Add(new iBCombo { DisplayValue = "No", SelectedValue = "N" });
            Add(new iBCombo { DisplayValue = "Yes", SelectedValue = "Y" });

        }
        #region IiBListCombo Members

        public object getComboList()
        {
           // Each call builds a new two-entry list, so repeated calls never share or accumulate
           // entries.
           iBTransactionQueueCombo lsSendType = new iBTransactionQueueCombo();
            return lsSendType;
        }
        #endregion
    }

}
