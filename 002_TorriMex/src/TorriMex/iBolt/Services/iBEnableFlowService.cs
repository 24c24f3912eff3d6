/*
 * Holds the configuration of an enable-flow step: a target flow picked from a flow list, and a
 * mode of Enable, Disable or Expression, where Expression mode uses an alphanumeric expression.
 * The flow lives in one iBRefFlow field that is read both by the serialized FlowInfo element and
 * by the FlowID picklist. Reading FlowInfo outside batch processing refreshes the flow's BPID
 * first. Build resolves the flow reference and then the mode expression, and reports false if
 * either fails.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.DataProviders;
using TorriMex.iBolt.Interfaces;
using TorriMex.iBolt.Picklist;
using TorriMex.iBolt.ScreenBuilder;
using TorriMex.iBolt.Utility;

namespace TorriMex.iBolt.Services
{
    [iBScreenTitle("EnableFlowConfiguration")]
    [XmlRoot("EnableFlow")]
    public class iBEnableFlowService : iBBaseData, IBuildable
    {
        /// <summary>
        /// Shared by SerilizedFlowInfo and FlowID; the FlowID getter creates it on first read.
        /// </summary>
        iBRefFlow flowInfo;
        string mode;
        iBExpression modeExp;

        [XmlElement("FlowInfo")]
        public iBRefFlow SerilizedFlowInfo
        {
            get
            {
                // When the current thread is not in batch processing, BPID is recomputed from the
                // current FlowID expression before the flow data is returned.
                if (!iBGlobalFactory.batchProcessON(System.Threading.Thread.CurrentThread))
                    SetBPID();

                return flowInfo;
            }
            set { flowInfo = value; }
        }

        [iBScreenBuilderPickList(typeof(iBPicklistGeneric), typeof(FlowListDataProvider))]
        [iBScreenBuilder(1, ControlType.PickList)]
        [iBLocCategory("ConfigDetails")]
        [XmlIgnore]
        public iBExpression FlowID
        {
            get
            {
                // Lazily creates the flow reference and a numeric input FlowID expression with an
                // empty value, so the picklist always gets an object.
                if (flowInfo == null)
                    flowInfo = new iBRefFlow();
                if (flowInfo.FlowID == null)
                {
                    flowInfo.FlowID = new iBExpression();
                    flowInfo.FlowID.Direction = "I";
                    flowInfo.FlowID.ExpectedType = MagicType.Numeric;
                }
                if (flowInfo.FlowID.ExpressionVal == null)
                    flowInfo.FlowID.ExpressionVal = String.Empty;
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
            // Runs only when the flow, its FlowID expression and that expression's data provider
            // all exist and the value is not the empty string.
            if (flowInfo != null && flowInfo.FlowID != null && flowInfo.FlowID.ExpressionVal != String.Empty && flowInfo.FlowID.DataProvider != null)
            {
                FlowListDataProvider flowProvider = new FlowListDataProvider(flowInfo.FlowID.DataProvider);
                // The expression is resolved to a flow ID and converted to double, and the flow's
                // BPID is looked up with that number.
                double flowID = Convert.ToDouble(flowProvider.GetExpressionFlowID(flowInfo.FlowID.ExpressionVal));
                flowInfo.BPID = flowProvider.GetBPIDForFlow(flowID); ;
            }
        }

        /// <summary>
        /// Holds the combo's SelectedValue: "1" for Enable, "2" for Disable, "3" for Expression.
        /// </summary>
        [iBScreenBuilderCombo(typeof(iBEnableComboList))]
        [iBScreenBuilder(2, ControlType.ComboBox)]
        public string Mode
        {
            get
            {
                return mode;
            }
            set
            {
                mode = value;
                OnPropertyChanged("Mode");
            }
        }

        /// <summary>
        /// Enabled on screen only while Mode is "3", the Expression option; created on first read
        /// as an alphanumeric input with an empty value.
        /// </summary>
        [iBScreenBuilder(3, ControlType.ExpressionAssistor)]
        [iBScreenBuilderDependant(DependencyAction.Enable, "Mode", "3")]
        [iBScreenBuilderExpression(MagicType.Alpha, Direction.Input)]
        [XmlElement("ModeExp")]
        public iBExpression Expression
        {
            get
            {
                if (null == modeExp)
                {
                    modeExp = new iBExpression();
                    modeExp.Direction = "I";
                    modeExp.ExpectedType = MagicType.Alpha;
                }
                if (modeExp.ExpressionVal == null)
                {
                    modeExp.ExpressionVal = string.Empty;
                }
                return modeExp;
            }
            set
            {
                modeExp = value;
                OnPropertyChanged("Expression");
            }

        }

        #region IBuildable Members

        public override bool BuildObj(CommonDataProvider dataProvider)
        {
            return Build(dataProvider);
        }

        public bool Build(CommonDataProvider dataProvider)
        {
            bool result = true;
            try
            {
                // A failed flow build makes the result false, but the mode expression is still
                // resolved; any exception returns false without a message.
                if (this.flowInfo != null && flowInfo.FlowID != null)
                {
                    if (!flowInfo.Build(dataProvider))
                        result = false;
                }

                Expression.setRuntimeExpression(dataProvider);
            }
            catch (Exception)
            {
                return false;
            }
            return result;


        }
        #endregion
    }

    internal class iBEnableComboBox
    {
        string _display;
        string _selected;

        public string Display
        {
            get { return _display; }
            set { _display = value; }
        }

        public string Selected
        {
            get { return _selected; }
            set { _selected = value; }
        }

        public iBEnableComboBox(string display, string selected)
        {
            Display = display;
            Selected = selected;
        }
    }

    /// <summary>
    /// Lists the three Mode options in the order Enable, Disable, Expression.
    /// </summary>
    internal class iBEnableComboList : List<Utility.iBCombo>, IiBListCombo
    {
        public iBEnableComboList()
        {
            this.Add(new Utility.iBCombo() { DisplayValue = "Enable", SelectedValue = "1" });
            this.Add(new Utility.iBCombo() { DisplayValue = "Disable", SelectedValue = "2" });
            this.Add(new Utility.iBCombo() { DisplayValue = "Expression", SelectedValue = "3" });

        }
        /// <summary>
        /// Returns a new list holding the same three options, not this instance.
        /// </summary>
        public object getComboList()
        {
            iBEnableComboList comboList = new iBEnableComboList();
            return comboList;
           
        }

     }
    }
