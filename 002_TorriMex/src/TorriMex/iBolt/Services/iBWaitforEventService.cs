/*
 * Holds the settings of a wait-for-event service step, read and written as XML under root
 * Wait4Event. It has one expression element, EventExp, exposed as QueueName, which the screen
 * builder shows as an Alpha input expression assistor. Build resolves that expression against the
 * data provider and reports success as a boolean.
 */
using System;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.Interfaces;
using TorriMex.iBolt.ScreenBuilder;
using System.Xml.Serialization;


namespace TorriMex.iBolt.Services
{
    [iBScreenTitle("WaitforEventConfiguration")]
    [XmlRoot("Wait4Event")]
    public class iBWaitforEventService : iBBaseData, IBuildable
    {
        iBExpression eventExp;

        [iBScreenBuilderExpression(MagicType.Alpha, Direction.Input)]
        [XmlElement("EventExp")]
        [iBScreenBuilder(1, ControlType.ExpressionAssistor)]
        public iBExpression QueueName
        {
            get
            {
                // An Alpha-typed input expression is created lazily. A null ExpressionVal is
                // replaced by an empty string, so readers and the serializer get neither a null
                // expression nor a null value.
                if (eventExp == null)
                {
                    eventExp = new iBExpression();
                    eventExp.Direction = "I";
                    eventExp.ExpectedType = MagicType.Alpha;
                }

                if (eventExp.ExpressionVal == null)
                {
                    eventExp.ExpressionVal = string.Empty;
                }

                return eventExp;
            }
            // The setter stores the value as given and raises the change under "QueueName" rather
            // than the XML name. Normalising happens on the next get.
            set {          
                eventExp =  value;
                OnPropertyChanged("QueueName");
            
            }
        }

        public override bool BuildObj(CommonDataProvider dataProvider)
        {
            return Build(dataProvider);
        }

        /// <summary>
        /// Any exception from resolving the runtime expression is caught and reported as false
        /// instead of propagating; BuildObj delegates here.
        /// </summary>
        public bool Build(CommonDataProvider dataProvider)
        {
            try
            {
                QueueName.setRuntimeExpression(dataProvider);

                return true;
            }
            catch (Exception)
            {
                return false;
            }                      
        }
    }
}
