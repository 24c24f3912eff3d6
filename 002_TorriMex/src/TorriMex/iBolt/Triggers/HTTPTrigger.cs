/*
 * Models an HTTP trigger for XmlSerializer. The Http root holds the service name, a single
 * Operation element, and return-value and validation expressions kept as plain strings. The
 * operation carries an ID, a name and repeated Argument elements, and each argument converts its
 * data type through its own DataTypeFormat and saves its mapping expression. The shapes parallel
 * HTTPServiceTrigger.cs, but there is one operation rather than a list. The root and element names
 * also differ (Http, ID, ArgumentID, ArgumentName, DataTypePicture, MappingExp), so the two XML
 * formats are not interchangeable.
 */
namespace TorriMex.iBolt.Triggers
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using TorriMex.iBolt.Classes;
    using TorriMex.iBolt.Picklist;
    using TorriMex.iBolt.Repositories;
    using TorriMex.iBolt.ScreenBuilder;
    using System.Xml.Serialization;
 
    [XmlRoot("Http")]
    public class iBHTTPTrigger : iBBaseData
    {
        #region Data Members
        private string _serviceName;
        private iBHTTPOperation _operationsData;
        private string _returnValueExp;
        private string _validationExp;
        #endregion
        #region Properties
        /// <summary>
        /// ServiceName Property
        /// </summary>

        [XmlElement("Name")]
        public string ServiceName
        {
            get
            {
                // Saved as the Name element, so Name at this level is the service name, while
                // argument names are saved as ArgumentName.
                return _serviceName;
            }
            set
            {
                _serviceName = value;
                OnPropertyChanged("ServiceName");
            }
        }

        /// <summary>
        /// OperationsData Property
        /// </summary>
        /// 
        [XmlElement("Operation")]
        public iBHTTPOperation Operation
        {
            get
            {
                // A single operation, not a list as in HTTPServiceTrigger; it starts null, so
                // readers must check it before reaching its arguments.
                return _operationsData;
            }
            // Choosing an endpoint replaces the operation, and this notification marks the HTTP
            // screen dirty. The ArgumentData setter raises none.
            set
            {
                _operationsData = value;
                OnPropertyChanged("Operation");
            }
        }

        /// <summary>
        /// ReturnValueExp Property
        /// </summary>
        [XmlElement("ReturnValueExp")]
        public string ReturnValueExp
        {
            get
            {
                return _returnValueExp;
            }
            // Plain string, not iBExpression, stored exactly as given; the same holds for
            // ValidationExp below.
            set
            {
                _returnValueExp = value;
                OnPropertyChanged("ReturnValueExp");
            }
        }

        /// <summary>
        /// ValidationExp Property
        /// </summary>
        [XmlElement("ValidationExp")]
        public string ValidationExp
        {
            get
            {
                return _validationExp;
            }
            set
            {
                _validationExp = value;
                OnPropertyChanged("ValidationExp");
            }
        }
        #endregion
    }

    #region Operation

    [XmlRoot("Operation")]
    public class iBHTTPOperation : iBBaseData
    {
        #region Data Members
        private string _operationID;
        private string _operationName;
        private List<iBHTTPArgument> _argumentData;
        #endregion

        #region Properties

        /// <summary>
        /// OperationID Property
        /// </summary>
        /// 
        [XmlElement("ID")]
        public string OperationID
        {
            get
            {
                return _operationID;
            }
            set
            {
                // Saved as ID; an OperationID element, as the service form writes, is an unknown
                // element to XmlSerializer here and leaves this null on load.
                _operationID = value;
                OnPropertyChanged("OperationID");
            }
        }

        [XmlElement("OperationName")]
        public string OperationName
        {
            get
            {
                return _operationName;
            }
            set
            {
                _operationName = value;
                OnPropertyChanged("OperationName");
            }
        }


        [XmlElement("Argument")]
        public List<iBHTTPArgument> ArgumentData
        {
            get
            {
                return _argumentData;
            }
            set
            {
                // Raises no notification, so replacing the argument list is not reported; it also
                // starts null on a new operation.
                _argumentData = value;
            }
        }
        
        #endregion
    }

    #endregion

    #region Arguments

    [XmlRoot("Argument")]
    public class iBHTTPArgument : iBBaseData
    {
        #region Data Members
        private string _argumentID;
        private string _argumentName;
        private MagicType _dataType;
        private string _dataTypePicture;
        private string _defaultValue;
        private string _mandatory;
        private string _mappingVariable;

        #endregion

        #region Properties

        /// <summary>
        /// ArgumentId Property
        /// </summary>
        [XmlElement("ArgumentID")]
        public string ID
        {
            get
            {
                return _argumentID;
            }
            set
            {
                // No notification on ID, unlike Name and the other saved properties of this
                // argument.
                _argumentID = value;
            }
        }

        /// <summary>
        /// ArgumentName Property
        /// </summary>
        [XmlElement("ArgumentName")]
        public string Name
        {
            get
            {
                return _argumentName;
            }
            set
            {
                _argumentName = value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// DataType Property
        /// </summary>
        [XmlElement("DataType")]
        public string DataType
        {
            get
            {
                // Returns the enum name, so setting T or Time both read back as Time.
                return _dataType.ToString();
            }
            set
            {
                // Goes through this class's own DataTypeFormat, a copy of the one in
                // iBHTTPServiceArgument, so the two mappings stay consistent only if both are
                // changed together.
                _dataType = DataTypeFormat(value);
                OnPropertyChanged("DataType");
            }
        }

        /// <summary>
        /// DataTypePicture Property
        /// </summary>
        [XmlElement("DataTypePicture")]
        public string Picture
        {
            get
            {
                return _dataTypePicture;
            }
            set
            {
                _dataTypePicture = value;
                OnPropertyChanged("Picture");
            }
        }

        /// <summary>
        /// MappingVariable Property
        /// </summary>
        [XmlElement("MappingExp")]
        public string MappingVariable
        {
            get
            {
                // Unlike MapVariable in the service argument, this value is saved as MappingExp
                // and raises a notification, so a mapping survives a save and reload.
                return _mappingVariable;
            }
            set
            {
                _mappingVariable = value;
                OnPropertyChanged("MappingVariable");
            }
        }


        /// <summary>
        /// DefaultValue Property
        /// </summary>
        [XmlElement("DefaultValue")]
        public string DefaultValue
        {
            get
            {
                return _defaultValue;
            }
            set
            {
                _defaultValue = value;
                OnPropertyChanged("DefaultValue");
            }
        }

        /// <summary>
        /// Mandatory Property
        /// </summary>
        [XmlElement("Mandatory")]
        public string Mandatory
        {
            // Only the exact strings "0" and "No" read as No. Anything else, including null or empty,
            // reads as Yes. Because the getter returns Yes/No, a saved file stores that text
            // rather than the original flag.
            get
            {
                if (_mandatory == "0" || _mandatory == "No")
                {
                    return "No";
                }
                else
                {
                    return "Yes";
                }
            }
            set
            {
                _mandatory = value;
                OnPropertyChanged("Mandatory");
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Same first-letter, case-sensitive mapping as the service argument: Numeric gives
        /// Numeric, Blob gives BLOB, Integer and numeric both give None.
        /// </summary>
        public MagicType DataTypeFormat(string dataType)
        {
            MagicType convertedDataType = MagicType.None;
            // Kept ahead of the switch since None would otherwise match case N and come out as
            // Numeric.
            if (dataType == MagicType.None.ToString())
            {
                return convertedDataType;
            }
            // An empty string throws ArgumentOutOfRangeException from Substring and null throws
            // NullReferenceException, so callers must pass at least one character.
            switch (dataType.ToString().Substring(0, 1))
            {
                case "A":
                    convertedDataType = MagicType.Alpha;
                    break;
                case "N":
                    convertedDataType = MagicType.Numeric;
                    break;
                case "L":
                    convertedDataType = MagicType.Logical;
                    break;
                case "D":
                    convertedDataType = MagicType.Date;
                    break;
                case "T":
                    convertedDataType = MagicType.Time;
                    break;
                case "B":
                    convertedDataType = MagicType.BLOB;
                    break;
            }
            // An unmatched first letter reaches here still holding None; an exact None returned
            // earlier with the same result.
            return convertedDataType;
        }

        #endregion
    }

    #endregion
}
