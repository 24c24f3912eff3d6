/*
 * Holds the settings of a step that posts an event to a queue and is serialized under a PostEvent
 * root. The step has four input expressions: a queue name, a text message, a BLOB payload and a
 * numeric code. Each one is created on first read with its own expected type, and a null value
 * becomes empty text, so the getters never return null. BuildObj passes straight to Build, which
 * resolves the four expressions against one data provider and turns any exception into false.
 */
using System;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Utility;
using System.Xml.Serialization;
using System.Xml;
using TorriMex.iBolt.ScreenBuilder;
using log4net;

namespace TorriMex.iBolt.Services
{
    [XmlRoot("PostEvent")]
    [iBScreenTitle("PostEventConfiguration")]
    public class iBPostEventService : iBBaseData
    {
        /// <summary>
        /// Saved as Event_PSSExp, the same element name the publish step uses for its PSS name,
        /// although here the property is called QueueName.
        /// </summary>
        private iBExpression event_PSSExp;

        private iBExpression prmStringExp;

        private iBExpression prmBLOBExp;

        private iBExpression prmCodeExp;

        /// <summary>
        /// Unlike the publish step, the name is entered as a free Alpha expression in an expression
        /// assistor, not chosen from a PSS pick list.
        /// </summary>
        [iBScreenBuilderExpression(MagicType.Alpha, Direction.Input)]
        [iBScreenBuilder(1, ControlType.ExpressionAssistor)]
        [XmlElement("Event_PSSExp")]
        public iBExpression QueueName
        {
            get
            {
                // Default for a missing element or a null assignment: an input ("I") expression
                // expecting Alpha.
                if (event_PSSExp == null)
                {
                    event_PSSExp = new iBExpression();
                    event_PSSExp.Direction = "I";
                    event_PSSExp.ExpectedType = MagicType.Alpha;
                }

                // Turns a null value into empty text, so code reading ExpressionVal after this
                // getter need not handle null.
                if (event_PSSExp.ExpressionVal == null)
                {
                    event_PSSExp.ExpressionVal = string.Empty;
                }

                return event_PSSExp;
            }
            set
            {
                event_PSSExp = value;
                OnPropertyChanged("QueueName");
            }
        }

        [XmlElement("PRMStringExp")]
        [iBScreenBuilderExpression(MagicType.Alpha, Direction.Input)]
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

        [iBScreenBuilderExpression(MagicType.BLOB, Direction.Input)]
        [XmlElement("PRMBLOBExp")]
        [iBScreenBuilder(3, ControlType.ExpressionAssistor)]
        public iBExpression Blob
        {
            get
            {
                if (prmBLOBExp == null)
                {
                    prmBLOBExp = new iBExpression();
                    prmBLOBExp.Direction = "I";
                    // BLOB matches the type in this property's iBScreenBuilderExpression
                    // attribute; Message and QueueName use Alpha.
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

        [iBScreenBuilderExpression(MagicType.Numeric, Direction.Input)]
        [iBScreenBuilder(4, ControlType.ExpressionAssistor)]
        [XmlElement("PRMCodeExp")]
        public iBExpression Code
        {
            get
            {
                if (prmCodeExp == null)
                {
                    prmCodeExp = new iBExpression();
                    prmCodeExp.Direction = "I";
                    // Numeric, matching the screen-builder attribute, so the step's code is
                    // checked as a number and not as text.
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

            // Runs in the order queue, message, blob, code, and the first call that throws stops
            // the rest. For example, an exception on Message leaves Blob and Code unresolved and
            // returns false. Without an exception the result is always true.
            try
            {
                QueueName.setRuntimeExpression(dataProvider);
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
