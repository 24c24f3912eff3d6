/*
 * Defines the navigation targets and the argument objects that an error task carries, so that the
 * error list window can open the right editor and move to the item they name. NavigateArgs fixes
 * its target kind when it is constructed, and callers fill in the other members afterwards.
 */
namespace TorriMex.iBolt.test
{
    /// <summary>
    /// Members take implicit values from zero in declaration order, so inserting one shifts the
    /// numbers of every member after it. iBErrorListWindow.task_Navigate switches on these names to
    /// choose which editor pane to use.
    /// </summary>
    public enum NavigationLocation
    {
        Variables,
        Application,
        Component,
        Server,
        ODS,
        PSS,
        Rights,
        Users,
        DataConverter,
        UDS,
        UDSFields,
        FlowProperties,
        StepProperties,
        StepService,
        MapperManagment,
        MapperSchemaProperties,
        MapperSchemaPropertiesLine,
        MapperMapping,
        MapperNodeGeneral,
        MapperNodeDescription,
        MapperNodeUpdate,
        ResourceTree,
        ResourceParams,
        ServiceTree,
        ServiceParams,
        FlowDataService,
        DataConvertorService,
        WebService,
        DAMMethod,
        DAMMethodParam,
        InvokeFlowArgs,
        StepCondition,
        FlowRootCondition,
        TriggerProperties,
        TriggerConfiguration,

        ProjectProperties,
        EnvVariables,
        ServerSettings,
        BPProperties,
        BPObjectFocus,
        BPElements,
        BPActivityFlow,
        TopologyTextArea,
        TopologyProperties,
        TopologyObjectFocus,
        FlowTextArea,
        FlowObjectFocus,
        FlowErrors,

        /// <summary>
        /// No place to go to (warnings, plain MSBuild errors): not listed, so the default case.
        /// </summary>
        None,
    }

    public class NavigateArgs
    {
        public NavigationLocation NaviLocation { get; set; }
        public string Name { get; set; }
        public int FlowID { get; set; }
        public int StepID { get; set; }
        public string StepName { get; private set; }
        public object UniqueID { get; set; }
        public string CtrlID { get; set; }
        public bool NavitageToProperties { get; set; }

        /// <summary>
        /// The target kind is the only value required up front; every other property keeps its
        /// default until it is set.
        /// </summary>
        public NavigateArgs(NavigationLocation navigationObject)
        {
            NaviLocation = navigationObject;
        }
    }

    /// <summary>
    /// Adds ParamUniqeID and ParamCtrlID beside the inherited UniqueID and CtrlID, for targets that
    /// need a second pair of identifiers.
    /// </summary>
    public class ExtNavigateArgs : NavigateArgs
    {
        public object ParamUniqeID { get; set; }
        public string ParamCtrlID { get; set; }
        public ExtNavigateArgs(NavigationLocation navigationObject)
            : base(navigationObject)
        { }
    }


}
