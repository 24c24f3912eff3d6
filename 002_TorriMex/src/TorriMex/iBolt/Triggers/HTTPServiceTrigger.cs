/*
 * Models an HTTP service trigger as a tree XmlSerializer can read and write. The OperationsData
 * root holds repeated Operation elements, and each operation holds repeated Argument elements,
 * with no wrapper around either list. Each argument keeps its data type as a MagicType while
 * exposing and saving it as text through DataTypeFormat, and Mandatory is read back as Yes or No.
 * Both list fields start null, so a new object has no lists until they are assigned.
 */
namespace TorriMex.iBolt.Triggers
{
    using System.Collections.Generic;
    using TorriMex.iBolt.Classes;
    using TorriMex.iBolt.ScreenBuilder;
    using System.Xml.Serialization;

    [XmlRoot("OperationsData")]
    public class HTTPServiceTrigger : iBBaseData
    {
        #region Data Members
        private List<iBHTTPServiceOperation> _operationsData;
        #endregion
        #region Properties
        /// <summary>
        /// OperationsData Property
        /// </summary>
        /// 
        [XmlElement("Operation")]
        public List<iBHTTPServiceOperation> Operation
        {
            get
            {
                return _operationsData;
            }
            set
            {
                // Unlike most setters in these classes, this one raises no notification, so
                // replacing the whole operation list goes unreported.
                _operationsData = value;
            }
        }
        #endregion
    }

    #region Operation

    [XmlRoot("Operation")]
    public class iBHTTPServiceOperation : iBBaseData
    {
        #region Data Members
        private string _operationID;
        private string _operationName;
        private List<iBHTTPServiceArgument> _argumentData;
        
        #endregion

        #region Properties

        /// <summary>
        /// OperationID Property
        /// </summary>
        [XmlElement("OperationID")]
        public string OperationID
        {
            // Saved as OperationID, whereas iBHTTPOperation in HTTPTrigger.cs saves the same
            // property as ID.
            get
            {
                return _operationID;
            }
            set
            {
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

        /// <summary>
        /// ArgumentData Property
        /// </summary>
        /// 
        [XmlElement("Argument")]
        public List<iBHTTPServiceArgument> ArgumentData
        {
            get
            {
                return _argumentData;
            }
            set
            {
                // No notification here either; replacing an operation's arguments is not reported.
                _argumentData = value;
            }
        }
        
        #endregion
    }

    #endregion

    #region Arguments

    [XmlRoot("Argument")]
    public class iBHTTPServiceArgument : iBBaseData
    {
        #region Data Members
        private string _argumentID;
        private string _argumentName;
        private MagicType _dataType;
        private string _dataTypePicture;
        private string _defaultValue;
        private string _mandatory;
        private string _mapVariable;

        #endregion

        #region Properties

        /// <summary>
        /// ArgumentId Property
        /// </summary>
        [XmlElement("ID")]
        public string ID
        {
            get
            {
                return _argumentID;
            }
            set
            {
                // Setting ID raises no notification, unlike Name and the other saved argument
                // properties.
                _argumentID = value;
            }
        }

        /// <summary>
        /// ArgumentName Property
        /// </summary>
        [XmlElement("Name")]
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
                // Returns the enum member's name, so the text read back is normalised: A, Alpha
                // and Abc all come back as Alpha.
                return _dataType.ToString();
            }
            set
            {
                // Conversion runs on every set, including when XmlSerializer reads the DataType
                // element, so only the first letter of the saved text survives a load.
                _dataType = DataTypeFormat(value);
                OnPropertyChanged("DataType");
            }
        }

        /// <summary>
        /// DataTypePicture Property
        /// </summary>
        [XmlElement("Picture")]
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
            // "0" and "No" read as No; every other value, null included, reads as Yes. After a save,
            // the file holds Yes or No rather than the stored flag.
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

        /// <summary>
        /// Mapping field Property
        /// </summary>
        [XmlIgnore]
        public string MapVariable
        {
            // XmlIgnore keeps this out of the XML, so the mapping lives only in memory: a freshly
            // loaded argument has it null, and setting it raises no notification.
            get
            {
                return _mapVariable;
            }
            set
            {
                _mapVariable = value;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Maps a type name to MagicType by its first character only, case-sensitively: A to Alpha,
        /// N Numeric, L Logical, D Date, T Time, B BLOB. Any other first character, lower-case
        /// letters included, gives None.
        /// </summary>
        public MagicType DataTypeFormat(string dataType)
        {
            MagicType convertedDataType = MagicType.None;
            // Checked before the switch because None begins with N and would otherwise be read as
            // Numeric.
            if (dataType == MagicType.None.ToString())
            {
                return convertedDataType;
            }
            // Needs at least one character: an empty string makes Substring throw
            // ArgumentOutOfRangeException, and null passes the check above only to throw
            // NullReferenceException here.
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
            // For Date the switch sets Date; for Xml no case matches, so the starting None is
            // returned.
            return convertedDataType;
        }

        #endregion
    }

    #endregion
}
