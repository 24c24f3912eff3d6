/*
 * Holds the settings of a JMS trigger as XML-serializable properties, and supplies the
 * acknowledge-mode choices for one of them. Each setter stores the value in its backing field and
 * then calls the inherited OnPropertyChanged with the property's name. That means every assignment
 * raises a notification, including those XmlSerializer makes while reading a JMS element. The
 * first number in each iBScreenBuilder attribute runs from 1 to 12 in property order, and only the
 * last two settings sit in group 2. iBAcknowledgeModeCombo is linked to AcknowledgeModeExp only
 * through the iBScreenBuilderCombo attribute naming its type.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Picklist;
using TorriMex.iBolt.Repositories;
using TorriMex.iBolt.ScreenBuilder;
using TorriMex.iBolt.Utility;

namespace TorriMex.iBolt.Triggers
{
    /// <summary>
    /// JMS Trigger Implementation.
    /// </summary>
    [iBScreenTitle("JMSConfiguration")]
    [XmlRoot("JMS")]
    public class iBJMSTrigger : iBBaseData
    {

        #region J.M.S private fields
        /// <summary>
        /// Nullable, so a checkbox never set stays distinct from an explicit false.
        /// DurableSubscriptionExp carries an Enable dependency on the property over this field
        /// being true.
        /// </summary>
        private bool? _TopicExp;
        private iBExpression _Tr_QueueTopicExp;
        /// <summary>
        /// The only setting in this class kept as a plain string rather than an iBExpression. Its
        /// setter stores any string without checking it against the entries of
        /// iBAcknowledgeModeCombo.
        /// </summary>
        private string _AcknowledgeModeExp;
        private iBExpression _MessageSelectorExp;
        private bool? _DurableSubscriptionExp;
        private iBExpression _DurableSubscriptionNameExp;
        private iBExpression _KeepAliveIntervalExp;
        private iBExpression _MessageTypeExp;
        private iBExpression _MessageExpressionExp;

        private iBExpression _XMLExpressionExp;

        private iBExpression _RetryIntervalExp;
        private iBExpression _NoOfAttemptsExp;

        #endregion


        #region J.M.S properties
        /// <summary>
        /// Get or set TopicExp
        /// </summary> 

        [XmlElement]
        [iBLocCategory("ConfigDetails")]
        [iBScreenBuilderCheckBox()]
        [iBScreenBuilder(1, ControlType.CheckBox, 1, "Operation Details")]
        public bool? TopicExp
        {
            get { return _TopicExp; }
            // The name passed to OnPropertyChanged is the property's own name as a literal, so
            // renaming the property means editing this string by hand as well.
            set { _TopicExp = value; OnPropertyChanged("TopicExp"); }
        }


        [iBScreenBuilderExpression(MagicType.Alpha, Direction.Input)]
        [XmlElement]
        [iBLocCategory("ConfigDetails")]
        [iBScreenBuilder(2, ControlType.ExpressionAssistor, 1, "Operation Details")]
        public iBExpression Tr_QueueTopicExp
        {
            get { return _Tr_QueueTopicExp; }
            set { _Tr_QueueTopicExp = value; OnPropertyChanged("Tr_QueueTopicExp"); }
        }


        /// <summary>
        /// The combo type is named here by typeof, which is the only link between this setting and
        /// iBAcknowledgeModeCombo.
        /// </summary>
        [XmlElement]
        [iBScreenBuilderCombo(typeof(iBAcknowledgeModeCombo))]
        [iBScreenBuilder(3, ControlType.ComboBox, 1, "Operation Details")]
        [iBLocCategory("ConfigDetails")]

        public string AcknowledgeModeExp
        {
            get { return _AcknowledgeModeExp; }
            set { _AcknowledgeModeExp = value; OnPropertyChanged("AcknowledgeModeExp"); }
        }

        [XmlElement]
        [iBLocCategory("ConfigDetails")]

        [iBScreenBuilder(4, ControlType.ExpressionAssistor, 1, "Operation Details")]
        [iBScreenBuilderExpression(MagicType.Alpha, Direction.Input)]
        public iBExpression MessageSelectorExp
        {
            get { return _MessageSelectorExp; }
            set { _MessageSelectorExp = value; OnPropertyChanged("MessageSelectorExp"); }
        }



        /// <summary>
        /// The dependency refers to TopicExp by a string and compares it with true. Renaming
        /// TopicExp, or changing its type away from bool?, must be mirrored in this attribute.
        /// </summary>
        [XmlElement]
        [iBScreenBuilderDependant(DependencyAction.Enable, "TopicExp", true)]
        [iBScreenBuilderCheckBox()]
        [iBScreenBuilder(5, ControlType.CheckBox, 1, "Operation Details")]
        [iBLocCategory("ConfigDetails")]

        public bool? DurableSubscriptionExp
        {
            get { return _DurableSubscriptionExp; }
            set { _DurableSubscriptionExp = value; OnPropertyChanged("DurableSubscriptionExp"); }
        }


        [XmlElement]
        [iBLocCategory("ConfigDetails")]

        [iBScreenBuilderExpression(MagicType.Alpha, Direction.Input)]
        [iBScreenBuilder(6, ControlType.ExpressionAssistor, 1, "Operation Details")]
        public iBExpression DurableSubscriptionNameExp
        {
            get { return _DurableSubscriptionNameExp; }
            set { _DurableSubscriptionNameExp = value; OnPropertyChanged("DurableSubscriptionNameExp"); }
        }

        /// <summary>
        /// Typed as an iBExpression like its neighbours, but it is given a TextBox control and
        /// carries no iBScreenBuilderExpression attribute.
        /// </summary>
        [XmlElement]

        [iBLocCategory("ConfigDetails")]

        [iBScreenBuilder(7, ControlType.TextBox, 1, "Operation Details")]
        public iBExpression KeepAliveIntervalExp
        {
            get { return _KeepAliveIntervalExp; }
            set { _KeepAliveIntervalExp = value; OnPropertyChanged("KeepAliveIntervalExp"); }
        }

        /// <summary>
        /// MessageTypeExp, MessageExpressionExp and XMLExpressionExp share the same picklist, data
        /// provider, Output direction and ALLVariables filter. This one filters for Alpha
        /// variables, while the other two ask for BLOB.
        /// </summary>
        [XmlElement]

        [iBLocCategory("ConfigDetails")]

        [iBScreenBuilderPickList(typeof(iBPicklistGeneric), typeof(DataProviders.VariableListDataProvider), Direction.Output, MagicType.Alpha, PickListFilter.ALLVariables)]
        [iBScreenBuilder(8, ControlType.PickList, 1, "Operation Details")]
        public iBExpression MessageTypeExp
        {
            get { return _MessageTypeExp; }
            set { _MessageTypeExp = value; OnPropertyChanged("MessageTypeExp"); }
        }

        [XmlElement]
        [iBScreenBuilderPickList(typeof(iBPicklistGeneric), typeof(DataProviders.VariableListDataProvider), Direction.Output, MagicType.BLOB, PickListFilter.ALLVariables)]
        [iBScreenBuilder(9, ControlType.PickList, 1, "Operation Details")]
        [iBLocCategory("ConfigDetails")]

        public iBExpression MessageExpressionExp
        {
            get { return _MessageExpressionExp; }
            set { _MessageExpressionExp = value; OnPropertyChanged("MessageExpressionExp"); }
        }


        [iBLocCategory("ConfigDetails")]

        [iBScreenBuilder(10, ControlType.PickList, 1, "Operation Details")]

        [iBScreenBuilderPickList(typeof(iBPicklistGeneric), typeof(DataProviders.VariableListDataProvider), Direction.Output, MagicType.BLOB, PickListFilter.ALLVariables)]
        [XmlElement]
        public iBExpression XMLExpressionExp
        {
            get { return _XMLExpressionExp; }
            set { _XMLExpressionExp = value; OnPropertyChanged("XMLExpressionExp"); }
        }


        /// <summary>
        /// Get or set RetryIntervalExp
        /// </summary>
        [XmlElement]
        [iBScreenBuilder(11, ControlType.ExpressionAssistor, 2, "Reconnection Ploicy")]
        [iBScreenBuilderExpression(MagicType.Numeric, Direction.Input)]
        [iBLocCategory("ConfigDetails")]

        public iBExpression RetryIntervalExp
        {
            // This and NoOfAttemptsExp are the only settings in group 2, and both are Numeric
            // input expressions rather than Alpha.
            get { return _RetryIntervalExp; }
            set { _RetryIntervalExp = value; OnPropertyChanged("RetryIntervalExp"); }
        }

        /// <summary>
        /// Get or set NoOfAttemptsExp
        /// </summary>

        [XmlElement]
        [iBScreenBuilder(12, ControlType.ExpressionAssistor, 2, "Reconnection Ploicy")]
        [iBScreenBuilderExpression(MagicType.Numeric, Direction.Input)]
        [iBLocCategory("ConfigDetails")]

        public iBExpression NoOfAttemptsExp
        {
            get { return _NoOfAttemptsExp; }
            set { _NoOfAttemptsExp = value; OnPropertyChanged("NoOfAttemptsExp"); }
        }


        #endregion

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to rebuild the object, and this
        /// one leaves every field null until a setter runs.
        /// </summary>
        public iBJMSTrigger()
        {
        }
    }

    /// <summary>
    /// Picklist to Provide a combo for acknowledge mode
    /// </summary>
    internal class iBAcknowledgeModeCombo : List<iBCombo>, IiBListCombo
    {
        /// <summary>
        /// Adds three entries in a fixed order, each pairing its display text with the
        /// SelectedValue string "1", "2" or "3". The list therefore holds exactly those three codes
        /// in that order.
        /// </summary>
        public iBAcknowledgeModeCombo()
        {
            Add(new iBCombo { DisplayValue = "AUTO_ACKNOWLEDGE", SelectedValue = "1" });
            Add(new iBCombo { DisplayValue = "CLIENT_ACKNOWLEDGE", SelectedValue = "2" });
            Add(new iBCombo { DisplayValue = "DUPS_OK_ACKNOWLEDGE", SelectedValue = "3" });

        }
        #region IiBListCombo Members

        /// <summary>
        /// Builds and returns a new list rather than this instance, so each caller gets its own
        /// three entries and changing one copy leaves the others untouched.
        /// </summary>
        public object getComboList()
        {
            iBAcknowledgeModeCombo lsSendType = new iBAcknowledgeModeCombo();
            return lsSendType;
        }
        #endregion
    }
}
