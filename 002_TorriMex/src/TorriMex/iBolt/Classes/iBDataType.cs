/*
 * Describes a data type (a MagicType value, a picture string and unicode and nillable flags) that
 * can be loaded either by XmlSerializer through the element attributes or by hand from an XmlNode
 * through SetProperties. Both routes use the same element names, Type, Picture, isUnicode and
 * isNillable. Bound views get PropertyChanged for MagicType, MagicPicture and UDSName only.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Xml;
using TorriMex.iBolt.Utility;

namespace TorriMex.iBolt.Classes
{
    public class iBDataType : INotifyPropertyChanged
    {
        private string udsName;
        private MagicType magicType;
        private string magicPicture;
        private bool isUnicode;
        private bool isNillable;

        [XmlElement("Type")]
        public MagicType MagicType
        {
            get { return magicType; }
            set
            {
                this.magicType = value;
                OnPropertyChanged("MagicType");
            }
        }

        [XmlElement("Picture")]
        public string MagicPicture
        {
            get { return magicPicture; }
            set
            {
                this.magicPicture = value;
                OnPropertyChanged("MagicPicture");
            }
        }

        /// <summary>
        /// IsUnicode and IsNillable assign without raising PropertyChanged, so a bound view is not
        /// told when they change.
        /// </summary>
        [XmlElement("isUnicode")]
        public bool IsUnicode
        {
            get { return isUnicode; }
            set { this.isUnicode = value; }
        }

        [XmlElement("isNillable")]
        public bool IsNillable
        {
            get { return isNillable; }
            set { this.isNillable = value; }
        }

        /// <summary>
        /// Left out of XML and hidden from property browsers. Unlike MagicType and MagicPicture,
        /// which notify on every assignment, this setter notifies only when the value actually
        /// differs.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public string UDSName
        {
            get { return udsName; }
            set
            {
                if (this.udsName != value)
                {
                    this.udsName = value;
                    OnPropertyChanged("UDSName");
                }
            }
        }

        #region Set Fields' Values
        /// <summary>
        /// Each value goes through its property setter, so MagicType and MagicPicture raise
        /// PropertyChanged even when the loaded value equals the current one. The text is converted
        /// by iBUtility before it is assigned.
        /// </summary>
        public void SetProperties(XmlNode _Data)
        {
            MagicType = iBUtility.MagicTypeStrToEnum(GetXMLNodeText(_Data, "Type"));
            MagicPicture = GetXMLNodeText(_Data, "Picture");
            IsUnicode = iBUtility.IBConvertToBoolean(GetXMLNodeText(_Data, "isUnicode"));
            IsNillable = iBUtility.IBConvertToBoolean(GetXMLNodeText(_Data, "isNillable"));
        }

        /// <summary>
        /// XMLPath is an XPath relative to _XMLData. When the node itself is null, this returns
        /// null without querying. A missing child gives a null node, which is handed to
        /// getXMLNodeText.
        /// </summary>
        private String GetXMLNodeText(XmlNode _XMLData, String XMLPath)
        {
            if (_XMLData != null)
                return iBXMLFactory.getXMLNodeText(_XMLData.SelectSingleNode(XMLPath), false);
            return null;
        }
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(String name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
        #endregion
    }
}
