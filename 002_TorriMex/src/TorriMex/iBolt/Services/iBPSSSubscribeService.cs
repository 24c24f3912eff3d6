/*
 * Holds the settings of a step that subscribes to a PSS entry and is serialized under a
 * PSSSubscribe root. The settings are the entry-name expression, a flow reference and a once-only
 * flag. As in the remove step, the flow ID is edited through the XML-ignored FlowID and saved
 * inside the iBRefFlow written as FlowInfo. Reading FlowInfo outside batch mode calls SetBPID,
 * which resolves the flow ID to a number and stores the matching BPID. Build builds that flow
 * reference when one exists, then resolves the PSS name.
 */
using System;
using TorriMex.iBolt.Classes;
using System.Xml.Serialization;
using System.Xml;
using TorriMex.iBolt.ScreenBuilder;
using TorriMex.iBolt.Utility;
using log4net;
using TorriMex.iBolt.DataProviders;
using System.Threading;

namespace TorriMex.iBolt.Services
{
    [XmlRoot("PSSSubscribe")]
    [iBScreenTitle("PSSSubscribeConfiguration")]
    public class iBPSSSubscribeService : iBBaseData
    {
        private iBExpression pssInfoExp;

        /// <summary>
        /// Holds both the flow ID and its BPID. It is null until FlowID is read or the serializer
        /// sets FlowInfo, and every flow-related member works on this one object.
        /// </summary>
        private iBRefFlow flowInfo;

        /// <summary>
        /// Defaults to false. It is edited as a yes/no combo through isOnce and, with no XmlElement
        /// attribute, is saved under the element name isOnce.
        /// </summary>
        private bool isSubscribeOnce = false;

        [iBLocCategory("ConfigDetails")]
        [iBScreenBuilderPickList(typeof(Picklist.iBPicklistGeneric), typeof(DataProviders.PSSListDataProvider))]
        [iBScreenBuilder(1, ControlType.PickList)]
        [XmlElement("PSSExp")]
        public iBExpression PSSName
        {
            get
            {
                if (pssInfoExp == null)
                {
                    pssInfoExp = new iBExpression();
                    pssInfoExp.Direction = "I";
                    pssInfoExp.ExpectedType = MagicType.Alpha;
                }

                if (pssInfoExp.ExpressionVal == null)
                {
                    pssInfoExp.ExpressionVal = string.Empty;
                }

                return pssInfoExp;
            }
            set
            {
                pssInfoExp = value;
                OnPropertyChanged("PSSName");
            }
        }

        [XmlElement("FlowInfo")]
        public iBRefFlow SerilizedFlowInfo
        {
            get
            {
                //for batch mode - we dont want to access the DB to retrieve flow details (for performance)
                if (!iBGlobalFactory.batchProcessON(Thread.CurrentThread))
                {
                    // SetBPID skips the lookup when flowInfo or its FlowID has not been created
                    // before serialisation.
                    SetBPID(); 
                }

                return flowInfo;
            }
            set
            {
                flowInfo = value;
            }
        }

        [iBScreenBuilderPickList(typeof(Picklist.iBPicklistGeneric), typeof(DataProviders.FlowListDataProvider))]
        [iBScreenBuilder(3, ControlType.PickList)]
        [iBLocCategory("ConfigDetails")]
        [XmlIgnore]
        public iBExpression FlowID
        {
            get
            {
                
                // Creates flowInfo and a Numeric input FlowID on demand, and turns a null value
                // into empty text. The screen builder therefore always gets an expression, and
                // SetBPID sees empty text rather than null.
                if (flowInfo == null)
                {
                    flowInfo = new iBRefFlow();
                }

                if (flowInfo.FlowID == null)
                {
                    flowInfo.FlowID = new iBExpression();
                    flowInfo.FlowID.Direction = "I";
                    flowInfo.FlowID.ExpectedType = MagicType.Numeric;
                }

                if (flowInfo.FlowID.ExpressionVal == null)
                {
                    flowInfo.FlowID.ExpressionVal = string.Empty;
                }

                return flowInfo.FlowID;
            }
            set
            {
                flowInfo.FlowID = value;
                OnPropertyChanged("FlowID");
            }
        }


        public void SetBPID()
        {
            //in order to validate (compile) the flow ID that the developer inserted, we need to also save the BPID (related BP table)
            if ((flowInfo != null) && (flowInfo.FlowID != null) && (flowInfo.FlowID.ExpressionVal != string.Empty) && (flowInfo.FlowID.DataProvider != null))
            {
                FlowListDataProvider flowListDataProvider = new FlowListDataProvider(flowInfo.FlowID.DataProvider);
                double flwID = Convert.ToDouble(flowListDataProvider.GetExpressionFlowID(flowInfo.FlowID.ExpressionVal));

                flowInfo.BPID = flowListDataProvider.GetBPIDForFlow(flwID);
            }
        }

        /// <summary>
        /// The first iBScreenBuilder argument is 2 here, between PSSName's 1 and FlowID's 3,
        /// although this property is declared after both.
        /// </summary>
        [iBScreenBuilderCombo(typeof(iBComboListYesNoBoolean))]
        [iBScreenBuilder(2, ControlType.ComboBox)]
        public Boolean isOnce
        {
            get
            {
                return isSubscribeOnce;
            }
            set
            {
                isSubscribeOnce = value;
                OnPropertyChanged("isOnce");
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
            try
            {
                // Uses the field, so a subscribe step whose FlowID was never read skips the flow
                // build entirely. A false from flowInfo.Build is remembered but does not stop
                // PSSName being resolved. An exception from either call returns false.
                if ((flowInfo != null)&& (flowInfo.FlowID != null))
                {
                    if (!flowInfo.Build(dataProvider))
                    {
                        retVal = false;
                    }
                }
                PSSName.setRuntimeExpression(dataProvider);
            }
            catch (Exception)
            {
                return false;
            }

            return retVal;
        }
    }
}
