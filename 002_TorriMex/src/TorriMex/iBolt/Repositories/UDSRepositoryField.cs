/*
 * Models one field of a UDS repository: its identifiers, display order, key flag, name,
 * default-value expression and data type. Setting the name or key flag raises PropertyChanged.
 * Changes raised by an assigned default expression or data type are passed on as a single
 * "DataType" notification. DefValue is a plain-string view over the same expression object that
 * DefaultValue exposes. Build prepares the default expression against a data provider and reports
 * any failure as false.
 */
namespace TorriMex.iBolt.Repositories
{
    using System;
    using System.ComponentModel;
    using TorriMex.iBolt.Classes;
    using TorriMex.iBolt.Interfaces;
    using TorriMex.iBolt.Utility;
    using System.Xml.Serialization;

    public class UDSRepositoryField : INotifyPropertyChanged, IBuildable
    {
        private string _guid;
        private int _id;
        private int _order;
        private bool _isKey;
        private string _name;
        private iBExpression _defaultValue;
        private iBDataType _udsType;

        public string GUID
        {
            get { return _guid; }
            set { _guid = value; }
        }
        public int ID { get { return _id; } set { _id = value; } }
        public int Order { get { return _order; } set { _order = value; } }

        /// <summary>
        /// The notification name "isKey" matches the XML element name, not the property name, so
        /// listeners must compare against that spelling.
        /// </summary>
        [XmlElement("isKey")]
        public bool IsKey
        {
            get { return _isKey; }
            set 
            { 
                _isKey = value;  
                OnPropertyChanged("isKey");
            }
        }

        public string Name
        {
            get { return _name; }
            set { _name = value; OnPropertyChanged("Name"); }
        }

        /// <summary>
        /// The getter never returns null. On first read it creates an input ("I") Alpha expression
        /// with empty text, so serialization or Build can create a default even when none was set.
        /// </summary>
        public iBExpression DefaultValue
        {
            get
            {
                if (_defaultValue == null)
                {
                    _defaultValue = new iBExpression();
                    _defaultValue.Direction = "I";
                    _defaultValue.ExpectedType = MagicType.Alpha;
                    _defaultValue.ExpressionVal = string.Empty;

                }
                return _defaultValue;
            }
            set
            {
                _defaultValue = value;
                _defaultValue.PropertyChanged += 
                    new PropertyChangedEventHandler(subclass_PropertyChanged);
            }
        }

        /// <summary>
        /// Excluded from XML so the default is stored only once, through DefaultValue.
        /// </summary>
        [XmlIgnore]
        public string DefValue
        {
            get
            {
                if (_defaultValue != null)
                {
                    return _defaultValue.ExpressionVal;
                }
                else
                {
                    return null;
                }
            }
            // Null or "" drops the expression, so DefValue then returns null. For example, "abc"
            // creates or reuses the expression and gives it text "abc", type Alpha and direction
            // "I".
            set
            {
                if (value == null || value == "")
                    _defaultValue = null;
                else
                {
                    if (_defaultValue == null)
                        _defaultValue = new iBExpression();

                    _defaultValue.ExpressionVal = value;
                    _defaultValue.ExpectedType = MagicType.Alpha;
                    _defaultValue.Direction = "I";
                }
            }
        }

        [XmlElement("Type")]
        public iBDataType iBUDSType 
        {
            get 
            { 
                return _udsType; 
            }
            set 
            { 
                _udsType = value; 
                _udsType.PropertyChanged +=
                    new PropertyChangedEventHandler(subclass_PropertyChanged);
            }
        }
        /// <summary>
        /// Forwards any change inside the expression or data type as "DataType", whatever property
        /// actually changed.
        /// </summary>
        private void subclass_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("DataType");
        }

        // Implement the INotifyPropertyChanged interface.
        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #region IBuildable Members

        /// <summary>
        /// Reading DefaultValue here may first create the empty default expression. Any exception
        /// from setRuntimeExpression is shown via iBMessageBox and turned into a false result
        /// instead of propagating.
        /// </summary>
        public bool Build(CommonDataProvider dataProvider)
        {
            try
            {
                if (this.DefaultValue != null)
                    this.DefaultValue.setRuntimeExpression(dataProvider);
            }
            catch (Exception er)
            {
                iBMessageBox.ErrorMessage(er.Message);
                return false;
            }
            return true;
        }

        #endregion
    }
}
