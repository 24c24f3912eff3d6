/*
 * Describes the HL7 trigger's five settings for both XML storage and the screen builder. Each
 * property has an XmlElement name plus attributes with a number from 1 to 5, a control type and
 * the caption Request Details. The two string settings carry combo attributes and the three
 * iBExpression settings carry variable picklist attributes. The combo class at the end lists the
 * acknowledgement choices, coded A, N and U.
 */
namespace TorriMex.iBolt.Triggers
{
    using System.Collections.Generic;
    using TorriMex.iBolt.Classes;
    using TorriMex.iBolt.Picklist;
    using TorriMex.iBolt.Repositories;
    using TorriMex.iBolt.Utility;
    using TorriMex.iBolt.ScreenBuilder;
    using System.Xml.Serialization;
    using System.Xml;

    [iBScreenTitle("HL7Configuration")]
   [XmlRoot("HL7Trigger")]
   public class iBHL7Trigger : iBBaseData
   {
       #region DataMember

       string _processMode;
       string _acknowledgeType;
       iBExpression _acknowledgeMsg;
       iBExpression _incomingMessage;
       iBExpression _incomingMessageType;

       #endregion

       #region Properties

       /// <summary>
       /// inc_proc_mod Property
       /// </summary>
       [XmlElement("ProcessMode")]

       [iBScreenBuilderCombo(typeof(iBProcessingModeCombo))]
       [iBScreenBuilder(1, ControlType.ComboBox, 1, "Request Details")]
       [iBLocCategory("ConfigDetails")]
       public string ProcessMode
       {
           get
           {
               return _processMode;
           }
           set
           {
               _processMode = value;
               OnPropertyChanged("ProcessMode");
           }
       }
       /// <summary>
       /// ACK_TYPE Property
       /// </summary>
       [iBLocCategory("ConfigDetails")]
       [iBScreenBuilderCombo(typeof(iBAcknowledgeTypeCombo))]
       [XmlElement("AcknowlageType")]
       [iBScreenBuilder(2, ControlType.ComboBox, 1, "Request Details")]
       public string AcknowlageType
       {
           // The dependency attribute on AcknowlageMsg_Exp names this property by the string
           // AcknowlageType, and saved files use that spelling as the element name, so a rename
           // has to keep property, string and element in step.
           get
           {
               return _acknowledgeType;
           }
           set
           {
               _acknowledgeType = value;
               OnPropertyChanged("AcknowlageType");
           }
       }

       /// <summary>
       /// ACK_MSG_EXP Property
       /// </summary>
       [XmlElement("AcknowlageMsg_Exp")]

       [iBLocCategory("ConfigDetails")]
       [iBScreenBuilderPickList(typeof(iBPicklistGeneric), typeof(DataProviders.VariableListDataProvider), Direction.Input, MagicType.BLOB, PickListFilter.ContextVariables)]
       [iBScreenBuilderDependant(DependencyAction.Enable, "AcknowlageType", new object[] { "U" })]
       [iBScreenBuilder(3, ControlType.PickList, 1, "Request Details")]
       public iBExpression AcknowlageMsg_Exp
       {
           // Linked by its dependency attribute to AcknowlageType holding U, the code of the User
           // Defined entry in iBAcknowledgeTypeCombo; A and N are not listed.
           get
           {
               return _acknowledgeMsg;
           }
           set
           {
               _acknowledgeMsg = value;
               OnPropertyChanged("AcknowlageMsg_Exp");
           }
       }

       /// <summary>
       /// IN_MSG_EXP Property
       /// </summary>
       /// 
       [iBScreenBuilder(4, ControlType.PickList, 1, "Request Details")]
       [XmlElement("IncomingMessage_Exp")]

       [iBScreenBuilderPickList(typeof(iBPicklistGeneric), typeof(DataProviders.VariableListDataProvider), Direction.Output, MagicType.BLOB, PickListFilter.ContextVariables)]
       [iBLocCategory("ConfigDetails")]
       public iBExpression IncomingMessage_Exp
       {
           // Marked Output in its picklist attribute, where the acknowledgement message is Input;
           // both take BLOB context variables.
           get
           {
               return _incomingMessage;
           }
           set
           {
               _incomingMessage = value;
               OnPropertyChanged("IncomingMessage_Exp");
           }
       }

       /// <summary>
       /// IN_TYPE_EXP Property
       /// </summary>
       [XmlElement("IncomingEvent_Exp")]

       [iBScreenBuilderPickList(typeof(iBPicklistGeneric), typeof(DataProviders.VariableListDataProvider), Direction.Output, MagicType.BLOB, PickListFilter.ContextVariables)]
       [iBScreenBuilder(5, ControlType.PickList, 1, "Request Details")]
        [iBLocCategory("ConfigDetails")]
       public iBExpression IncomingEvent_Exp
       {
           // Stored in _incomingMessageType but named IncomingEvent_Exp as both property and
           // element, so search by the element name when tracing saved files.
           get
           {
               return _incomingMessageType;
           }
           set
           {
               _incomingMessageType = value;
               OnPropertyChanged("IncomingEvent_Exp");
           }
       }
       #endregion    
   }

   #region AcknowledgeTypeCombo

   /// <summary>
   /// Each entry pairs display text with a one-letter code in SelectedValue, such as User Defined
   /// with U.
   /// </summary>
   class iBAcknowledgeTypeCombo : List<iBCombo>, IiBListCombo
   {
       public iBAcknowledgeTypeCombo()
           : base()
       {
           Add(new iBCombo() { DisplayValue = "Automatic", SelectedValue = "A" });
           Add(new iBCombo() { DisplayValue = "No Acknowledgement", SelectedValue = "N" });
           Add(new iBCombo() { DisplayValue = "User Defined", SelectedValue = "U" });
       }
       /// <summary>
       /// Builds a new three-entry list on each call instead of returning this, so callers do not
       /// share one list.
       /// </summary>
       public object getComboList()
       {
           iBAcknowledgeTypeCombo combo = new iBAcknowledgeTypeCombo();
           return combo;
       }
   }

   #endregion

}
