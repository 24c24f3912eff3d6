/*
 * Describes a converter entry: a dynamic flag, a file path and a delimiter. Each setter passes the
 * property's name to the base class's change notification. Its Type is always Converter and is
 * left out of XML. IsDynamic is written under a lower-case element name.
 */
using System;
using System.Collections.Generic;
using TorriMex.iBolt.Converters;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Collections;

namespace TorriMex.iBolt.Repositories
{
    public class ConverterRepositoryItem : RepositoryBaseItem
    {
        private bool isDynamic;
        private String filePath;
        private String delimiter;

        [XmlIgnore]
        public override RepositoryType Type
        {
            get { return RepositoryType.Converter; }
        }

        /// <summary>
        /// The XML element name is isDynamic, which differs in case from the property name, so
        /// files written earlier only load if both sides keep this spelling.
        /// </summary>
        [XmlElement("isDynamic")]
        public bool IsDynamic
        {
            get { return isDynamic; }
            set
            {
                isDynamic = value;
                OnPropertyChanged("IsDynamic");
            }
        }

        public String FilePath
        {
            get { return filePath; }
            set
            {
                filePath = value;
                OnPropertyChanged("FilePath");
            }
        }

        /// <summary>
        /// The delimiter is stored as a string, so it may hold more than one character or be null.
        /// </summary>
        public String Delimiter
        {
            get { return delimiter; }
            set
            {
                delimiter = value;
                OnPropertyChanged("Delimiter");
            }
        }

        #region OnWindowsRequest

        private void subclass_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        #endregion

        public static ConverterRepositoryItem CreateDefaultConverter(IList _repList)
        {           
            return null;
        }
    }
}
