/*
 * Holds the settings for a WebSphere MQ trigger as a set of expressions serialized under a
 * WebSphereMQsetup root, together with two small combo sources that feed its drop-downs. Every
 * setter stores its value and then calls OnPropertyChanged. Each property also carries
 * screen-builder attributes naming the control kind and, for expressions, a type and an input
 * direction. Sequence numbers run from 1 to 22 without gaps: entries 1 to 20 sit in group 1, "Get
 * Operation Parameters", and 21 and 22 sit in group 2, "Reconnection Policy". Combo properties
 * point at a class implementing IiBListCombo, whose getComboList returns a freshly built list.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Xml;
using System.Xml.Serialization;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Picklist;
using TorriMex.iBolt.Repositories;
using TorriMex.iBolt.ScreenBuilder;
using TorriMex.iBolt.Utility;
namespace TorriMex.iBolt.Triggers
{
   [XmlRoot("WebSphereMQsetup")]
   [iBScreenTitle("WMQConfiguration")]
   public class iBWebSphereMQTrigger:iBBaseData
   {
      iBExpression _clientOrServerExp;
      /// <summary>
      /// Offers the choices from iBClientServerCombo, whose stored values are the strings "C" and
      /// "S".
      /// </summary>
      [XmlElement("ClientOrServerExp")]
      [iBScreenBuilder(1, ControlType.ComboBox, 1, "Get Operation Parameters")]
      [iBLocCategory("ConfigDetails")]
      [iBScreenBuilderCombo(typeof(iBClientServerCombo))]
      public iBExpression ClientOrServerExp
      {
         get { return _clientOrServerExp; }
         set { _clientOrServerExp = value;
         OnPropertyChanged("ClientOrServerExp");
         }
         
      }
      iBExpression _dynConnectionExp;
      /// <summary>
      /// Attribute order varies from property to property in this class. C# attaches attributes the
      /// same way whatever their order, so the mix has no effect.
      /// </summary>
      [iBLocCategory("ConfigDetails")]
      [XmlElement("DynConnectionExp")]
      [iBScreenBuilderExpression(MagicType.Numeric,Direction.Input)]
      [iBScreenBuilder(2, ControlType.CheckBox, 1, "Get Operation Parameters")]
      public iBExpression DynConnectionExp
      {
         get { return _dynConnectionExp; }
         set { _dynConnectionExp = value;
         OnPropertyChanged("DynConnectionExp");
         }
         
      }
      iBExpression _channelNameExp;
      [iBLocCategory("ConfigDetails")]
      [iBScreenBuilderExpression(MagicType.Alpha, Direction.Input)]
      [XmlElement("ChannelNameExp")]
      [iBScreenBuilder(3, ControlType.ExpressionAssistor, 1, "Get Operation Parameters")]
      public iBExpression ChannelNameExp
      {
         get { return _channelNameExp; }
         set { _channelNameExp = value;
         OnPropertyChanged("ChannelNameExp");
         }
         
      }
      iBExpression _hostURLExp;
      [iBLocCategory("ConfigDetails")]
      [iBScreenBuilder(4, ControlType.ExpressionAssistor, 1, "Get Operation Parameters")]
      [iBScreenBuilderExpression(MagicType.Alpha, Direction.Input)]
      [XmlElement("HostURLExp")]
      public iBExpression HostURLExp
      {
         get { return _hostURLExp; }
         set { _hostURLExp = value;
         OnPropertyChanged("HostURLExp");
         }
         
      }
      iBExpression _portExp;
      /// <summary>
      /// Port is the only connection field typed Numeric; the channel, host and queue names are
      /// Alpha.
      /// </summary>
      [iBScreenBuilder(5, ControlType.ExpressionAssistor, 1, "Get Operation Parameters")]
      [iBScreenBuilderExpression(MagicType.Numeric, Direction.Input)]
      [iBLocCategory("ConfigDetails")]
      [XmlElement("PortExp")]
      public iBExpression PortExp
      {
         get { return _portExp; }
         set { _portExp = value;
         OnPropertyChanged("PortExp");
         }
         
      }
      iBExpression _queueNameExp;
      [iBLocCategory("ConfigDetails")]
      [iBScreenBuilderExpression(MagicType.Alpha, Direction.Input)]
      [XmlElement("QueueNameExp")]
      [iBScreenBuilder(6, ControlType.ExpressionAssistor, 1, "Get Operation Parameters")]
      public iBExpression QueueNameExp
      {
         get { return _queueNameExp; }
         set { _queueNameExp = value;
         OnPropertyChanged("QueueNameExp");
         }
         
      }
      iBExpression _dataTypeExp;
      [XmlElement("DataTypeExp")]
      [iBScreenBuilderCombo(typeof(VariableRepositoryItemTypeComboList))]
      [iBScreenBuilder(7, ControlType.ComboBox, 1, "Get Operation Parameters")]
      [iBLocCategory("ConfigDetails")]
      public iBExpression DataTypeExp
      {
         get { return _dataTypeExp; }
         set { _dataTypeExp = value;
         OnPropertyChanged("DataTypeExp");
         }
         
      }
      iBExpression _saveToFIleExp;
      [iBLocCategory("ConfigDetails")]
      [XmlElement("SaveToFIleExp")]
      [iBScreenBuilderCombo(typeof(iBComboListYesNoInt))]
      [iBScreenBuilder(8, ControlType.ComboBox, 1, "Get Operation Parameters")]
      public iBExpression SaveToFIleExp
      {
         get { return _saveToFIleExp; }
         set { _saveToFIleExp = value;
         OnPropertyChanged("SaveToFIleExp");
         }
         
      }
      iBExpression _blobOutPutExp;
      [iBLocCategory("ConfigDetails")]
      [iBScreenBuilderExpression(MagicType.Alpha, Direction.Input)]
      [iBScreenBuilder(9, ControlType.ExpressionAssistor, 1, "Get Operation Parameters")]
      [XmlElement("BlobOutPutExp")]
      public iBExpression BlobOutPutExp
      {
         get { return _blobOutPutExp; }
         set { _blobOutPutExp = value;
         OnPropertyChanged("BlobOutPutExp");
         }
         
      }
      iBExpression _subscribeExp;
      [XmlElement("SubscribeExp")]
      [iBScreenBuilder(10, ControlType.CheckBox, 1, "Get Operation Parameters")]
      [iBLocCategory("ConfigDetails")]
      [iBScreenBuilderExpression(MagicType.Numeric , Direction.Input)]
      public iBExpression SubscribeExp
      {
         get { return _subscribeExp; }
         set { _subscribeExp = value;
         OnPropertyChanged("SubscribeExp");
         }
         
      }
      iBExpression _brokerStreamExp;
      [XmlElement("BrokerStreamExp")]
      [iBScreenBuilderExpression(MagicType.Alpha, Direction.Input)]
      [iBScreenBuilder(11, ControlType.ExpressionAssistor, 1, "Get Operation Parameters")]
      [iBLocCategory("ConfigDetails")]
      public iBExpression BrokerStreamExp
      {
         get { return _brokerStreamExp; }
         set { _brokerStreamExp = value;
         OnPropertyChanged("BrokerStreamExp");
         }
         
      }
      iBExpression _topicExp;
      /// <summary>
      /// Broker stream and topic are Alpha text fields, numbered 11 and 12 after the Subscribe
      /// check box.
      /// </summary>
      [iBScreenBuilder(12, ControlType.ExpressionAssistor, 1, "Get Operation Parameters")]
      [XmlElement("TopicExp")]
      [iBScreenBuilderExpression(MagicType.Alpha, Direction.Input)]
      [iBLocCategory("ConfigDetails")]
      public iBExpression TopicExp
      {
         get { return _topicExp; }
         set { _topicExp = value;
         OnPropertyChanged("TopicExp");
         }
         
      }
      iBExpression _correlationExp;
      /// <summary>
      /// Correlation and group values are BLOB expressions, while the neighbouring name fields are
      /// Alpha.
      /// </summary>
      [XmlElement("CorrelationExp")]
      [iBScreenBuilderExpression(MagicType.BLOB,Direction.Input)]
      [iBScreenBuilder(13, ControlType.ExpressionAssistor, 1, "Get Operation Parameters")]
      [iBLocCategory("ConfigDetails")]
      public iBExpression CorrelationExp
      {
         get { return _correlationExp; }
         set { _correlationExp = value;
         OnPropertyChanged("CorrelationExp");
         }
         
      }
      iBExpression _groupExp;
      [XmlElement("GroupExp")]
      [iBScreenBuilderExpression(MagicType.BLOB, Direction.Input)]
      [iBScreenBuilder(14, ControlType.ExpressionAssistor, 1, "Get Operation Parameters")]
      [iBLocCategory("ConfigDetails")]
      public iBExpression GroupExp
      {
         get { return _groupExp; }
         set { _groupExp = value;
         OnPropertyChanged("GroupExp");
         }
         
      }
      iBExpression _lowHiExp;
      /// <summary>
      /// This line uses the fully qualified name of iBComboListYesNoInt. It resolves to the same
      /// type as the SaveToFIleExp combo, because TorriMex.iBolt.Utility is already imported.
      /// </summary>
      [iBScreenBuilderCombo(typeof(TorriMex.iBolt.Utility.iBComboListYesNoInt))]
      [XmlElement("LowHiExp")]
      [iBScreenBuilder(15, ControlType.ComboBox, 1, "Get Operation Parameters")]
      [iBLocCategory("ConfigDetails")]
      public iBExpression LowHiExp
      {
         get { return _lowHiExp; }
         set { _lowHiExp = value;
         OnPropertyChanged("LowHiExp");
         }
         
      }
      iBExpression _encodingExp;
      [iBLocCategory("ConfigDetails")]
      [iBScreenBuilder(16, ControlType.ComboBox, 1, "Get Operation Parameters")]
      [iBScreenBuilderCombo(typeof(EncodingRespositoryItemCombo))]
      [XmlElement("EncodingExp")]
      public iBExpression EncodingExp
      {
         get { return _encodingExp; }
         set { _encodingExp = value;
         OnPropertyChanged("EncodingExp");
         }
         
      }
      iBExpression _codePageExp;
      [iBScreenBuilderExpression(MagicType.Numeric, Direction.Input)]
      [iBScreenBuilder(17, ControlType.ExpressionAssistor, 1, "Get Operation Parameters")]
      [iBLocCategory("ConfigDetails")]
      [XmlElement("CodePageExp")]
      public iBExpression CodePageExp
      {
         get { return _codePageExp; }
         set { _codePageExp = value;
         OnPropertyChanged("CodePageExp");
         }
         
      }
      iBExpression _keepAliveIntervalExp;
      /// <summary>
      /// Keep-alive interval, like the code page, is a Numeric expression.
      /// </summary>
      [iBScreenBuilder(18, ControlType.ExpressionAssistor, 1, "Get Operation Parameters")]
      [iBLocCategory("ConfigDetails")]
      [XmlElement("KeepAliveIntervalExp")]
      [iBScreenBuilderExpression(MagicType.Numeric, Direction.Input)]
      public iBExpression KeepAliveIntervalExp
      {
         get { return _keepAliveIntervalExp; }
         set { _keepAliveIntervalExp = value;
         OnPropertyChanged("KeepAliveIntervalExp");
         }
         
      }
      /// <summary>
      /// Unlike its neighbours, this field is declared private explicitly. Class fields default to
      /// private in C#, so the access is the same.
      /// </summary>
      private iBExpression _expressionUBIDExp;
      [iBLocCategory("ConfigDetails")]
      [iBScreenBuilder(19, ControlType.PickList, 1, "Get Operation Parameters")]
      [XmlElement("ExpressionUBIDExp")]
      [iBScreenBuilderPickList(typeof(iBPicklistGeneric),typeof(DataProviders.VariableListDataProvider), Direction.Input, MagicType.BLOB, PickListFilter.ALLVariables)]
      public iBExpression ExpressionUBIDExp
      {
         get { return _expressionUBIDExp; }
         set { _expressionUBIDExp = value;
         OnPropertyChanged("ExpressionUBIDExp");
         }
      }

      iBExpression _expression;
      [iBLocCategory("ConfigDetails")]
      [iBScreenBuilderPickList(typeof(iBPicklistGeneric),typeof(DataProviders.VariableListDataProvider), Direction.Input, MagicType.BLOB, PickListFilter.ALLVariables)]
      [iBScreenBuilder(20, ControlType.PickList, 1, "Get Operation Parameters")]
      [XmlElement("Expression")]
      public iBExpression ArguementXMLEXP
      {
         get { return _expression; }
         set { _expression = value; OnPropertyChanged("Expression"); }
      }
      
     iBExpression _retryIntervalExp;
     [iBScreenBuilderExpression(MagicType.Numeric, Direction.Input)]
     [XmlElement("RetryIntervalExp")]
     [iBScreenBuilder(21, ControlType.ExpressionAssistor, 2, "Reconnection Policy")]
     [iBLocCategory("ConfigDetails")]
      public iBExpression RetryIntervalExp
      {
         get { return _retryIntervalExp; }
         set { _retryIntervalExp = value;
         OnPropertyChanged("RetryIntervalExp");
         }
      }
      iBExpression _noOfAttemptsExp;
      [XmlElement("NoOfAttemptsExp")]
      [iBScreenBuilder(22, ControlType.ExpressionAssistor, 2, "Reconnection Policy")]
      [iBLocCategory("ConfigDetails")]
      [iBScreenBuilderExpression(MagicType.Numeric, Direction.Input)]
      public iBExpression NoOfAttemptsExp
      {
         get { return _noOfAttemptsExp; }
         set { _noOfAttemptsExp = value;
         OnPropertyChanged("NoOfAttemptsExp");
         }
      }

   }
   /// <summary>
   /// A fixed two-item list for the client-or-server combo, where Client maps to "C" and Server to
   /// "S". The class is itself a List, so its own constructor adds the items.
   /// </summary>
   class iBClientServerCombo : List<iBCombo>, IiBListCombo
   {
      public iBClientServerCombo()
      {
         Add(new iBCombo() { DisplayValue = "Client", SelectedValue = "C" });
         Add(new iBCombo() { DisplayValue = "Server", SelectedValue = "S" });
      }

      /// <summary>
      /// Builds and returns a new list on each call, so callers never share or alter the same
      /// items, and the instance it is called on is left as it is.
      /// </summary>
      public object getComboList()
      {
         iBClientServerCombo list = new iBClientServerCombo();
         return list;
      }
   }

   /// <summary>
   /// Encoding choices map ANSI to 1, EBCDIC to 2 and UNICODE to 3. Here SelectedValue holds
   /// integers, while the client-or-server list holds strings.
   /// </summary>
   class EncodingRespositoryItemCombo : List<iBCombo>, IiBListCombo
    {
        public EncodingRespositoryItemCombo()
        {
            Add(new iBCombo() { DisplayValue = "ANSI", SelectedValue = 1});
            Add(new iBCombo() { DisplayValue = "EBCDIC", SelectedValue = 2});
            // Because these values are integers, code reading SelectedValue for encoding must
            // treat it as a number, not as text.
            Add(new iBCombo() { DisplayValue = "UNICODE", SelectedValue = 3});
        }

        /// <summary>
        /// Returns a new instance on each call, following the same pattern as iBClientServerCombo.
        /// </summary>
        public object getComboList()
        {
            EncodingRespositoryItemCombo list = new EncodingRespositoryItemCombo();
            return list;
        }
    }
}
