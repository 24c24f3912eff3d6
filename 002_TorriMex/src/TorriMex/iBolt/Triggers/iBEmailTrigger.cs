/*
 * Holds the e-mail trigger's eleven settings, each an iBExpression saved under an XML element of
 * the same name and described to the screen builder by attributes. The first seven carry the
 * caption Email Filters with numbers 1 to 7. LeaveOnServerExp and KeepAliveIntervalExp carry
 * Operation Details, and RetryIntervalExp and NoOfAttemptsExp carry Reconnection Policy. Address,
 * subject and body values are declared as Alpha input expressions, intervals and attempt counts as
 * Numeric input expressions, and the result XML as an output BLOB picklist.
 */
namespace TorriMex.iBolt.Triggers
{
    using System.Drawing;
    using System.Windows;
    using System.Windows.Media;
    using System.Xml.Serialization;
    using TorriMex.iBolt.Classes;
    using TorriMex.iBolt.Picklist;
    using TorriMex.iBolt.Repositories;
    using TorriMex.iBolt.ScreenBuilder;
    using TorriMex.iBolt.Utility;
    using Color = System.Windows.Media.Color;

    /// <summary>
    /// The root tag is Emailsetup, which saved files must match exactly on load; the screen title
    /// key EmailConfiguration is a separate string.
    /// </summary>
    [XmlRoot("Emailsetup")]
    [iBScreenTitle("EmailConfiguration")]
    public class iBEmailTrigger : iBBaseData
    {
        #region Data Members

        /// <summary>
        /// Each field backs exactly one property below and is only written through that property's
        /// setter.
        /// </summary>
        private iBExpression _FromExp;
        private iBExpression _ToExp;
        private iBExpression _CcExp;
        private iBExpression _BccExp;
        private iBExpression _SubjectExp;
        private iBExpression _BodyExp;
        private iBExpression _ResultXMLExp;
        private iBExpression _LeaveOnServerExp;
        private iBExpression _KeepAliveIntervalExp;
        private iBExpression _RetryIntervalExp;
        private iBExpression _NoOfAttemptsExp;
        #endregion

        [XmlElement("FromExp")]
        [iBScreenBuilder(1, ControlType.ExpressionAssistor, 1, "Email Filters")]

        [iBScreenBuilderExpression(MagicType.Alpha, Direction.Input)]
        [iBLocCategory("ConfigDetails")]
        public iBExpression FromExp
        {
            get
            {
                return _FromExp;
            }
            set
            {
                // No old-versus-new comparison is made, so assigning the same expression again
                // still raises a notification; every setter in this class behaves this way.
                _FromExp = value;
                OnPropertyChanged("FromExp");
            }
        }


        [XmlElement("ToExp")]
        [iBScreenBuilder(2, ControlType.ExpressionAssistor, 1, "Email Filters")]

        [iBScreenBuilderExpression(MagicType.Alpha, Direction.Input)]
        [iBLocCategory("ConfigDetails")]
        public iBExpression ToExp
        {
            get
            {
                // To, Cc and Bcc share From's attributes apart from their numbers 2, 3 and 4.
                return _ToExp;
            }
            set
            {
                _ToExp = value;
                OnPropertyChanged("ToExp");
            }
        }

        [XmlElement("CcExp")]
        [iBScreenBuilder(3, ControlType.ExpressionAssistor, 1, "Email Filters")]

        [iBScreenBuilderExpression(MagicType.Alpha, Direction.Input)]
        [iBLocCategory("ConfigDetails")]
        public iBExpression CcExp
        {
            get
            {
                return _CcExp;
            }
            set
            {
                _CcExp = value;
                OnPropertyChanged("CcExp");
            }
        }


        [XmlElement("BccExp")]
        [iBScreenBuilder(4, ControlType.ExpressionAssistor, 1, "Email Filters")]

        [iBScreenBuilderExpression(MagicType.Alpha, Direction.Input)]
        [iBLocCategory("ConfigDetails")]
        public iBExpression BccExp
        {
            get
            {
                return _BccExp;
            }
            set
            {
                _BccExp = value;
                OnPropertyChanged("BccExp");
            }
        }

        [XmlElement("SubjectExp")]
        [iBScreenBuilder(5, ControlType.ExpressionAssistor, 1, "Email Filters")]

        [iBScreenBuilderExpression(MagicType.Alpha, Direction.Input)]
        [iBLocCategory("ConfigDetails")]
        public iBExpression SubjectExp
        {
            get
            {
                return _SubjectExp;
            }
            set
            {
                _SubjectExp = value;
                OnPropertyChanged("SubjectExp");
            }
        }


        [XmlElement("BodyExp")]
        [iBScreenBuilder(6, ControlType.ExpressionAssistor, 1, "Email Filters")]

        [iBScreenBuilderExpression(MagicType.Alpha, Direction.Input)]
        [iBLocCategory("ConfigDetails")]
        public iBExpression BodyExp
        {
            // Body is an Alpha input expression like the subject; nothing in this class limits its
            // length or content.
            get
            {
                return _BodyExp;
            }
            set
            {
                _BodyExp = value;
                OnPropertyChanged("BodyExp");
            }
        }

        [XmlElement("ResultXMLExp")]
        [iBScreenBuilder(7, ControlType.PickList, 1, "Email Filters")]

        [iBScreenBuilderPickList(typeof(iBPicklistGeneric), typeof(DataProviders.VariableListDataProvider), Direction.Output, MagicType.BLOB, PickListFilter.ALLVariables)]
        [iBLocCategory("ConfigDetails")]
        public iBExpression ResultXMLExp
        {
            // Picked from all variables, not only the context variables the HL7 picklists use, and
            // marked Output with BLOB type.
            get
            {
                return _ResultXMLExp;
            }
            set
            {
                _ResultXMLExp = value;
                OnPropertyChanged("ResultXMLExp");
            }
        }

        [XmlElement("LeaveOnServerExp")]
        [iBScreenBuilderCombo(typeof(iBComboListYesNoInt))]
        [iBScreenBuilder(8, ControlType.ComboBox, 2, "Operation Details")]
        [iBLocCategory("ConfigDetails")]
        public iBExpression LeaveOnServerExp
        {
            // The only setting built from a combo list, yet its value is still an iBExpression
            // like the others.
            get
            {
                return _LeaveOnServerExp;
            }
            set
            {
                _LeaveOnServerExp = value;
                OnPropertyChanged("LeaveOnServerExp");
            }
        }

        [XmlElement("KeepAliveIntervalExp")]
        [iBScreenBuilderExpression(MagicType.Numeric, Direction.Input)]
        [iBScreenBuilder(8, ControlType.ExpressionAssistor, 2, "Operation Details")]
        [iBLocCategory("ConfigDetails")]
        public iBExpression KeepAliveIntervalExp
        {
            // Declared Numeric for the expression assistor, but this class neither checks nor
            // converts the value.
            get
            {
                return _KeepAliveIntervalExp;
            }
            set
            {
                _KeepAliveIntervalExp = value;
                OnPropertyChanged("KeepAliveIntervalExp");
            }
        }
        [XmlElement("RetryIntervalExp")]

        [iBScreenBuilder(10, ControlType.ExpressionAssistor, 3, "Reconnection Policy")]
        [iBScreenBuilderExpression(MagicType.Numeric, Direction.Input)]
        [iBLocCategory("ConfigDetails")]
        public iBExpression RetryIntervalExp
        {
            // RetryIntervalExp and NoOfAttemptsExp are the only members whose group number is 3.
            get
            {
                return _RetryIntervalExp;
            }
            set
            {
                _RetryIntervalExp = value;
                OnPropertyChanged("RetryIntervalExp");
            }
        }

        [XmlElement("NoOfAttemptsExp")]
        [iBScreenBuilder(11, ControlType.ExpressionAssistor, 3, "Reconnection Policy")]
        [iBScreenBuilderExpression(MagicType.Numeric, Direction.Input)]
        [iBLocCategory("ConfigDetails")]
        public iBExpression NoOfAttemptsExp
        {
            get
            {
                // This class sets no bound on the count, so zero or negative expressions pass
                // through unchanged.
                return _NoOfAttemptsExp;
            }
            set
            {
                _NoOfAttemptsExp = value;
                OnPropertyChanged("NoOfAttemptsExp");
            }
        }

    }
}
