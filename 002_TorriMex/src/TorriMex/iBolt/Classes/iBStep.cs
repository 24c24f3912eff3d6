/*
 * Represents one step of an iBolt flow in the designer: it wraps the step's iBStepData, owns the
 * iBoltStep control that shows it on the flow canvas, and presents its settings to a property grid
 * through ICustomTypeDescriptor. A step is built from its data and owning iBFlow. Load then
 * resolves the component definition, icon and resource sub-properties and subscribes to the data's
 * change events, and Draw or drawTrigger places the control. Clicks on the control select the
 * step, complete a pending GoTo or open the component's configuration editor. Right clicks build a
 * context menu whose choices are passed on through OnContextMenuClick. Edits from the grid or the
 * editors reach the data objects, and StepProperties_PropertyChanged and Step_onSave consult
 * OnStepDataChanged before marking the step dirty. Two nested converters supply the grid's fixed
 * combo lists and the expandable resource entry with its sub-properties.
 */
using System;
using System.Windows;
using System.Xml;
using TorriMex.iBolt.Interfaces;
using TorriMex.iBolt.NodeTypes;
using TorriMex.iBolt.Repositories;
using Microsoft.VisualStudio.Shell.Interop;
using System.Collections;
using System.Collections.Generic;
using TorriMex.iBolt.NodeTypes.Flow;
using System.Windows.Controls;
using System.Windows.Input;
using TorriMex.iBolt.Utils;
using TorriMex.iBolt.Utility;
using TorriMex.iBolt.Resources;
using System.Linq;
using TorriMex.iBolt.DataProviders;
using System.ComponentModel;
using TorriMex.iBolt.ExpressionAssistor;
using System.Reflection;
using TorriMex.iBolt.RcToolWindow;
using TorriMex.iBolt.ScreenBuilder;
using System.Windows.Media;
using System.Xml.Serialization;
using TorriMex.iBolt.Services;
using TorriMex.iBolt.Component;
using TorriMex.iBolt.RcToolWindow.CustomUIEditors;
using System.Globalization;
using TorriMex.iBolt.Attributes;

using static TorriMex.iBolt.Classes.iBExpression;
namespace TorriMex.iBolt.Classes
{
    /// <summary>
    /// Most grid-visible members below are thin views over stepData. The grid reads them through
    /// this type's own GetProperties, which hides or locks entries according to the step kind
    /// rather than relying on the static attributes alone.
    /// </summary>
    public class iBStep : IiBDataInterface, ICustomTypeDescriptor
    {
        #region Private Members

        /// <summary>
        /// Backing data for the step. The StepProperties, StepLoggingInfo and ResourceInfo views
        /// all read from it, so it must be set before any of them is used; the constructor sets it.
        /// </summary>
        private iBStepData stepData;
        /// <summary>
        /// Owning flow. Drawing, click handling and configuration reach the editor control, editor
        /// pane, data provider and step list through it.
        /// </summary>
        private iBFlow flowRef;
        /// <summary>
        /// Component definition that LoadProp looks up from StepProperties.IFCDefinition. LoadProp
        /// assigns it only for non-GoTo steps, and iBoltNameSpaceType reads it.
        /// </summary>
        private IFCDefinitionRepositoryItem ifcDefinitionItem;
        /// <summary>
        /// Control created once in the constructor and reused by Draw and drawTrigger. Drag
        /// previews use separate copies made by CloneStepControl.
        /// </summary>
        private iBoltStep iboltStepControl;
        private string stepComponentName;
        private bool isTriggerStep;
        private string stepIconName;
        /// <summary>
        /// Holds 0, 1 or 2, chosen by LoadProp from the step kind. DisplayInterface shows 0 as
        /// empty, 2 as Method and anything else as XML.
        /// </summary>
        private int stepInterface;
        private string configComponent;
        private bool isRootStep;
        private float xPoint;
        private float yPoint;
        /// <summary>
        /// Step that a GoTo step stands for. Clicks, double-clicks, MoveTo and Draw use it in place
        /// of this step when StepProperties.isGoTo is set.
        /// </summary>
        private iBStep stepRef_GoTo;
        private XmlNode clonedConfigXML;
        /// <summary>
        /// Set whenever StepProperties_PropertyChanged or Step_onSave lets a change through, and
        /// cleared by OnFlowEditorClose.
        /// </summary>
        private bool isStepDirty;
        private bool isNewStepDragged;
        /// <summary>
        /// Cached sub-property collection behind the expandable ResourceName entry. LoadProp, the
        /// converter's ConvertFrom and the converter's GetProperties fill it, and
        /// ResourceDescription reads its description from it.
        /// </summary>
        private object resourseNameExpendableObject;

        #endregion Private Members

        #region Public Members

        /// <summary>
        /// DataChangedEvent
        /// </summary>
        public event TorriMex.iBolt.Interfaces.DataChangedView OnStepDataChanged;

        /// <summary>
        /// RoutedEventHandler
        /// </summary>
        public event RoutedEventHandler OnContextMenuClick;

        /// <summary>
        /// ProjectNode
        /// </summary>
        [Browsable(false)]
        public iBProjectNode ProjectNode
        {
            // Taken from the owning flow, so flowRef must be set. The resource lookups read the
            // project's resource file path from here.
            get { return flowRef.ProjectNode; }
        }

        /// <summary>
        /// FlowRef
        /// </summary>
        [Browsable(false)]
        public iBFlow FlowRef
        {
            get { return flowRef; }
        }

        /// <summary>
        /// iBoltStepControl
        /// </summary>
        [Browsable(false)]
        public iBoltStep iBoltStepControl
        {
            get { return iboltStepControl; }
        }

        /// <summary>
        /// StepData
        /// </summary>
        [Browsable(false)]
        public iBStepData StepData
        {
            get
            {
                return stepData;
            }
        }

        /// <summary>
        /// StepLoggingInfo
        /// </summary>
        [Browsable(false)]
        public iBLoggingInfo StepLoggingInfo
        {
            get
            {
                // Null when the step data carries no logging info. LoggingScope and LoggingOptions
                // then return 0 instead of reading from it.
                return stepData.LoggingInfo;
            }
        }

        /// <summary>
        /// StepProperties
        /// </summary>
        [Browsable(false)]
        public iBStepProperties StepProperties
        {
            get
            {
                // Cast from the data's Properties object. Every StepProperties-backed member in
                // this class relies on that object being an iBStepProperties.
                return (iBStepProperties)stepData.Properties;
            }
        }

        /// <summary>
        /// ResourceInfo
        /// </summary>
        [Browsable(false)]
        public iBResourceInfo ResourceInfo
        {
            get
            {
                return stepData.ResourceInfo;
            }
        }

        /// <summary>
        /// IFCDefinitionItem
        /// </summary>
        [Browsable(false)]
        public IFCDefinitionRepositoryItem IFCDefinitionItem
        {
            get { return ifcDefinitionItem; }
        }
       

        /// <summary>
        /// ClonedConfigXML
        /// </summary>
        [Browsable(false)]
        public XmlNode ClonedConfigXML
        {
            get { return clonedConfigXML; }
            set { clonedConfigXML = value; }
        }

        /// <summary>
        /// Gets or sets the isDirty.
        /// </summary>
        /// <value>The isDirty.</value>
        [Browsable(false)]
        public bool isDirty
        {
            get { return isStepDirty; }
            set { isStepDirty = value; }
        }

        /// <summary>
        /// Gets or sets the isNewStepIndication.
        /// </summary>
        /// <value>The isNewStepIndication.</value>
        [Browsable(false)]
        public bool isNewStepIndication
        {
            get { return isNewStepDragged; }
            set { isNewStepDragged = value; }
        }

        /// <summary>
        /// Gets or sets the XPoint.
        /// </summary>
        /// <value>The XPoint.</value>
        [Browsable(false)]
        public float XPoint
        {
            set { xPoint = value; }
            get { return (xPoint); }
        }

        /// <summary>
        /// Gets or sets the YPoint.
        /// </summary>
        /// <value>The YPoint.</value>
        [Browsable(false)]
        public float YPoint
        {
            set { yPoint = value; }
            get { return (yPoint); }
        }

        /// <summary>
        /// Gets or sets the isRootStep.
        /// </summary>
        /// <value>The isRootStep.</value>
        [Browsable(false)]
        public bool IsRootStep
        {
            get { return isRootStep; }
            set { isRootStep = value; }
        }


        /// <summary>
        /// Gets or sets the ParentID.
        /// </summary>
        /// <value>The ParentID.</value>
        [Browsable(false)]
        public int ParentID
        {
            // Stored in the step properties. getContextMenu counts the steps whose ParentID equals
            // this StepID to decide which cut and branch entries to show.
            get { return StepProperties.ParentStepID; }
            set { StepProperties.ParentStepID = value; }
        }

        /// <summary>
        /// Gets the sort order.
        /// </summary>
        /// <value>The sort order.</value>
        [Browsable(false)]
        public int GetSortONum
        {
            get { return StepProperties.SortOrder; }
        }

        /// <summary>
        /// Gets or sets the isGoto.
        /// </summary>
        /// <value>The isGoto.</value>
        [Browsable(false)]
        public bool isStepGoTo
        {
            // Only the flag lives in StepProperties; the target itself is held in StepRefGoTo.
            // Draw and the click handlers read the target whenever this flag is set.
            set { StepProperties.isGoTo = value; }
            get { return (StepProperties.isGoTo); }
        }

        /// <summary>
        /// Gets or sets the StepRefGoTo.
        /// </summary>
        /// <value>The StepRefGoTo.</value>
        [Browsable(false)]
        public iBStep StepRefGoTo
        {
            set { stepRef_GoTo = value; }
            get { return (stepRef_GoTo); }
        }

        /// <summary>
        /// Gets or sets the ProcMode.
        /// </summary>
        /// <value>The ProcMode.</value>
        [Browsable(false)]
        public int ProcMode
        {
            get { return StepProperties.ProcessMode; }
            set { StepProperties.ProcessMode = value; }
        }


        /// <summary>
        /// Gets or sets the IsTrigger.
        /// </summary>
        /// <value>The IsTrigger.</value>
        [Browsable(false)]
        public bool IsTrigger
        {
            get { return isTriggerStep; }
            set { isTriggerStep = value; }
        }


        /// <summary>
        /// Gets or sets the StepIconName.
        /// </summary>
        /// <value>The StepIconName.</value>
        [Browsable(false)]
        public string StepIconName
        {
            get { return stepIconName; }
            set { stepIconName = value; }
        }

        /// <summary>
        /// Gets the iBoltNameSpaceType.
        /// </summary>
        /// <value>The iBoltNameSpaceType.</value>
        [Browsable(false)]
        public string iBoltNameSpaceType
        {
            get
            {
                // A trigger uses the definition's TriggerNameSpace when one is given and falls
                // back to NameSpace when it is null; any other step uses NameSpace. ShowConfig
                // treats a null result as an error and opens nothing.
                if (IsTrigger)
                    if (ifcDefinitionItem.TriggerNameSpace != null)
                        return ifcDefinitionItem.TriggerNameSpace;
                    else
                        return ifcDefinitionItem.NameSpace;
                else
                    return ifcDefinitionItem.NameSpace;
            }
        }

        /// <summary>
        /// Gets or sets the SavePoint.
        /// </summary>
        /// <value>The SavePoint.</value>
        [Browsable(false)]
        public bool SavePoint
        {
            get { return StepProperties.isSavePoint; }
            set { StepProperties.isSavePoint = value; }
        }

        /// <summary>
        /// Gets or sets the Interface.
        /// </summary>
        /// <value>The Interface.</value>
        [Browsable(false)]
        public int Interface
        {
            get { return stepInterface; }
            set { stepInterface = value; }
        }

        /// <summary>
        /// Gets or sets the Wait4C.
        /// </summary>
        /// <value>The Wait4C.</value>
        [Browsable(false)]
        public bool Wait4C
        {
            get { return StepProperties.isWait4Comp; }
            set { StepProperties.isWait4Comp = value; }
        }

        /// <summary>
        /// Gets or sets the LoggingScope.
        /// </summary>
        /// <value>The LoggingScope.</value>
        [Browsable(false)]
        public int LoggingScope
        {
            get
            {
                // Returns 0, shown as No, when the step has no logging info. The setter writes
                // through without that check.
                if (StepLoggingInfo == null)
                    return 0;
                else
                    return StepLoggingInfo.Scope;
            }
            set
            {
                StepLoggingInfo.Scope = value;
            }
        }

        /// <summary>
        /// Gets or sets the LoggingOptions.
        /// </summary>
        /// <value>The LoggingOptions.</value>
        [Browsable(false)]
        public int LoggingOptions
        {
            get
            {
                if (StepLoggingInfo == null)
                    return 0;
                else
                    return StepLoggingInfo.Option;
            }
            set { StepLoggingInfo.Option = value; }
        }

        /// <summary>
        /// Gets or sets the ConfigComponent.
        /// </summary>
        /// <value>The ConfigComponent.</value>
        [Browsable(false)]
        public string ConfigComponent
        {
            get { return configComponent; }
            set { configComponent = value; }
        }

        /// <summary>
        /// Gets or sets the ResourseNameExpendableObject.
        /// </summary>
        /// <value>The ResourseNameExpendableObject.</value>
        [Browsable(false)]
        [XmlIgnore]
        public object ResourseNameExpendableObject
        {
            get
            {
               System.Diagnostics.Trace.WriteLine("ResourceNameExpendableObject Get");
               return resourseNameExpendableObject;
            }
            set
            {
                System.Diagnostics.Trace.WriteLine("ResourceNameExpendableObject Set");
                // The value is treated as a CustomPropertyCollection. When its Resource_Type_Name
                // is anything other than Dynamic, a stored dynamic expression is dropped, so
                // switching from Dynamic to a named resource forgets the expression.
                CustomPropertyCollection props = (CustomPropertyCollection)value;
                //Expression type 
                if (props.Resource_Type_Name != "Dynamic")
                    ResourceInfo.DynamicExp = null;
                resourseNameExpendableObject = value;
            }
        }


        #endregion

        #region StepProperties

        /// <summary>
        /// StepID
        /// </summary>
        [iBLocDisplayName("StepNumber")]
        [iBLocDescription("StepProperty_StepNumberDesc")]
        [ReadOnly(true)]
        [iBLocCategory("General")]
        public int StepID
        {
            // Read-only in the grid. The same ID is compared with the ParentID of other steps when
            // children are counted.
            get { return this.StepProperties.ID; }
        }

        /// <summary>
        /// IFCDefinitionID
        /// </summary>
        [ReadOnly(true)]
        [iBLocDescription("StepProperty_ComponentIDDesc")]
        [iBLocCategory("General")]
        [iBLocDisplayName("ComponentID")]
        public int IFCDefinitionID
        {
            // Id of the component definition. LoadProp finds the component by it, and the resource
            // lookups use its string form as the key into both resource files.
            get { return StepProperties.IFCDefinition; }
            set { StepProperties.IFCDefinition = value; }
        }

        /// <summary>
        /// Gets or sets the ComponentName.
        /// </summary>
        /// <value>The ComponentName.</value>
        [iBLocDescription("StepProperty_ComponentNameDesc")]
        [iBLocCategory("General")]
        [iBLocDisplayName("ComponentName")]
        [ReadOnly(true)]
        public string ComponentName
        {
            // Filled by LoadProp from the component definition's Name.
            get { return stepComponentName; }
            set { stepComponentName = value; }
        }


        /// <summary>
        /// Gets or sets the StepName.
        /// </summary>
        /// <value>The StepName.</value>
        [iBLocDescription("StepProperty_StepNameDesc")]
        [iBLocCategory("General")]
        [iBLocDisplayName("StepName")]
        public string StepName
        {
            // Writes go to StepProperties.Name. StepProperties_PropertyChanged reacts to a change
            // named Name by notifying the project and redrawing the flow.
            get { return this.StepProperties.Name; }
            set { StepProperties.Name = value; }
        }

        /// <summary>
        /// Gets or sets the StepDescription.
        /// </summary>
        /// <value>The StepDescription.</value>
        [iBLocDisplayName("Description")]
        [iBLocCategory("General")]
        [iBLocDescription("StepProperty_DescriptionDesc")]
        public string StepDescription
        {
            get { return this.StepProperties.Description; }
            set { StepProperties.Description = value; }
        }


        /// <summary>
        /// Gets or sets the proccesMode.
        /// </summary>
        /// <value>The proccesMode.</value>
        [iBLocDescription("StepProperty_ProcessingModeDesc")]
        [RefreshProperties(RefreshProperties.All)]
        [iBDynamicBrowsable("TriggerNotDisplayProperty")]
        [iBLocCategory("General")]
        [ReadOnly(false)]
        [Browsable(true)]
        [TypeConverter(typeof(CreateStepPropertyComboBox))]
        [iBLocDisplayName("ProcessingMode")]
        public string ProccesMode
        {
            get
            {
                // Maps the stored mode to the combo text: 1 is Linear, 0 is Parallel and 3 is
                // Stand Alone. Any other stored number, such as 2, is shown as Linear while the
                // stored value stays as it is.
                string proc_mode = string.Empty;
                switch (this.StepProperties.ProcessMode)
                {
                    case 1: proc_mode = "Linear"; break;
                    case 0: proc_mode = "Parallel"; break;
                    case 3: proc_mode = "Stand Alone"; break;
                    default: proc_mode = "Linear"; break;
                }
                return proc_mode;
            }
            set
            {
                // Text outside the three combo values leaves ProcessMode untouched.
                // RefreshProperties.All makes the grid query the properties again, so
                // AttributesDependency re-evaluates the Wait for Completion lock after each
                // choice.
                switch (value)
                {
                    case "Linear": this.StepProperties.ProcessMode = 1; break;
                    case "Parallel": this.StepProperties.ProcessMode = 0; break;
                    case "Stand Alone": this.StepProperties.ProcessMode = 3; break;
                    default: return;
                }
            }
        }

        /// <summary>
        /// Gets or sets the list of interfaces.
        /// </summary>
        /// <value>The list of interfaces.</value>
        [TypeConverter(typeof(CreateStepPropertyComboBox))]
        [iBLocDisplayName("Interface")]
        [iBDynamicBrowsable("DisplayInterfaceProperty")]
        [RefreshProperties(RefreshProperties.All)]
        [iBLocDescription("StepProperty_InterfaceDesc")]
        [iBLocCategory("General")]
        public string DisplayInterface
        {
            get
            {
                string cmdStatement = "";

                // Interface 0, the value LoadProp gives triggers, shows as empty. 2 shows as
                // Method, and 1 or any other value shows as XML.
                if (this.Interface == 0)
                    cmdStatement = "";
                else if (this.Interface == 2)
                    cmdStatement = "Method";
                else
                    cmdStatement = "XML";
                return cmdStatement;
            }

            set
            {
                // Any text other than Method, empty included, stores 1, so the grid cannot set the
                // interface back to 0.
                if (value == "Method")
                    this.Interface = 2;
                else
                    this.Interface = 1;
            }
        }

        /// <summary>
        /// Gets or sets the Prop_W4C.
        /// </summary>
        /// <value>The Prop_W4C.</value>
        [RefreshProperties(RefreshProperties.All)]
        [ReadOnly(false)]
        [Browsable(true)]
        [iBLocCategory("General")]
        [iBLocDisplayName("WaitForCompletion")]
        [iBLocDescription("StepProperty_WaitForCompletionDesc")]
        [iBDynamicBrowsable("TriggerNotDisplayProperty")]
        [TypeConverter(typeof(CreateStepPropertyComboBox))]
        public string Prop_W4C
        {
            get
            {
                string cmdStatement = "";
                // isWait4Comp is a bool, so the result is Yes or No and the empty initial text is
                // never returned.
                bool my_step_isWait4Comp = StepProperties.isWait4Comp;
                bool my_value = true;


                if (my_step_isWait4Comp == false)
                    cmdStatement = "No";
                else if (my_step_isWait4Comp == my_value)
                    cmdStatement = "Yes";

                return cmdStatement;
            }

            set
            {
                // Only the exact text Yes turns waiting on. Any other text, null included, turns
                // it off.
                string temp = value as string;
                switch (temp)
                {
                    case "Yes": this.StepProperties.isWait4Comp = true; break;
                    default: this.StepProperties.isWait4Comp = false; break;
                }
            }
        }


        /// <summary>
        /// Gets or sets the IsTwoPhase.
        /// </summary>
        /// <value>The IsTwoPhase.</value>
        [iBLocDescription("StepProperty_IsTwoPhaseDesc")]
        [ReadOnly(false)]
        [iBLocDisplayName("IsTwoPhase")]
        [iBLocCategory("Advanced")]
        [Browsable(false)]
        public bool IsTwoPhase
        {
            // Hidden from the grid by Browsable(false) and kept as a direct pass-through to
            // StepProperties.isTwoPhase.
            get { return this.StepProperties.isTwoPhase; }
            set { this.StepProperties.isTwoPhase = value; }
        }

        #endregion StepProperties

        #region Logging Info

        /// <summary>
        /// DisplayLoggingScope - For Property Grid
        /// </summary>
        [TypeConverter(typeof(CreateStepPropertyComboBox))]
        [iBDynamicBrowsable("DisplayLoggingScopeProperty")]
        [iBLocDescription("StepProperty_LoggingScopeDesc")]
        [iBLocCategory("Logging")]
        [iBLocDisplayName("LoggingScope")]
        [RefreshProperties(RefreshProperties.All)]
        public string DisplayLoggingScope
        {
            get
            {
                string scope = string.Empty;
                // Scopes 0 to 3 map to No, Step, Method and Full, and any other number shows as
                // empty. DisplayLoggingOptions becomes read-only when this shows No or Method.
                switch (LoggingScope)
                {
                    case 0: scope = "No"; break;
                    case 1: scope = "Step"; break;
                    case 2: scope = "Method"; break;
                    case 3: scope = "Full"; break;
                }
                return scope;
            }
            set
            {
                // Unknown text is ignored. A known value goes through LoggingScope, which writes
                // into StepLoggingInfo.
                switch (value)
                {
                    case "No": LoggingScope = 0; break;
                    case "Step": LoggingScope = 1; break;
                    case "Method": LoggingScope = 2; break;
                    case "Full": LoggingScope = 3; break;
                    default: return;
                }
            }
        }

        /// <summary>
        /// DisplayLoggingOptions - For Property Grid
        /// </summary>
        [Browsable(true)]
        [TypeConverter(typeof(CreateStepPropertyComboBox))]
        [iBLocCategory("Logging")]
        [iBLocDisplayName("StepLoggingOptions")]
        [RefreshProperties(RefreshProperties.All)]
        [iBLocDescription("StepProperty_StepLoggingOptionsDesc")]
        [ReadOnly(false)]
        [iBDynamicBrowsable("DisplayLoggingOptionProperty")]
        public string DisplayLoggingOptions
        {
            get
            {
                string option = string.Empty;
                // Options 1 to 3 map to Before, After and Full. Option 0, the no-logging-info case
                // and any other number show as empty, which is not one of the combo values.
                switch (this.LoggingOptions)
                {
                    case 1: option = "Before"; break;
                    case 2: option = "After"; break;
                    case 3: option = "Full"; break;
                    default: break;
                }
                return option;
            }
            set
            {
                // Unknown text, empty included, leaves the stored option unchanged.
                switch (value)
                {
                    case "Before": LoggingOptions = 1; break;
                    case "After": LoggingOptions = 2; break;
                    case "Full": LoggingOptions = 3; break;
                    default: break;
                }
            }
        }

        #endregion Logging Info

        #region Setting

        /// <summary>
        /// ResourceName
        /// </summary>
        [RefreshProperties(RefreshProperties.All)]
        [iBLocDescription("StepProperty_ResourceDesc")]
        [iBLocDisplayName("Resource")]
        [Browsable(true)]
        [iBDynamicBrowsable("DisplaySettingProperty")]
        [TypeConverter(typeof(ResourceNamePropertyConverter))]
        [iBLocCategory("Setting")]
        public object ResourceName
        {
            get 
            {                
                // Returns the stored resource name, or empty when the step has no resource info.
                // The converter offers this name in its combo after the empty and Dynamic choices.
                if (ResourceInfo != null)
                    return ResourceInfo.ResSerName;

                return string.Empty;
                
            }
            set
            {
                // A null value changes nothing. Otherwise the text is stored as the name and
                // IsDynamic follows it: Dynamic sets it, and any other text, empty included,
                // clears it.
                if (value != null)
                {
                    ResourceInfo.ResSerName = value.ToString();
                    if (value.ToString() == "Dynamic")
                        ResourceInfo.IsDynamic = true;
                    else
                        ResourceInfo.IsDynamic = false;
                }
                System.Diagnostics.Trace.WriteLine("ResourceName Set");
            }
        }

        /// <summary>
        /// description
        /// </summary>
        [iBLocDescription("StepProperty_DescriptionDesc")]
        [iBLocCategory("Setting")]
        [iBDynamicBrowsable("DisplaySettingProperty")]
        [Browsable(true)]
        [ReadOnly(true)]
        [iBLocDisplayName("Description")]
        public string ResourceDescription
        {
            get
            {                
                // Only a named resource has a description; empty and Dynamic give empty. The text
                // comes from the cached expandable object, so it reflects the last collection
                // built for the step.
                if (ResourceName != null && (string)ResourceName != string.Empty
                    && (String)ResourceName != "Dynamic")
                {
                    return ((CustomPropertyCollection)ResourseNameExpendableObject).Resource_Type_Description;
                }
                return string.Empty;
            }
        }

        #endregion Setting


        #region Methods

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="stepData"></param>
        /// <param name="MyFlow"></param>
        public iBStep(iBStepData stepData, iBFlow MyFlow)
        {
            // The control gets a back-reference to this step, and its click events are wired here.
            // Component data, icon and interface are not filled until Load is called.
            flowRef = MyFlow;
            this.stepData = stepData;
            
            iboltStepControl = new iBoltStep(this);
            iboltStepControl.MouseClick += new iBoltStep.MouseEvent(_iboltStep_MouseClick);
            iboltStepControl.MouseRightClick += new iBoltStep.MouseEvent(_iboltStep_MouseRightClick);
            
        }

        #region Events

        /// <summary>
        /// iBoltStep mouse click
        /// </summary>
        private void _iboltStep_MouseClick(object sender, MouseButtonEventArgs e)
        {
            // A GoTo step selects the step it refers to, so the editor's selection lands on a real
            // step.
            if (StepProperties.isGoTo)
            {
                flowRef.EditorControl.ClickItem(stepRef_GoTo);
            }
            else
            {
                flowRef.EditorControl.ClickItem(this);
            }

            
            // While the flow waits for the target of a new GoTo, a click on a plain non-trigger
            // step completes it through GoToCreateProcess.
            if (flowRef.IsGoToProcess && !isStepGoTo && !IsTrigger)
            {
                GoToCreateProcess();
            }

            // A double-click opens the configuration of the GoTo target or of this step. It runs
            // after the selection and GoTo handling of the same click.
            if (e.ClickCount == 2)
            {
                if (StepProperties.isGoTo)
                    ShowConfig(stepRef_GoTo);
                else
                    ShowConfig(this);
            }
        }

        /// <summary>
        /// iBoltStepRight mouse click
        /// </summary>
        private void _iboltStep_MouseRightClick(object sender, MouseButtonEventArgs e)
        {
            // A new menu is built on every right click, so its entries reflect the current child
            // count and GoTo state.
            ContextMenu cm = getContextMenu(StepProperties.isGoTo);
            if (cm != null)
            {
                iboltStepControl.ContextMenu = cm;
                cm.Visibility = Visibility.Visible;
            }
        }
        #endregion Events

        #region ShowConfig
        /// <summary>
        /// ShowConfig
        /// </summary>
        private void ShowConfig(iBStep step)
        {
            // Opens the editor for the given step. Mapper steps get the data mapper, Service steps
            // get the generic screen, and all other steps get the component factory. A null
            // namespace shows an error and opens nothing.
            if (step.iBoltNameSpaceType != null)
            {
                if (step.StepData.StepType == StepType.Mapper)
                {
                    iBDataMapperService a_service = new iBDataMapperService();
                    getOBJDataProvider getOdp = new getOBJDataProvider(step.flowRef.FlowEditorPane.GetDataProvider);
                    CommonDataProvider a_data_provider = (CommonDataProvider)getOdp();
                    iBMapperData data = new iBMapperData(step.StepData, a_data_provider, flowRef.FlowEditorPane.FlowNode.FlowFilePath, 0);
                    // The mapper window title joins the step name, step ID and flow name. For
                    // example, step Map with ID 5 in flow Orders gives Map5(Orders).
                    MapperNode mp = new MapperNode(step.ProjectNode, data, data.StepName + data.StepID + "(" + data.FlowName + ")");
                    mp.Edit();
                }
                else
                {
                    // The configuration is read from and saved into the step passed in, the GoTo
                    // target when a GoTo node was opened.
                    Object my_component = step.StepData.GetConfigurationObject(FlowRef.FlowEditorPane.DataProvider, false);
                    // A null configuration object opens no editor and shows no message.
                    if (my_component != null)
                    {
                        if (step.StepData.StepType == StepType.Service)
                        {
                            iBGenericScreenPresenter t_sss = new iBGenericScreenPresenter((iBBaseData)my_component, step);
                            t_sss.onCancel += new CancelData(step.Step_onCancel);
                            t_sss.onSave += new SaveData(step.Step_onSave);
                            t_sss.ShowStepConfiguration(null);
                        }
                        else
                        {
                            // The editor gets a new iBStepConfigInfo built from the loaded object
                            // rather than the object itself. Save and cancel are bound to the
                            // edited step's own handlers.
                            iBStepConfigInfo config_info_base = new iBStepConfigInfo((iBStepConfigInfo)my_component);
                            iBComponentFactory t_container = new iBComponentFactory(config_info_base, step);
                            t_container.onCancel += new CancelData(step.Step_onCancel);
                            t_container.onSave += new SaveData(step.Step_onSave);
                            t_container.ShowConfiguration();
                        }
                    }
                }
            }
            else
            {
                iBMessageBox.ErrorMessage("NameSpace is Null");
            }

        }

        /// <summary>
        /// ShowConfigAt
        /// </summary>
        private void ShowConfigAt(iBStep step, test.NavigateArgs navigationData)
        {
            // Chooses the editor the same way as ShowConfig, but the generic screen and the
            // component factory are told where to open through navigationData. The mapper branch
            // opens without it.
            if (step.iBoltNameSpaceType != null)
            {
                if (step.StepData.StepType == StepType.Mapper)
                {
                    iBDataMapperService a_service = new iBDataMapperService();
                    getOBJDataProvider getOdp = new getOBJDataProvider(step.flowRef.FlowEditorPane.GetDataProvider);
                    CommonDataProvider a_data_provider = (CommonDataProvider)getOdp();
                    iBMapperData data = new iBMapperData(step.StepData, a_data_provider, flowRef.FlowEditorPane.FlowNode.FlowFilePath, 0);
                    MapperNode mp = new MapperNode(step.ProjectNode, data, data.StepName + data.StepID + "(" + data.FlowName + ")");
                    mp.Edit();                  

                }
                else
                {
                    Object my_component = step.StepData.GetConfigurationObject(FlowRef.FlowEditorPane.DataProvider, false);
                    if (my_component != null)
                    {
                        if (step.StepData.StepType == StepType.Service)
                        {
                            iBGenericScreenPresenter t_sss = new iBGenericScreenPresenter((iBBaseData)my_component, step);
                            t_sss.onCancel += new CancelData(step.Step_onCancel);
                            t_sss.onSave += new SaveData(step.Step_onSave);
                            t_sss.ShowStepConfiguration(navigationData);
                        }
                        else
                        {
                            iBStepConfigInfo config_info_base = new iBStepConfigInfo((iBStepConfigInfo)my_component);
                            iBComponentFactory t_container = new iBComponentFactory(config_info_base, step);
                            t_container.onCancel += new CancelData(step.Step_onCancel);
                            t_container.onSave += new SaveData(step.Step_onSave);
                            t_container.ShowConfiguration(navigationData);
                        }
                    }
                }
            }
            else
            {
                iBMessageBox.ErrorMessage("NameSpace is Null");
            }
        }

        #endregion

        #region ContectMenu


        public void TextSearch(iBStep currentStep)
        {

        }

        public void MoveTo(iBStep currentStep, List<iBUtilsData> moveToData)
        {

        }



        #endregion ContectMenu

        #region Delegates 

        /// <summary>
        /// Step_onCancel
        /// </summary>
        private void Step_onCancel()
        {
            
        }

        /// <summary>
        /// Step_onSave
        /// </summary>
        private SaveStatus Step_onSave(object configOBJ, bool isDirty)
        {
            // The result is always OK. A save without changes is ignored. With changes,
            // OnStepDataChanged is asked first, and only a false answer, or no subscriber at all,
            // stores the configuration object and marks the step dirty.
            SaveStatus status = new SaveStatus();

            status = SaveStatus.OK;
            bool allowChange = false;

            if (isDirty)
            {
                if (OnStepDataChanged != null)
                {
                    allowChange = OnStepDataChanged();
                }

                if (!allowChange)
                {
                    isStepDirty = true;
                    StepData.SetConfigurationObject(configOBJ);
                }
            }

            return status;
        }

        #endregion Delegates 


        /// <summary>
        /// LoadProp
        /// </summary>
        private void LoadProp()
        {
            // All three data objects report their changes to StepProperties_PropertyChanged. Edits
            // to a step are tracked only from the point these subscriptions are added here.
            if (this.StepProperties != null)
            {
                StepProperties.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(StepProperties_PropertyChanged);

                if (!this.StepProperties.isGoTo)
                {
                    //Get component specification
                    ComponentListDataProvider gcmp_list_data_provider = new ComponentListDataProvider();
                    gcmp_list_data_provider.dataProvider = this.FlowRef.FlowEditorPane.DataProvider;
                    // The component list provider is bound to the flow's data provider and queried
                    // by the definition id. The icon, name, configuration path and step image all
                    // come from the returned item.
                    ifcDefinitionItem = (IFCDefinitionRepositoryItem)gcmp_list_data_provider.GetItem(this.StepProperties.IFCDefinition);

                    //full path to image file
                    StepIconName = ifcDefinitionItem.IconFile;
                    ComponentName = ifcDefinitionItem.Name;
                    //Config path
                    ConfigComponent = (string)ifcDefinitionItem.ConfigInfo.ConfigPath;
                    // CreateStepImage reads StepIconName, so it must run after the icon name has
                    // been taken from the definition.
                    CreateStepImage();

                }

            }
            //Logging info loading
            if (StepLoggingInfo != null)
                StepLoggingInfo.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(StepProperties_PropertyChanged);

            if (ResourceInfo != null)
            {
                ResourceInfo.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(StepProperties_PropertyChanged);
                // When a resource name is stored, the expandable sub-properties are built now so
                // the grid can show them at once. The result is null when the resource or the name
                // is no longer defined.
                if (ResourceInfo.ResSerName != string.Empty && ResourceInfo.ResSerName != null)
                {
                    resourseNameExpendableObject = GenerateResourcePropertiesList();
                }
            }


            // Interface is recomputed on every load from the step kind: triggers get 0, Mapper
            // steps get 1 (XML) and all other steps get 2 (Method). It is held only in this
            // object, not in the step data.
            if (IsTrigger)
            {
                Interface = 0;
            }
            else
            {
                if (stepData.StepType == StepType.Mapper)
                    Interface = 1;
                else
                    Interface = 2;
                
            }
        }

        

        /// <summary>
        /// GenerateResourcePropertiesList
        /// </summary>
        private object GenerateResourcePropertiesList()
        {            
            // Both XML files are read on every call. The step's resource element is found by
            // component id and its main definition by the stored resource name; if either is
            // missing the method returns null.
            iBResourceSettings rcSetting = iBUtility.FromXml<iBResourceSettings>(this.ProjectNode.ResourceFilePath, true);
            ResourcesTypesDefinition rcTypeDefinition = iBUtility.FromXml<ResourcesTypesDefinition>(iBConstants.iBoltRootPath + "\\resource_types.xml", true);
            ResourceElement rcElement = rcSetting.GetResourceByID(this.IFCDefinitionID.ToString());
            iBResourceMainDef rcMainDef = rcElement == null ? null : rcElement.GetMainDefElementByRsName(ResourceInfo.ResSerName);
            
            if (rcMainDef == null)
                return null;

            // The type definitions are keyed by the same component id. Each stored property is
            // matched to its definition by property ID to learn how to display it.
            RS_DefinitonElement rcDefinitionElement = rcTypeDefinition.GetRSDefElementById(IFCDefinitionID.ToString());

            CustomPropertyCollection props = new CustomPropertyCollection();
            props.Main_RC_ID = rcElement.Main_Resource_ID;
            props.Main_Resource_Name = rcMainDef.Resource_Type_Name;
            foreach (iBResourceProperty rcProperty in rcMainDef.ResourcePropertiesList)
            {
                RS_Property_Definition rcPropertyDefinition = rcDefinitionElement.GetProprtyDefinition(rcProperty.ID);
                // Combo values are shown by their display text. ItemList and DisplayList are
                // parallel comma lists, so with items A,B, display Alpha,Beta and stored value B,
                // the sub-property shows Beta.
                if (rcPropertyDefinition.ValueSelectionType == "Combo" && rcProperty.ExpressionValue != string.Empty)
                {
                    string[] values = rcPropertyDefinition.ItemList.Split(new char[] { ',' });
                    string[] displayvalues = rcPropertyDefinition.DisplayList.Split(new char[] { ',' });

                    Dictionary<string, string> dic = new Dictionary<string, string>();

                    for (int i = 0; i < values.Length; i++)
                    {
                        dic.Add(values[i], displayvalues[i]);
                    }
                    props.Add(new iBCustomProperty(rcProperty.ID, rcProperty.Name, dic[rcProperty.ExpressionValue], true));
                }
                else
                    if (rcPropertyDefinition.encrypted == "1")
                    {
                        // A property whose definition has encrypted set to 1 is shown only as
                        // asterisks, never with its stored value.
                        props.Add(new iBCustomProperty(rcProperty.ID, rcProperty.Name, "**********", true));
                    }
                    else
                    {
                        props.Add(new iBCustomProperty(rcProperty.ID, rcProperty.Name, rcProperty.ExpressionValue, true));
                    }
            }
            return props;
        }


        /// <summary>
        /// StepProperties_PropertyChanged
        /// </summary>
        private void StepProperties_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            //Added to deal with closing of editor pane
            if (FlowRef.FlowEditorPane.isEditorPaneClosing())
                return;
            //
            //Check Change allows
            bool allowChange = OnStepDataChanged();
            //
            if (!allowChange)
            {
                // Reaching here means OnStepDataChanged returned false, which is what lets a
                // change through. The step is marked dirty before any follow-up work.
                isStepDirty = true;
                if (e.PropertyName == "ProcessMode")
                {
                    iBStepProperties stepProp = (iBStepProperties)sender;
                    // Only a move away from Linear is checked. If CheckProcModeChange refuses it,
                    // the mode is set back to Linear and the redraw below is skipped. For example,
                    // Linear to Parallel on a step whose branch holds a GoTo to an outside step is
                    // undone.
                    if (stepProp.ProcessMode != (int)iBProcessingModes.Linear && stepProp.PrevProcessMode == (int)iBProcessingModes.Linear)
                    {

                        //Check if change allows
                        bool ok = false;
                        ok = CheckProcModeChange();
                        if (ok)
                        {
                            stepProp.ProcessMode = (int)iBProcessingModes.Linear;
                            return;
                        }
                    }

                }

                //Wizard flow change name
                if (e.PropertyName == "Name")
                {
                    // A rename is reported to the project and recorded in the editor pane's change
                    // list.
                    iBProjectNode.Step_Change(this.StepProperties.ID, FlowRef.FlowEditorPane, FlowRef.FlowEditorPane.FlowNode);
                    FlowRef.FlowEditorPane.ChangesListAdd(this);
                }
                if (e.PropertyName == "Name" || e.PropertyName == "ProcessMode")
                {
                    // A rename or an accepted mode change redraws the flow, then focuses this
                    // step's control again so it stays selected and visible.
                    FlowRef.re_draw(false);
                    FlowRef.EditorControl.FocusedStep = this.iboltStepControl;
                    this.iboltStepControl.BringIntoView();
                    this.iboltStepControl.picture_SetRemoveFocus(true);
                }
                
            }
        }

        /// <summary>
        /// OnFlowEditorClose
        /// </summary>
        public void OnFlowEditorClose()
        {
            // Only clears the dirty flag; nothing else is released here.
            if (isStepDirty)
            {
                isStepDirty = false;
            }
        }



        /// <summary>
        /// Load
        /// </summary>
        public bool Load()
        {
            // Always reports success. Any failure inside LoadProp propagates as an exception
            // instead.
            LoadProp();

            return true;
        }

        /// <summary>
        /// Draw
        /// </summary>
        public void Draw()
        {
            // Widens the flow's MaxLeft to this step's x position when needed. MaxRight is updated
            // the same way once the name length is known.
            float MaxLeft = flowRef.MaxLeft;
            //
            iBoltStep stepClone = null;
            if (MaxLeft < xPoint)
                flowRef.MaxLeft = xPoint;
            // Normally the real control is placed on the flow canvas at the stored position. While
            // a mouse move is in progress, a fresh copy goes to the mouse-move canvas and the real
            // control stays where it is.
            if (!flowRef.IsMouseMoveON)
            {
                flowRef.EditorControl.FlowDrawContainer.Children.Add(iboltStepControl);
                iboltStepControl.SetValue(Canvas.LeftProperty, Convert.ToDouble(xPoint));
                iboltStepControl.SetValue(Canvas.TopProperty, Convert.ToDouble(yPoint));
            }
            else
            {
                stepClone = CloneStepControl();
                flowRef.MouseMoveCanvas.Children.Add(stepClone);
                stepClone.SetValue(Canvas.LeftProperty, Convert.ToDouble(xPoint));
                stepClone.SetValue(Canvas.TopProperty, Convert.ToDouble(yPoint));
            }
            float MaxRight = flowRef.MaxRight;
            // MaxRight grows to x plus 48 plus the name length in characters. For example, x 100
            // and the name Validate (8 characters) give 156.
            int stepNameOffSet = 48;
            int stepNameSize = 0;

            // The label is the step's own name, or the name of the target for a GoTo step. The
            // tooltip is set only on the real control.
            if (!StepProperties.isGoTo)
            {
                string StepName = StepProperties.Name;
                stepNameSize = StepProperties.Name.Length;
                if (!flowRef.IsMouseMoveON)
                {
                    iboltStepControl.StepName = StepName;
                    iboltStepControl.ToolTip = StepProperties.Name;
                }
                else
                {
                    stepClone.StepName = StepName;
                }
            }
            else
            {
                stepNameSize = stepRef_GoTo.StepProperties.Name.Length;
                if (!flowRef.IsMouseMoveON)
                {
                    iboltStepControl.StepName = stepRef_GoTo.StepProperties.Name;
                    iboltStepControl.ToolTip = stepRef_GoTo.StepProperties.Name;
                }
                else
                {
                    stepClone.StepName = stepRef_GoTo.StepProperties.Name;
                }
            }


            //Right
            if (MaxRight < (xPoint + stepNameOffSet + stepNameSize))
                flowRef.MaxRight = xPoint + stepNameOffSet + stepNameSize;
        }


        /// <summary>
        /// Opens the step configuration at the given navigation target
        /// </summary>
        public void MoveTo(test.NavigateArgs args)
        {
            // Navigation on a GoTo step opens the editor of its target.
            if (this.StepProperties.isGoTo)
                ShowConfigAt(stepRef_GoTo, args);
            else
                ShowConfigAt(this, args);
        }

        /// <summary>
        /// drawTrigger
        /// </summary>
        public void drawTrigger()
        {
            // Triggers go into the editor's trigger area at a fixed size of 70 by 35. Unlike Draw,
            // no canvas position is set.
            flowRef.EditorControl.TriggerArea.Children.Add(iboltStepControl);
            //Only for name, icon will be drawn with MouseMove
            string StepName = StepProperties.Name;

            iboltStepControl.StepName = StepName;
            iboltStepControl.ToolTip = StepProperties.Name;

            //input
            iboltStepControl.Height = 35;
            iboltStepControl.Width = 70;
        }

        /// <summary>
        /// CreateStepImage full path
        /// </summary>
        public void CreateStepImage()
        {
            // The image path is iBConstants.iBoltIconsPath followed directly by StepIconName, with
            // no separator added.
            iboltStepControl.ImagePath = iBConstants.iBoltIconsPath + StepIconName;
        }

        /// <summary>
        /// pastePropertiesInit for Paste with Parent and Relaghtionship only
        /// </summary>
        public void pastePropertiesInit()
        {
            // A pasted root step is forced to Linear. Every pasted step starts with Wait for
            // Completion, save point and logic-flow call turned off.
            if (this.IsRootStep && this.ProcMode != (int)iBProcessingModes.Linear)
            {
                this.ProcMode = (int)iBProcessingModes.Linear;
            }
            this.Wait4C = false;
            this.SavePoint = false;
            this.StepProperties.CallLogicFlow = false;
        }

        private ContextMenu getContextMenu(bool isGoTo)
        {
            ContextMenu cm = new ContextMenu();
            cm.BorderThickness = new Thickness(0.5);

            // The WinForms system menu brush is copied into a WPF color channel by channel, so the
            // menu takes the system menu color.
            System.Drawing.SolidBrush cellBackBrush = (System.Drawing.SolidBrush)System.Drawing.SystemBrushes.Menu;

            System.Windows.Media.Color my_color = new System.Windows.Media.Color();
            my_color.A = cellBackBrush.Color.A;
            my_color.B = cellBackBrush.Color.B;
            my_color.G = cellBackBrush.Color.G;
            my_color.R = cellBackBrush.Color.R;
            System.Windows.Media.Brush br = new SolidColorBrush(my_color);

            cm.Background = br;
            cm.FontSize = 10;

            string step_type;
            // The entry set is chosen by step kind: Trigger takes precedence over GoTo, and GoTo
            // over a plain Step.
            if (IsTrigger)
            {
                step_type = "Trigger";
            }
            else
            {
                step_type = isGoTo ? "GoTo" : "Step";
            }

            //Branch 
            List<iBMenuEntry> lstMenu = iBConstants.SetContextStrip(step_type);

            // Both cut flags are recomputed for every entry. Each is true unless the entry is one
            // of the guarded ones and the child count rules it out.
            bool firstCutFlag = false;
            bool firstCutBranchFlag = false;
            bool firstConfigFlag = true;

            foreach (iBMenuEntry item in lstMenu)
            {
                // Cut is kept only when at most one step has this step as its parent; two or more
                // children hide it.
                if (item.Title == iBResource.Cut)
                {
                    var q = from _QStep in FlowRef.StepsList
                            where _QStep.ParentID == StepID
                            select _QStep;
                    firstCutFlag = (q.Count() > 1) ? false : true;
                }
                else
                    firstCutFlag = true;

                // Cut Branch and Copy Branch are kept only when the step has at least one child,
                // so a leaf step shows Cut but no branch entries.
                if (item.Title == iBResource.CutBranch || item.Title == iBResource.CopyBranch)
                {
                    var q = from _QStep in FlowRef.StepsList
                            where _QStep.ParentID == StepID
                            select _QStep;
                    firstCutBranchFlag = (q.Count() > 0) ? true : false;
                }
                else
                    firstCutBranchFlag = true;

                // An entry titled SPR becomes a separator 12 high instead of a menu item.
                if (item.Title == "SPR")
                {
                    Separator sep = new Separator();
                    sep.Height = 12;
                    cm.Items.Add(sep);
                }
                else
                    if (item.Title != iBResource.Cut &&
                            item.Title != iBResource.CutBranch &&
                            item.Title != iBResource.CopyBranch &&
                            item.Title != iBResource.Configuration)
                    {

                        // Ordinary entries are always added. Each item carries its entry's
                        // Parameters as CommandParameter and sends clicks to ContextMnu_Click.
                        MenuItem mi = new MenuItem();
                        mi.BeginInit();

                        mi.Header = item.Title;
                        mi.ToolTip = item.ToolTip;
                        mi.Icon = item.Icon;
                        mi.Click += new RoutedEventHandler(ContextMnu_Click);
                        mi.CommandParameter = item.Parameters;
                        mi.Height = 20;

                        mi.EndInit();

                        cm.Items.Add(mi);
                    }
                    else if ((((item.Title == iBResource.Cut) && (firstCutFlag)) ||
                        ((item.Title == iBResource.CutBranch || item.Title == iBResource.CopyBranch) && (firstCutBranchFlag)) 
                        || ((item.Title == iBResource.Configuration) && (firstConfigFlag))))
                    {

                        // The guarded entries reach here only when their flag allows it.
                        // Configuration always does, because firstConfigFlag is never cleared.
                        MenuItem mi = new MenuItem();
                        mi.BeginInit();

                        mi.Header = item.Title;
                        mi.ToolTip = item.ToolTip;
                        mi.Icon = item.Icon;
                        mi.Click += new RoutedEventHandler(ContextMnu_Click);
                        mi.CommandParameter = item.Parameters;
                        mi.Height = 20;

                        mi.EndInit();

                        cm.Items.Add(mi);
                    }
            }

            return cm;
        }

        private void ContextMnu_Click(object sender, RoutedEventArgs e)
        {
            // Any pending GoTo selection is ended first, so a menu command does not mix with an
            // unfinished GoTo.
            if (flowRef.IsGoToProcess)
            {
                flowRef.InitializeGoToProc();
            }
            MenuItem mi = (MenuItem)sender;
            List<object> param = (List<object>)mi.CommandParameter;
            // The step is appended to the entry's parameter list before OnContextMenuClick is
            // raised with the original sender, so the handler finds the clicked step in
            // CommandParameter.
            param.Add(this);
            mi.CommandParameter = param;
            OnContextMenuClick(sender, e);

        }

        private void GoToCreateProcess()
        {
            bool isLinear;
            // Clicking the GoTo source itself skips the checks. Otherwise the link must pass one
            // of three checks in turn: a linear branch from the source to this step, the same
            // check reversed, or LinearParentCheck. If all fail, an error is shown and the flow
            // stays in GoTo selection.
            if (flowRef.GoToSourceStep != this)
            {
                isLinear = true;
                bool isParentOK = false;
                isLinear = flowRef.LinearBranchCheck(flowRef.GoToSourceStep, this, out isParentOK);
                if (!isParentOK)
                {
                    isLinear = flowRef.LinearBranchCheck(this, flowRef.GoToSourceStep, out isParentOK);
                    if (!isParentOK)
                    {
                        isLinear = flowRef.LinearParentCheck( flowRef.GoToSourceStep, this, this);
                        if (!isLinear)
                        {
                            iBMessageBox.ErrorMessage(iBResource.PasteStepErr1 + Environment.NewLine + iBResource.PasteStepErr2);
                            return;
                        }
                    }
                }                
                                
            }
           
            // GoToStepSelection returns the new GoTo step. After the redraw it is focused and
            // scrolled into view, selection mode ends, and IsPostGoToProcess tells the flow that a
            // GoTo was just made.
            iBStep goToRefStep = flowRef.GoToStepSelection(this);
            flowRef.re_draw(false);
            goToRefStep.iBoltStepControl.picture_SetRemoveFocus(true);

            goToRefStep.iBoltStepControl.BringIntoView();
            flowRef.InitializeGoToProc();
            flowRef.IsPostGoToProcess = true;
        }

        private iBoltStep CloneStepControl()
        {
            // The copy has this step as its data and gets the same icon, but no click handlers are
            // attached here, so the drag preview does not react to clicks.
            iBoltStep iboltStepControl = new iBoltStep(this);
            iboltStepControl.ImagePath = iBConstants.iBoltIconsPath + StepIconName;
            return iboltStepControl;
        }

        #region ICustomTypeDescriptor interface definitions




        /// <summary>
        /// The get converter.
        /// </summary>
        /// <returns>
        /// The converter.
        /// </returns>
        public TypeConverter GetConverter()
        {
            // The true flag makes TypeDescriptor skip this object's own ICustomTypeDescriptor
            // members and use default reflection. This keeps these calls from looping back into
            // this class.
            return TypeDescriptor.GetConverter(this, true);
        }

        /// <summary>
        /// The get events.
        /// </summary>
        /// <param name="attributes">
        /// The attributes.
        /// </param>
        /// <returns>
        /// The collection.
        /// </returns>
        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        /// <summary>
        /// The get events.
        /// </summary>
        /// <returns>
        /// The collection.
        /// </returns>
        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        /// <summary>
        /// The get component name.
        /// </summary>
        /// <returns>
        /// The component name.
        /// </returns>
        public String GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        /// <summary>
        /// The get property owner.
        /// </summary>
        /// <param name="pd">
        /// The pd.
        /// </param>
        /// <returns>
        /// The get property owner.
        /// </returns>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            // Every descriptor reads and writes through this step object.
            return this;
        }

        /// <summary>
        /// The get attributes.
        /// </summary>
        /// <returns>
        /// The attributes.
        /// </returns>
        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);

        }

        /// <summary>
        /// The get properties.
        /// </summary>
        /// <param name="attributes">
        /// The attributes.
        /// </param>
        /// <returns>
        /// The collection.
        /// </returns>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The attribute filter passed by the grid is not applied. Filtering follows the
            // step-specific rules in GetProperties(object).
            return GetProperties();
        }

        /// <summary>
        /// The get properties.
        /// </summary>
        /// <returns>
        /// The collection.
        /// </returns>
        public PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(this);
        }

        /// <summary>
        /// The get editor.
        /// </summary>
        /// <param name="editorBaseType">
        /// The editor base type.
        /// </param>
        /// <returns>
        /// The get editor.
        /// </returns>
        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        /// <summary>
        /// The get default property.
        /// </summary>
        /// <returns>
        /// The default property.
        /// </returns>
        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);

        }

        /// <summary>
        /// The get default event.
        /// </summary>
        /// <returns>
        /// The default event.
        /// </returns>
        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);

        }

        /// <summary>
        /// The get class name.
        /// </summary>
        /// <returns>
        /// The class name.
        /// </returns>
        public string GetClassName()
        {
            // The grid's header shows the step name followed by the localized StepProperties text.
            return StepName + " " + iBResource.StepProperties;
        }

        #region Dynamic Properties

        /// <summary>
        /// Implements dynamic properties
        /// </summary>
        /// <param name="component"></param>
        /// <returns></returns>
        public PropertyDescriptorCollection GetProperties(object component)
        {
            //Get the list of all properties
            PropertyInfo[] props = component.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
            // All public instance properties are taken, including Browsable(false) ones, whose
            // attributes are copied so the grid still hides them. Each attribute is either copied
            // as is, replaced by the result of an iBStepDependsOnPropertyAttribute's Evaluate, or,
            // for a ReadOnlyAttribute on a dependent property, replaced by the decision of
            // AttributesDependency. Each property is then wrapped in an
            // iBStepPropertyInfoDescriptor.
            ArrayList filteredProps = new ArrayList(props.Length);
            //Build a dictionary of all properties that have dependency
            Dictionary<string, object> propDictionary = BuildPropertyDependency(component, props);

            foreach (PropertyInfo prop in props)
            {
                // Service steps, and Mapper steps that use iBStepData.MapperDefinition, drop the
                // resource, logging and interface entries. A Mapper step with another definition
                // id keeps them.
                if (StepData.StepType == StepType.Service || StepData.StepType == StepType.Mapper)
                {
                    if ((StepData.StepType == StepType.Service || StepData.Properties.IFCDefinition == iBStepData.MapperDefinition)
                        && (prop.Name == "ResourceName" || prop.Name == "ResourceDescription" || prop.Name == "DisplayLoggingScope"
                        || prop.Name == "DisplayLoggingOptions" || prop.Name == "DisplayInterface"))
                        continue;
                }
                 
                //
                if (IsTrigger && (prop.Name == "ProccesMode" || prop.Name == "DisplayInterface" || prop.Name == "Prop_W4C"))
                {
                    // Triggers also drop the processing mode, interface and Wait for Completion
                    // entries.
                    continue;

                }
                //
                ArrayList attributeList = new ArrayList();
                //Append the attributes of each property to an array an return the list
                foreach (Attribute att in prop.GetCustomAttributes(true))
                {
                    //check if its iBStepDependsOnPropertyAttribute attribute
                    if (att is iBStepDependsOnPropertyAttribute)
                    {
                        //evaluate its effect, and add return value to the atribute list
                        attributeList.Add(((iBStepDependsOnPropertyAttribute)att).Evaluate(component));
                    }
                    //check if the property has dependency and its a RedOnlyAttribute attribute
                    else if (propDictionary.ContainsKey(prop.Name) && ReferenceEquals(typeof(ReadOnlyAttribute), att.GetType()))
                    {
                        //evaluate readOnlyAttribute by the dependency
                        attributeList = AttributesDependency(propDictionary, prop, attributeList, att);
                    }
                    else
                    {
                        //nothing special is needed add the attribute as is
                        attributeList.Add(att);
                    }//end  att attribute iBStepDependsOnPropertyAttribute
                }//end loop on prop attributes

                //add the current property to the filter list with its attributes
                filteredProps.Add(new iBStepPropertyInfoDescriptor(prop, (Attribute[])attributeList.ToArray(typeof(Attribute))));
            }
            //Return list of all properties to be displayed in propertyGrid
            return new PropertyDescriptorCollection((PropertyDescriptor[])filteredProps.ToArray(typeof(PropertyDescriptor)));
        }
        //build a dictionary of all properties that should chacke dependency when choising display value
        //the order of the properties is hard coded
        private Dictionary<string, object> BuildPropertyDependency(object component, PropertyInfo[] propsInfo)
        {
            // Collects the current display text of the four properties whose read-only states
            // depend on each other, by calling their getters through reflection.
            // DisplayLoggingScope carries no ReadOnlyAttribute, so it serves only as an input.
            Dictionary<string, object> dict = new Dictionary<string, object>();

            IEnumerable<PropertyInfo> q = from _QProp in propsInfo
                                          where _QProp.Name == "ProccesMode" ||
                                          _QProp.Name == "Prop_W4C" ||
                                          _QProp.Name == "DisplayLoggingScope" ||
                                          _QProp.Name == "DisplayLoggingOptions"
                                          select _QProp;

            foreach (PropertyInfo prop in q)
            {
                dict.Add(prop.Name, prop.GetValue(component, null));
            }
            return dict;
        }

        /// <summary>
        /// check list of dependent propertes + the effect of the property, and return the list of attributes to be displayed
        /// </summary>
        ///<param></param>
        ///<returns atributeList></returns>
        private ArrayList AttributesDependency(Dictionary<string, object> dict, PropertyInfo prop, ArrayList attributeListPRM, Attribute attrib)
        {
            // Adds to the passed list and returns the same list. A property name outside the three
            // cases adds nothing, which drops its ReadOnlyAttribute.
            ArrayList attributeList = attributeListPRM;
            Attribute tmpAtt;
            switch (prop.Name)
            {
                case "Prop_W4C":
                    // Wait for Completion is locked on a root step. On other steps it is locked
                    // whenever the processing mode is not Linear.
                    if (!IsRootStep)
                    {
                        string tmpestProperty = (string)dict["ProccesMode"];
                        if (tmpestProperty != "Linear")
                        {
                            tmpAtt = new ReadOnlyAttribute(true);
                            attributeList.Add(tmpAtt);
                        }
                        else
                            attributeList.Add(attrib);
                    }
                    else
                    {
                        tmpAtt = new ReadOnlyAttribute(true);
                        attributeList.Add(tmpAtt);
                    }
                    break;
                case "ProccesMode":
                    // Processing mode is locked on a root step, and on other steps whenever Wait
                    // for Completion is Yes. For a non-root step stored as Parallel with waiting
                    // on, both entries end up read-only.
                    if (!IsRootStep)
                    {
                        string temp = (string)dict["Prop_W4C"];
                        if (temp == "Yes")
                        {
                            tmpAtt = new ReadOnlyAttribute(true);
                            attributeList.Add(tmpAtt);
                        }
                        else
                            attributeList.Add(attrib);
                    }
                    else
                    {
                        tmpAtt = new ReadOnlyAttribute(true);
                        attributeList.Add(tmpAtt);
                    }
                    break;

                case "DisplayLoggingOptions":
                    // Logging options are locked when the scope is No or Method, and editable when
                    // it is Step or Full.
                    string scope = (string)dict["DisplayLoggingScope"];
                    if (scope == "No" || scope == "Method")
                    {
                        tmpAtt = new ReadOnlyAttribute(true);
                        attributeList.Add(tmpAtt);
                    }
                    else
                        attributeList.Add(attrib);
                    break;
            }//end switch
            return attributeList;
        }

        /// <summary>
        /// CheckProcModeChange
        /// </summary>
        /// <returns></returns>
        private bool CheckProcModeChange()
        {
            // Returns true when the move away from Linear must be refused. That happens when any
            // step GoToRefListLoop returns for this step's branch lies outside the branch, or when
            // MeGoToRefListLoop returns any step; each case shows its own error message. False
            // means the change may stand.
            List<iBStep> myBranchList = new List<iBStep>();
            myBranchList = flowRef.BranchListRecursive(this, myBranchList);

            List<iBStep> goToRefList = new List<iBStep>();
            goToRefList = flowRef.GoToRefListLoop(myBranchList, true);
            //Pointing to GoTo refferd outside myBranch
            if (goToRefList.Count > 0)
            {
                foreach (iBStep goToStep in goToRefList)
                {
                    if (!(myBranchList.Contains(goToStep)))
                    {
                        iBMessageBox.ErrorMessage("ProcessMode - Pointing to GoTo steps outside myBranch !!!");
                        return true;
                    }
                }
            }

            //I am GoTo refferd from outside myBranch
            List<iBStep> meGoToRefList = new List<iBStep>();
            meGoToRefList = flowRef.MeGoToRefListLoop(myBranchList);
            if (meGoToRefList.Count > 0)
            {
                iBMessageBox.ErrorMessage("ProcessMode - I am GoTo refer. to steps outside myBranch !!!");
                return true;
            }

            return false;
        }

        #endregion


        #region Property Grid Lists

        /// <summary>
        /// Combo choices for the grid. Each text must match the strings the property getters return
        /// and the setters test, for example Stand Alone with its space.
        /// </summary>
        static string[] _ListOfInterfaces = {"Method", "XML"};
        static string[] _ProcessingMode = { "Linear", "Parallel", "Stand Alone" };
        static string[] _WaitForCompletion = { "Yes", "No" };
        static string[] _ListOfLoggingScope = { "No", "Step", "Method", "Full" };
        static string[] _ListOfLoggingOptions = { "Before", "After", "Full" };

        /// <summary>
        /// Supplies a closed list of values, so the grid offers only a drop-down and no free text.
        /// </summary>
        public class CreateStepPropertyComboBox : StringConverter
        {
            private string[] comboboxValue;

            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {                
                return (true);
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return (true);
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The cases must match PropertyDescriptor.Name, which is the C# property name.
                switch (context.PropertyDescriptor.Name)
                {
                    // Each property name picks one of the static lists above. The chosen array is
                    // kept in the field and returned wrapped in a StandardValuesCollection.
                    case "DisplayInterface":
                        comboboxValue = _ListOfInterfaces;
                        break;
                    case "Prop_W4C":
                        comboboxValue = _WaitForCompletion;
                        break;
                    case "ProccesMode":
                        comboboxValue = _ProcessingMode;
                        break;
                    case "DisplayLoggingScope":
                        comboboxValue = _ListOfLoggingScope;
                        break;
                    case "DisplayLoggingOptions":
                        comboboxValue = _ListOfLoggingOptions;
                        break;
                    default:
                        break;
                }

                return new StandardValuesCollection(comboboxValue);
            }
        }

        /// <summary>
        /// Class to customize the list of expandable class properties for resources
        /// </summary>
        public class ResourceNamePropertyConverter : ExpandableObjectConverter
        {
            /// <summary>
            /// comboBoxValue holds the last list built. initFlag is true only while
            /// GenerateExpressionProperty fills in the Expression sub-property, and tells the
            /// change handler to ignore that assignment.
            /// </summary>
            string[] comboBoxValue;
            bool initFlag;

            /// <summary>
            /// Overrides to indicate combobox property grid attribute
            /// </summary>
            /// <param name="context"></param>
            /// <returns></returns>
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return (true);
            }

            /// <summary>
            /// Overrides 
            /// </summary>
            /// <param name="context"></param>
            /// <returns></returns>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return (true);
            }


            /// <summary>
            /// Overrides to build values of combobox
            /// </summary>
            /// <param name="context"></param>
            /// <returns></returns>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // Only the ResourceName property gets a list, and the list is rebuilt from the
                // resource file on each request.
                switch (context.PropertyDescriptor.Name)
                {
                    case "ResourceName":
                        comboBoxValue = CreateResourcesList(context.Instance);
                        break;
                }
                return new StandardValuesCollection(comboBoxValue);
            }

            /// <summary>
            /// Builds the list of resource names for the step
            /// </summary>
            /// <param name="obj"></param>
            /// <returns></returns>
            private string[] CreateResourcesList(object obj)
            {
                // With a matching resource element, the list starts with an empty choice and
                // Dynamic, followed by each resource type name. A component with resources DB1 and
                // DB2 gives empty, Dynamic, DB1, DB2. Without a matching element the list is
                // empty.
                iBStep step = (iBStep)obj;
                List<string> resourceListString = new List<string>();
                if (step != null)
                {
                    iBResourceSettings rcSetting = iBUtility.FromXml<iBResourceSettings>(step.ProjectNode.ResourceFilePath, true);
                    ResourceElement rcElement = rcSetting.GetResourceByID(step.IFCDefinitionID.ToString());
                    if (rcElement != null)
                    {
                        resourceListString.Add(string.Empty);
                        resourceListString.Add("Dynamic");
                        CustomPropertyCollection resources = new CustomPropertyCollection();                        
                        foreach (iBResourceMainDef rcMainDef in rcElement.ResourceDefinitionList)
                        {
                            resourceListString.Add(rcMainDef.Resource_Type_Name);
                        }
                    }
                }
                return resourceListString.ToArray();
            }

            /// <summary>
            /// Overrides follow based on MSDN as it is a must part of inheriation from ExpandableObjectConverter
            /// </summary>
            /// <param name="context"></param>
            /// <param name="sourceType"></param>
            /// <returns></returns>
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                // Strings are accepted so that the text picked in the combo comes back through
                // ConvertFrom.
                if (sourceType == typeof(String))
                {
                    return true;
                }
                return base.CanConvertFrom(context, sourceType);
            }


            /// <summary>
            /// Overrides
            /// </summary>
            /// <param name="context"></param>
            /// <param name="culture"></param>
            /// <param name="value"></param>
            /// <returns></returns>
            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
            {
                // An empty value gives an empty name, which clears the resource; a non-string value
                // gives null. Choosing a value also rebuilds the step's expandable object as a side
                // effect of the conversion.
                if (value is string && (string)value != string.Empty)
                {
                    if ((string)value == "Dynamic")
                    {
                        ((iBStep)context.Instance).ResourseNameExpendableObject = GenerateExpressionProperty(context.Instance);
                        return "Dynamic";
                    }
                    else
                    {
                        ((iBStep)context.Instance).ResourseNameExpendableObject = GenerateResourcePropertiesList(context.Instance, (string)value);
                        return (string)value;
                    }
                }
                if (value is string)
                    return string.Empty;

                return null;
            }

            /// <summary>
            /// Defers to ExpandableObjectConverter, which reports sub-properties as supported, so
            /// the ResourceName entry can be expanded.
            /// </summary>
            public override bool GetPropertiesSupported(ITypeDescriptorContext context)
            {
                return base.GetPropertiesSupported(context);
            }           

            /// <summary>
            /// GenerateResourcePropertiesList
            /// </summary>
            private CustomPropertyCollection GenerateResourcePropertiesList(object context,string resourceName)
            {
                // Builds the same sub-property list as the step's own method, but for the name
                // being chosen. It also copies Resource_Type_Description, the text
                // ResourceDescription shows.
                iBStep step = (iBStep)context;
                iBResourceSettings rcSetting = iBUtility.FromXml<iBResourceSettings>(step.ProjectNode.ResourceFilePath, true);
                ResourcesTypesDefinition rcTypeDefinition = iBUtility.FromXml<ResourcesTypesDefinition>(iBConstants.iBoltRootPath +
                                                                "\\resource_types.xml", true);
                ResourceElement rcElement = rcSetting.GetResourceByID(step.IFCDefinitionID.ToString());
                iBResourceMainDef rcMainDef = rcElement == null ? null : rcElement.GetMainDefElementByRsName(resourceName);

                if (rcMainDef == null)
                    return null;
                RS_DefinitonElement rcDefinitionElement = rcTypeDefinition.GetRSDefElementById(step.IFCDefinitionID.ToString());
                CustomPropertyCollection props = new CustomPropertyCollection();
                props.Main_RC_ID = rcElement.Main_Resource_ID;
                props.Main_Resource_Name = rcMainDef.Resource_Type_Name;
                props.Resource_Type_Description = rcMainDef.Resource_Type_Description;
                foreach (iBResourceProperty rcProperty in rcMainDef.ResourcePropertiesList)
                {
                    RS_Property_Definition rcPropertyDefinition = rcDefinitionElement.GetProprtyDefinition(rcProperty.ID);
                    // Uses the same mapping as the step's own method: a Combo value is shown
                    // through the parallel ItemList and DisplayList entries, an encrypted property
                    // as asterisks, and any other property with its stored value.
                    if (rcPropertyDefinition.ValueSelectionType == "Combo" && rcProperty.ExpressionValue != string.Empty)
                    {
                        string[] values = rcPropertyDefinition.ItemList.Split(new char[] { ',' });
                        string[] displayvalues = rcPropertyDefinition.DisplayList.Split(new char[] { ',' });

                        Dictionary<string, string> dic = new Dictionary<string, string>();

                        for (int i = 0; i < values.Length; i++)
                        {
                            dic.Add(values[i], displayvalues[i]);
                        }
                        props.Add(new iBCustomProperty(rcProperty.ID, rcProperty.Name, dic[rcProperty.ExpressionValue], true));
                    }
                    else
                        if (rcPropertyDefinition.encrypted == "1")
                        {
                            props.Add(new iBCustomProperty(rcProperty.ID, rcProperty.Name, "**********", true));
                        }
                        else
                        {
                            props.Add(new iBCustomProperty(rcProperty.ID, rcProperty.Name, rcProperty.ExpressionValue, true));
                        }
                }
                return props;
            }

            /// <summary>
            /// This handles the Resource combo Dynamic expression expansion.
            /// </summary>
            /// <param name="context"></param>
            /// <returns></returns>
            private CustomPropertyCollection GenerateExpressionProperty(object context)
            {
                // Builds a one-entry collection whose Expression sub-property edits the dynamic
                // resource expression with UIExpressionEditor.
                initFlag = true;
                iBStep step = (iBStep)context;
                CustomPropertyCollection coll = new CustomPropertyCollection("1000", "Dynamic", string.Empty, string.Empty);
                iBCustomProperty reseditor = new iBCustomProperty("100", "Expression", null, false);
                reseditor.PropertyChanged += new PropertyChangedEventHandlerExt(expressionProperty_PropertyChanged);
                reseditor.CustomEditor = new UIExpressionEditor();
                // The expression assistor lists the variables of the flow's data provider.
                reseditor.DataContext = step.flowRef.FlowEditorPane.DataProvider;
                if (step.ResourceInfo.DynamicExp != null)
                {
                    // The data-provider callback is attached only while DisplayExpVal is read and
                    // is removed right after. Without a stored expression the editor starts empty.
                    step.ResourceInfo.DynamicExp.getDataProvider += new getOBJDataProvider(step.flowRef.FlowEditorPane.GetDataProvider);                    
                    reseditor.Value = step.ResourceInfo.DynamicExp.DisplayExpVal;
                    step.ResourceInfo.DynamicExp.getDataProvider -= new getOBJDataProvider(step.flowRef.FlowEditorPane.GetDataProvider);
                    
                }
                else
                {
                    reseditor.Value = string.Empty;
                }
                // Tag carries the step, so the change handler knows where to store the edited
                // expression.
                reseditor.Tag = context;
                coll.Add(reseditor);
                initFlag = false;
                return coll;
            }


            private void expressionProperty_PropertyChanged(object sender, MyPropertyChangedEventArgs e)
            {
                // Ignores the assignment made while the collection is being built and any event
                // whose old and new values are equal. Otherwise the text is stored in the step's
                // DynamicExp, which is created on the first edit.
                if (!initFlag && e.OldValue != e.NewValue)
                {
                    iBCustomProperty prop = (iBCustomProperty)sender;
                    iBStep step = (iBStep)prop.Tag;
                    string expValue = e.NewValue;
                    if (step.ResourceInfo.DynamicExp == null)
                    {
                        step.ResourceInfo.DynamicExp = new iBExpression();
                    }

                    // The data provider is attached only while DisplayExpVal is written, the same
                    // way GenerateExpressionProperty reads it.
                    step.ResourceInfo.DynamicExp.getDataProvider += new getOBJDataProvider(step.flowRef.FlowEditorPane.GetDataProvider);
                    step.ResourceInfo.DynamicExp.DisplayExpVal = expValue;
                    step.ResourceInfo.DynamicExp.getDataProvider -= new getOBJDataProvider(step.flowRef.FlowEditorPane.GetDataProvider);
                    
                }
            }

            /// <summary>
            /// Implements dynamic properties
            /// </summary>
            /// <param name="component"></param>
            /// <returns></returns>
            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
            {
                // Return iBCustomProperties for the Component
                PropertyDescriptorCollection coll = new PropertyDescriptorCollection(null);
                // Builds one descriptor per visible custom property of the cached or rebuilt
                // collection. Without a context, or without a collection, the result is empty.
                iBCustomProperty customProperty;
                bool filter = true;

                if (context != null)
                {
                    // If no expandable object is cached, it is rebuilt from the stored name. With
                    // an empty or undefined name, mainColl stays null and there are no sub-properties.
                    CustomPropertyCollection mainColl = (CustomPropertyCollection)((iBStep)context.Instance).ResourseNameExpendableObject;
                    if (mainColl == null)
                    {
                        if ((((iBStep)context.Instance).ResourceName) as string == "Dynamic")
                        {
                            mainColl = GenerateExpressionProperty(context.Instance);
                        }
                        else if ((((iBStep)context.Instance).ResourceName) as string != string.Empty)
                            mainColl = GenerateResourcePropertiesList(context.Instance, (((iBStep)context.Instance).ResourceName) as string);
                    }
                    //
                    if (mainColl == null)
                        return coll;
                    foreach (KeyValuePair<string, iBCustomProperty> pair in mainColl.PropByid)
                    {
                        customProperty = pair.Value;
                        filter = true;
                        {
                            // Hidden custom properties get no descriptor. For the others,
                            // attributes are collected from the property's own settings, such as
                            // choices, password, list source, custom editor, click action, default
                            // value and file name editor, followed by any extra attributes it
                            // carries.
                            if ((customProperty as iBCustomProperty).Visible)
                            {
                                ArrayList attributes1 = new ArrayList();

                                if (customProperty.IsBrowsable)
                                {
                                    attributes1.Add(new TypeConverterAttribute(typeof(BrowsableTypeConverter)));
                                }

                                if (customProperty.Choices != null)
                                {
                                    attributes1.Add(new TypeConverterAttribute(typeof(CustomChoices.CustomChoicesTypeConverter)));
                                }

                                if (customProperty.IsPassword)
                                {
                                    attributes1.Add(new PasswordPropertyTextAttribute(true));
                                }

                                if (customProperty.Datasource != null)
                                {
                                    attributes1.Add(new EditorAttribute(typeof(UIListboxEditor), typeof(System.Drawing.Design.UITypeEditor)));
                                }

                                if (customProperty.CustomEditor != null)
                                {
                                    // A property with a custom editor, like the Expression entry
                                    // of a dynamic resource, also gets the Alpha expected type and
                                    // its DataContext, so the editor receives the flow's data
                                    // provider.
                                    attributes1.Add(new ExpectedTypeAttribute(MagicType.Alpha));
                                    attributes1.Add(new iBGenericAttribute(customProperty.DataContext));
                                    attributes1.Add(new EditorAttribute(customProperty.CustomEditor.GetType(), typeof(System.Drawing.Design.UITypeEditor)));
                                }

                                if (customProperty.CustomTypeConverter != null)
                                {
                                    attributes1.Add(new TypeConverterAttribute(customProperty.CustomTypeConverter.GetType()));
                                }

                                if (customProperty.OnClick != null)
                                {
                                    attributes1.Add(new EditorAttribute(typeof(UICustomEventEditor), typeof(System.Drawing.Design.UITypeEditor)));
                                }

                                // DefaultValue takes precedence over DefaultType. The value is
                                // passed as text together with its type, and DefaultValueAttribute
                                // converts it back with that type's converter.
                                if (customProperty.DefaultValue != null)
                                {
                                    attributes1.Add(new DefaultValueAttribute(customProperty.Type, customProperty.DefaultValue.ToString()));
                                }
                                else if (customProperty.DefaultType != null)
                                {
                                    attributes1.Add(new DefaultValueAttribute(customProperty.DefaultType, null));
                                }

                                if (customProperty.UseFileNameEditor)
                                { //freeFilePathValueProperty
                                    attributes1.Add(new EditorAttribute(typeof(UIFilenameEditor), typeof(System.Drawing.Design.UITypeEditor)));
                                }

                                if (customProperty.Attributes != null)
                                {
                                    attributes1.AddRange(customProperty.Attributes);
                                }

                                if (filter)
                                {
                                    Attribute[] attributesvalue = (Attribute[])attributes1.ToArray(typeof(Attribute));
                                    coll.Add(new iBCustomProperty.CustomPropertyDescriptor(customProperty, attributesvalue));
                                }

                            }
                        }
                    }
                }
                return coll;
            }


            
        }//End of ResourceNamePropertyConverter

        #endregion

        #endregion

        #endregion Methods

    }
}
