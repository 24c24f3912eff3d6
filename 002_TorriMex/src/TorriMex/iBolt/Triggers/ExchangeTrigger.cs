/*
 * Holds an exchange trigger's settings as an object tree that XmlSerializer maps to and from XML.
 * The ExchangeTrigger root wraps one Configuration element of seven string settings and one Table
 * element whose entries are repeated row elements. Every setter stores the value and then calls
 * OnPropertyChanged with its own property name. The root creates its configuration and an empty
 * table when constructed, so a new trigger can take rows at once and serializes with both children
 * present.
 */
namespace TorriMex.iBolt.Triggers
{
    using System;
    using System.Collections.Generic;
    using TorriMex.iBolt.Classes;
    using TorriMex.iBolt.Picklist;

    using System.Xml.Serialization;

    [XmlRoot("ExchangeTrigger")]
    public class iBExchangeTrigger : iBBaseData
    {
        #region Local Data

        /// <summary>
        /// Both children are created with the trigger, so ExConfig and ExTable are non-null on a
        /// new instance; only an assignment through the setters replaces them.
        /// </summary>
        iBExchangeConfig _exConfig = new iBExchangeConfig();
        iBExchangeConfigDetailsTable _exTable = new iBExchangeConfigDetailsTable();

        #endregion

        /// <summary>
        /// When nested, this element name sets the tag; the XmlRoot on iBExchangeConfig only
        /// applies when a config is serialized on its own.
        /// </summary>
        [XmlElement("Configuration")]
        public iBExchangeConfig ExConfig
        {
            get
            {
                return _exConfig;
            }
            set
            {
                _exConfig = value;
                OnPropertyChanged("ExConfig");
            }
        }

        [XmlElement("Table")]
        public iBExchangeConfigDetailsTable ExTable
        {
            get
            {
                return _exTable;
            }
            set
            {
                _exTable = value;
                // Raised only when the whole table object is replaced; rows added to or removed
                // from its list raise nothing from these classes.
                OnPropertyChanged("ExTable");
            }
        }

    }

    [XmlRoot("Configuration")]
    public class iBExchangeConfig : iBBaseData
    {
        #region Data Members

        string _IFCName;
        string _Interval;
        string _Synchronous;
        string _KeepAlive_Exp;
        string _ResultTarget_Exp;
        string _ResultLabel_Exp;
        string _UniqIdentifier_Exp;

        #endregion

        /// <summary>
        /// Every setting starts as an empty string, not null, so XmlSerializer writes all seven
        /// elements, empty, for a fresh config instead of leaving them out, and callers can use the
        /// getters without null checks.
        /// </summary>
        public iBExchangeConfig()
        {
            _IFCName = string.Empty;
            _Interval = string.Empty;
            _Synchronous = string.Empty;
            _KeepAlive_Exp = string.Empty;
            _ResultTarget_Exp = string.Empty;
            _ResultLabel_Exp = string.Empty;
            _UniqIdentifier_Exp = string.Empty;
        }

        #region Properties

        /// <summary>
        /// IFCName Property
        /// </summary>
        [XmlElement("IFCName")]
        public string IFCName
        {
            get
            {
                return _IFCName;
            }
            set
            {
                _IFCName = value;
                OnPropertyChanged("IFCName");
            }
        }

        /// <summary>
        /// Interval Property
        /// </summary>
        [XmlElement("Interval")]
        public string Interval
        {
            // Kept as raw text: nothing here parses or range-checks the interval, so any string,
            // empty included, round-trips unchanged.
            get
            {
                return _Interval;
            }
            set
            {
                _Interval = value;
                OnPropertyChanged("Interval");
            }
        }

        /// <summary>
        /// Synchronous Property
        /// </summary>
        [XmlElement("Synchronous")]
        public string Synchronous
        {
            get
            {
                return _Synchronous;
            }
            set
            {
                _Synchronous = value;
                OnPropertyChanged("Synchronous");
            }
        }

        /// <summary>
        /// KeepAlive_Exp Property
        /// </summary>
        [XmlElement("KeepAlive_Exp")]
        public string KeepAlive_Exp
        {
            get
            {
                return _KeepAlive_Exp;
            }
            set
            {
                _KeepAlive_Exp = value;
                OnPropertyChanged("KeepAlive_Exp");
            }
        }

        /// <summary>
        /// ResultTarget_Exp Property
        /// </summary>
        [XmlElement("ResultTarget_Exp")]
        public string ResultTarget_Exp
        {
            get
            {
                return _ResultTarget_Exp;
            }
            set
            {
                _ResultTarget_Exp = value;
                OnPropertyChanged("ResultTarget_Exp");
            }
        }

        /// <summary>
        /// ResultLabel_Exp Property
        /// </summary>
        [XmlElement("ResultLabel_Exp")]
        public string ResultLabel_Exp
        {
            get
            {
                return _ResultLabel_Exp;
            }
            set
            {
                _ResultLabel_Exp = value;
                OnPropertyChanged("ResultLabel_Exp");
            }
        }

        /// <summary>
        /// UniqIdentifier_Exp Property
        /// </summary>
        [XmlElement("UniqIdentifier_Exp")]
        public string UniqIdentifier_Exp
        {
            get
            {
                return _UniqIdentifier_Exp;
            }
            set
            {
                _UniqIdentifier_Exp = value;
                OnPropertyChanged("UniqIdentifier_Exp");
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Returns this same instance, not a copy, so a caller that edits the result edits the
        /// trigger's own configuration and raises its notifications.
        /// </summary>
        public iBExchangeConfig GetValues()
        {
            return this;
        }

        #endregion

    }

    [XmlRoot("Table")]
    public class iBExchangeConfigDetailsTable : iBBaseData
    {
        /// <summary>
        /// Starts as an empty list so rows can be added without first assigning one.
        /// </summary>
        List<iBExchangeConfigDetails> _exConfigDetails = new List<iBExchangeConfigDetails>();

        /// <summary>
        /// With XmlElement on a list, each entry is written as its own row element directly under
        /// Table, with no wrapping element around the rows.
        /// </summary>
        [XmlElement("row")]
        public List<iBExchangeConfigDetails> ExConfigDetails
        {
            get
            {
                return _exConfigDetails;
            }
            set
            {
                _exConfigDetails = value;
                OnPropertyChanged("ExConfigDetails");
            }
        }
    }

    /// <summary>
    /// Has no constructor, unlike the config, so its four strings start null and XmlSerializer
    /// leaves those elements out of a row until they are set.
    /// </summary>
    [XmlRoot("row")]
    public class iBExchangeConfigDetails : iBBaseData
    {
        #region Data Members

        string _RowLabel;
        string _Entity;
        string _FolderList;
        string _Operation;

        #endregion

        #region Properties

        /// <summary>
        /// RowLabel Property
        /// </summary>
        [XmlElement("RowLabel")]
        public string RowLabel
        {
            get
            {
                return _RowLabel;
            }
            set
            {
                _RowLabel = value;
                OnPropertyChanged("RowLabel");
            }
        }

        /// <summary>
        /// Entity Property
        /// </summary>
        [XmlElement("Object")]
        public string Entity
        {
            // The XML tag for this value is Object, not Entity, so hand-edited files must use that
            // name.
            get
            {
                return _Entity;
            }
            set
            {
                _Entity = value;
                OnPropertyChanged("Entity");
            }
        }

        /// <summary>
        /// FolderList Property
        /// </summary>
        [XmlElement("Label")]
        public string FolderList
        {
            // Read and written as the Label element; the name FolderList never appears in the XML.
            get
            {
                return _FolderList;
            }
            set
            {
                _FolderList = value;
                OnPropertyChanged("FolderList");
            }
        }

        /// <summary>
        /// Operation Property
        /// </summary>
        [XmlElement("Operation")]
        public string Operation
        {
            get
            {
                return _Operation;
            }
            set
            {
                _Operation = value;
                OnPropertyChanged("Operation");
            }
        }
        #endregion

    }

}
