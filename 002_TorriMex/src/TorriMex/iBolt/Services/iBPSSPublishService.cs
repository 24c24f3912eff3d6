/*
 * Holds the settings of a step that publishes to a PSS entry and is serialized under a PSSPublish
 * root. The settings are the entry name, a text message, a BLOB payload and a numeric code, each
 * stored as an input expression. Each expression property creates a default expression with its
 * own expected type on first read and turns a null value into empty text, so none of them returns
 * null. BuildObj passes straight to Build, which resolves the four expressions in the order name,
 * message, blob, code against a single data provider.
 */
using System;
using TorriMex.iBolt.Classes;
using System.Xml.Serialization;
using System.Xml;
using TorriMex.iBolt.ScreenBuilder;
using System.ComponentModel;
using TorriMex.iBolt.Utility;
using log4net;

namespace TorriMex.iBolt.Services
{
    [XmlRoot("PSSPublish")]
    [iBScreenTitle("PSSPublishConfiguration")]
    public class iBPSSPublishService : iBBaseData
    {
        /// <summary>
        /// Written as Event_PSSExp, the same element name that iBPostEventService uses for its
        /// queue name. Renaming the property leaves the XML unchanged. Renaming the element would
        /// stop XML that uses Event_PSSExp from filling this field.
        /// </summary>
        private iBExpression event_PSSExp;

        private iBExpression prmStringExp;

        private iBExpression prmBLOBExp;

        private iBExpression prmCodeExp;

        [iBScreenBuilder(1, ControlType.PickList)]
        [iBLocCategory("ConfigDetails")]
        [Browsable(false)]
        [iBScreenBuilderPickList(typeof(Picklist.iBPicklistGeneric), typeof(DataProviders.PSSListDataProvider))]
        [XmlElement("Event_PSSExp")]
        public iBExpression PSSName
        {
            get
            {
                // Default when the element is missing or null was assigned: input direction and
                // Alpha type, the same as Message.
                if (event_PSSExp == null)
                {
                    event_PSSExp = new iBExpression();
                    event_PSSExp.Direction = "I";
                    event_PSSExp.ExpectedType = MagicType.Alpha;
                }

                // After this check ExpressionVal is never null, so a later comparison with
                // string.Empty behaves the same for an unset name and an empty one.
                if (event_PSSExp.ExpressionVal == null)
                {
                    event_PSSExp.ExpressionVal = string.Empty;
                }

                return event_PSSExp;
            }
            set
            {
                event_PSSExp = value;
                OnPropertyChanged("PSSName");
            }
        }

        [XmlElement("PRMStringExp")]
        [iBScreenBuilderExpression(MagicType.Alpha, Direction.Input)]
        [iBLocCategory("ConfigDetails")]
        [iBScreenBuilder(2, ControlType.ExpressionAssistor)]
        public iBExpression Message
        {
            get
            {
                if (prmStringExp == null)
                {
                    prmStringExp = new iBExpression();
                    prmStringExp.Direction = "I";
                    prmStringExp.ExpectedType = MagicType.Alpha;
                }

                if (prmStringExp.ExpressionVal == null)
                {
                    prmStringExp.ExpressionVal = string.Empty;
                }

                return prmStringExp;
            }
            set
            {
                prmStringExp = value;
                OnPropertyChanged("Message");
            }
        }

        [XmlElement("PRMBLOBExp")]
        [iBLocCategory("ConfigDetails")]
        [iBScreenBuilder(3, ControlType.ExpressionAssistor)]
        [iBScreenBuilderExpression(MagicType.BLOB, Direction.Input)]
        public iBExpression Blob
        {
            get
            {
                if (prmBLOBExp == null)
                {
                    prmBLOBExp = new iBExpression();
                    prmBLOBExp.Direction = "I";
                    // The payload's ExpectedType is BLOB, matching the type in its
                    // iBScreenBuilderExpression attribute. The other three expressions use Alpha
                    // or Numeric.
                    prmBLOBExp.ExpectedType = MagicType.BLOB;
                }

                if (prmBLOBExp.ExpressionVal == null)
                {
                    prmBLOBExp.ExpressionVal = string.Empty;
                }

                return prmBLOBExp;
            }
            set
            {
                prmBLOBExp = value;
                OnPropertyChanged("Blob");
            }
        }

        [iBLocCategory("ConfigDetails")]
        [iBScreenBuilder(4, ControlType.ExpressionAssistor)]
        [XmlElement("PRMCodeExp")]
        [iBScreenBuilderExpression(MagicType.Numeric, Direction.Input)]
        public iBExpression Code
        {
            get
            {
                if (prmCodeExp == null)
                {
                    prmCodeExp = new iBExpression();
                    prmCodeExp.Direction = "I";
                    // Numeric, which agrees with the Numeric type in this property's
                    // screen-builder expression attribute.
                    prmCodeExp.ExpectedType = MagicType.Numeric;
                }

                if (prmCodeExp.ExpressionVal == null)
                {
                    prmCodeExp.ExpressionVal = string.Empty;
                }

                return prmCodeExp;
            }
            set
            {
                prmCodeExp = value;
                OnPropertyChanged("Code");
            }
        }

        #region iBObject Implementation
        public override bool BuildObj(CommonDataProvider dataProvider)
        {
            return this.Build(dataProvider);
        }
        #endregion

        public bool Build(CommonDataProvider dataProvider)
        {
            bool retVal = true;
            // The four calls run in a fixed order, and the first one that throws ends the
            // sequence. For example, a failure on Blob leaves Code unresolved and Build returns
            // false. With no exception the result is true, whatever setRuntimeExpression did.
            try
            {
                PSSName.setRuntimeExpression(dataProvider);
                Message.setRuntimeExpression(dataProvider);
                Blob.setRuntimeExpression(dataProvider);
                Code.setRuntimeExpression(dataProvider);
            }
            catch (Exception)
            {
                return false;
            }

            return retVal;
           
        }
    }
}
