/*
 * Holds a target flow reference and four numeric expressions for days, hours, minutes and seconds,
 * saved under an InvokeFlowDelay XML root and shown as screen-builder fields. Each expression
 * getter creates its expression on first read, as numeric input with empty text, so callers and
 * Build never get null. FlowID itself is not serialized. It lives inside flowInfo, which is
 * written through SerilizedFlowInfo, and that getter first refreshes the flow's BPID from its ID
 * unless the current thread is in batch processing. Build prepares the flow and each delay
 * expression against a data provider and reports any failure as false.
 */
using System.Windows.Controls;
using System.Xml.Serialization;
using TorriMex.iBolt;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.DataProviders;
using TorriMex.iBolt.Picklist;
using TorriMex.iBolt.Resources;
using TorriMex.iBolt.ScreenBuilder;
using TorriMex.iBolt.Utility;
using System;


namespace TorriMex.iBolt.Services
{
    [ScreenBuilder.iBScreenTitle("InvokeFlowDelayConfiguration")]
    [XmlRootAttribute("InvokeFlowDelay")]
    public class iBInvokeFlowDelayService : iBBaseData
    {
        /// <summary>
        /// flowInfo carries both the flow's ID expression and its BPID; the FlowID getter creates
        /// it when it is missing.
        /// </summary>
        iBRefFlow flowInfo;
        iBExpression daysExp, hoursExp, minutesExp, secondsExp;

        /// <summary>
        /// XmlSerializer reads this getter when writing, so each save outside batch processing
        /// recomputes BPID from the current FlowID first; deserializing only assigns the field.
        /// </summary>
        [XmlElement("FlowInfo")]
        public iBRefFlow SerilizedFlowInfo
        {
            get
            {
                // Is called after serialize
                if (!iBGlobalFactory.batchProcessON(System.Threading.Thread.CurrentThread))
                {
                    SetBPID();
                }
                return flowInfo;
            }
            set
            {
                flowInfo = value;
            }
        }

        /// <summary>
        /// The ID is saved only inside flowInfo, through FlowInfo. The getter builds any missing
        /// piece, so it never returns null, and an unset ID reads as empty text, which SetBPID
        /// treats as nothing to resolve.
        /// </summary>
        [iBScreenBuilderPickList(typeof(iBPicklistGeneric), typeof(FlowListDataProvider))]
        [iBLocCategory("ConfigDetails")]
        [XmlIgnore]
        [iBScreenBuilder(1, ControlType.PickList)]
        public iBExpression FlowID { //Target Flow              
            get
            {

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
                // Assumes flowInfo already exists, as it does after any read of FlowID or after
                // deserialization.
                flowInfo.FlowID = value;
                OnPropertyChanged("FlowID");
            }
        }

        /// <summary>
        /// The provider maps the ID expression's text to a flow ID, converted to double, and maps
        /// that ID to its BPID. With empty text or no data provider, BPID keeps its old value.
        /// </summary>
        public void SetBPID()
        {
            //Set BPID accord to FlowID serializing.
            if (flowInfo != null && flowInfo.FlowID != null && flowInfo.FlowID.ExpressionVal != string.Empty && flowInfo.FlowID.DataProvider != null)
            {
                FlowListDataProvider flowProvider = new FlowListDataProvider(flowInfo.FlowID.DataProvider);
                double fid = Convert.ToDouble(flowProvider.GetExpressionFlowID(flowInfo.FlowID.ExpressionVal));
                flowInfo.BPID = flowProvider.GetBPIDForFlow(fid);
            }
        }

        /// <summary>
        /// The same lazy pattern serves all four delay parts, so Build can call
        /// setRuntimeExpression without null checks. Unlike FlowID, these are serialized directly
        /// as DaysExp, HoursExp, MinutesExp and SecondsExp.
        /// </summary>
        [iBScreenBuilder(2, ControlType.ExpressionAssistor)]
        [XmlElement("DaysExp")]
        [iBScreenBuilderExpression(MagicType.Numeric, Direction.Input)]
        [iBLocCategory("ConfigDetails")]
        public iBExpression Days
        {
            get
            {
                if (daysExp == null)
                {
                    daysExp = new iBExpression();
                    daysExp.Direction = "I";
                    daysExp.ExpectedType = MagicType.Numeric;

                }
                if (daysExp.ExpressionVal == null)
                {
                    daysExp.ExpressionVal = string.Empty;
                }

                return daysExp;
            }
            set
            {
                daysExp = value;
                OnPropertyChanged("Days");
            }
        }

        [XmlElement("HoursExp")]
        [iBLocCategory("ConfigDetails")]
        [iBScreenBuilderExpression(MagicType.Numeric, Direction.Input)]
        [iBScreenBuilder(3, ControlType.ExpressionAssistor)]
        public iBExpression Hours
        {
            get
            {
                if (hoursExp == null)
                {
                    hoursExp = new iBExpression();
                    hoursExp.Direction = "I";
                    hoursExp.ExpectedType = MagicType.Numeric;

                }
                if (hoursExp.ExpressionVal == null)
                {
                    hoursExp.ExpressionVal = string.Empty;
                }

                return hoursExp;
            }
            set
            {
                hoursExp = value;
                OnPropertyChanged("Hours");
            }
        }

        [iBScreenBuilderExpression(MagicType.Numeric, Direction.Input)]
        [XmlElement("MinutesExp")]
        [iBScreenBuilder(4, ControlType.ExpressionAssistor)]
        [iBLocCategory("ConfigDetails")]
        public iBExpression Minutes
        {
            get
            {
                if (minutesExp == null)
                {
                    minutesExp = new iBExpression();
                    minutesExp.Direction = "I";
                    minutesExp.ExpectedType = MagicType.Numeric;

                }
                if (minutesExp.ExpressionVal == null)
                {
                    minutesExp.ExpressionVal = string.Empty;
                }

                return minutesExp;
            }
            set
            {
                minutesExp = value;
                OnPropertyChanged("Minutes");
            }
        }

        [XmlElement("SecondsExp")]
        [iBScreenBuilderExpression(MagicType.Numeric, Direction.Input)]
        [iBScreenBuilder(4, ControlType.ExpressionAssistor)]
        [iBLocCategory("ConfigDetails")]
        public iBExpression Seconds
        {
            get
            {
                if (secondsExp == null)
                {
                    secondsExp = new iBExpression();
                    secondsExp.Direction = "I";
                    secondsExp.ExpectedType = MagicType.Numeric;

                }
                if (secondsExp.ExpressionVal == null)
                {
                    secondsExp.ExpressionVal = string.Empty;
                }

                return secondsExp;
            }
            set
            {
                secondsExp = value;
                OnPropertyChanged("Seconds");
            }
        }

        /// <summary>
        /// The base-class entry point; the work is done in Build.
        /// </summary>
        public override bool BuildObj(CommonDataProvider dataProvider)
        {
            return Build(dataProvider);
        }

        public bool Build(CommonDataProvider dataProvider)
        {
            // A failed flow build clears res, but the delay expressions are still prepared. Only
            // an exception stops the method early.
            bool res = true;
            try
            {
                // The flow is built only when an ID expression exists; otherwise only the delay
                // parts are built.
                if (flowInfo != null && flowInfo.FlowID != null)
                {
                    if (!flowInfo.Build(dataProvider)) { res = false; }
                }

                // Going through the properties rather than the fields creates any missing
                // expression first.
                this.Days.setRuntimeExpression(dataProvider);
                this.Hours.setRuntimeExpression(dataProvider);
                this.Minutes.setRuntimeExpression(dataProvider);
                this.Seconds.setRuntimeExpression(dataProvider);
            }
            catch (Exception ex)
            {
                // The error is shown to the user and reported as false rather than rethrown.
                iBMessageBox.ErrorMessage(ex.Message);
                return false;
            }
            return res;
        }
    }
}
