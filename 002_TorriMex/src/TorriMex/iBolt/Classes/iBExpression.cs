/*
 * Holds an expression in three forms: the stored development text (ExpressionVal), a display form
 * derived from it by ExpConverter, and a runtime form produced by Convert2Runtime. For XML, the
 * string properties are ignored and the development and runtime text are written as base64 byte
 * arrays through iBUtility's text and byte conversions. The data provider is not stored; it is
 * pulled on demand through the getDataProvider event, so an owner must subscribe before
 * DisplayExpVal, setDevelopmentExpression or the parameterless setRuntimeExpression are used.
 * RuntimeExpression changes only when setRuntimeExpression is called; editing ExpressionVal leaves
 * it as it was.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Xml;
using TorriMex.iBolt.Converters;
using TorriMex.iBolt.Interfaces;
using TorriMex.iBolt.Utility;

namespace TorriMex.iBolt.Classes
{
    public class iBExpression : INotifyPropertyChanged, ICloneable
    {
        /// <summary>
        /// Used as a callback that returns the provider. With several handlers, only the last
        /// handler's return value is seen.
        /// </summary>
        public delegate object getOBJDataProvider();
        public event getOBJDataProvider getDataProvider;

        /// <summary>
        /// Stands in for ExpressionVal during serialization. Null or empty text yields null, so
        /// XmlSerializer omits the element. On deserialization the setter turns the bytes back into
        /// text.
        /// </summary>
        [XmlElement("ExpressionVal", DataType = "base64Binary", Type = typeof(byte[]))]
        public byte[] ExpressionValInBytes
        {
            get
            {
                if (expressionVal != null & expressionVal != String.Empty)
                    return TorriMex.iBolt.Utility.iBUtility.TextToByteArray(expressionVal);
                else
                    return null;
            }
            set{ expressionVal = TorriMex.iBolt.Utility.iBUtility.ByteArrayToText(value); }
        }

        /// <summary>
        /// Same byte-array round trip as ExpressionValInBytes, applied to runtimeExpression.
        /// </summary>
        [XmlElement("RuntimeExpression", DataType = "base64Binary", Type = typeof(byte[]))]
        public byte[] RuntimeValInBytes
        {
            get
            {
                if (runtimeExpression != null & runtimeExpression != String.Empty)
                    return TorriMex.iBolt.Utility.iBUtility.TextToByteArray(runtimeExpression);
                else
                    return null;
            }
            set { runtimeExpression = TorriMex.iBolt.Utility.iBUtility.ByteArrayToText(value); }
        }

        private String expressionVal;
        private MagicType expectedType;
        private String direction;
        private String runtimeExpression;
        private bool useFlowID=false;

        /// <summary>
        /// Plain assignment with no PropertyChanged. Only DisplayExpVal notifies about changes to
        /// the stored text.
        /// </summary>
        [XmlIgnore]
        public String ExpressionVal
        {
            get { return expressionVal; }
            set
            {
                if (expressionVal != value)
                {
                    expressionVal = value;
                }
            }
        }

        [XmlIgnore]
        public String RuntimeExpression
        {
            get { return runtimeExpression; }
            set
            {
                if (runtimeExpression != value)
                {
                    runtimeExpression = value;
                }
            }
        }

        public MagicType ExpectedType
        {
            get { return expectedType; }
            set { expectedType = value; }
        }

        public String Direction
        {
            get { return direction; }
            set { direction = value; }
        }
         
        /// <summary>
        /// Each read converts the stored development text into its display form. A write converts
        /// the user's text into development form, then stores it and raises both names only if the
        /// result differs from what is stored.
        /// </summary>
        [XmlIgnore]
        public String DisplayExpVal
        {
            get { return getDisplayExpression(); }
            set
            {
                String _NewValue = setDevelopmentExpression(value);
                if (expressionVal != _NewValue)
                {
                    expressionVal = _NewValue;
                    OnPropertyChanged("ExpressionVal");
                    OnPropertyChanged("DisplayExpVal");    
                }
                
            }
        }

        /// <summary>
        /// Invokes the callback on every access and casts its result to CommonDataProvider.
        /// </summary>
        [XmlIgnore]
        public CommonDataProvider DataProvider
        {
            get { return (CommonDataProvider)getDataProvider(); }
        }

        /// <summary>
        /// Not serialized. It only affects setDevelopmentExpression, where it is copied onto the
        /// converter.
        /// </summary>
        [XmlIgnore]
        public bool UseFlowID
        {
            get { return useFlowID; }
            set { useFlowID = value; }
        }
       
        #region Set Fields' Values
        /// <summary>
        /// Reads ExpressionVal, ExpectedType and Direction as element text. RuntimeExpression and
        /// UseFlowID are not loaded here.
        /// </summary>
        public void SetProperties(XmlNode Data)
        {
            ExpressionVal = GetXMLNodeText(Data, "ExpressionVal");
            ExpectedType = iBUtility.MagicTypeStrToEnum(GetXMLNodeText(Data, "ExpectedType"));
            Direction = GetXMLNodeText(Data, "Direction");
        }

        private String GetXMLNodeText(XmlNode _XMLData, String XMLPath)
        {
            if (_XMLData != null)
            {
                String result = iBXMLFactory.getXMLNodeText(_XMLData.SelectSingleNode(XMLPath), false);
                return result;
            }
            return null;
        }
        #endregion

        /// <summary>
        /// An empty or null stored text returns an empty string without asking for a provider.
        /// </summary>
        public string getDisplayExpression()
        {
            if (ExpressionVal != null & ExpressionVal != String.Empty)
            {
                var Converter = new ExpConverter();
                return Converter.Convert2Deployment(ExpressionVal, DataProvider,true);
            }
            else
            {
                return String.Empty;
            }   
        }

        /// <summary>
        /// The exact empty string returns empty without querying the provider. Any other value is
        /// passed to the converter along with the UseFlowID setting.
        /// </summary>
        public string setDevelopmentExpression(String value)
        {
            if (value != String.Empty)
                return new ExpConverter() { UseFlowID= this.UseFlowID}.Convert2Development(value, DataProvider, true);
            else
                return string.Empty;
            
        }

        /// <summary>
        /// This overload fetches the provider through getDataProvider. The overload below takes an
        /// explicit provider, so it works without a subscribed handler.
        /// </summary>
        public void setRuntimeExpression()
        {
            UpdateRuntimeExpression(DataProvider);
        }

        public void setRuntimeExpression(CommonDataProvider dataProvider)
        {
            UpdateRuntimeExpression(dataProvider);
        }

        /// <summary>
        /// With no stored text, RuntimeExpression keeps its previous value. ToString("d") renders
        /// ExpectedType as its numeric value in decimal, so a member whose value is 3 passes "3" to
        /// EnumToValue.
        /// </summary>
        private void UpdateRuntimeExpression(CommonDataProvider dataProvider)
        {
            if (ExpressionVal != null && ExpressionVal != String.Empty)
            {
                var converter = new ExpConverter();
                this.RuntimeExpression = converter.Convert2Runtime(this.ExpressionVal, dataProvider, this.Direction, iBUtility.EnumToValue(this.ExpectedType.ToString("d")));
            }
        }

        /// <summary>
        /// Returns the development text, which may be null.
        /// </summary>
        public override string ToString()
        {
            return ExpressionVal;
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(String name)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(name));
        }
        #endregion

        /// <summary>
        /// Shares the provider callback, so the clone resolves the same provider. PropertyChanged
        /// subscribers are not carried over. The initializer uses setters that raise no
        /// notifications.
        /// </summary>
        public object Clone()
        {
            return new iBExpression() { ExpressionVal = this.ExpressionVal, ExpectedType = this.ExpectedType, Direction = this.Direction, RuntimeExpression=this.RuntimeExpression, UseFlowID=this.UseFlowID, getDataProvider=this.getDataProvider};
        }
    }
}
