/*
 * Models one variable: its data type, an optional UDS type GUID, a default-value expression and
 * two flags. The item is filled either by XmlSerializer or by SetProperties from an XmlNode, and
 * it re-raises changes from its iBDataType and iBExpression children as its own. VariableType maps
 * between a text description and the pair of MagicType and UDS GUID through
 * DataTypeConverterMulti, and Build prepares the default value's runtime expression.
 */
using System;
using System.Xml;
using System.ComponentModel;
using System.Xml.Serialization;

using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Resources;
using TorriMex.iBolt.Interfaces;
using TorriMex.iBolt.Utility;
using TorriMex.iBolt.Converters;


namespace TorriMex.iBolt.Repositories
{
    public class VariableRepositoryItem : RepositoryBaseItem, IBuildable
    {
        #region private properties
        private bool isSysVar;
        private iBDataType dataType;
        private string udsTypeGUID;        
        private iBExpression defaultValue;
        private bool isDeleted;
        /// <summary>
        /// Name of the last property reported by this item or a child, set by the DataType and
        /// DefaultValue setters and by the child change handler.
        /// </summary>
        private string propChangeName;
        #endregion

        #region properties

        [XmlElement("IsSystemVariable")]
        public bool IsSysVar { get { return this.isSysVar; } set { this.isSysVar = value; } }
       
        /// <summary>
        /// The setter subscribes to the new type's PropertyChanged but raises no notification for
        /// the assignment itself.
        /// </summary>
        [XmlElement("Type")]
        public iBDataType DataType { get { return this.dataType; } 
            set 
            { 
                this.dataType = value;
                this.propChangeName = "DataType";
                this.dataType.PropertyChanged += new PropertyChangedEventHandler(subclass_PropertyChanged); 
            } 
        }
        private object DataType_getDataProvider()
        {
            return this;
        }

        [XmlElement("UDSType_GUID")]
        public string UDSTypeGUID { get { return this.udsTypeGUID; } set { this.udsTypeGUID = value; OnPropertyChanged("UDSTypeGUID"); } }

        /// <summary>
        /// On first read the getter creates a default: direction I, expected type taken from
        /// DataType and an empty expression, so DataType must already be set; the getter never
        /// returns null.
        /// </summary>
        public iBExpression DefaultValue
        {
            get 
            {
                if (defaultValue == null)
                {
                    defaultValue = new iBExpression();
                    
                    defaultValue.Direction = "I";
                    defaultValue.ExpectedType = DataType.MagicType;
                    defaultValue.ExpressionVal = string.Empty;
                }
                return defaultValue; }
            set
            {
                this.defaultValue = value;
                this.propChangeName = "DefaultValue";
                this.defaultValue.PropertyChanged += new PropertyChangedEventHandler(subclass_PropertyChanged);
            }
        }

        [XmlElement("isDeleted")]
        public bool IsDeleted { get { return this.isDeleted; } set { this.isDeleted = value; } }

        /// <summary>
        /// Reading converts the current MagicType and UDS GUID to a description; writing converts
        /// back, then aligns the default value's expected type.
        /// </summary>
        [XmlIgnore]
        public string VariableType { get { return GetDataType(); } set { SetDataType(value); ChangeDefaultValueType(); } }
        #endregion

        #region private methods
        private string GetDataType()
        {
            DataTypeConverterMulti dataTypeConverter = new DataTypeConverterMulti();
            return (string)dataTypeConverter.Convert(new object[] { dataType.MagicType, this.udsTypeGUID}, null, null, null);
        }

        /// <summary>
        /// ConvertBack yields the MagicType at index 0 and the UDS GUID at index 1; the GUID is
        /// written to the field directly, so no UDSTypeGUID notification fires.
        /// </summary>
        private void SetDataType(string varTypeDescription)
        {
            DataTypeConverterMulti dataTypeConverter = new DataTypeConverterMulti();
            object[] convertedBack = dataTypeConverter.ConvertBack(varTypeDescription, null, null, null);
            this.udsTypeGUID = (string)convertedBack[1];
            this.dataType.MagicType = (MagicType)convertedBack[0];
        }

        /// <summary>
        /// Reading DefaultValue here creates it if absent, so after a type change the expression
        /// exists and expects the new MagicType.
        /// </summary>
        private void ChangeDefaultValueType()
        {
            if (this.DefaultValue.ExpectedType != this.dataType.MagicType)
            {
                this.DefaultValue.ExpectedType = this.dataType.MagicType;
            }
        }

        /// <summary>
        /// A UDSName change on the data type becomes a UDSTypeGUID update instead of being
        /// forwarded: the name is copied while MagicType is UDS, otherwise the GUID is cleared.
        /// Other changes are re-raised under the child's property name.
        /// </summary>
        private void subclass_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.propChangeName = e.PropertyName;
            if (sender is iBDataType && e.PropertyName == "UDSName")
            {
                if (this.dataType.MagicType == MagicType.UDS)
                {
                    this.UDSTypeGUID = this.dataType.UDSName;
                }
                else
                {
                    this.UDSTypeGUID = null;
                }
                return;
            }
            
            OnPropertyChanged(this.propChangeName);
        }
        #endregion

        #region public methods
        /// <summary>
        /// Hidden from property grids and left out of XML, so it lives only in memory.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public bool IsChecked { get; set; }

        /// <summary>
        /// Maps a name prefix to a code: F. gives 1, C. 2, G. 3, B. 4, anything else null.
        /// </summary>
        public string GetVariableType(string variableName)
        {
            string varType = null;
            if (variableName.StartsWith("F."))
            {
                varType = "1";
            }
            else if (variableName.StartsWith("C."))
            {
                varType = "2";
            }
            else if (variableName.StartsWith("G."))
            {
                varType = "3";
            }
            else if (variableName.StartsWith("B."))
            {
                varType = "4";
            }

            return varType;
        }

        #region SetProperties
        /// <summary>
        /// Reads child elements named as XmlSerializer names them for this class. Empty Order text
        /// becomes 0; isDeleted and IsSystemVariable are true only for the exact text true. XMLGUID
        /// is reused as scratch text.
        /// </summary>
        public void SetProperties(XmlNode xmlData)
            {
                String XMLGUID = "";
                this.GUID = GetXMLNodeText("GUID", xmlData);
                XMLGUID = GetXMLNodeText("Order", xmlData);
                this.Order = (XMLGUID == "") ? 0 : Convert.ToInt32(XMLGUID);
                this.Name = GetXMLNodeText("Name", xmlData);
                this.Description = GetXMLNodeText("Description", xmlData);                
                this.DataType = GetDataType(xmlData);
                this.UDSTypeGUID = GetXMLNodeText("UDSType_GUID", xmlData);
                this.DefaultValue = GetExpression(xmlData);
                XMLGUID = GetXMLNodeText("isDeleted", xmlData);
                this.IsDeleted = XMLGUID == "true" ? true : false;
                XMLGUID = GetXMLNodeText("IsSystemVariable", xmlData);
                this.IsSysVar = XMLGUID == "true" ? true : false;
            }

        /// <summary>
        /// Returns null when no node exists at dataPath; otherwise the new type loads itself from
        /// that node.
        /// </summary>
        private iBDataType GetDataType(XmlNode xmlData, string dataPath = "Type")
        {
            iBDataType type = null;
            XmlNode dataNode = xmlData.SelectSingleNode(dataPath);
            if (dataNode != null)
            {
                type = new iBDataType();
                type.SetProperties(dataNode);
            }
            return type;
        }

        /// <summary>
        /// Returns null when there is no DefaultValue child element.
        /// </summary>
        private iBExpression GetExpression(XmlNode xmlData)
        {
            iBExpression defaultValue = null;
            XmlNode expValueNode = xmlData.SelectSingleNode("DefaultValue");
            if (expValueNode != null)
            {
                defaultValue = new iBExpression(); ;
                defaultValue.SetProperties(expValueNode);
            }
            return defaultValue;
        }

        /// <summary>
        /// Returns null only when xmlData is null; a missing child node is passed on to
        /// iBXMLFactory.getXMLNodeText.
        /// </summary>
        private string GetXMLNodeText(string xmlPath, XmlNode xmlData)
        {
            if (xmlData != null)
            {
                return iBXMLFactory.getXMLNodeText(xmlData.SelectSingleNode(xmlPath), false);
            }
            return null;
        }
        #endregion

        #region IBuildable

        /// <summary>
        /// Only a non-empty expression is prepared, and reading DefaultValue may create it first; a
        /// failure is shown and reported as false.
        /// </summary>
        public bool Build(CommonDataProvider dataProvider)
        {
            try
            {
                if (this.DefaultValue != null && DefaultValue.ExpressionVal != string.Empty)
                {
                    DefaultValue.setRuntimeExpression(dataProvider);
                }
            }
            catch (Exception ex)
            {
                iBMessageBox.ErrorMessage(ex.Message);
                return false;
            }

            return true;
        }
        #endregion
        #endregion
    }
}
