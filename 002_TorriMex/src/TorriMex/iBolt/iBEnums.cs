using System;
using System.ComponentModel;
using TorriMex.iBolt.Attributes;
using TorriMex.iBolt.Classes;
using Repository = iBoltParser.Globals.Repository;

namespace TorriMex.iBolt
{
    /// <summary>
    /// Data types of the runtime engine. Each value is the character code of the type's letter
    /// ('A', 'N', ...), which iBUtility.EnumToValue turns back into that letter.
    /// </summary>
    public enum MagicType
    {
        None = 0,
        Alpha = 'A',
        Numeric = 'N',
        Logical = 'L',
        Date = 'D',
        Time = 'T',
        BLOB = 'B',
        UDS = 'U'
    }

    /// <summary>
    /// The project's repositories. The values are those of iBoltParser.Globals.Repository, which
    /// the parser sends and ExpConverter casts back; BpVariable (the BP variables) follows them.
    /// Description names the repository file, RepositoryInfo its data class and data provider.
    /// </summary>
    public enum RepositoryType
    {
        None = Repository.None,
        [RepositoryInfo("Application.ibr", "TorriMex.iBolt.Repositories.ApplicationRepositoryData", ProviderNames.List)]
        Application = Repository.Application,
        [RepositoryInfo("Servers.ibr", "TorriMex.iBolt.Repositories.ServerRespositoryData", ProviderNames.List)]
        Server = Repository.Server,
        [RepositoryInfo("Component.ibr", "TorriMex.iBolt.Repositories.IFCDefRespositoryData", "TorriMex.iBolt.DataProviders.ComponentListDataProvider")]
        Component = Repository.Component,
        [RepositoryInfo("ODS.ibr", "TorriMex.iBolt.Repositories.ODSRespositoryData", "TorriMex.iBolt.DataProviders.ODSListDataProvider")]
        ODS = Repository.ODS,
        [RepositoryInfo("UDS.ibr", "TorriMex.iBolt.Repositories.UDSRespositoryData", "TorriMex.iBolt.DataProviders.UDSListDataProvider")]
        UDS = Repository.UDS,
        [RepositoryInfo("Converter.ibr", "TorriMex.iBolt.Repositories.ConverterRespositoryData", ProviderNames.List)]
        Converter = Repository.Converter,
        [RepositoryInfo("Error.ibr", "TorriMex.iBolt.Repositories.ErrorRespositoryData", ProviderNames.List)]
        Error = Repository.Error,
        [RepositoryInfo("XMLDataType.ibr", "TorriMex.iBolt.Repositories.XMLDataTypeRespositoryData", ProviderNames.List)]
        XMLDataType = Repository.XMLDataType,
        [RepositoryInfo("User.ibr", "TorriMex.iBolt.Repositories.UserRespositoryData", ProviderNames.List)]
        User = Repository.User,
        [RepositoryInfo("ContextVariables.ibr", "TorriMex.iBolt.Repositories.ContextRepositoryData", ProviderNames.Variable)]
        ContextVariable = Repository.ContextVariable,
        [RepositoryInfo("GlobalVariables.ibr", "TorriMex.iBolt.Repositories.GlobalRepositoryData", ProviderNames.Variable)]
        GlobalVariable = Repository.GlobalVariable,
        [RepositoryInfo("Right.ibr", "TorriMex.iBolt.Repositories.RightRespositoryData", ProviderNames.List)]
        Right = Repository.Right,
        [RepositoryInfo("PSS.ibr", "TorriMex.iBolt.Repositories.PSSRespositoryData", "TorriMex.iBolt.DataProviders.PSSListDataProvider")]
        PSS = Repository.PSS,
        [RepositoryInfo("ProjectProperties.ibr", "TorriMex.iBolt.Repositories.ProjectRepositoryData", ProviderNames.List)]
        ProjectProperties = Repository.ProjectProperties,
        [RepositoryInfo("Encoding.ibr", "TorriMex.iBolt.Repositories.EncodingRespositoryData", ProviderNames.List)]
        Encoding = Repository.Encoding,
        [RepositoryInfo("Variables.flr", "TorriMex.iBolt.Repositories.FlowVariableRepositoryData", ProviderNames.Variable)]
        FlowVariables = Repository.FlowVariables,
        [RepositoryInfo("Errors.flr", "TorriMex.iBolt.Repositories.FlowErrorRepositoryData", ProviderNames.List)]
        FlowErrors = Repository.FlowErrors,
        GeneralVariables = Repository.GeneralVariables,
        MapperNode = Repository.MapperNode,
        FlowReference = Repository.FlowReference,
        [RepositoryInfo("BPVariables.bpr", "TorriMex.iBolt.Repositories.BPVariablesRepositoryData", ProviderNames.Variable)]
        BpVariable = Repository.FlowReference + 1
    }

    /// <summary>
    /// The two providers that several repositories share (see RepositoryType).
    /// </summary>
    internal static class ProviderNames
    {
        public const string List = "TorriMex.iBolt.DataProviders.ListDataProvider";
        public const string Variable = "TorriMex.iBolt.DataProviders.VariableListDataProvider";
    }

    /// <summary>
    /// Direction of an expression or argument: read, written or both.
    /// </summary>
    public enum Direction
    {
        Input,
        Output,
        Both
    }

    /// <summary>
    /// The control that the screen builder makes for a configuration property.
    /// </summary>
    public enum ControlType
    {
        TextBox,
        ComboBox,
        CheckBox,
        PickList,
        ExpressionAssistor
    }

    /// <summary>
    /// Which variables a pick list offers; the values combine.
    /// </summary>
    [Flags]
    public enum PickListFilter
    {
        ALLVariables = 1,
        ExcludeSystemVariables = 2,
        ContextVariables = 4
    }

    /// <summary>
    /// The search tools that look at a property; All is every tool.
    /// </summary>
    [Flags]
    public enum iBTool
    {
        TextSearch = 1,
        CrossReference = 2,
        Checker = 4,
        All = TextSearch | CrossReference | Checker
    }

    /// <summary>
    /// Kind of a flow step by its definition.
    /// </summary>
    public enum StepType
    {
        Component,
        Mapper,
        Service
    }

    /// <summary>
    /// Processing mode of a step as stored in its properties (ProcessMode).
    /// </summary>
    public enum iBProcessingModes
    {
        Parallel = 0,
        Linear = 1
    }

    /// <summary>
    /// Processing mode of a step as the flow drawing reads it (iBStep.ProcMode).
    /// </summary>
    public enum iBProcModes
    {
        pmParallel = 0,
        pmLinear = 1
    }

    /// <summary>
    /// Line under a step in the flow drawing; a step's processing mode picks it (parallel dotted,
    /// linear solid).
    /// </summary>
    public enum iBLineTypes
    {
        ltDotted = 0,
        ltSolid = 1,
        ltTrigger = 2
    }

    /// <summary>
    /// Cursor codes of iBFlowEditor.SetCrsr.
    /// </summary>
    public enum iBCursorTypes
    {
        ctNothing = 0,
        ctHand = 1,
        ctWait = 3
    }

    /// <summary>
    /// Cursor codes of iBFlowEditor.SetCrsr during a GoTo: not permitted, and the GoTo cursor.
    /// </summary>
    public static class CURSORS
    {
        public const int CROSS_NO_PERMIT = 2;
        public const int ARROW_GOTO_FROM = 4;
    }

    /// <summary>
    /// Whether a screen-builder combo lists types or property names.
    /// </summary>
    public enum ComboType
    {
        Type,
        PropertyName
    }

    /// <summary>
    /// What a screen-builder dependency changes on the dependent control.
    /// </summary>
    public enum DependencyAction
    {
        Visible,
        Enable
    }

    /// <summary>
    /// Handler of CustomPropertyCollection.PropertyChanged, which reports the old and new value.
    /// </summary>
    public delegate void PropertyChangedEventHandlerExt(object sender, MyPropertyChangedEventArgs e);
}
