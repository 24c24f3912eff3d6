/*
 * Describes the resource a step uses: either a fixed name (ResSerName) or, when IsDynamic is set,
 * an iBExpression in DynamicExp. It can be read by XmlSerializer under the root ResourceInfo or by
 * hand through SetProperties, which builds a nested expression from the DynamicExp child element.
 * Build, from IBuildable, has the expression compute its runtime form with the provider it is
 * given.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Xml;
using TorriMex.iBolt.Utility;
using TorriMex.iBolt.Interfaces;

namespace TorriMex.iBolt.Classes
{
    [Serializable]
    [XmlRoot("ResourceInfo")]
    public class iBResourceInfo : INotifyPropertyChanged, IBuildable
    {
        private Boolean isDynamic = false;
        private String resSerName;
        private iBExpression dynamicExp = null;


        public iBResourceInfo()
        {
        }

        /// <summary>
        /// Copies the fields directly, so no PropertyChanged is raised. The expression is cloned
        /// rather than shared, so editing the copy's expression leaves the original untouched,
        /// while both clones still use the same provider callback.
        /// </summary>
        public iBResourceInfo(iBResourceInfo originalStepDataResource)
        {
            this.isDynamic = originalStepDataResource.isDynamic;
            this.resSerName = originalStepDataResource.resSerName;
            if (originalStepDataResource.dynamicExp != null)
            {
                this.dynamicExp = (iBExpression)originalStepDataResource.dynamicExp.Clone();
            }
        }

        [XmlElement("isDynamic")]
        public Boolean IsDynamic
        {
            get { return isDynamic; }
            set
            {
                isDynamic = value;
                OnPropertyChanged("IsDynamic");
            }
        }
        /// <summary>
        /// Has no XmlElement attribute, so the serializer uses the element name ResSerName, which
        /// is the same name SetProperties reads.
        /// </summary>
        public String ResSerName
        {
            get { return resSerName; }
            set
            {
                resSerName = value;
                OnPropertyChanged("ResSerName");
            }
        }
        public iBExpression DynamicExp
        {
            get { return dynamicExp; }
            set
            {
                dynamicExp = value;
                OnPropertyChanged("DynamicExp");
            }
        }

        #region Set Fields' Values
        /// <summary>
        /// All three setters raise PropertyChanged, even when a value is unchanged.
        /// </summary>
        public void SetProperties(XmlNode Data)
        {
            IsDynamic = iBUtility.IBConvertToBoolean(GetXMLNodeText(Data, "isDynamic"));
            ResSerName = GetXMLNodeText(Data, "ResSerName");
            DynamicExp = GetExpression(Data);
        }

        /// <summary>
        /// Data must be non-null, because SelectSingleNode is called on it directly. With no
        /// DynamicExp child this returns null. A created expression has no provider callback
        /// subscribed.
        /// </summary>
        private iBExpression GetExpression(XmlNode Data)
        {
            iBExpression Exp = null;
            XmlNode res = Data.SelectSingleNode("DynamicExp");
            if (res != null)
            {
                Exp = new iBExpression();
                Exp.SetProperties(res);
            }
            return Exp;
        }

        private String GetXMLNodeText(XmlNode _XMLData, String XMLPath)
        {
            if (_XMLData != null)
                return TorriMex.iBolt.Utility.iBXMLFactory.getXMLNodeText(_XMLData.SelectSingleNode(XMLPath), false);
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

        #region IBuildable

        /// <summary>
        /// Does not check IsDynamic; it processes any expression that is present. It always returns
        /// true. An expression with empty text keeps its earlier runtime value.
        /// </summary>
        public bool Build(CommonDataProvider dataProvider)
        {
            if (dynamicExp != null)
                dynamicExp.setRuntimeExpression(dataProvider);
            return true;
        }

        #endregion
    }
}
