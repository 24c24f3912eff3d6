/*
 * Defines the saved settings of a flow invocation and its argument table. iBInvokeFlowService
 * holds a mode flag and the target flow, an iBRefFlow whose ID is edited through FlowID and
 * written through FlowInfo. Outside batch processing, BPID is refreshed as it is written. The
 * service also holds an iBinvokeFlowArgsData of argument rows, edited in the iBInvokeFlowArguments
 * grid. Each iBInvokeFlowArg pairs a destination and a source expression with a direction string;
 * its string properties let the grid show and set those expressions as text, while the expressions
 * themselves are what is serialized. Two internal types in the global namespace build a No/Yes
 * list of display-value pairs.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using TorriMex.iBolt;
using TorriMex.iBolt.Classes;
using TorriMex.iBolt.DataProviders;
using TorriMex.iBolt.Picklist;
using TorriMex.iBolt.ScreenBuilder;
using TorriMex.iBolt.Utility;

namespace TorriMex.iBolt.Services
{    
    [XmlRootAttribute("InvokeFlow")]
    [ScreenBuilder.iBScreenTitle("InvokeFlowConfiguration")]
    public class iBInvokeFlowService : iBBaseData
    {
        bool isByExpression;
        iBRefFlow flowInfo;
        iBinvokeFlowArgsData flowArgs;

        /// <summary>
        /// Shown first, as a yes/no combo. The setter raises its change under the name CmbFlowMode,
        /// not isByExp.
        /// </summary>
        [iBScreenBuilder(1, ControlType.ComboBox)]
        [iBScreenBuilderCombo(typeof(iBComboListYesNoBoolean))]
        public bool isByExp
        {
            get
            {
                return isByExpression;
            }
            set
            {
                isByExpression = value;
                OnPropertyChanged("CmbFlowMode");
            }
        }

        /// <summary>
        /// As in the delay service, the serializer reads this getter, so BPID is recomputed from
        /// FlowID before flowInfo is written, except on batch-processing threads.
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
        /// Completes flowInfo on read so the pick list always gets an expression: numeric input,
        /// with empty text when unset.
        /// </summary>
        [XmlIgnore]
        [iBScreenBuilderPickList(typeof(iBPicklistGeneric), typeof(FlowListDataProvider))]
        [iBLocCategory("ConfigDetails")]
        [iBScreenBuilder(3, ControlType.PickList)]
        public iBExpression FlowID
        {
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
                flowInfo.FlowID = value;
                OnPropertyChanged("FlowID");
            }
        }

        /// <summary>
        /// Skips the lookup without ID text or a data provider. Otherwise the provider turns the
        /// text into a flow ID and that ID into the BPID stored with the flow.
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
        /// Edited in the iBInvokeFlowArguments grid, which receives this object. It is not created
        /// on read, so it stays null until it is set or deserialized.
        /// </summary>
        [iBScreenBuilderPickList(typeof(iBInvokeFlowArguments), null)]
        [iBScreenBuilder(4, ControlType.PickList)]
        [XmlElement("FlowArg")]
        public iBinvokeFlowArgsData Arguments
        {
            get
            {
                return flowArgs;
            }
            set
            {
                flowArgs = value;
            }
        }
    }

    /// <summary>
    /// One argument row. Its Direction holds the grid's In, Out or In/Out text, which is separate
    /// from the I/O direction of its expressions.
    /// </summary>
    public class iBInvokeFlowArg : iBBaseData
    {
        int id;
        public int ID
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        iBExpression destinationExp;
        /// <summary>
        /// This is the serialized form of the destination. The setter raises its change as
        /// DestinationExpression, the text view of this expression, so bindings to that text see a
        /// replaced expression.
        /// </summary>
        public iBExpression DestinationExp
        {
            get
            {
                return destinationExp;
            }
            set
            {
                destinationExp = value;
                OnPropertyChanged("DestinationExpression");
            }
        }

        string direction;
        public string Direction
        {
            get
            {
                return direction;
            }
            set
            {
                direction = value;
                OnPropertyChanged("Direction");
            }
        }

        iBExpression sourceExp;
        /// <summary>
        /// Same pattern as DestinationExp, with the change raised as SourceExpression.
        /// </summary>
        public iBExpression SourceExp
        {
            get
            {
                return sourceExp;
            }
            set
            {
                sourceExp = value;
                OnPropertyChanged("SourceExpression");
            }
        }

        /// <summary>
        /// Text view for the grid; it is not serialized, because the expression is saved through
        /// DestinationExp. Reads null when no expression is set.
        /// </summary>
        [XmlIgnore]
        public string DestinationExpression
        {
            get
            {
                if (destinationExp != null)
                {
                    return destinationExp.getDisplayExpression();
                }
                return null;
            }
            // A null or empty string clears the expression; any other value is stored as the text
            // of the existing or new expression, typed Alpha with direction O.
            set
            {
                if (value == null || value == "")
                {
                    destinationExp = null;
                }
                else
                {
                    if (destinationExp == null)
                    {
                        destinationExp = new iBExpression();                        
                    }                    
                    destinationExp.ExpressionVal = value;
                    destinationExp.ExpectedType = MagicType.Alpha;
                    destinationExp.Direction = "O";

                }
            }
        }

        /// <summary>
        /// Text view of the source, saved only through SourceExp; reads null when no expression is
        /// set.
        /// </summary>
        [XmlIgnore]
        public string SourceExpression
        {
            get
            {
                if (sourceExp != null)
                {
                    return sourceExp.getDisplayExpression();
                }
                return null;
            }
            // A null or empty string clears the expression; any other value is stored as the text
            // of an alphanumeric input.
            set
            {
                if (value == null || value == "")
                {
                    sourceExp = null;
                }
                else
                {
                    if (sourceExp == null)
                    {
                        sourceExp = new iBExpression();
                    }
                    sourceExp.ExpressionVal = value;
                    sourceExp.ExpectedType = MagicType.Alpha;
                    sourceExp.Direction = "I";
                }
            }
        }
    }

    [XmlRoot("FlowArg")]
    public class iBinvokeFlowArgsData : iBBaseData
    {
        /// <summary>
        /// Because XmlElement sits on the list, each row is written as a repeated row element
        /// directly under FlowArg, with no wrapping element. The setter raises its change as row.
        /// </summary>
        private List<iBInvokeFlowArg> rows;
        [XmlElement("row")]
        public List<iBInvokeFlowArg> Rows { get { return rows; } set { rows = value; OnPropertyChanged("row"); } }
    }
}

internal class iBEnableComboBox1
{
    private string display;
    private string selected;

    public string Display
    {
        get { return display; }
        set { display = value; }
    }

    public string Selected
    {
        get { return selected; }
        set { selected = value; }
    }

    public iBEnableComboBox1(string display, string selected)
    {
        Display = display;
        Selected = selected;
    }
}

/// <summary>
/// Fixed No/Yes list whose stored values are the strings 1 and 2, not booleans.
/// </summary>
internal class EnableComboList1 : System.Collections.Generic.List<iBEnableComboBox1>
{
    public EnableComboList1()
    {
        Add(new iBEnableComboBox1("No", "1"));
        Add(new iBEnableComboBox1("Yes", "2"));
    }
}
