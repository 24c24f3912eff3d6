// Export (.Exp) format classes that the builders in ibDataMapperGenerate fill; written in the shape of the
// xsd-generated classes beside them (attributes named val, xxxSpecified flags, anonymous Parent+Child types).
namespace XmlSerializationHowTo
{
    using System.Xml.Serialization;

    /// <summary>
    /// Enums here are written by member name, so an AccessVal value appears as "R", "A" or "W" in
    /// the XML. A field that was never assigned holds R, the member whose value is 0.
    /// </summary>
    public enum AccessVal { R, A, W }
    /// <summary>
    /// Root of an export document. XmlSerializer writes it as an &lt;Application&gt; element with
    /// no namespace. Its three properties become child elements in declaration order, and any
    /// property left null is omitted. DataSourceRepository's type lives in the
    /// XmlSerializationHowTo_D_S namespace, so building a serializer for Application reflects that
    /// type as well.
    /// </summary>
    [XmlRoot(Namespace = "", IsNullable = false)] public class Application
    {
        public ApplicationHeaderType Header { get; set; }
        public XmlSerializationHowTo_D_S.ApplicationDataSourceRepository DataSourceRepository { get; set; }
        public ApplicationProgramsRepository ProgramsRepository { get; set; }
    }
    /// <summary>
    /// The header holds only child elements, each a small wrapper type with its value in an
    /// attribute. A null property drops the whole element. A wrapper whose value is unset still
    /// writes the element, just without a value, e.g. &lt;IsRoot/&gt;.
    /// </summary>
    public class ApplicationHeaderType
    {
        public VersionType Version { get; set; }
        /// <summary>
        /// Y_N_EXP_TYPE holds a plain string val. Nothing in the type limits it to particular
        /// letters, so whatever is assigned is written as it is.
        /// </summary>
        public Y_N_EXP_TYPE APPLICATION { get; set; }
        public Y_N_EXP_TYPE WithIsn { get; set; }
        public ApplicationHeaderTypeExe Exe { get; set; }
        /// <summary>
        /// The leading underscore is part of the XML element name, so this writes &lt;_InternalTask
        /// val="..."/&gt; exactly as the property is named.
        /// </summary>
        public VAL_STRING_TYPE _InternalTask { get; set; }
        public VAL_STRING_TYPE IsRoot { get; set; }
        public VAL_STRING_TYPE InIndex { get; set; }
        public Y_N_EXP_TYPE WITH_MODELS { get; set; }
        /// <summary>
        /// MAIN_PRG_VARS and MAIN_PRG_DSPS are VAL_INT_TYPE, so each writes its number only after
        /// valSpecified is set on it. Without that the element appears with no val.
        /// </summary>
        public VAL_INT_TYPE MAIN_PRG_VARS { get; set; }
        public VAL_INT_TYPE MAIN_PRG_DSPS { get; set; }
        /// <summary>
        /// START and END are string attributes and a null one is left out. Setting only START gives
        /// &lt;Arguments START="..."/&gt;.
        /// </summary>
        public ApplicationHeaderTypeArguments Arguments { get; set; }
    }
    [XmlType(AnonymousType = true)] public class ApplicationHeaderTypeArguments { [XmlAttribute] public string START { get; set; } [XmlAttribute] public string END { get; set; } }
    /// <summary>
    /// Programs is a single property, not a list, so at most one Programs element sits inside
    /// ProgramsRepository.
    /// </summary>
    [XmlType(AnonymousType = true)] public class ApplicationProgramsRepository { public ApplicationProgramsRepositoryPrograms Programs { get; set; } }
    /// <summary>
    /// Programs holds one SubTaskNumber and one Task property. Only one Task element is written per
    /// Programs.
    /// </summary>
    [XmlType(AnonymousType = true)] public class ApplicationProgramsRepositoryPrograms { public VAL_INT_TYPE SubTaskNumber { get; set; } public TaskType Task { get; set; } }
    /// <summary>
    /// Argument of a RaiseEvent. id and Variable are child elements carrying a val attribute, not
    /// attributes of &lt;Argument&gt;. With both valSpecified flags set, id 1 and Variable 3 write
    /// &lt;Argument&gt;&lt;id val="1"/&gt;&lt;Variable val="3"/&gt;…&lt;/Argument&gt;, followed by
    /// Skip and Expression in declaration order.
    /// </summary>
    public class Argument
    {
        public VAL_INT_TYPE id { get; set; }
        public VAL_INT_TYPE Variable { get; set; }
        public Skip Skip { get; set; }
        public Expression Expression { get; set; }
    }
    /// <summary>
    /// XmlElement on the array writes each item as a sibling &lt;Argument&gt; directly inside this
    /// element, with no extra wrapper. Both a null array and an empty one write no Argument
    /// elements at all.
    /// </summary>
    public class ArgumentsType { [XmlElement("Argument")] public ArgumentsTypeArgument[] Argument { get; set; } }
    /// <summary>
    /// Unlike Argument, this shape names its variable through the string element Var and adds a
    /// Parent element. Both carry their value in a val attribute.
    /// </summary>
    [XmlType(AnonymousType = true)] public class ArgumentsTypeArgument
    {
        public VAL_INT_TYPE id { get; set; }
        public VAL_INT_TYPE Parent { get; set; }
        public VAL_STRING_TYPE Var { get; set; }
        public Expression Expression { get; set; }
        public Skip Skip { get; set; }
    }
    /// <summary>
    /// Same shape as VAL_INT_TYPE: val is written only while valSpecified is true, so new
    /// Attribute() becomes an empty element.
    /// </summary>
    public class Attribute { [XmlAttribute] public int val { get; set; } [XmlIgnore] public bool valSpecified { get; set; } }
    // 0 = no type: LogicLineBlockLogic writes Type only when it is not 0.
    public enum BLOCKType { I = 1, L }
    /// <summary>
    /// val and id are int attributes, each written only when its Specified flag is true. name is a
    /// string, written whenever it is not null. PropertyList is a child element.
    /// </summary>
    public class ColumnType
    {
        public PropertyListType PropertyList { get; set; }
        [XmlAttribute] public int val { get; set; }
        [XmlIgnore] public bool valSpecified { get; set; }
        [XmlAttribute] public int id { get; set; }
        [XmlIgnore] public bool idSpecified { get; set; }
        [XmlAttribute] public string name { get; set; }
    }
    /// <summary>
    /// _test_id and PDOD have no Specified flag, so both are always written, as 0 when never set.
    /// With idSpecified false a new Control gives &lt;Control _test_id="0" PDOD="0"/&gt;.
    /// </summary>
    public class Control
    {
        public PropertyListType PropertyList { get; set; }
        [XmlAttribute] public int _test_id { get; set; }
        [XmlAttribute] public int id { get; set; }
        [XmlIgnore] public bool idSpecified { get; set; }
        [XmlAttribute] public int PDOD { get; set; }
    }
    /// <summary>
    /// With a single member, a DATAVIEW_SRCType field can only ever hold and write M.
    /// </summary>
    public enum DATAVIEW_SRCType { M }
    /// <summary>
    /// val has no Specified flag and DIFF_UPDATEVal has only T, so every DIFF_UPDATE element is
    /// written as &lt;DIFF_UPDATE val="T"/&gt;. Leaving the owning property null is the only way to
    /// leave it out.
    /// </summary>
    public class DIFF_UPDATE { [XmlAttribute] public DIFF_UPDATEVal val { get; set; } }
    public enum DIFF_UPDATEVal { T }
    /// <summary>
    /// FORCE_EXIT, DESC and id are string attributes, each omitted while null. Here id is a string
    /// rather than the int used by the other classes, so any text is written unchanged.
    /// </summary>
    public class EVNT
    {
        public Event Event { get; set; }
        [XmlAttribute] public string FORCE_EXIT { get; set; }
        [XmlAttribute] public string DESC { get; set; }
        [XmlAttribute] public string id { get; set; }
    }
    /// <summary>
    /// Event is used as the &lt;Event&gt; child element by EVNT, LogicUnit and RaiseEvent. Its four
    /// members are written as child elements in the order declared.
    /// </summary>
    public class Event
    {
        public VAL_STRING_TYPE EventType { get; set; }
        public VAL_INT_TYPE ErrorTrigger { get; set; }
        /// <summary>
        /// PublicObject uses PUBLIC_OBJECT_TYPE, whose obj and comp attributes each need their own
        /// Specified flag before they appear.
        /// </summary>
        public PUBLIC_OBJECT_TYPE PublicObject { get; set; }
        public VAL_INT_TYPE Exp { get; set; }
    }
    /// <summary>
    /// Expression mixes child elements (ExpSyntax, ExpAttribute, _ExeOnClient) with a val attribute
    /// on the &lt;Expression&gt; element itself. That val is written only when valSpecified is
    /// true.
    /// </summary>
    public class Expression
    {
        public VAL_STRING_TYPE ExpSyntax { get; set; }
        public VAL_STRING_TYPE ExpAttribute { get; set; }
        public VAL_INT_TYPE _ExeOnClient { get; set; }
        [XmlAttribute] public int val { get; set; }
        [XmlIgnore] public bool valSpecified { get; set; }
    }
    /// <summary>
    /// Attributes and elements are interleaved in this class. XmlSerializer still puts every
    /// attribute on the start tag and writes the elements in declaration order: each Control, then
    /// PropertyList. The Specified flags are matched to their members by name, not by where they
    /// are declared. So _last_test_idSpecified governs _last_test_id, and CLSSSpecified governs
    /// CLSS.
    /// </summary>
    public class FormEntry
    {
        [XmlAttribute] public int _last_test_id { get; set; }
        /// <summary>
        /// Each array item is written as a sibling &lt;Control&gt; element directly under
        /// &lt;FormEntry&gt;, with no wrapper element.
        /// </summary>
        [XmlElement("Control")] public Control[] Control { get; set; }
        [XmlAttribute] public int id { get; set; }
        [XmlIgnore] public bool _last_test_idSpecified { get; set; }
        [XmlIgnore] public bool CLSSSpecified { get; set; }
        public PropertyListType PropertyList { get; set; }
        [XmlIgnore] public bool idSpecified { get; set; }
        [XmlAttribute] public int CLSS { get; set; }
    }
    /// <summary>
    /// FormName carries only valUnicode, so it writes &lt;FormName valUnicode="..."/&gt;, or an
    /// empty &lt;FormName/&gt; when the string is null.
    /// </summary>
    public class FormName { [XmlAttribute] public string valUnicode { get; set; } }
    /// <summary>
    /// Format can carry val and valUnicode at the same time. Each string is written only when it is
    /// not null.
    /// </summary>
    public class Format { [XmlAttribute] public string val { get; set; } [XmlAttribute] public string valUnicode { get; set; } }
    /// <summary>
    /// Height, Width and Left store their numbers as strings, so values are written exactly as
    /// assigned, with no numeric check.
    /// </summary>
    public class Height { [XmlAttribute] public string val { get; set; } }
    // The Invoke option, convention and execute-on codes are set nowhere in the tree; the serializer needs one member.
    public enum InvokeConventionVal { None }
    public enum InvokeExecuteOn_Val { None }
    public enum InvokeOptionVal { None }
    public class Left { [XmlAttribute] public string val { get; set; } }
    /// <summary>
    /// val has no Specified flag, so a new Level writes val="R", the LevelVal member whose value is
    /// 0.
    /// </summary>
    public class Level { [XmlAttribute] public LevelVal val { get; set; } }
    public enum LevelVal { R, T }
    public enum LogicLinesLogicLineFormIODelimiterVal { C }
    /// <summary>
    /// Update line of a logic unit. Variable names the target, WithValue is an int element gated by
    /// its valSpecified, and ForcedUpdate is a Y_N_EXP_TYPE. It ends with the same Condition,
    /// Modifier and Direction elements that Select and RaiseEvent also end with.
    /// </summary>
    [XmlType(AnonymousType = true)] public class LogicLinesLogicLineUpdate
    {
        public VAL_STRING_TYPE Variable { get; set; }
        public VAL_INT_TYPE WithValue { get; set; }
        public VAL_STRING_TYPE Incremental { get; set; }
        public Y_N_EXP_TYPE ForcedUpdate { get; set; }
        public VAL_EXP_TYPE Condition { get; set; }
        public VAL_STRING_TYPE Modifier { get; set; }
        public VAL_STRING_TYPE Direction { get; set; }
    }
    /// <summary>
    /// Elements are written in the order declared here: Level and Type, the header numbers, scope
    /// and directive, condition, counters, Event, text, Expanded, and last the lines. id is written
    /// only when idSpecified is true.
    /// </summary>
    public class LogicUnit
    {
        public Level Level { get; set; }
        public Type Type { get; set; }
        public VAL_INT_TYPE _DspTemplate { get; set; }
        public VAL_INT_TYPE _HeaderPosition { get; set; }
        public VAL_STRING_TYPE Scope { get; set; }
        public VAL_STRING_TYPE EngineDirective { get; set; }
        public Y_N_EXP_TYPE ShowMessage { get; set; }
        public VAL_EXP_TYPE Condition { get; set; }
        public VAL_INT_TYPE _TotalVariabls { get; set; }
        public VAL_INT_TYPE _TotalVirtuals { get; set; }
        public Event Event { get; set; }
        public VAL_STRING_TYPE TXT { get; set; }
        public Y_N_EXP_TYPE Expanded { get; set; }
        /// <summary>
        /// XmlArrayItem puts all lines inside one &lt;LogicLines&gt; element, with one
        /// &lt;LogicLine&gt; child per item. A null array omits &lt;LogicLines&gt;; an empty array
        /// writes it with no children.
        /// </summary>
        [XmlArrayItem("LogicLine", IsNullable = false)] public LogicLinesLogicLine[] LogicLines { get; set; }
        [XmlAttribute] public int id { get; set; }
        [XmlIgnore] public bool idSpecified { get; set; }
        /// <summary>
        /// propagate has no Specified flag, so every LogicUnit carries propagate="0" unless a value
        /// is assigned.
        /// </summary>
        [XmlAttribute] public int propagate { get; set; }
    }
    /// <summary>
    /// Column, Exp, PIC_U and TXT_U are strings, left out while null. Parent, TEXP and id are ints
    /// that appear only when their Specified flag is true. Attribute order follows declaration
    /// order, so a fully set entry starts with Column and ends with id.
    /// </summary>
    public class MERGE_PARM
    {
        [XmlAttribute] public string Column { get; set; }
        [XmlAttribute] public string Exp { get; set; }
        [XmlAttribute] public string PIC_U { get; set; }
        /// <summary>
        /// A Parent of 0 set with ParentSpecified true still writes Parent="0". It is the flag, not
        /// the value, that decides whether the attribute appears.
        /// </summary>
        [XmlAttribute] public int Parent { get; set; }
        [XmlIgnore] public bool ParentSpecified { get; set; }
        [XmlAttribute] public int TEXP { get; set; }
        [XmlIgnore] public bool TEXPSpecified { get; set; }
        [XmlAttribute] public string TXT_U { get; set; }
        [XmlAttribute] public int id { get; set; }
        [XmlIgnore] public bool idSpecified { get; set; }
    }
    /// <summary>
    /// Members are written by name, e.g. "FIELD_NUMERIC". A property of this type that was never
    /// assigned holds FIELD_ALPHA, the member whose value is 0.
    /// </summary>
    public enum MODEL_TYPEAttr_obj { FIELD_ALPHA, FIELD_BLOB, FIELD_NUMERIC, FIELD_DATE, FIELD_LOGICAL, FIELD_TIME, FIELD_UNICODE }
    /// <summary>
    /// ColumnSpecified is declared before Column yet still controls it, because XmlSerializer pairs
    /// flags with members by name. The attributes come out in the order of the value members:
    /// Parent, then Column.
    /// </summary>
    public class MODEL_TYPEVar
    {
        [XmlIgnore] public bool ColumnSpecified { get; set; }
        [XmlAttribute] public int Parent { get; set; }
        [XmlIgnore] public bool ParentSpecified { get; set; }
        [XmlAttribute] public int Column { get; set; }
    }
    /// <summary>
    /// MediaVal, OrientationVal and ShareVal are written by member name. An unassigned value is the
    /// first member listed.
    /// </summary>
    public enum MediaVal { N, S, V, D }
    public enum OrientationVal { P }
    /// <summary>
    /// Both attributes are left out until their flags are set. With obj = 5, objSpecified true and
    /// comp untouched, the element referenced as PublicObject is written as &lt;PublicObject
    /// obj="5"/&gt;.
    /// </summary>
    public class PUBLIC_OBJECT_TYPE
    {
        [XmlAttribute] public int obj { get; set; }
        [XmlIgnore] public bool objSpecified { get; set; }
        [XmlAttribute] public int comp { get; set; }
        [XmlIgnore] public bool compSpecified { get; set; }
    }
    public class Picture { [XmlAttribute] public string valUnicode { get; set; } }
    /// <summary>
    /// Description is the only attribute. Everything else is a child element, written in
    /// declaration order from Public to LastModified.
    /// </summary>
    public class ProgramHeaderType
    {
        public VAL_EXP_TYPE Public { get; set; }
        public PUBLIC_OBJECT_TYPE ExecutionRight { get; set; }
        public Y_N_EXP_TYPE Resident { get; set; }
        public Y_N_EXP_TYPE SQL { get; set; }
        public ReturnValue ReturnValue { get; set; }
        public Y_N_EXP_TYPE SqlWhereExist { get; set; }
        public VAL_EXP_TYPE TaskType { get; set; }
        public Y_N_EXP_TYPE External { get; set; }
        public ProgramHeaderTypeLastModified LastModified { get; set; }
        [XmlAttribute] public string Description { get; set; }
    }
    /// <summary>
    /// time and _time, and date and _date, are four independent string attributes. Setting one does
    /// not fill its pair, and each is left out while null.
    /// </summary>
    [XmlType(AnonymousType = true)] public class ProgramHeaderTypeLastModified
    {
        [XmlAttribute] public string time { get; set; }
        [XmlAttribute] public string _time { get; set; }
        [XmlAttribute] public string _date { get; set; }
        [XmlAttribute] public string date { get; set; }
    }
    /// <summary>
    /// attr_obj has no Specified flag here, unlike PropertyListTypeModel, so every CellModel writes
    /// attr_obj, and it is FIELD_ALPHA when never set. comp and obj still follow their flags.
    /// </summary>
    [XmlType(AnonymousType = true)] public class PropertyListTypeCellModel
    {
        [XmlAttribute] public MODEL_TYPEAttr_obj attr_obj { get; set; }
        [XmlAttribute] public int comp { get; set; }
        [XmlIgnore] public bool compSpecified { get; set; }
        [XmlAttribute] public int obj { get; set; }
        [XmlIgnore] public bool objSpecified { get; set; }
    }
    [XmlType(AnonymousType = true)] public class PropertyListTypeContent { [XmlAttribute] public int val { get; set; } [XmlIgnore] public bool valSpecified { get; set; } }
    /// <summary>
    /// Column is written whenever it is not null. Exp is an int here and appears only when
    /// ExpSpecified is true.
    /// </summary>
    [XmlType(AnonymousType = true)] public class PropertyListTypeData
    {
        [XmlAttribute] public string Column { get; set; }
        [XmlAttribute] public int Exp { get; set; }
        [XmlIgnore] public bool ExpSpecified { get; set; }
    }
    [XmlType(AnonymousType = true)] public class PropertyListTypeDefinition { [XmlAttribute] public string val { get; set; } }
    [XmlType(AnonymousType = true)] public class PropertyListTypeFileName { [XmlAttribute] public string Exp { get; set; } }
    /// <summary>
    /// ID is a string attribute. attr_obj can be left out by keeping attr_objSpecified false. The
    /// Var child carries the Parent and Column attributes of MODEL_TYPEVar.
    /// </summary>
    [XmlType(AnonymousType = true)] public class PropertyListTypeModel
    {
        public MODEL_TYPEVar Var { get; set; }
        [XmlAttribute] public string ID { get; set; }
        [XmlAttribute] public MODEL_TYPEAttr_obj attr_obj { get; set; }
        [XmlIgnore] public bool attr_objSpecified { get; set; }
    }
    [XmlType(AnonymousType = true)] public class PropertyListTypeNullAllowed { [XmlAttribute] public string val { get; set; } }
    /// <summary>
    /// Each MERGE_PARM is written as a direct &lt;MERGE_PARM&gt; child of the TagsTable element,
    /// with no wrapper.
    /// </summary>
    [XmlType(AnonymousType = true)] public class PropertyListTypeTagsTable { [XmlElement("MERGE_PARM")] public MERGE_PARM[] MERGE_PARM { get; set; } }
    [XmlType(AnonymousType = true)] public class PropertyListType_Dec { [XmlAttribute] public string val { get; set; } }
    [XmlType(AnonymousType = true)] public class PropertyListType_Negative { [XmlAttribute] public string val { get; set; } }
    /// <summary>
    /// The underscore is part of the type name. Like VAL_INT_TYPE, val is written only while
    /// valSpecified is true.
    /// </summary>
    [XmlType(AnonymousType = true)] public class PropertyListType_Whole { [XmlAttribute] public int val { get; set; } [XmlIgnore] public bool valSpecified { get; set; } }
    /// <summary>
    /// RaiseEvent can also be the root of its own document, as &lt;RaiseEvent&gt; with no
    /// namespace. Its Arguments go inside one &lt;Arguments&gt; wrapper holding one
    /// &lt;Argument&gt; per item, after the Event, Wait, Condition, Modifier and Direction
    /// elements.
    /// </summary>
    [XmlRoot(Namespace = "", IsNullable = false)] public class RaiseEvent
    {
        public Event Event { get; set; }
        public Y_N_EXP_TYPE Wait { get; set; }
        public VAL_EXP_TYPE Condition { get; set; }
        public VAL_STRING_TYPE Modifier { get; set; }
        public VAL_STRING_TYPE Direction { get; set; }
        [XmlArrayItem("Argument", IsNullable = false)] public Argument[] Arguments { get; set; }
    }
    /// <summary>
    /// Range carries nothing but a Direction string attribute, omitted while null.
    /// </summary>
    public class Range { [XmlAttribute] public string Direction { get; set; } }
    public class ReturnValue { public ReturnValueParametersAttributes ParametersAttributes { get; set; } }
    /// <summary>
    /// Select can be a document root, &lt;Select Name="..."&gt;. The underscored index elements
    /// from _RecomputeIndex to _TabbingOrderDspIndex are VAL_INT_TYPE, so each writes a number only
    /// once its valSpecified is set.
    /// </summary>
    [XmlRoot(Namespace = "", IsNullable = false)] public class Select
    {
        public VAL_INT_TYPE ASS { get; set; }
        public ColumnType Column { get; set; }
        public Type Type { get; set; }
        public Y_N_EXP_TYPE IsParameter { get; set; }
        public VAL_INT_TYPE _RecomputeIndex { get; set; }
        public VAL_INT_TYPE _FormIndex { get; set; }
        public VAL_INT_TYPE _ControlIndex { get; set; }
        public VAL_INT_TYPE _OleSubformIdx { get; set; }
        public VAL_INT_TYPE _TabbingOrderDspIndex { get; set; }
        public DIFF_UPDATE DIFF_UPDATE { get; set; }
        public VAL_EXP_TYPE Condition { get; set; }
        public VAL_STRING_TYPE Modifier { get; set; }
        public VAL_STRING_TYPE Direction { get; set; }
        [XmlAttribute] public string Name { get; set; }
    }
    public enum ShareVal { W }
    /// <summary>
    /// Size and StoredAs follow the VAL_INT_TYPE rule: val appears only when valSpecified is true.
    /// </summary>
    public class Size { [XmlAttribute] public int val { get; set; } [XmlIgnore] public bool valSpecified { get; set; } }
    /// <summary>
    /// val has no Specified flag, so a new Skip writes val="N", the SkipVal member whose value is
    /// 0. Only a null Skip property drops the element.
    /// </summary>
    public class Skip { [XmlAttribute] public SkipVal val { get; set; } }
    public enum SkipVal { N, Y }
    public class StoredAs { [XmlAttribute] public int val { get; set; } [XmlIgnore] public bool valSpecified { get; set; } }
    /// <summary>
    /// TaskForms holds a single FormEntry, not an array, so at most one &lt;FormEntry&gt; is
    /// written inside it.
    /// </summary>
    public class TaskForms { public FormEntry FormEntry { get; set; } }
    /// <summary>
    /// Same attributes as PUBLIC_OBJECT_TYPE, comp and obj each gated by a flag, but a separate
    /// type. Where it appears, its element name comes from the property that holds it.
    /// </summary>
    public class TaskID
    {
        [XmlAttribute] public int comp { get; set; }
        [XmlIgnore] public bool compSpecified { get; set; }
        [XmlAttribute] public int obj { get; set; }
        [XmlIgnore] public bool objSpecified { get; set; }
    }
    [XmlType(AnonymousType = true)] public class TaskTypeInformationBOX { public VAL_STRING_TYPE Direction { get; set; } }
    /// <summary>
    /// Every Allow* setting is a VAL_EXP_TYPE, so each can carry a literal val, an Exp attribute,
    /// or both. Null ones are omitted, and element order follows declaration order.
    /// </summary>
    [XmlType(AnonymousType = true)] public class TaskTypeInformationSIDE_WIN
    {
        public VAL_EXP_TYPE AllowOptions { get; set; }
        public VAL_EXP_TYPE AllowQuery { get; set; }
        public VAL_EXP_TYPE AllowModify { get; set; }
        public VAL_EXP_TYPE AllowCreate { get; set; }
        public VAL_EXP_TYPE AllowDelete { get; set; }
        public VAL_EXP_TYPE AllowLocate { get; set; }
        public VAL_EXP_TYPE AllowRange { get; set; }
        public VAL_EXP_TYPE AllowIndexChange { get; set; }
        public VAL_EXP_TYPE AllowSorting { get; set; }
        public VAL_EXP_TYPE AllowIOFiles { get; set; }
        public VAL_EXP_TYPE RecordCycle { get; set; }
        public VAL_EXP_TYPE AllowEvents { get; set; }
        public VAL_EXP_TYPE AllowIndexOptimization { get; set; }
        public VAL_EXP_TYPE AllowLocationInQuery { get; set; }
        public VAL_EXP_TYPE AllowPrintingData { get; set; }
    }
    [XmlType(AnonymousType = true)] public class TaskTypeInformationTaskProperties
    {
        public VAL_EXP_TYPE SelectionTable { get; set; }
        /// <summary>
        /// ConfirmUpdate does not use the common wrapper: its value sits in a CNFU attribute rather
        /// than val.
        /// </summary>
        public TaskTypeInformationTaskPropertiesConfirmUpdate ConfirmUpdate { get; set; }
        public VAL_EXP_TYPE ConfirmCancel { get; set; }
        public VAL_STRING_TYPE ErrorStrategy { get; set; }
        public VAL_STRING_TYPE LockingStrategy { get; set; }
        public VAL_STRING_TYPE CacheStrategy { get; set; }
        public VAL_EXP_TYPE ForceRecordSuffix { get; set; }
        public VAL_STRING_TYPE TransactionMode { get; set; }
        public VAL_STRING_TYPE TransactionBegin { get; set; }
        public VAL_STRING_TYPE PreloadView { get; set; }
        public Y_N_EXP_TYPE KeepCreatedContext { get; set; }
    }
    /// <summary>
    /// CNFU is the only attribute, so a null CNFU writes an empty &lt;ConfirmUpdate/&gt;.
    /// </summary>
    [XmlType(AnonymousType = true)] public class TaskTypeInformationTaskPropertiesConfirmUpdate { [XmlAttribute] public string CNFU { get; set; } }
    [XmlType(AnonymousType = true)] public class TaskTypeInformationWIN
    {
        public VAL_EXP_TYPE OpenTaskWindow { get; set; }
        public VAL_EXP_TYPE CloseTaskWindow { get; set; }
        public VAL_EXP_TYPE ForegroundWindow { get; set; }
        public VAL_EXP_TYPE FlipFld { get; set; }
        public TaskTypeInformationWINRefreshTaskWindow RefreshTaskWindow { get; set; }
    }
    /// <summary>
    /// The value is a string attribute named ReturnValue. It is unrelated to the ReturnValue class
    /// below, because attribute names and type names do not interact.
    /// </summary>
    [XmlType(AnonymousType = true)] public class TaskTypeInformationWINRefreshTaskWindow { [XmlAttribute] public string ReturnValue { get; set; } }
    /// <summary>
    /// A single member, so a field of this type can only hold and write N.
    /// </summary>
    public enum TaskTypeMainProgram { N }
    /// <summary>
    /// INARG arguments are pairs of id and Exp elements, while OUTARG arguments are Variable
    /// attributes. RESTAB and DB are string attributes on the SQL_FORM element itself, left out
    /// while null.
    /// </summary>
    [XmlType(AnonymousType = true)] public class TaskTypeSQL_FORM
    {
        public TaskTypeSQL_FORMINARG INARG { get; set; }
        public TaskTypeSQL_FORMOUTARG OUTARG { get; set; }
        public VAL_STRING_TYPE SQL_STMT_U { get; set; }
        [XmlAttribute] public string RESTAB { get; set; }
        [XmlAttribute] public string DB { get; set; }
    }
    /// <summary>
    /// One &lt;Arguments&gt; wrapper inside &lt;INARG&gt;, holding one &lt;Argument&gt; per item. A
    /// null array omits the wrapper.
    /// </summary>
    [XmlType(AnonymousType = true)] public class TaskTypeSQL_FORMINARG { [XmlArrayItem("Argument", IsNullable = false)] public TaskTypeSQL_FORMINARGArgument[] Arguments { get; set; } }
    [XmlType(AnonymousType = true)] public class TaskTypeSQL_FORMINARGArgument { public VAL_INT_TYPE id { get; set; } public VAL_INT_TYPE Exp { get; set; } }
    [XmlType(AnonymousType = true)] public class TaskTypeSQL_FORMOUTARG { [XmlArrayItem("Argument", IsNullable = false)] public TaskTypeSQL_FORMOUTARGArgument[] Arguments { get; set; } }
    /// <summary>
    /// Although Variable is a string, it also has a VariableSpecified flag. The attribute is
    /// written only when that flag is true, even if the string is set.
    /// </summary>
    [XmlType(AnonymousType = true)] public class TaskTypeSQL_FORMOUTARGArgument { [XmlAttribute] public string Variable { get; set; } [XmlIgnore] public bool VariableSpecified { get; set; } }
    /// <summary>
    /// Text keeps its content in a val attribute, &lt;Text val="..."/&gt;, not as element text.
    /// </summary>
    public class Text { [XmlAttribute] public string val { get; set; } }
    /// <summary>
    /// Inside this namespace, Type means this class. A file that imports both System and this
    /// namespace from outside it must qualify Type, Attribute and Range, because System declares
    /// types with those names too.
    /// </summary>
    public class Type { [XmlAttribute] public string val { get; set; } }
    /// <summary>
    /// val and Exp are both optional strings. With Exp = "12" and val null, a Condition property is
    /// written as &lt;Condition Exp="12"/&gt;. Exp here is a string, whereas Event.Exp is a
    /// VAL_INT_TYPE element.
    /// </summary>
    public class VAL_EXP_TYPE { [XmlAttribute] public string val { get; set; } [XmlAttribute] public string Exp { get; set; } }
    /// <summary>
    /// Writing the number depends on the flag, not the value. val = 7 with valSpecified false
    /// writes an empty element. val = 0 with valSpecified true writes val="0". Reading an element
    /// that has a val attribute sets valSpecified back to true.
    /// </summary>
    public class VAL_INT_TYPE { [XmlAttribute] public int val { get; set; } [XmlIgnore] public bool valSpecified { get; set; } }
    /// <summary>
    /// A null val writes an empty element with no attribute. An empty string writes val="" instead.
    /// </summary>
    public class VAL_STRING_TYPE { [XmlAttribute] public string val { get; set; } }
    public class VersionType { [XmlAttribute] public string val { get; set; } }
    public class Width { [XmlAttribute] public string val { get; set; } }
    /// <summary>
    /// Same shape as VAL_STRING_TYPE but a separate type, so the two cannot be assigned to each
    /// other's properties.
    /// </summary>
    public class Y_N_EXP_TYPE { [XmlAttribute] public string val { get; set; } }
    /// <summary>
    /// Follows the VAL_INT_TYPE rule: val is written only when valSpecified is true.
    /// </summary>
    public class _FieldStyle { [XmlAttribute] public int val { get; set; } [XmlIgnore] public bool valSpecified { get; set; } }
    /// <summary>
    /// From here on the classes have no members. A non-null instance writes an empty element named
    /// after the property that refers to it, and a null one writes nothing. When reading,
    /// XmlSerializer skips any attributes or children such an element has.
    /// </summary>
    public class AllowDrag { }
    public class AllowDrop { }
    public class AllowParking { }
    public class AllowedDirection { }
    /// <summary>
    /// The header's Exe element can therefore only be present or absent; it carries no value.
    /// </summary>
    [XmlType(AnonymousType = true)] public class ApplicationHeaderTypeExe { }
    public class AveragePalette { }
    public class Border { }
    public class BorderStyle { }
    public class Browser { }
    public class BrowserTable { }
    public class ContextMenu { }
    public class ContextVariables { }
    public class DefaultImageFile { }
    public class DisplayField { }
    public class DisplayList { }
    public class FieldRanges { }
    public class FormUnits { }
    public class GridX { }
    public class GridY { }
    public class GuiDisplay { }
    public class GuiDisplayTable { }
    public class GuiOutput { }
    public class GuiOutputTable { }
    public class HelpPrompt { }
    public class HelpScreen { }
    public class HorizontalAlignment { }
    public class HorizontalFactor { }
    public class HoveringColor { }
    public class ImageStyle { }
    public class Index { }
    public class ItemsList { }
    public class LinkedField { }
    public class Modifiable { }
    public class ModifyInQuery { }
    public class MultilineWordwrapScroll { }
    public class MustInput { }
    public class ObjectName { }
    public class Placement { }
    /// <summary>
    /// The PropertyListType* marker classes hold no members, so a property list can mark these
    /// properties as present but cannot give them values.
    /// </summary>
    [XmlType(AnonymousType = true)] public class PropertyListTypeActivexDefault { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeAllowCRInData { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeAllowColumnReorder { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeAllowColumnResize { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeAlternatingBgColor { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeArea { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeArguments { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeAutoExpand { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeAutoFit { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeAutoLinkUpdate { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeAutoWide { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeAutomaticRefresh { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeBottomPositionInterval { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeButtonStyle { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeCharSet { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeCheckboxMainStyle { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeChoiceColumns { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeCollapsedImageIndex { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeColor { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeColumnDivider { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeColumnTitle { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeComment { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeConnectTo { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeControlLayer { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeControlName { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeDatabaseDefault { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeDatabaseInformation { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeDbColumnName { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeDefaultButton { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeDefaultClass { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeDefaultStorage { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeDefaultStyles { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeDefaultValue { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeDescriptionVariable { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeDetailsLine { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeDisplayMenu { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeDisplayOleAs { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeDisplayStatusBar { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeDisplayToolbar { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeElements { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeEnableRTF { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeEnabled { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeExpandForm { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeExpandedImageIndex { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeExpansionWindow { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeFitToMdi { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeFixSizeTable { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeFldDesc { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeFont { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeFrameName { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeFrameSetSpacing { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeGradientColor { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeGradientStyle { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeHTMLFile { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeHebrew { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeHelpCommand { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeHelpFilename { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeHelpKey { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeHorizontalPlacement { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeHorizontalScroll { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeHotTrack { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeHtmlIntAttribute { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeHyperlink { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeIMEControl { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeImageEffects { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeImageFileName { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeImageListFileName { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeImageListIndexes { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeInstantiation { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeIsAttribute { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeIsCached { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeKeepTreeView { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeKeepWidth { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeLastDivider { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeLine3D { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeLineDivider { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeLineStyle { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeLineWidth { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeLinesAtRoot { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeMagicRowHighlighting { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeMarkingColumn { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeMaximizeButton { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeMinimizeButton { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeMinimumHeight { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeMinimumWidth { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeMouseOverIndication { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeMousedownClass { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeMouseoverClass { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeMultiLine { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeMultiLineEdit { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeMultiMarking { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeMultiline { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeName { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeNodeId { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeNodePreload { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeNullDefault { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeNullDisplay { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeNullValue { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeObjectProperties { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeObjectType { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeOleClass { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeParent { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeParentId { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeParkOnClick { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeParkedCollapsedImageIndex { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeParkedExpandedImageIndex { }
    [XmlType(AnonymousType = true)] public class PropertyListTypePartOfDatetime { }
    [XmlType(AnonymousType = true)] public class PropertyListTypePasswordEdit { }
    [XmlType(AnonymousType = true)] public class PropertyListTypePrgTskFrmNum { }
    [XmlType(AnonymousType = true)] public class PropertyListTypePrimaryDisplay { }
    [XmlType(AnonymousType = true)] public class PropertyListTypePrimaryMinSize { }
    [XmlType(AnonymousType = true)] public class PropertyListTypePublic { }
    [XmlType(AnonymousType = true)] public class PropertyListTypePulldownMenu { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeRadioButtonAppearance { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeRaiseAt { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeRefreshHidden { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeRelativeSize { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeRepeatedLines { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeRightBorder { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeRightToLeft { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeRootValue { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeRowHeight { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeRowHighlight { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeRowHighlightColor { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeRowHighlightStyle { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeScrollBar { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeScrollable { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeSecondayMinSize { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeSelectMode { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeSelectionMode { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeSetTableColorBy { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeShowButtons { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeShowInWindowMenu { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeShowLines { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeShowRoot { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeShowScrollBars { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeShowTitle { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeSizeable { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeSliderStep { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeSliderStyle { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeSort { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeSortable { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeSplitWindow { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeSplitterOffset { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeSplitterPlacement { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeSplitterStyle { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeStartupMode { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeStartupPosition { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeStaticType { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeStoreOleAs { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeStudioImageFile { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeSubObjectName { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeSubTaskNumber { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeSystemMenu { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeTabControlSide { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeTabOrder { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeTableInWindow { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeTabsWidth { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeTaskLogic { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeTaskNumber { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeThreeStates { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeTitleBar { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeTitleHeight { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeTitleOnEveryPage { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeToken { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeTokenPrefix { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeTokenSuffix { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeTop { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeTopBorder { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeURL { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeUpdateStyle { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeUseOleFrameType { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeUserStateIdentifier { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeUserType { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeVariableName { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeVerticalAlignment { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeVerticalPlacement { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeVerticalScroll { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeVisible { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeVisibleLines { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeWallpaper { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeWindowType { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeWithBorder { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeX { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeX1 { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeX2 { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeXmlOutput { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeXsdType { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeY { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeY1 { }
    [XmlType(AnonymousType = true)] public class PropertyListTypeY2 { }
    /// <summary>
    /// The PropertyListType_* classes are separate types from the PropertyListType* classes with
    /// the same word, e.g. _AllowColumnReorder and AllowColumnReorder, so an instance of one cannot
    /// fill a property typed as the other.
    /// </summary>
    [XmlType(AnonymousType = true)] public class PropertyListType_AllowColumnReorder { }
    [XmlType(AnonymousType = true)] public class PropertyListType_Area { }
    [XmlType(AnonymousType = true)] public class PropertyListType_ArrangeTableOnLink { }
    [XmlType(AnonymousType = true)] public class PropertyListType_AssemblyId { }
    [XmlType(AnonymousType = true)] public class PropertyListType_Before900Version { }
    [XmlType(AnonymousType = true)] public class PropertyListType_BorderWidth { }
    [XmlType(AnonymousType = true)] public class PropertyListType_BottomPositionInterval { }
    [XmlType(AnonymousType = true)] public class PropertyListType_COMLicenseKey { }
    [XmlType(AnonymousType = true)] public class PropertyListType_ChildWindow { }
    [XmlType(AnonymousType = true)] public class PropertyListType_CollapsedImageIndex { }
    [XmlType(AnonymousType = true)] public class PropertyListType_Color { }
    [XmlType(AnonymousType = true)] public class PropertyListType_Compound { }
    [XmlType(AnonymousType = true)] public class PropertyListType_ContextMenu { }
    [XmlType(AnonymousType = true)] public class PropertyListType_ControlName { }
    [XmlType(AnonymousType = true)] public class PropertyListType_Data { }
    [XmlType(AnonymousType = true)] public class PropertyListType_DefaultButton { }
    [XmlType(AnonymousType = true)] public class PropertyListType_DisplayField { }
    [XmlType(AnonymousType = true)] public class PropertyListType_ExpandedImageIndex { }
    [XmlType(AnonymousType = true)] public class PropertyListType_FieldIndex { }
    [XmlType(AnonymousType = true)] public class PropertyListType_FieldPhysical { }
    [XmlType(AnonymousType = true)] public class PropertyListType_Field_range_pos { }
    [XmlType(AnonymousType = true)] public class PropertyListType_Font { }
    [XmlType(AnonymousType = true)] public class PropertyListType_FrameType { }
    [XmlType(AnonymousType = true)] public class PropertyListType_FrameVertical { }
    [XmlType(AnonymousType = true)] public class PropertyListType_Height { }
    [XmlType(AnonymousType = true)] public class PropertyListType_Hyperlink { }
    [XmlType(AnonymousType = true)] public class PropertyListType_Index { }
    [XmlType(AnonymousType = true)] public class PropertyListType_LastDivider { }
    [XmlType(AnonymousType = true)] public class PropertyListType_Left { }
    [XmlType(AnonymousType = true)] public class PropertyListType_LineStyle { }
    [XmlType(AnonymousType = true)] public class PropertyListType_LinkField { }
    [XmlType(AnonymousType = true)] public class PropertyListType_MaxOccurs { }
    [XmlType(AnonymousType = true)] public class PropertyListType_ModalWindow { }
    [XmlType(AnonymousType = true)] public class PropertyListType_PulldownMenu { }
    [XmlType(AnonymousType = true)] public class PropertyListType_RealObjectType { }
    [XmlType(AnonymousType = true)] public class PropertyListType_Recursive { }
    [XmlType(AnonymousType = true)] public class PropertyListType_Repeatable { }
    [XmlType(AnonymousType = true)] public class PropertyListType_ScrollBar { }
    [XmlType(AnonymousType = true)] public class PropertyListType_ShowLines { }
    [XmlType(AnonymousType = true)] public class PropertyListType_SingleExpand { }
    [XmlType(AnonymousType = true)] public class PropertyListType_SnapToSize { }
    [XmlType(AnonymousType = true)] public class PropertyListType_Sortable { }
    [XmlType(AnonymousType = true)] public class PropertyListType_SplitWindowChild { }
    [XmlType(AnonymousType = true)] public class PropertyListType_StaticType { }
    [XmlType(AnonymousType = true)] public class PropertyListType_StoredData { }
    [XmlType(AnonymousType = true)] public class PropertyListType_Style { }
    [XmlType(AnonymousType = true)] public class PropertyListType_TabbingOrder { }
    [XmlType(AnonymousType = true)] public class PropertyListType_TableInWindow { }
    [XmlType(AnonymousType = true)] public class PropertyListType_TitleHeight { }
    [XmlType(AnonymousType = true)] public class PropertyListType_Top { }
    [XmlType(AnonymousType = true)] public class PropertyListType_VerticalAlignment { }
    [XmlType(AnonymousType = true)] public class PropertyListType_VerticalScroll { }
    [XmlType(AnonymousType = true)] public class PropertyListType_Width { }
    [XmlType(AnonymousType = true)] public class PropertyListType_WindowSort { }
    [XmlType(AnonymousType = true)] public class PropertyListType_WindowWidth { }
    [XmlType(AnonymousType = true)] public class PropertyListType_XSDAlias { }
    [XmlType(AnonymousType = true)] public class PropertyListType_XsdCanBeInView { }
    [XmlType(AnonymousType = true)] public class PropertyListType_XsdHasInViewSimples { }
    [XmlType(AnonymousType = true)] public class PropertyListType_XsdInView { }
    [XmlType(AnonymousType = true)] public class PropertyListType_XsdOptional { }
    [XmlType(AnonymousType = true)] public class PropertyListType_XsdRecursionFld { }
    [XmlType(AnonymousType = true)] public class PropertyListType_XsdShouldTraverseDom { }
    [XmlType(AnonymousType = true)] public class PropertyListType_XsdUnderViewCompound { }
    /// <summary>
    /// ReturnValue's only child is this empty type, so a ReturnValue can write at most
    /// &lt;ParametersAttributes/&gt;.
    /// </summary>
    [XmlType(AnonymousType = true)] public class ReturnValueParametersAttributes { }
    public class RichClient { }
    public class RichClientTable { }
    public class SelectProgram { }
    public class ShowGrid { }
    public class SourceTable { }
    public class Style { }
    public class TabInto { }
    /// <summary>
    /// FLD_RNG, RL_POS and SQL_WHERE_U are empty markers, unlike SQL_FORM, which has arguments and
    /// attributes.
    /// </summary>
    [XmlType(AnonymousType = true)] public class TaskTypeFLD_RNG { }
    [XmlType(AnonymousType = true)] public class TaskTypeRL_POS { }
    [XmlType(AnonymousType = true)] public class TaskTypeSQL_WHERE_U { }
    public class TextBased { }
    public class Tooltip { }
    public class TypeLibrary { }
    public class VarRangeInfo { }
    public class VerticalFactor { }
    public class VisibleLayersList { }
    public class VisitedColor { }
    public class WallpaperStyle { }
    /// <summary>
    /// Underscore-prefixed markers such as _AllowParking and _TabInto are separate types from
    /// AllowParking and TabInto.
    /// </summary>
    public class _AllowParking { }
    public class _Comment { }
    public class _FieldRangePosition { }
    public class _Flip { }
    public class _Orientation { }
    public class _SplitterSet { }
    public class _TabInto { }
    public class _Visual { }
}
