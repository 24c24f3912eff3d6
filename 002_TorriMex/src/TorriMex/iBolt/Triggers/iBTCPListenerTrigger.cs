/*
 * Holds the three expressions that configure a TCP listener trigger, each serialized as an element
 * under a TCPListener root and described by screen-builder attributes. Every setter stores the
 * value and then calls OnPropertyChanged with the property name.
 */
using System.Xml;
using System.Xml.Serialization;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Picklist;
using TorriMex.iBolt.Repositories;
using TorriMex.iBolt.ScreenBuilder;
using TorriMex.iBolt.Triggers;
using TorriMex.iBolt.Utility;

namespace TorriMex.iBolt.Triggers
{
   [iBScreenTitle("TCPListenerConfiguration")]
   [XmlRoot("TCPListener")]
   public class iBTCPListenerTrigger : iBBaseData
   {
      iBExpression _RequestExp;
      /// <summary>
      /// Request and return value are both chosen from a picklist of all variables typed as BLOB.
      /// Their screen-builder entries carry sequence numbers 1 and 2 and share group 1, "Operation
      /// Details".
      /// </summary>
      [iBLocCategory("ConfigDetails")]
      [XmlElement("RequestExp")]
      [iBScreenBuilderPickList(typeof(iBPicklistGeneric),typeof(DataProviders.VariableListDataProvider), Direction.Input, MagicType.BLOB, PickListFilter.ALLVariables)]
      [iBScreenBuilder(1, ControlType.PickList, 1, "Operation Details")]
      public iBExpression RequestExp
      {
         get { return _RequestExp; }
         set
         {
            _RequestExp = value; OnPropertyChanged("RequestExp");
         }

      }
      
      iBExpression _ReturnValueExp;
      [XmlElement("ReturnValueExp")]
      [iBScreenBuilderPickList(typeof(iBPicklistGeneric), typeof(DataProviders.VariableListDataProvider), Direction.Input, MagicType.BLOB, PickListFilter.ALLVariables)]
      [iBScreenBuilder(2, ControlType.PickList, 1, "Operation Details")]
      [iBLocCategory("ConfigDetails")]
      public iBExpression ReturnValueExp
      {
         get { return _ReturnValueExp; }
         set { _ReturnValueExp = value; OnPropertyChanged("ReturnValueExp"); }

      }
      
      iBExpression _ProcessingModeExp;
      /// <summary>
      /// Unlike the first two, this one is a combo box filled from iBProcessingModeCombo and placed
      /// in group 2, "Request Details".
      /// </summary>
      [iBLocCategory("ConfigDetails")]
      [iBScreenBuilder(3, ControlType.ComboBox, 2, "Request Details")]
      [XmlElement("ProcessingModeExp")]
      [iBScreenBuilderCombo(typeof(iBProcessingModeCombo))]
      public iBExpression ProcessingModeExp
      {
         get { return _ProcessingModeExp; }
         set { _ProcessingModeExp = value; OnPropertyChanged("ProcessingModeExp"); }
      }
   }
}
