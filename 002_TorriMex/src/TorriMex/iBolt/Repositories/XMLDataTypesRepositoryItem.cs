/*
 * Models an XML data type entry: an internal flag and an iBDataType whose changes are re-raised as
 * this item's own. VariableType converts between the type's MagicType and a text description
 * through DataTypeConverter, with no UDS GUID involved.
 */
using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

using TorriMex.iBolt.Classes;

namespace TorriMex.iBolt.Repositories
{
    public class XMLDataTypesRepositoryItem: RepositoryBaseItem
    {
        private bool isInternal;
        private iBDataType xmlType;

        #region public properties
        [XmlElement("isInternal")]
        public bool IsInternal { get { return this.isInternal; } set { this.isInternal = value; OnPropertyChanged("isInternal"); } }

        [XmlElement("Type")]
        public iBDataType IBXMLType { get { return this.xmlType; } set { this.xmlType = value; this.xmlType.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(subclass_PropertyChanged); } }

        /// <summary>
        /// Not serialized; both directions need IBXMLType to be set, and writing changes that
        /// type's MagicType in place.
        /// </summary>
        [XmlIgnore]
        public string VariableType { get { return GetDataType(); } set { SetDataType(value); } }
        #endregion

        #region private methods
        private string GetDataType()
        {
            TorriMex.iBolt.Converters.DataTypeConverter dataTypeConverter = new TorriMex.iBolt.Converters.DataTypeConverter();
            return (string)dataTypeConverter.Convert(this.IBXMLType.MagicType, null, null, null);
        }

        private void SetDataType(string magicType)
        {
            TorriMex.iBolt.Converters.DataTypeConverter dataTypeConverter = new TorriMex.iBolt.Converters.DataTypeConverter();
            this.IBXMLType.MagicType = (MagicType)dataTypeConverter.ConvertBack(magicType, null, null, null);
        }

        private void subclass_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.OnPropertyChanged(e.PropertyName);
        }
        #endregion
    }
}
