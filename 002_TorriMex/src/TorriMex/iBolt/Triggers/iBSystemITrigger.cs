/*
 * Holds the settings of a System i queue trigger as XML-serializable properties under the root
 * element System_i, and supplies combo lists for its sequence and key-order choices. Each setter
 * stores its value and then calls the inherited OnPropertyChanged. SequenceExp controls three
 * other settings: KeyOrderExp, LengthOfKeyDataExp and KeyDataExp each carry an Enable dependency
 * on SequenceExp equalling "K". That "K" is the SelectedValue of the KEYED entry in
 * iBSequenceCombo. NoOfReconnectExp is written to XML under the element name NoOfAttemptsExp, so
 * this property's name differs from its element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.ScreenBuilder;
using TorriMex.iBolt.Utility;
using TorriMex.iBolt.Picklist;
using TorriMex.iBolt.Repositories;


namespace TorriMex.iBolt.Triggers
{
    [XmlRoot("System_i")]
    [iBScreenTitle("SystemIConfiguration")]
    public class iBSystemITrigger : iBBaseData
    {
        #region private data members

        /// <summary>
        /// Holds name of the Queue from which to get the data
        /// </summary>
        private iBExpression _queueNameExp;
       

        /// <summary>
        /// Holds size of the data record which to be read from source
        /// </summary>
        private iBExpression _sizeOfDataRecExp;
        
        /// <summary>
        /// Holds the sequence of the queue
        /// </summary>
        private string _sequenceExp;

        /// <summary>
        /// Holds the key order sequent for the queue
        /// </summary>
        private string _keyOrderExp;


        /// <summary>
        /// Holds the length of the key data
        /// </summary>
        private iBExpression _lengthOfKeyDataExp;

        /// <summary>
        /// Holds the complete key data
        /// </summary>
        private iBExpression _keyDataExp;
        
        /// <summary>
        /// Holds the message content for send and receive
        /// </summary>
        private iBExpression _messageContentExp;


        /// <summary>
        /// Holds the complete xml (Envelope) that includes the header request parameters and the actual message
        /// </summary>
        private iBExpression _resultXMLExp;



        /// <summary>
        /// These three fields back the last three settings, all Numeric input expressions placed in
        /// group 2.
        /// </summary>
        private iBExpression _retryIntervalExp;
        /// <summary>
        /// Backs NoOfReconnectExp. The field follows the XML element name NoOfAttemptsExp rather
        /// than the property's name.
        /// </summary>
        private iBExpression _noOfAttemptsExp;
        private iBExpression _keepAliveIntervalExp;

        #endregion

        #region public properties

        /// <summary>
        /// Alpha input expression, unlike SizeOfDataRecExp below, which is Numeric.
        /// </summary>
        [XmlElement]
        [iBScreenBuilder(1, ControlType.ExpressionAssistor, 1, "Operation Details")]
        [iBLocCategory("ConfigDetails")]
        [iBScreenBuilderExpression(MagicType.Alpha, Direction.Input)]
        public iBExpression QueueNameExp
        {
            get { return _queueNameExp; }
            set 
            {
                _queueNameExp = value;
                OnPropertyChanged("QueueNameExp");
            }
        }


        [XmlElement]
        [iBScreenBuilderExpression(MagicType.Numeric, Direction.Input)]
        [iBScreenBuilder(2, ControlType.ExpressionAssistor, 1, "Operation Details")]
        [iBLocCategory("ConfigDetails")]
        public iBExpression SizeOfDataRecExp
        {

            get { return _sizeOfDataRecExp; }
            set 
            { 
                _sizeOfDataRecExp = value;
                OnPropertyChanged("SizeOfDataRecExp");
            }
        }

        /// <summary>
        /// The string held here decides the three key settings below, which test it against "K".
        /// The setter accepts any value without checking it against iBSequenceCombo's codes "F",
        /// "L" and "K".
        /// </summary>
        [XmlElement]
        [iBScreenBuilder(3, ControlType.ComboBox, 1, "Operation Details")]
        [iBScreenBuilderCombo(typeof(iBSequenceCombo))]
        [iBLocCategory("ConfigDetails")]
        public string SequenceExp
        {

            get { return _sequenceExp; }
            set 
            { 
                _sequenceExp = value;
                OnPropertyChanged("SequenceExp");
            }
        }

        /// <summary>
        /// Names SequenceExp as a string and compares it with the literal "K". Renaming SequenceExp
        /// or changing the KEYED code in iBSequenceCombo must also be mirrored here and on
        /// LengthOfKeyDataExp and KeyDataExp.
        /// </summary>
        [XmlElement]
        [iBScreenBuilder(4, ControlType.ComboBox, 1, "Operation Details")]
        [iBScreenBuilderCombo(typeof(iBKeyOrderCombo))]
        [iBScreenBuilderDependant(DependencyAction.Enable, "SequenceExp", "K")]
        [iBLocCategory("ConfigDetails")]
        public string KeyOrderExp
        {
            // Its screen entry lists the two-letter codes of iBKeyOrderCombo, such as "GT" or
            // "LE", but the setter stores any string.
            get { return _keyOrderExp; }
            set 
            { 
                _keyOrderExp = value;
                OnPropertyChanged("KeyOrderExp");
            }
        }


        /// <summary>
        /// Numeric, while KeyDataExp below is Alpha; both share KeyOrderExp's dependency on
        /// SequenceExp being "K".
        /// </summary>
        [XmlElement]
        [iBScreenBuilder(5, ControlType.ExpressionAssistor, 1, "Operation Details")]
        [iBScreenBuilderDependant(DependencyAction.Enable, "SequenceExp", "K")]
        [iBScreenBuilderExpression(MagicType.Numeric, Direction.Input)]
        [iBLocCategory("ConfigDetails")]
        public iBExpression LengthOfKeyDataExp
        {

            get { return _lengthOfKeyDataExp; }
            set 
            { 
                _lengthOfKeyDataExp = value;
                OnPropertyChanged("LengthOfKeyDataExp");
            }
        }

        [XmlElement]
        [iBScreenBuilder(6, ControlType.ExpressionAssistor, 1, "Operation Details")]
        [iBScreenBuilderDependant(DependencyAction.Enable, "SequenceExp", "K")]
        [iBScreenBuilderExpression(MagicType.Alpha, Direction.Input)]
        [iBLocCategory("ConfigDetails")]
        public iBExpression KeyDataExp
        {
            get { return _keyDataExp; }
            set 
            { 
                _keyDataExp = value;
                OnPropertyChanged("KeyDataExp");
            }
        }


        /// <summary>
        /// MessageContentExp and ResultXMLExp both ask for BLOB variables from ALLVariables with an
        /// Input direction. The comparable MSMQ settings use Output and ContextVariables.
        /// </summary>
        [XmlElement]
        [iBScreenBuilder(7, ControlType.PickList, 1, "Operation Details")]
        [iBScreenBuilderPickList(typeof(iBPicklistGeneric), typeof(DataProviders.VariableListDataProvider), Direction.Input, MagicType.BLOB, PickListFilter.ALLVariables)]
        [iBLocCategory("ConfigDetails")]
        public iBExpression MessageContentExp
        {
            get { return _messageContentExp; }
            set 
            { 
                _messageContentExp = value;
                OnPropertyChanged("MessageContentExp");
            }
        }

        [XmlElement]
        [iBScreenBuilder(8, ControlType.PickList, 1, "Operation Details")]
        [iBScreenBuilderPickList(typeof(iBPicklistGeneric), typeof(DataProviders.VariableListDataProvider), Direction.Input, MagicType.BLOB, PickListFilter.ALLVariables)]
        [iBLocCategory("ConfigDetails")]
        public iBExpression ResultXMLExp
        {
            get { return _resultXMLExp; }
            set 
            { 
                _resultXMLExp = value;
                OnPropertyChanged("ResultXMLExp");
            }
        }





        [XmlElement]
        [iBScreenBuilder(9, ControlType.ExpressionAssistor, 2, "Operation Details")]
        [iBScreenBuilderExpression(MagicType.Numeric, Direction.Input)]
        [iBLocCategory("ConfigDetails")]
        public iBExpression RetryIntervalExp
        {
            get { return _retryIntervalExp; }
            set { _retryIntervalExp = value; OnPropertyChanged("RetryIntervalExp"); }
        }

        /// <summary>
        /// The explicit element name makes XmlSerializer write and read this value as
        /// NoOfAttemptsExp, the same element name the other triggers use. Renaming the property
        /// therefore leaves the XML unchanged.
        /// </summary>
        [XmlElement("NoOfAttemptsExp")]
        [iBScreenBuilder(10, ControlType.ExpressionAssistor, 2, "Reconnection Policy")]
        [iBScreenBuilderExpression(MagicType.Numeric, Direction.Input)]
        [iBLocCategory("ConfigDetails")]
        public iBExpression NoOfReconnectExp
        {
            get { return _noOfAttemptsExp; }
            set { _noOfAttemptsExp = value; OnPropertyChanged("NoOfAttemptsExp"); }
        }

        /// <summary>
        /// Sits in group 2 here, while the MSMQ trigger places its KeepAliveIntervalExp in group 1.
        /// </summary>
        [XmlElement]
        [iBScreenBuilder(11, ControlType.ExpressionAssistor, 2, "Reconnection Policy")]
        [iBScreenBuilderExpression(MagicType.Numeric, Direction.Input)]
        [iBLocCategory("ConfigDetails")]
        public iBExpression KeepAliveIntervalExp
        {
            get { return _keepAliveIntervalExp; }
            set { _keepAliveIntervalExp = value; OnPropertyChanged("KeepAliveIntervalExp"); }
        }
        #endregion
    }


    /// <summary>
    /// Three sequence choices in fixed order with codes "F", "L" and "K". Only "K" is tested by the
    /// dependencies on the key settings.
    /// </summary>
    internal class iBSequenceCombo : List<iBCombo>, IiBListCombo
    {
        public iBSequenceCombo()
        {
            Add(new iBCombo { DisplayValue = "FIFO", SelectedValue = "F" });
            Add(new iBCombo { DisplayValue = "LIFO", SelectedValue = "L" });
            Add(new iBCombo { DisplayValue = "KEYED", SelectedValue = "K" });

        }
        #region IiBListCombo Members

        public object getComboList()
        {
            // Returns a newly built three-entry list, so callers never share one instance.
            iBSequenceCombo iBSequence = new iBSequenceCombo();
            return iBSequence;
        }
        #endregion
    }
    /// <summary>
    /// Six comparison choices, each with a two-letter code. The list holds them in the order added,
    /// which begins with "GT" and ends with "LE".
    /// </summary>
    internal class iBKeyOrderCombo : List<iBCombo>, IiBListCombo
    {
        public iBKeyOrderCombo()
        {
            Add(new iBCombo { DisplayValue = "Greater than", SelectedValue = "GT" });
            Add(new iBCombo { DisplayValue = "Less than", SelectedValue = "LT" });
            Add(new iBCombo { DisplayValue = "Not equal to", SelectedValue = "NE" });
            Add(new iBCombo { DisplayValue = "Equal to", SelectedValue = "EQ" });
            Add(new iBCombo { DisplayValue = "Greater than or equal to", SelectedValue = "GE" });
            Add(new iBCombo { DisplayValue = "Less than or equal to", SelectedValue = "LE" });

        }
        #region IiBListCombo Members

        public object getComboList()
        {
            // Builds a fresh six-entry list on each call rather than returning this instance.
            iBKeyOrderCombo iBKeyOrder = new iBKeyOrderCombo();
            return iBKeyOrder;
        }
        #endregion
    }
}
