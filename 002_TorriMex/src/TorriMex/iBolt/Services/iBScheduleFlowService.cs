/*
 * Holds the settings of a step that schedules a flow, and serializes them as ScheduleFlow. The
 * settings are the target flow and two numeric interval expressions for date and time. The flow
 * lives in an iBRefFlow that holds both its FlowID expression and its BPID. Outside batch
 * processing on the current thread, reading SerilizedFlowInfo recomputes the BPID from the flow
 * ID, so the BPID is refreshed whenever the object is serialized. FlowID is the editable view of
 * the same flow, and Build resolves the flow, date and time for runtime.
 */
using System;
using TorriMex.iBolt.Interfaces;
using System.Xml;
using System.Xml.Serialization;
using TorriMex.iBolt.Utils;
using TorriMex.iBolt.Utility;
using TorriMex.iBolt.ScreenBuilder;
using TorriMex.iBolt.Picklist;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.DataProviders;
using TorriMex.iBolt.Resources;
using System.Threading;

namespace TorriMex.iBolt.Services
{
    [XmlRoot("ScheduleFlow")]    
    [iBScreenTitle("ScheduleFlowConfiguration")]
    public class iBScheduleFlowService : iBBaseData
    {
        /// <summary>
        /// Shared by SerilizedFlowInfo, FlowID and SetBPID; FlowID creates it on first read.
        /// </summary>
        private iBRefFlow flowInfo;

        private iBExpression intervalDate;

        private iBExpression intervalTime;

        [XmlElement("FlowInfo")]
        public iBRefFlow SerilizedFlowInfo
        {
            // Every read, including the one XmlSerializer makes, recomputes the BPID first, unless
            // batch processing is on for the current thread.
            get {
                if (!iBGlobalFactory.batchProcessON(Thread.CurrentThread))
               {
                    SetBPID();
               }
                return flowInfo;}
            set { flowInfo = value;}
        }

        /// <summary>
        /// Screen position 2; a Numeric input expression for the date part of the interval.
        /// </summary>
        [iBScreenBuilderExpression(MagicType.Numeric, Direction.Input)]
        [iBScreenBuilder(2, ControlType.ExpressionAssistor)]
        [XmlElement("IntervalDate")]
        public iBExpression Date
        {
            get
            {
                if (this.intervalDate == null)
                {
                    intervalDate = new iBExpression();
                    intervalDate.Direction = "I";
                    intervalDate.ExpectedType = MagicType.Numeric;
                }

                if (this.intervalDate.ExpressionVal == null)
                    intervalDate.ExpressionVal = string.Empty;

                return this.intervalDate;
            }
            set
            {
                this.intervalDate = value;
                OnPropertyChanged("Date");
            }
        }

        /// <summary>
        /// Screen position 3; a Numeric input expression for the time part of the interval.
        /// </summary>
        [iBScreenBuilder(3, ControlType.ExpressionAssistor)]
        [iBScreenBuilderExpression(MagicType.Numeric, Direction.Input)]
        [XmlElement("IntervalTime")]
        public iBExpression Time
        {
            get
            {
                if (this.intervalTime == null)
                {
                    intervalTime = new iBExpression();
                    intervalTime.Direction = "I";
                    intervalTime.ExpectedType = MagicType.Numeric;
                }

                if (this.intervalTime.ExpressionVal == null)
                    intervalTime.ExpressionVal = string.Empty;

                return this.intervalTime;
            }
            set
            {
                this.intervalTime = value;
                OnPropertyChanged("Time");
            }
        }

        /// <summary>
        /// Not serialized itself, because its value is written inside FlowInfo; on the screen it is
        /// the first field, picked from the flow list.
        /// </summary>
        [XmlIgnore()]
        [iBScreenBuilder(1, ControlType.PickList)]
        [iBLocCategory("ConfigDetails")]
        [iBScreenBuilderPickList(typeof(iBPicklistGeneric), typeof(FlowListDataProvider))]
        public iBExpression FlowID
        {
            get
            {
                // Creates the flow holder and a Numeric input FlowID on first read, so the
                // picklist always has an expression to bind.
                if (this.flowInfo == null)
                {
                    this.flowInfo = new iBRefFlow();
                }

                if (this.flowInfo.FlowID == null)
                {
                    this.flowInfo.FlowID = new iBExpression();
                    this.flowInfo.FlowID.Direction = "I";
                    this.flowInfo.FlowID.ExpectedType = MagicType.Numeric;
                }

                if (this.flowInfo.FlowID.ExpressionVal == null)
                    this.flowInfo.FlowID.ExpressionVal = string.Empty;

                return this.flowInfo.FlowID;
            }
            set
            {
                this.flowInfo.FlowID = value;                
                OnPropertyChanged("FlowID");
            }
        }

        /// <summary>
        /// Does nothing when there is no flow, no flow ID text, or no data provider on the
        /// expression; otherwise it resolves the expression to a flow ID, converts it to double and
        /// looks up that flow's BPID.
        /// </summary>
        public void SetBPID()
        {
            if (this.flowInfo != null && this.flowInfo.FlowID.ExpressionVal != string.Empty)
            {
                if (this.flowInfo.FlowID.DataProvider != null)
                {
                    FlowListDataProvider localFlowList = new FlowListDataProvider(flowInfo.FlowID.DataProvider);
                    double flowID = Convert.ToDouble(localFlowList.GetExpressionFlowID(flowInfo.FlowID.ExpressionVal));
                    this.flowInfo.BPID = localFlowList.GetBPIDForFlow(flowID);
                }
            }
        }

        public override bool BuildObj(CommonDataProvider dataProvider)
        {
            return this.Build(dataProvider);
        }

        #region IBuildable Members

        public bool Build(CommonDataProvider dataProvider)
        {
            bool rVal = true;

            try
            {                
                // A failed flow build only sets the result to false, so Date and Time are still
                // resolved; the flow is built only when both the holder and its FlowID exist.
                if ((this.flowInfo != null) && (this.flowInfo.FlowID != null) && (!this.flowInfo.Build(dataProvider)))
                {
                    rVal = false;
                }

                Date.setRuntimeExpression(dataProvider);

                Time.setRuntimeExpression(dataProvider);
               
            }
            catch (Exception)
            {
                return false;
            }

            return rVal;
        }

        #endregion
    }
}
